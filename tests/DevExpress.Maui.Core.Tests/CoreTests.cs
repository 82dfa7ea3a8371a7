/*
 * Tests for core pieces used by the controls: DXContentPresenter's default label and templates,
 * and CollectionWrapper's change forwarding and lookups. They also cover batched updates in
 * ObservableCollectionCore, star sizing in Measure and FitToBudget, and coerced properties built
 * with BindableRegistrar.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Core.Tests;

public class CoreTests {
    [Fact]
    public void ContentPresenterShowsTextInDefaultLabelAndTemplateContent() {
        // Plain content with no template is shown in a Label with the content as its text, and the
        // presenter's TextColor is passed on to that label.
        var presenter = new DXContentPresenter { Content = "Milk" };
        var label = Assert.IsType<Label>(((ContentView)presenter).Content);
        Assert.Equal("Milk", label.Text);
        presenter.TextColor = Microsoft.Maui.Graphics.Colors.Red;
        Assert.Equal(Microsoft.Maui.Graphics.Colors.Red, label.TextColor);

        // A template replaces the label with its own view, whose BindingContext is the content.
        presenter.ContentTemplate = new DataTemplate(() => new Entry());
        var entry = Assert.IsType<Entry>(((ContentView)presenter).Content);
        Assert.Equal("Milk", entry.BindingContext);
    }

    [Fact]
    public void CollectionWrapperForwardsChangesAndFindsItems() {
        var source = new ObservableCollection<string> { "a", "b" };
        var wrapper = new CollectionWrapper();
        var actions = new System.Collections.Generic.List<NotifyCollectionChangedAction>();
        wrapper.CollectionChanged += (s, e) => actions.Add(e.Action);
        // Setting the same collection again raises nothing: there is one Reset for the first
        // assignment, then one Add forwarded from the source.
        wrapper.Collection = source;
        wrapper.Collection = source;
        source.Add("c");
        Assert.Equal(new[] { NotifyCollectionChangedAction.Reset, NotifyCollectionChangedAction.Add }, actions);
        Assert.Equal(3, wrapper.Count);
        Assert.Equal(typeof(string), wrapper.ItemType);
        Assert.Equal(2, wrapper.IndexOf("c"));
        // ItemByValue finds an item whose named property equals the value: "a" is the only item of
        // Length 1.
        Assert.Equal("a", wrapper.ItemByValue("Length", 1));

        // Range(5, 3) gives 5, 6, 7, so index 1 is 6; index 5 is past the end and gives null
        // rather than throwing.
        wrapper.Collection = System.Linq.Enumerable.Range(5, 3);
        Assert.Equal(6, wrapper[1]);
        Assert.Null(wrapper[5]);

        var bindingList = new BindingList<string> { "x" };
        wrapper.Collection = bindingList;
        // A BindingList change comes through as Reset rather than as a remove.
        bindingList.RemoveAt(0);
        Assert.Equal(NotifyCollectionChangedAction.Reset, actions.Last());
    }

    [Fact]
    public void NestedUpdatesRaiseOneReset() {
        var collection = new ObservableCollectionCore<int>();
        int resets = 0, others = 0;
        collection.CollectionChanged += (s, e) => { if(e.Action == NotifyCollectionChangedAction.Reset) resets++; else others++; };
        // Updates nest: the inner EndUpdate raises nothing, and the outer one raises a single
        // Reset covering both adds, with no Add events.
        collection.BeginUpdate();
        collection.BeginUpdate();
        collection.Add(1);
        collection.EndUpdate();
        collection.Add(2);
        collection.EndUpdate();
        Assert.Equal((1, 0), (resets, others));
        // The collection holds 1 and 2, so the same list needs no rebuild.
        Assert.False(collection.NeedsRebuild(new[] { 1, 2 }));
    }

    [Fact]
    public void StarSizesShareWhatFixedCellsLeaveAndRespectMinimums() {
        // Of 300, the fixed 100 leaves 200 for 1* and 3*, which split it into 50 and 150.
        var sizes = new[] {
            new ConstrainedSize(new GridLength(100)),
            new ConstrainedSize(new GridLength(1, GridUnitType.Star)),
            new ConstrainedSize(new GridLength(3, GridUnitType.Star)),
        }.Measure(300).ToArray();
        Assert.Equal(new[] { 100d, 50d, 150d }, sizes);

        // An even split of 100 would give 50 each, but the first star's minimum of 80 holds and
        // the remaining 20 goes to the other.
        var pinned = new[] {
            new ConstrainedSize(new GridLength(1, GridUnitType.Star), MinLength: 80),
            new ConstrainedSize(new GridLength(1, GridUnitType.Star)),
        }.Measure(100).ToArray();
        Assert.Equal(new[] { 80d, 20d }, pinned);
        // These lengths sum to 160 against a budget of 120; the 40 over is taken from the last
        // one, which drops from 100 to 60.
        Assert.Equal(new[] { 10d, 50d, 60d }, new[] { 10d, 50d, 100d }.FitToBudget(120).ToArray());
    }

    [Fact]
    public void RegistrarCoercesAndReportsOldAndNewValues() {
        var item = new Probe();
        // 5 is stored as given, and the first change starts from the int default 0. 50 is coerced
        // to 10 before the change callback runs, so the callback reports 5->10.
        item.Value = 5;
        item.Value = 50;
        Assert.Equal(10, item.Value);
        Assert.Equal("0->5,5->10", string.Join(",", item.Changes));
    }

    class Probe : BindableObject {
        static readonly BindableRegistrar<Probe> registrar = BindableRegistrar.New<Probe>();
        public static readonly BindableProperty ValueProperty = registrar.Create(p => p.Value)
            .WithCoerce((p, n) => n > 10 ? 10 : n)
            .WhenChanged((p, o, n) => p.Changes.Add($"{o}->{n}")).AsProperty();
        public System.Collections.Generic.List<string> Changes { get; } = new();
        public int Value { get => (int)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }
    }
}
