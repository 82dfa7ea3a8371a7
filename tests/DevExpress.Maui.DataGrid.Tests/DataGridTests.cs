/*
 * Tests the data grid view against its Android native grid. Each test starts from the same setup:
 * two rows (Milk 2.5 and Bread 1), a Name column captioned Good, a Qty column in N3, and a Qty
 * sum. It builds handlers with Show or ShowOnPage, drives the native grid with simulated taps,
 * swipes and header taps, and reads texts and state back. The static constructor installs an
 * immediate dispatcher and an app with the grid library's handlers once for all tests. xUnit makes
 * a new class instance per test, so the list, the grid and the native view are fresh each time.
 * Expected numbers use ToString in the current culture, so they match the grid's separators.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Maui;
using DevExpress.Maui.Core;
using DevExpress.Maui.DataGrid;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Hosting;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Hosting;
using Microsoft.Maui.Platform;
using Microsoft.Extensions.DependencyInjection;
using NativeGrid = DevExpress.Android.Grid.GridView;

namespace DevExpress.Maui.DataGrid.Tests;

public class DataGridTests {
    /// <summary>
    /// Plain row type. It raises no change notifications.
    /// </summary>
    public class Line {
        public string Name { get; set; }
        public decimal Qty { get; set; }
    }
    /// <summary>
    /// Bare application. UseMauiApp needs one, and ShowOnPage sets its navigation page on a new
    /// instance.
    /// </summary>
    class TestApp : Application { }
    /// <summary>
    /// Runs each action at once on the calling thread and never reports a dispatch as required.
    /// Work posted through it therefore finishes before the posting call returns, and tests can
    /// assert right after an action. Delayed work also runs at once, and CreateTimer throws.
    /// </summary>
    class TestDispatcher : IDispatcher, IDispatcherProvider {
        public bool IsDispatchRequired => false;
        public bool Dispatch(Action action) { action(); return true; }
        public bool DispatchDelayed(TimeSpan delay, Action action) => Dispatch(action);
        public IDispatcherTimer CreateTimer() => throw new NotSupportedException();
        public IDispatcher GetForCurrentThread() => this;
    }

    /// <summary>
    /// One handler context for every test, built once by the static constructor.
    /// </summary>
    static readonly MauiContext context;
    static DataGridTests() {
        // Set before the app is built, so dispatchers looked up from here on come from
        // TestDispatcher.
        DispatcherProvider.SetCurrent(new TestDispatcher());
        var app = MauiApp.CreateBuilder().UseMauiApp<TestApp>().UseDevExpress().Build();
        // The MAUI views of the grid's forms get the Android layer's handlers, as on the phone.
        AndroidHandlers.Register(app.Services.GetRequiredService<IMauiHandlersFactory>());
        context = new MauiContext(app.Services);
    }

    /// <summary>
    /// Each test gets its own list. Its two rows sum to 2.5 + 1 = 3.5, and as an
    /// ObservableCollection it passes inserts and removals to the grid.
    /// </summary>
    readonly ObservableCollection<Line> lines = new() { new Line { Name = "Milk", Qty = 2.5m }, new Line { Name = "Bread", Qty = 1 } };
    readonly DataGridView grid = new DataGridView();
    /// <summary>
    /// Set by Show and read by Rows.
    /// </summary>
    NativeGrid native;

    /// <summary>
    /// Binds the list, adds the columns and the summary, then creates the handler. Each call adds
    /// the columns and summary again, so a test calls Show or ShowOnPage once. Tests set swipe
    /// items, event handlers and EditorShowMode before calling it.
    /// </summary>
    NativeGrid Show() {
        grid.ItemsSource = lines;
        grid.Columns.Add(new TextColumn { FieldName = "Name", Caption = "Good" });
        grid.Columns.Add(new TextColumn { FieldName = "Qty", DisplayFormat = "N3" });
        grid.TotalSummaries.Add(new GridColumnSummary { FieldName = "Qty", Type = DataSummaryType.Sum, DisplayFormat = "N3" });
        grid.ToHandler(context);
        return native = (NativeGrid)((IViewHandler)grid.Handler).PlatformView;
    }
    /// <summary>The grid on a page of the app's navigation page, all with their handlers, as on the phone.</summary>
    NavigationPage ShowOnPage() {
        // ShowDetailForm in a later test pushes onto the navigation page built here. The test then
        // reads the new top page from CurrentPage.
        Show();
        var navigation = new NavigationPage(new ContentPage { Content = grid });
#pragma warning disable CS0618
        // The navigation page becomes an application's main page before its own handler is
        // created, so the grid sits in an app's page tree.
        new TestApp().MainPage = navigation;
#pragma warning restore CS0618
        navigation.ToHandler(context);
        return navigation;
    }
    /// <summary>
    /// Each shown row, in native order, as its cell texts joined by "|". For example, Milk gives
    /// "Milk|" followed by 2.5 in N3.
    /// </summary>
    string[] Rows() => Enumerable.Range(0, native.RowCount).Select(r => string.Join("|", Enumerable.Range(0, native.ColumnCount).Select(c => native.GetCellText(r, c)))).ToArray();

    [Fact]
    public void GridShowsRowsAndSummaryAndRaisesRowAndSwipeTaps() {
        // The swipe item and the tap and long-press handlers are attached before Show, so the
        // native grid starts with the end-side Delete item.
        var swipe = new SwipeItem { Caption = "Delete" };
        SwipeItemTapEventArgs swiped = null;
        swipe.Tap += (s, e) => swiped = e;
        grid.EndSwipeItems.Add(swipe);
        object tapped = null, pressed = null;
        grid.Tap += (s, e) => tapped = e.Item;
        grid.LongPress += (s, e) => pressed = e.Item;
        Show();

        // A column with a Caption shows it. Qty has none and shows its FieldName.
        Assert.Equal(new[] { "Good", "Qty" }, new[] { native.GetHeaderText(0), native.GetHeaderText(1) });
        Assert.Equal(new[] { "Milk|" + 2.5m.ToString("N3"), "Bread|" + 1m.ToString("N3") }, Rows());
        // Only column 1 has a summary: 2.5 + 1 = 3.5 in N3. Column 0's summary cell stays empty.
        Assert.Equal(3.5m.ToString("N3"), native.GetTotalSummaryText(1));
        Assert.Equal("", native.GetTotalSummaryText(0));

        // Swipe returns the captions shown on a row's end side (isStart false) or start side. Only
        // EndSwipeItems was filled.
        Assert.Equal(new[] { "Delete" }, native.Swipe(1, isStart: false));
        Assert.Empty(native.Swipe(1, isStart: true));
        // Taps item 0 on row 1's end side. The event carries that row's source item and handle,
        // Bread and 1.
        native.PerformSwipeActionTap(1, false, 0);
        Assert.Same(lines[1], swiped.Item);
        Assert.Equal(1, swiped.RowHandle);

        // A row tap raises Tap and also selects and focuses the row.
        native.PerformTap(1);
        Assert.Same(lines[1], tapped);
        Assert.Same(lines[1], grid.SelectedItem);
        Assert.Equal(1, native.FocusedRowIndex);
        native.PerformLongPress(0);
        Assert.Same(lines[0], pressed);
    }

    [Fact]
    public void SummaryAndRowHandlesFollowInsertsAndRemovals() {
        // With no sort, row handles start out equal to source indexes, so Bread is handle 1.
        Show();
        grid.SelectedItem = lines[1];
        // Inserting Salt (4) at index 0 shifts the rows. The selection follows Bread to handle 2,
        // and the sum becomes 4 + 2.5 + 1 = 7.5.
        lines.Insert(0, new Line { Name = "Salt", Qty = 4 });
        Assert.Equal(2, grid.GetRowHandle(2));
        Assert.Same(lines[2], grid.SelectedItem);
        Assert.Equal(2, native.FocusedRowIndex);
        Assert.Equal(7.5m.ToString("N3"), native.GetTotalSummaryText(1));

        // DeleteRow removes the item from the source list itself. Bread drops back to handle 1 and
        // the sum back to 3.5.
        grid.DeleteRow(grid.GetRowHandle(0));
        Assert.Equal(new[] { "Milk", "Bread" }, lines.Select(l => l.Name));
        Assert.Equal(1, grid.SelectedRowHandle);
        Assert.Equal(3.5m.ToString("N3"), native.GetTotalSummaryText(1));

        // Removing the selected Bread moves the selection to Milk. Source index 1 then no longer
        // exists and maps to InvalidRowHandle.
        lines.Remove(lines[1]);
        Assert.Same(lines[0], grid.SelectedItem);
        Assert.Equal(DataGridView.InvalidRowHandle, grid.GetRowHandle(1));
        // The test calls RefreshRow after changing Qty, and the sum then reads 3.
        lines[0].Qty = 3;
        grid.RefreshRow(0);
        Assert.Equal(3m.ToString("N3"), native.GetTotalSummaryText(1));
    }

    [Fact]
    public void DisplayTextFollowsFormatAndHandler() {
        Show();
        // A {0:...} format wraps the number, so 2.5 reads as 2.5 in N1 followed by " kg".
        grid.Columns[1].DisplayFormat = "{0:N1} kg";
        lines[1].Qty = 0;
        Assert.Equal(2.5m.ToString("N1") + " kg", grid.GetCellDisplayText(0, "Qty"));
        // The handler replaces the text of zero values. Bread's Qty was set to 0 above, so its Qty
        // cell reads "-".
        grid.CustomCellDisplayText += (s, e) => { if(e.Value is 0m) e.DisplayText = "-"; };
        Assert.Equal("-", native.GetCellText(1, 1));
        // A null value displays as an empty string.
        lines[0].Name = null;
        Assert.Equal("", grid.GetCellDisplayText(0, "Name"));
        // With no DisplayFormat, the summary falls back to "Sum: " and the plain value: 2.5 + 0 =
        // 2.5, since Bread's Qty is now 0.
        grid.TotalSummaries[0].DisplayFormat = null;
        Assert.Equal("Sum: " + 2.5m, native.GetTotalSummaryText(1));
    }

    [Fact]
    public void HeaderTapSortsFilterHidesRowsAndShowingHandlerHidesSwipeItems() {
        Show();
        // The first header tap sorts Name ascending (Bread, Milk). The second switches to
        // descending.
        native.PerformHeaderTap(0);
        Assert.Equal(new[] { "Bread", "Milk" }, Enumerable.Range(0, 2).Select(r => native.GetCellText(r, 0)));
        native.PerformHeaderTap(0);
        Assert.Equal(DataSortOrder.Descending, grid.Columns[0].SortOrder);
        // Descending puts Milk first and Bread second, so Bread's source index 1 maps to handle 1.
        Assert.Equal(1, grid.GetRowHandle(1));

        // Only Milk has Qty above 2, and the summary counts only shown rows, so it reads 2.5.
        grid.FilterString = "[Qty] > 2";
        Assert.Equal(1, native.RowCount);
        Assert.Equal(2.5m.ToString("N3"), native.GetTotalSummaryText(1));
        // An empty filter string shows both rows again.
        grid.FilterString = "";
        Assert.Equal(2, native.RowCount);

        grid.StartSwipeItems.Add(new SwipeItem { Caption = "Edit" });
        // SwipeItemShowing can cancel swipe items per row: Milk gets none, and Bread gets the
        // single Edit item. GetRowHandle finds each row's handle under the current descending
        // sort.
        grid.SwipeItemShowing += (s, e) => e.Cancel = e.Item == lines[0];
        Assert.Empty(native.Swipe(grid.GetRowHandle(0), isStart: true));
        Assert.Single(native.Swipe(grid.GetRowHandle(1), isStart: true));
    }

    [Fact]
    public void EditorSavesConvertedValueAndKeepsInvalidOne() {
        // Set before Show. In Tap mode a cell tap opens an editor for that cell.
        grid.EditorShowMode = EditorShowMode.Tap;
        Show();
        string error = null;
        grid.ValidationError += (s, e) => error = e.ErrorContent;
        // Tapping Milk's Qty cell opens an Entry as the grid's editor.
        native.PerformTap(0, 1);
        var entry = Assert.IsType<Entry>(grid.Editor);
        // This text does not convert to decimal. Tapping another cell then raises ValidationError
        // and keeps the editor on row 0.
        entry.Text = "abc";
        native.PerformTap(1, 1);
        Assert.NotNull(error);
        Assert.True(grid.IsEditing);
        Assert.Equal(0, grid.EditRowHandle);

        // "7" converts, so the next tap saves 7 into Milk's Qty and opens the editor on Bread's
        // Name cell, which shows Bread.
        entry.Text = 7.ToString();
        native.PerformTap(1, 0);
        Assert.Equal(7m, lines[0].Qty);
        Assert.Equal(1, grid.EditRowHandle);
        Assert.Equal("Bread", ((Entry)grid.Editor).Text);
    }

    [Fact]
    public void DetailFormsOpenOverTheGridAndSaveThroughValidateAndSave() {
        // ShowOnPage gives the grid a navigation page for the forms to open on.
        var navigation = ShowOnPage();
        ValidateItemEventArgs saved = null;
        grid.ValidateAndSave += (s, e) => saved = e;
        grid.DetailFormTemplate = new DataTemplate(() => new ContentPage { Title = "Line" });
        // The detail page comes from DetailFormTemplate and gets a DetailFormViewModel whose Item
        // is the row's source item.
        grid.ShowDetailForm(1);
        Assert.Equal("Line", navigation.CurrentPage.Title);
        Assert.Same(lines[1], ((DetailFormViewModel)navigation.CurrentPage.BindingContext).Item);

        // The edit form is a DetailEditFormPage holding a data form named dataFormView. Its
        // platform view takes typed input through Act.
        grid.ShowDetailEditForm(1);
        var page = Assert.IsType<Editors.DetailEditFormPage>(navigation.CurrentPage);
        var form = (global::Android.Stubs.IScreenView)page.FindByName<DataForm.DataFormView>("dataFormView").Handler.PlatformView;
        Assert.True(form.Act("type", new[] { "Qty", "4" }));
        ((IButtonController)page.SaveButton).SendClicked();
        Assert.Equal((1, DataChangeType.Edit), (saved.SourceIndex, saved.DataChangeType));
        Assert.Equal("Bread|" + 4m.ToString("N3"), Rows()[1]);
        Assert.Equal("Line", navigation.CurrentPage.Title);
    }

    [Fact]
    public void FilteringFormOpensOverTheGridWithItsFilteringContext() {
        ShowOnPage();
        // The template gives the filtering form a numeric range item on Qty.
        grid.FilteringUITemplate = new DataTemplate(() => new Editors.FilterNumericRangeItem { FieldName = "Qty" });
        Controls.BottomSheet sheet = null;
        FilteringUIFormViewModel viewModel = null;
        // FilteringUIFormShowing hands out the form, here a BottomSheet, and its view model.
        grid.FilteringUIFormShowing += (s, e) => (sheet, viewModel) = ((Controls.BottomSheet)e.Form, e.ViewModel);
        grid.ShowFilteringUIForm();
        Assert.Equal(Controls.BottomSheetState.HalfExpanded, sheet.State);
        // The view model shares the grid's own FilteringContext. The range item's bounds are the
        // smallest and largest Qty, 1 and 2.5.
        Assert.Same(grid.FilteringContext, viewModel.FilteringContext);
        var range = ((IVisualTreeElement)sheet).GetVisualTreeDescendants().OfType<Editors.FilterNumericRangeItem>().Single();
        Assert.Equal((1m, 2.5m), (range.FilterModel.Minimum, range.FilterModel.Maximum));
    }
}
