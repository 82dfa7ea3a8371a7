using System;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Maui.Core;
using DevExpress.Maui.DataGrid;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Hosting;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Platform;
using Native = DevExpress.Android.Editors;
using NativeGrid = DevExpress.Android.Grid.GridView;

namespace DevExpress.Maui.Editors.Tests;

/// <summary>Filter items bound to a grid's filtering context, acted on through their native views: the grid's rows follow.</summary>
public class FilterItemsTests {
    public class Good {
        public string Name { get; set; }
        public string City { get; set; }
        public decimal Price { get; set; }
        public DateTime Date { get; set; }
        public bool InStock { get; set; }
    }

    readonly DataGridView grid = new() {
        ItemsSource = new ObservableCollection<Good> {
            new() { Name = "Milk", City = "Omsk", Price = 60, Date = new DateTime(2024, 5, 1), InStock = true },
            new() { Name = "Bread", City = "Tomsk", Price = 40, Date = new DateTime(2024, 5, 10), InStock = false },
            new() { Name = "Tea", City = "Omsk", Price = 250, Date = new DateTime(2024, 6, 1), InStock = true },
            new() { Name = "Salt", City = "Kazan", Price = 20, Date = new DateTime(2024, 6, 20), InStock = false },
        },
    };
    readonly NativeGrid native;

    static FilterItemsTests() => AndroidHandlers.Register(Host.Context.Services.GetRequiredService<IMauiHandlersFactory>());
    public FilterItemsTests() {
        grid.Columns.Add(new TextColumn { FieldName = "Name" });
        native = (NativeGrid)grid.ToHandler(Host.Context).PlatformView;
    }
    string[] Rows() => Enumerable.Range(0, native.RowCount).Select(r => native.GetCellText(r, 0)).ToArray();

    /// <summary>The item on the screen, bound to the grid's filtering context: the native view of its part of type T.</summary>
    T Show<T>(View item) where T : class {
        item.SetValue(item is FilterItemBase ? FilterItemBase.ContextProperty : FilterFormItemBase.ContextProperty, grid.FilteringContext);
        item.ToHandler(Host.Context);
        return ((IVisualTreeElement)item).GetVisualTreeDescendants().Select(e => (e as IElement)?.Handler?.PlatformView).OfType<T>().First();
    }

    [Fact]
    public void CheckItemTapCyclesOutOfStockInStockAndAll() {
        var item = new FilterCheckItem { FieldName = "InStock" };
        var ripple = Show<Microsoft.Maui.Platform.ContentViewGroup>(item);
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
        Assert.Equal(new[] { "Kazan", "Omsk", "Tomsk" }, item.FilterModel.FilterValues.Select(v => v.DisplayText));
        list.TapItem(1);
        Assert.Equal(new[] { "Milk", "Tea" }, Rows());
        list.TapItem(0);
        Assert.Equal(new[] { "Milk", "Tea", "Salt" }, Rows());
        list.TapItem(1);
        Assert.Equal(new[] { "Salt" }, Rows());
    }

    [Fact]
    public void NumericRangeItemTypedBoundsKeepTheRowsBetween() {
        var item = new FilterNumericRangeItem { FieldName = "Price" };
        var from = Show<Native.NumericEdit>(item);
        Assert.Equal((20m, 250m), (item.FilterModel.Minimum, item.FilterModel.Maximum));
        from.SimulateTextInput("50");
        var edit = ((IVisualTreeElement)item).GetVisualTreeDescendants().OfType<NumericEdit>().First();
        Assert.Equal((50m, 50m), (edit.Value, item.FilterModel.From));
        Assert.Equal(new[] { "Milk", "Tea" }, Rows());
    }
}
