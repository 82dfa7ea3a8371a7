/*
 * Tests DXCollectionView with no device. Each test builds a view over an ObservableCollection of
 * Good, changes its grouping, sorting, filtering, selection or drag state, and reads the rows back
 * from the DataAdapter's view infos. The last two tests build the Android handler through
 * TestContext, act on the native DXListViewNative as a tap or swipe would, and check what reaches
 * the MAUI view. The static constructor installs an inline dispatcher before any test runs, so
 * dispatched work is done by the time each assertion reads state. xUnit makes a new instance per
 * test, so the Good fields start fresh in each one.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Android.CollectionView;
using DevExpress.Android.CollectionView.Swipes;
using DevExpress.Maui.Core;
using DevExpress.Maui.CollectionView.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Handlers;

namespace DevExpress.Maui.CollectionView.Tests;

public class CollectionViewTests {
    public class Good {
        public string Name { get; set; }
        public string Kind { get; set; }
        public int Count { get; set; }
        public DateTime Date { get; set; }
        public override string ToString() => Name;
    }
    /// <summary>
    /// Counts 3, 7 and 5 are all different, so a Count sort has only one order. Milk and Kefir
    /// share Dairy and March, while Bread alone is Bakery in April, which gives the grouping tests
    /// two groups of unequal size.
    /// </summary>
    readonly Good Milk = new Good { Name = "Milk", Kind = "Dairy", Count = 3, Date = new DateTime(2024, 3, 5) };
    readonly Good Kefir = new Good { Name = "Kefir", Kind = "Dairy", Count = 7, Date = new DateTime(2024, 3, 20) };
    readonly Good Bread = new Good { Name = "Bread", Kind = "Bakery", Count = 5, Date = new DateTime(2024, 4, 1) };

    static CollectionViewTests() {
        // This is set once for the type and never reset; InlineDispatcherProvider below runs each
        // dispatched action at once on the calling thread.
        DispatcherProvider.SetCurrent(new InlineDispatcherProvider());
    }
    /// <summary>
    /// DisplayMember "Name" makes each item row's text its Name, which is what Texts returns for
    /// item rows.
    /// </summary>
    static DXCollectionView Create(params Good[] goods) => new DXCollectionView { ItemsSource = new ObservableCollection<Good>(goods), DisplayMember = "Name" };
    /// <summary>
    /// Reads every row from 0 to ItemCount - 1, group headers included, so the expected arrays list
    /// headers and items in shown order; a row whose info is not an ElementViewInfo would throw
    /// here.
    /// </summary>
    static string[] Texts(DXCollectionView view) =>
        Enumerable.Range(0, view.DataAdapter.ItemCount).Select(i => ((ElementViewInfo)view.DataAdapter.GetInfo(i)).Text).ToArray();

    [Fact]
    public void GroupsSortsAndCollapsesRows() {
        var view = Create(Milk, Bread, Kefir);
        // Group headers read "FieldName: value" and come in ascending order, Bakery before Dairy;
        // inside Dairy the descending Count sort puts Kefir (7) before Milk (3).
        view.GroupDescription = new GroupDescription { FieldName = "Kind" };
        view.SortDescriptions.Add(new SortDescription { FieldName = "Count", SortOrder = DataSortOrder.Descending });
        Assert.Equal(new[] { "Kind: Bakery", "Bread", "Kind: Dairy", "Kefir", "Milk" }, Texts(view));

        // Flipping SortOrder on the description already in the list re-sorts without re-adding it,
        // so Milk (3) now comes before Kefir (7). DisplayFormat is applied to the DisplayMember
        // value, so Count 5 shows as "5 pcs".
        view.SortDescriptions[0].SortOrder = DataSortOrder.Ascending;
        view.DisplayMember = "Count";
        view.DisplayFormat = "{0} pcs";
        Assert.Equal(new[] { "Kind: Bakery", "5 pcs", "Kind: Dairy", "3 pcs", "7 pcs" }, Texts(view));

        // Row 2 is the Dairy header. Collapsing it hides its two item rows, taking the count from
        // 5 to 3, and the header stays at row 2, still collapsed. Tapping a header row toggles it,
        // so ItemTap(2) brings all 5 rows back.
        var dairy = (GroupItemViewInfo)view.DataAdapter.GetInfo(2);
        dairy.IsCollapsed = true;
        Assert.Equal(3, view.DataAdapter.ItemCount);
        Assert.True(((GroupItemViewInfo)view.DataAdapter.GetInfo(2)).IsCollapsed);
        view.ItemTap(2);
        Assert.Equal(5, view.DataAdapter.ItemCount);
    }

    [Fact]
    public void DatesGroupByMonthUnlessAnotherIntervalIsSet() {
        var view = Create(Milk, Bread, Kefir);
        view.GroupDescription = new GroupDescription { FieldName = "Date" };
        // Month names come from ToString("MMMM"), so the expected text follows the current
        // culture, as the header text does.
        string march = new DateTime(2024, 3, 1).ToString("MMMM"), april = new DateTime(2024, 4, 1).ToString("MMMM");
        // With no GroupInterval, a DateTime field groups by month and year: Milk and Kefir (March)
        // share a group, and Bread (April) has its own.
        Assert.Equal(new[] { $"Date: {march}, 2024", "Milk", "Kefir", $"Date: {april}, 2024", "Bread" }, Texts(view));

        // Changing the interval on the live description regroups the rows; all three dates fall in
        // 2024, so one group holds the items in source order.
        view.GroupDescription.GroupInterval = DataGroupInterval.DateYear;
        Assert.Equal(new[] { "Date: 2024", "Milk", "Bread", "Kefir" }, Texts(view));
        view.GroupDescription = new GroupDescription { FieldName = "Name", GroupInterval = DataGroupInterval.DateYear };
        // Name is a string, so the date interval does not apply and the actual interval falls back
        // to Value.
        Assert.Equal(DataGroupInterval.Value, view.GroupDescription.CalculateActualColumnGroupInterval());
    }

    [Fact]
    public void FilterStringKeepsMatchingItems() {
        var view = Create(Milk, Bread, Kefir, new Good { Name = "O'Neil cheese" });
        // Contains matches without regard to case: 'K' keeps Milk and Kefir and drops Bread and
        // O'Neil cheese.
        view.FilterString = "Contains([Name], 'K')";
        Assert.Equal(new[] { "Milk", "Kefir" }, Texts(view));
        // An item hidden by the filter has no handle, and int.MinValue comes back instead.
        Assert.Equal(int.MinValue, view.FindItemHandle(Bread));
        // A quote inside a criteria string literal is written doubled, so 'o''neil' searches for
        // o'neil and matches O'Neil cheese.
        view.FilterString = "Contains([Name], 'o''neil')";
        Assert.Equal(new[] { "O'Neil cheese" }, Texts(view));
        view.FilterString = "";
        Assert.Equal(4, view.DataAdapter.ItemCount);
        // The filter parser rejects a comparison operator, and the exception is thrown by the
        // setter itself.
        Assert.Throws<NotSupportedException>(() => view.FilterString = "[Count] > 3");
    }

    [Fact]
    public void TapsSelectAndSelectionFollowsTheSource() {
        var view = Create(Milk, Bread, Kefir);
        view.SelectionMode = SelectionMode.Single;
        var changes = new List<CollectionViewSelectionChangedEventArgs>();
        view.SelectionChanged += (s, e) => changes.Add(e);
        // In Single mode a tap selects the row's item and SelectedIndexes holds that row. Tapping
        // the selected row again keeps it selected until AllowDeselectSingleItem is set.
        view.ItemTap(1);
        Assert.Same(Bread, view.SelectedItem);
        Assert.Equal(new[] { 1 }, view.SelectedIndexes);
        view.ItemTap(1);
        Assert.Same(Bread, view.SelectedItem);
        view.AllowDeselectSingleItem = true;
        view.ItemTap(1);
        Assert.Null(view.SelectedItem);
        // The second recorded change lists Bread as removed.
        Assert.Equal(new object[] { Bread }, changes[1].RemovedItems);

        view.SelectionMode = SelectionMode.Multiple;
        view.ItemTap(0);
        view.ItemTap(2);
        Assert.Equal(new object[] { Milk, Kefir }, view.SelectedItems.Cast<object>());
        ((ObservableCollection<Good>)view.ItemsSource).Remove(Milk);
        Assert.Equal(new object[] { Kefir }, view.SelectedItems.Cast<object>());
        Assert.Equal(new[] { 1 }, view.SelectedIndexes);
    }

    [Fact]
    public void DropMovesTheItemUnlessSortValuesDiffer() {
        var view = Create(Milk, Bread, Kefir);
        // Rows can't be dragged until AllowDragDropItems is set.
        Assert.False(view.CanDragItem(0));
        view.AllowDragDropItems = true;
        object completed = null;
        view.CompleteItemDragDrop += (s, e) => completed = e.Item;
        Assert.True(view.CanDropItem(0, 2));
        // Drop moves Milk from row 0 to row 2, so the rows become Bread, Kefir, Milk, and
        // CompleteItemDragDrop reports the moved item.
        view.Drop(0, 2);
        Assert.Equal(new[] { "Bread", "Kefir", "Milk" }, Texts(view));
        Assert.Same(Milk, completed);

        view.SortDescriptions.Add(new SortDescription { FieldName = "Kind" });
        // With a Kind sort, row 0 is Bread (Bakery) and row 1 is Dairy, so a drop across differing
        // sort values is refused.
        Assert.False(view.CanDropItem(0, 1));
        view.AllowDragDropSortedItems = true;
        // Once sorted drops are allowed, dropping row 2 (Milk) at row 0 writes the target row's
        // Kind into the moved item, so Milk becomes Bakery.
        view.Drop(2, 0);
        Assert.Equal("Bakery", Milk.Kind);
    }

    [Fact]
    public void HandlerShowsItemsAndPassesNativeTaps() {
        var source = new ObservableCollection<Good> { Milk, Bread };
        var view = new DXCollectionView { ItemsSource = source, SelectionMode = SelectionMode.Single };
        // ToHandler asks TestContext for handlers: it returns DXCollectionViewHandler for the view
        // and PlainHandler for each template view inside it.
        var handler = (DXCollectionViewHandler)Microsoft.Maui.Platform.ElementExtensions.ToHandler(view, new TestContext());
        var list = (DXListViewNative)handler.PlatformView;
        // Each shown native view is a DXViewContainer whose root element is bound to the row's
        // ItemViewInfo, so the row text is read through its BindingContext.
        Assert.Equal(new[] { "Milk", "Bread" }, list.ShownViews.Select(v => ((ItemViewInfo)((Core.Android.Internal.DXViewContainer)v).RootElement.BindingContext).Text));
        // Adding to the source reaches the native list with no further call, giving a third shown
        // view.
        source.Add(Kefir);
        Assert.Equal(3, list.ShownViews.Count);
        // A native tap on row 2 selects Kefir on the MAUI view, and that row's element enters the
        // selected visual state.
        list.TapItem(2);
        Assert.Same(Kefir, view.SelectedItem);
        Assert.Equal(VisualStatesHelper.SelectedStateName, VisualStateManager.GetVisualStateGroups(((Core.Android.Internal.DXViewContainer)list.ShownViews[2]).Element)[0].CurrentState.Name);
    }

    [Fact]
    public void SwipeTapReachesTheShownItemAndRunsItsCommand() {
        var tapped = new List<string>();
        object parameter = null;
        var view = Create(Milk);
        view.ItemTemplate = new DataTemplate(() => new SwipeContainer {
            ItemView = new Label(),
            StartSwipeItems = {
                new SwipeItem { Caption = "Edit" },
                new SwipeItem { Caption = "Hide" },
                new SwipeItem { Caption = "Delete", Command = new Command(p => parameter = p) },
            },
        });
        // Cancelling SwipeItemShowing for Hide leaves two shown start items, Edit and Delete, so
        // shown index 1 is Delete rather than Hide.
        view.SwipeItemShowing += (s, e) => e.Cancel = ((SwipeItem)e.SwipeItem).Caption == "Hide";
        var handler = (DXCollectionViewHandler)Microsoft.Maui.Platform.ElementExtensions.ToHandler(view, new TestContext());
        var list = (DXListViewNative)handler.PlatformView;
        // The swipe container of row 0 is the template's own instance, so Tap handlers added to
        // its items hear taps that come from the native list.
        var container = handler.viewProvider.GetSwipeContainer(0);
        foreach(SwipeItem item in container.StartSwipeItems) item.Tap += (s, e) => tapped.Add(((SwipeItem)s).Caption);

        Assert.True(list.SwipeItemsViewProvider.IsSwipeAllowed(0, DXSwipeGroup.Start).BooleanValue());
        Assert.Equal(2, list.SwipeItemsViewProvider.GetSwipeViews(0, DXSwipeGroup.Start).Count);
        // The index counts shown items only. The tap raises Tap on Delete and runs its command
        // with the row's item, Milk, as the parameter.
        list.SwipeViewListener.SwipeItemTap(0, 1, DXSwipeGroup.Start);
        Assert.Equal(new[] { "Delete" }, tapped);
        Assert.Same(Milk, parameter);
        // No EndSwipeItems are defined, so end swipes are not allowed.
        Assert.False(list.SwipeItemsViewProvider.IsSwipeAllowed(0, DXSwipeGroup.End).BooleanValue());
    }

    /// <summary>
    /// A minimal context: every service lookup returns null, and GetHandler picks the handler by
    /// type rather than through a registered collection.
    /// </summary>
    sealed class TestContext : IMauiContext, IMauiHandlersFactory {
        public IServiceProvider Services => this;
        public IMauiHandlersFactory Handlers => this;
        public object GetService(Type serviceType) => null;
        public Type GetHandlerType(Type iview) => null;
        public IElementHandler GetHandler(Type type) => type == typeof(DXCollectionView) ? new DXCollectionViewHandler() : new PlainHandler();
        public IElementHandler GetHandler<T>() where T : IElement => GetHandler(typeof(T));
        public Microsoft.Maui.Hosting.IMauiHandlersCollection GetCollection() => null;
    }
    /// <summary>A handler for the views of the item templates: a bare native view.</summary>
    sealed class PlainHandler : ViewHandler<IView, global::Android.Views.View> {
        /// <summary>
        /// The mapper is empty, so no property of the template views is pushed to the bare native
        /// view.
        /// </summary>
        public PlainHandler() : base(new PropertyMapper<IView, IViewHandler>()) { }
        protected override global::Android.Views.View CreatePlatformView() => new global::Android.Views.View(global::Android.App.Application.Context);
    }
    /// <summary>
    /// IsDispatchRequired is false and Dispatch runs the action at once. DispatchDelayed ignores
    /// the delay, and any request for a timer throws, which fails that test.
    /// </summary>
    sealed class InlineDispatcherProvider : IDispatcherProvider, IDispatcher {
        public IDispatcher GetForCurrentThread() => this;
        public bool IsDispatchRequired => false;
        public bool Dispatch(Action action) { action(); return true; }
        public bool DispatchDelayed(TimeSpan delay, Action action) { action(); return true; }
        public IDispatcherTimer CreateTimer() => throw new NotSupportedException();
    }
}
