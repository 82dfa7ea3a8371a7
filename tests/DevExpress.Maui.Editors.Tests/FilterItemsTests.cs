/*
 * Checks that filter items bound to a DataGridView's FilteringContext change the grid's visible
 * rows, whether driven through their native Android views or set through their filter models and
 * the grid's FilterString. xUnit makes a new class instance per test, so each test gets its own
 * grid of four goods with one Name column. Show binds an item to that context, puts it on screen
 * through Host and returns the native view of the requested type inside it. The test then taps,
 * types or sets values and compares Rows() with the names expected in source order.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Maui.Core;
using DevExpress.Maui.DataGrid;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Platform;
using Native = DevExpress.Android.Editors;
using NativeGrid = DevExpress.Android.Grid.GridView;
using static DevExpress.Maui.Editors.Tests.Host;

namespace DevExpress.Maui.Editors.Tests;

/// <summary>Filter items bound to a grid's filtering context, acted on through their native views: the grid's rows follow.</summary>
public class FilterItemsTests {
    /// <summary>
    /// Each property feeds one kind of item: City feeds lists, radios and chips, Price the numeric
    /// range, Date the date range, and InStock the check and switch items.
    /// </summary>
    public class Good {
        public string Name { get; set; }
        public string City { get; set; }
        public decimal Price { get; set; }
        public DateTime Date { get; set; }
        public bool InStock { get; set; }
    }

    /// <summary>
    /// The values are chosen so each filter leaves its own subset: Omsk appears twice, Kazan and
    /// Tomsk once each, prices run from 20 to 250 and dates from May 1 to June 20.
    /// </summary>
    readonly DataGridView grid = new() {
        ItemsSource = new ObservableCollection<Good> {
            new() { Name = "Milk", City = "Omsk", Price = 60, Date = new DateTime(2024, 5, 1), InStock = true },
            new() { Name = "Bread", City = "Tomsk", Price = 40, Date = new DateTime(2024, 5, 10), InStock = false },
            new() { Name = "Tea", City = "Omsk", Price = 250, Date = new DateTime(2024, 6, 1), InStock = true },
            new() { Name = "Salt", City = "Kazan", Price = 20, Date = new DateTime(2024, 6, 20), InStock = false },
        },
    };
    readonly NativeGrid native;

    public FilterItemsTests() {
        // Name is the only column, so column 0 in Rows() is always the good's name.
        grid.Columns.Add(new TextColumn { FieldName = "Name" });
        // The handler is created after the column is added, and the native grid is kept for Rows()
        // to read.
        native = (NativeGrid)grid.ToHandler(Host.Context).PlatformView;
    }
    /// <summary>
    /// Reads the visible rows top to bottom, so a filtered-out good simply drops out of the array.
    /// </summary>
    string[] Rows() => Enumerable.Range(0, native.RowCount).Select(r => native.GetCellText(r, 0)).ToArray();

    /// <summary>The item on a page of the app, bound to the grid's filtering context: the native view of its part of type T.</summary>
    T Show<T>(View item) where T : class {
        // Each item family has its own ContextProperty, and the switch picks one by base type. Any
        // view that is neither FilterItemBase nor FilterListPickerItemBase falls back to
        // FilterFormItemBase.
        item.SetValue(item switch { FilterItemBase => FilterItemBase.ContextProperty, FilterListPickerItemBase => FilterListPickerItemBase.ContextProperty, _ => FilterFormItemBase.ContextProperty }, grid.FilteringContext);
        Host.Show(item);
        return NativeInside<T>(item);
    }

    [Fact]
    public void CheckItemTapCyclesOutOfStockInStockAndAll() {
        var item = new FilterCheckItem { FieldName = "InStock" };
        var ripple = Show<Microsoft.Maui.Platform.ContentViewGroup>(item);
        // The first touch shows only out-of-stock goods (Bread, Salt), the second only in-stock
        // ones (Milk, Tea), and the third clears the filter.
        ripple.SimulateTouch();
        Assert.Equal(new[] { "Bread", "Salt" }, Rows());
        ripple.SimulateTouch();
        Assert.Equal(new[] { "Milk", "Tea" }, Rows());
        ripple.SimulateTouch();
        Assert.Equal(new[] { "Milk", "Bread", "Tea", "Salt" }, Rows());
    }

    [Fact]
    public void CheckedListItemRowTapsCheckValuesAndTheGridShowsTheirRows() {
        var item = new FilterCheckedListItem { FieldName = "City" };
        var list = Show<DevExpress.Android.CollectionView.DXListViewNative>(item);
        // Values are listed alphabetically by default, so index 0 is Kazan, 1 is Omsk and 2 is
        // Tomsk.
        Assert.Equal(new[] { "Kazan", "Omsk", "Tomsk" }, item.FilterModel.FilterValues.Select(v => v.DisplayText));
        list.TapItem(1);
        Assert.Equal(new[] { "Milk", "Tea" }, Rows());
        list.TapItem(0);
        Assert.Equal(new[] { "Milk", "Tea", "Salt" }, Rows());
        // Tapping Omsk again unchecks it, leaving only Kazan, which is Salt.
        list.TapItem(1);
        Assert.Equal(new[] { "Salt" }, Rows());
    }

    [Fact]
    public void NumericRangeItemTypedBoundsKeepTheRowsBetween() {
        var item = new FilterNumericRangeItem { FieldName = "Price" };
        var from = Show<Native.NumericEdit>(item);
        // The bounds come from the data: the lowest price is 20 and the highest is 250.
        Assert.Equal((20m, 250m), (item.FilterModel.Minimum, item.FilterModel.Maximum));
        // Typing 50 into the From editor keeps the prices 60 and 250, so Milk and Tea remain.
        from.SimulateTextInput("50");
        var edit = Inside<NumericEdit>(item).First();
        Assert.Equal((50m, 50m), (edit.Value, item.FilterModel.From));
        Assert.Equal(new[] { "Milk", "Tea" }, Rows());
    }

    [Fact]
    public void SwitchItemTapShowsOnlyTheRowsWhereTheFieldIsTrue() {
        var item = new FilterSwitchItem { FieldName = "InStock" };
        var ripple = Show<Microsoft.Maui.Platform.ContentViewGroup>(item);
        ripple.SimulateTouch();
        Assert.Equal(new[] { "Milk", "Tea" }, Rows());
        ripple.SimulateTouch();
        Assert.Equal(4, Rows().Length);
    }

    [Fact]
    public void RadioListItemRowTapChoosesOneValue() {
        var item = new FilterRadioListItem { FieldName = "City" };
        var list = Show<DevExpress.Android.CollectionView.DXListViewNative>(item);
        // Index 2 is Tomsk, whose only good is Bread.
        list.TapItem(2);
        Assert.Equal(new[] { "Bread" }, Rows());
        // With no FilterChanged handler, a binding on FilterExpression still gets the new filter.
        Assert.Equal("[City] = 'Tomsk'", item.FilterExpression?.ToString());
        // A radio tap replaces the value rather than adding to it, so Kazan alone leaves Salt.
        list.TapItem(0);
        Assert.Equal(new[] { "Salt" }, Rows());
    }

    [Fact]
    public void ChipGroupItemsChooseOneOrSeveralValuesByChipTaps() {
        var choice = new FilterChipGroupItem { FieldName = "City" };
        // Each chip sits inside a DXViewContainer among the ChipGroup's item views, and its
        // PlatformView is the native Chip.
        var chips = Show<Native.ChipGroup>(choice).ItemViews.OfType<Core.Android.Internal.DXViewContainer>().Select(c => (Native.Chip)c.PlatformView).ToArray();
        Assert.Equal(new[] { "Kazan", "Omsk", "Tomsk" }, chips.Select(c => c.Text));
        chips[1].SimulateTap();
        Assert.Equal(new[] { "Milk", "Tea" }, Rows());

        var several = new FilterCheckedChipGroupItem { FieldName = "Name" };
        var nameChips = Show<Native.ChipGroup>(several).ItemViews.OfType<Core.Android.Internal.DXViewContainer>().Select(c => (Native.Chip)c.PlatformView).ToArray();
        // Only Milk and Tea are offered, because the Omsk choice on the same context already
        // narrows the values of the other fields.
        Assert.Equal(new[] { "Milk", "Tea" }, nameChips.Select(c => c.Text));
        nameChips[1].SimulateTap();
        Assert.Equal(new[] { "Tea" }, Rows());
    }

    [Fact]
    public void DateRangeItemDatesKeepTheRowsBetween() {
        var item = new FilterDateRangeItem { FieldName = "Date" };
        Show<Native.DateEdit>(item);
        var dates = Inside<DateEdit>(item).ToArray();
        Assert.Equal((new DateTime(2024, 5, 1), new DateTime(2024, 6, 20)), (item.FilterModel.Minimum, item.FilterModel.Maximum));
        // An end date of June 1 drops Salt (June 20); the start date of May 5 then also drops Milk
        // (May 1).
        dates[1].Date = new DateTime(2024, 6, 1);
        Assert.Equal(new[] { "Milk", "Bread", "Tea" }, Rows());
        dates[0].Date = new DateTime(2024, 5, 5);
        Assert.Equal(new[] { "Bread", "Tea" }, Rows());
    }

    [Fact]
    public void ListValuesAndCountsFollowTheOtherFieldsFilterUnlessValuesOutOfFilterAreShown() {
        var cities = new FilterCheckedListItem { FieldName = "City", Context = grid.FilteringContext, FilterValuesSortMode = FilterValuesSortMode.PopularFirst };
        string Offered() => string.Join(" ", cities.FilterModel.FilterValues.Select(v => $"{v.DisplayText}:{v.Count}"));
        // PopularFirst puts Omsk, with its 2 goods, before Kazan and Tomsk, with 1 each.
        Assert.Equal("Omsk:2 Kazan:1 Tomsk:1", Offered());
        var inStock = new FilterSwitchItem { FieldName = "InStock", Context = grid.FilteringContext };
        inStock.FilterModel.Value = true;
        // In-stock goods are Milk and Tea, both from Omsk, so Kazan and Tomsk disappear.
        Assert.Equal("Omsk:2", Offered());
        cities.ShowValuesOutOfFilter = true;
        // Values outside the other filter come back with a count of 0.
        Assert.Equal("Omsk:2 Kazan:0 Tomsk:0", Offered());
        cities.FilterModel.SearchString = "sk";
        // "sk" matches Omsk and Tomsk but not Kazan.
        Assert.Equal("Omsk:2 Tomsk:0", Offered());
        // A new source, as a page's binding gives it after the items are bound, brings its values.
        grid.ItemsSource = new[] { new Good { City = "Minsk", InStock = true } };
        Assert.Equal("Minsk:1", Offered());
    }

    [Fact]
    public void ClearingTheGridsFilterOrResettingAnItemClearsOnlyWhatItShould() {
        var cities = new FilterCheckedListItem { FieldName = "City", Context = grid.FilteringContext };
        var inStock = new FilterSwitchItem { FieldName = "InStock", Context = grid.FilteringContext };
        // Index 1 in the default alphabetical order is Omsk.
        cities.FilterModel.SelectedFilterValues.Add(cities.FilterModel.FilterValues[1]);
        inStock.FilterModel.Value = true;
        Assert.Equal(new[] { "Milk", "Tea" }, Rows());
        inStock.ResetFilterCommand.Execute(null);
        // The reset removes only the InStock condition, and the city condition stays in the grid's
        // string.
        Assert.Equal((false, "[City] = 'Omsk'"), (inStock.FilterModel.Value, grid.FilterString));
        grid.ClearFilter();
        Assert.Empty(cities.FilterModel.SelectedFilterValues);
        Assert.Equal(4, Rows().Length);
    }

    [Fact]
    public void ItemsTakeTheirStateFromAFilterTheGridWasGiven() {
        var cities = new FilterCheckedListItem { FieldName = "City", Context = grid.FilteringContext };
        var price = new FilterNumericRangeItem { FieldName = "Price", Context = grid.FilteringContext };
        // The grid's string is read back into both items: Omsk and Kazan are selected, From is 30
        // and To stays empty.
        grid.FilterString = "([City] = 'Omsk' Or [City] = 'Kazan') And [Price] >= 30";
        Assert.Equal(new[] { "Kazan", "Omsk" }, cities.FilterModel.SelectedFilterValues.Select(v => v.DisplayText).Order());
        Assert.Equal((30m, (decimal?)null), (price.FilterModel.From, price.FilterModel.To));
        cities.SelectAllWhenFilterIsNull = true;
        cities.FilterModel.ResetFilter();
        // With the price filter still on, only Milk, Bread and Tea (prices of 30 or more) pass, so
        // resetting selects just their cities, Omsk and Tomsk, and Kazan is left out.
        Assert.Equal(new[] { "Omsk", "Tomsk" }, cities.FilterModel.SelectedFilterValues.Select(v => v.DisplayText));
        Assert.Equal("[Price] >= 30", grid.FilterString);
    }

    [Fact]
    public void CheckedListPickerItemOpensAPageOfValuesWhoseCheckedOnesShowAsChips() {
        var item = new FilterCheckedListPickerItem { FieldName = "City" };
        // The touch pushes a page of values onto the item's Navigation, and NavigationStack[^1] is
        // that page.
        Show<Microsoft.Maui.Platform.ContentViewGroup>(item).SimulateTouch();
        var list = NativeInside<DevExpress.Android.CollectionView.DXListViewNative>(item.Navigation.NavigationStack[^1]);
        list.TapItem(0);
        list.TapItem(2);
        // Kazan and Tomsk give Salt and Bread, which Rows() lists in source order.
        Assert.Equal(new[] { "Bread", "Salt" }, Rows());
        var chips = Inside<ChipGroup>(item).First();
        Assert.Equal(new[] { "Kazan", "Tomsk" }, chips.Chips.Select(c => c.Text));
    }

    [Fact]
    public void RadioListPickerItemClosesOnTheValueTappedAndShowsIt() {
        var item = new FilterRadioListPickerItem { FieldName = "City" };
        Show<Microsoft.Maui.Platform.ContentViewGroup>(item).SimulateTouch();
        NativeInside<DevExpress.Android.CollectionView.DXListViewNative>(item.Navigation.NavigationStack[^1]).TapItem(1);
        Assert.Equal(new[] { "Milk", "Tea" }, Rows());
        // After the tap the picker page has been popped, leaving only the starting page.
        Assert.Single(item.Navigation.NavigationStack);
        Assert.Contains("Omsk", Inside<Label>(item).Select(l => l.Text));
    }
}
