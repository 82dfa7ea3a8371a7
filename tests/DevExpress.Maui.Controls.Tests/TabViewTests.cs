/*
 * Tests map TabView to the native TabControl and check that header taps, swipes and a
 * SelectedItemIndex set from code keep both sides on the same item. Create logs taps as "tap i"
 * and each SelectedItemIndex change as "index i". The order of these entries shows whether a
 * change came from a tap. Items come either as TabViewItems or through ItemsSource, with headers
 * taken from ItemHeaderTextDataMember.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.Android.Navigation.Tabcontrol;
using DevExpress.Maui.Core.Android.Internal;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Platform;

namespace DevExpress.Maui.Controls.Tests;

// Run alone: the themes the tab view reads are built lazily, as on the one main thread of the app.
[CollectionDefinition(nameof(TabViewTests), DisableParallelization = true)]
public class TabViewTestsCollection { }

/// <summary>
/// Puts the class in the collection defined above, so its tests do not run beside other
/// collections.
/// </summary>
[Collection(nameof(TabViewTests))]
public class TabViewTests {
    static (TabView view, TabControl native, List<string> events) Create(TabView view) {
        var native = (TabControl)view.ToHandler(PopupTests.context).PlatformView;
        var events = new List<string>();
        view.ItemHeaderTapped += (s, e) => events.Add($"tap {e.Index}");
        // Only SelectedItemIndex changes are logged; other property changes are skipped.
        view.PropertyChanged += (s, e) => {
            if(e.PropertyName == nameof(TabView.SelectedItemIndex))
                events.Add($"index {view.SelectedItemIndex}");
        };
        return (view, native, events);
    }
    static TabView Tabs(params string[] headers) {
        var view = new TabView();
        foreach(var header in headers)
            view.Items.Add(new TabViewItem { HeaderText = header, Content = new SimpleButton { Text = header } });
        return view;
    }
    /// <summary>
    /// Exactly one container may be shown on screen; Single throws if none or more than one is
    /// shown, which fails the test.
    /// </summary>
    static VisualElement Shown(TabControl native) => Enumerable.Range(0, native.Adapter.ItemsCount)
        .Select(i => (DXViewContainer)native.Adapter.GetView(native, i)).Single(c => c.IsShownOnScreen).Element;

    [Fact]
    public void HeaderTapAndIndexFromCodeSwitchTheShownItem() {
        var (view, native, events) = Create(Tabs("A", "B", "C"));
        Assert.Equal(new[] { "A", "B", "C" }, Enumerable.Range(0, 3).Select(i => native.GetHeader(i).Text));
        Assert.Same(view.Items[0].Content, Shown(native));
        Assert.Same(view.Items[0], view.SelectedItem);

        // A header tap logs the tap first, then the index change, and it switches the shown
        // content.
        native.SimulateHeaderTap(2);
        Assert.Equal(2, view.SelectedItemIndex);
        Assert.Same(view.Items[2], view.SelectedItem);
        Assert.Same(view.Items[2].Content, Shown(native));

        // Set from code, the index reaches the native control without any tap being logged.
        view.SelectedItemIndex = 1;
        Assert.Equal(1, native.SelectedItemIndex);
        Assert.Same(view.Items[1], view.SelectedItem);
        Assert.Same(view.Items[1].Content, Shown(native));

        // A forward swipe from 1 moves to 2 and logs only the index change.
        native.SimulateSwipe(true);
        Assert.Same(view.Items[2], view.SelectedItem);
        Assert.Equal(new[] { "tap 2", "index 2", "index 1", "index 2" }, events);
    }

    [Fact]
    public void CancelledTapKeepsTheSelection() {
        var (view, native, events) = Create(Tabs("A", "B"));
        // Added after Create's handler, this one runs second and cancels, so the tap is logged but
        // the index stays 0 and no index change is logged.
        view.ItemHeaderTapped += (s, e) => e.Cancel = true;
        native.SimulateHeaderTap(1);
        Assert.Equal(0, view.SelectedItemIndex);
        Assert.Same(view.Items[0].Content, Shown(native));
        Assert.Equal(new[] { "tap 1" }, events);
    }

    [Fact]
    public void ItemsSourceTabsSelectTheirDataItem() {
        var data = new System.Collections.ObjectModel.ObservableCollection<string> { "x", "y" };
        // The data member "." takes each string itself as its header, and the template binds each
        // button's text to its item.
        var (view, native, events) = Create(new TabView {
            ItemsSource = data,
            ItemHeaderTextDataMember = ".",
            ItemTemplate = new DataTemplate(() => { var b = new SimpleButton(); b.SetBinding(SimpleButton.TextProperty, "."); return b; }),
        });
        Assert.Equal("y", native.GetHeader(1).Text);
        native.SimulateHeaderTap(1);
        // SelectedItem is the data item itself, not a TabViewItem.
        Assert.Equal("y", view.SelectedItem);
        // With a template, the adapter's view for the tab is the native button itself, here
        // showing "y".
        Assert.Equal("y", ((DevExpress.Android.Editors.SimpleButton)native.Adapter.GetView(native, 1)).Text);
        // Inserting before the selection adds a header and shifts the selected index from 1 to 2,
        // so "y" stays selected.
        data.Insert(0, "w");
        Assert.Equal(new[] { "w", "x", "y" }, Enumerable.Range(0, 3).Select(i => native.GetHeader(i).Text));
        Assert.Equal(2, view.SelectedItemIndex);
        Assert.Equal("y", view.SelectedItem);
    }

    [Fact]
    public void ItemsSourceResetRebuildsTheTabs() {
        var data = new System.ComponentModel.BindingList<string> { "x", "y" };
        var (view, native, _) = Create(new TabView { ItemsSource = data, ItemHeaderTextDataMember = "." });
        // Turning events off makes the replacement silent. ResetBindings then raises one reset,
        // after which the headers are rebuilt and show "w".
        data.RaiseListChangedEvents = false;
        data[0] = "w";
        data.RaiseListChangedEvents = true;
        data.ResetBindings();
        Assert.Equal(new[] { "w", "y" }, Enumerable.Range(0, native.Adapter.ItemsCount).Select(i => native.GetHeader(i).Text));
    }
}
