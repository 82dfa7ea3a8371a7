using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Maui.Core;
using DevExpress.Maui.DataGrid;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Platform;
using NativeGrid = DevExpress.Android.Grid.GridView;

namespace DevExpress.Maui.Editors.Tests;

public class FilterItemsTests {
    public class Good {
        public string Name { get; set; }
        public string City { get; set; }
        public decimal Price { get; set; }
        public bool InStock { get; set; }
    }

    readonly DataGridView grid = new() {
        ItemsSource = new ObservableCollection<Good> {
            new() { Name = "Milk", City = "Omsk", Price = 60, InStock = true },
            new() { Name = "Bread", City = "Tomsk", Price = 40, InStock = false },
            new() { Name = "Tea", City = "Omsk", Price = 250, InStock = true },
            new() { Name = "Salt", City = "Kazan", Price = 20, InStock = true },
        },
    };
    readonly NativeGrid native;

    public FilterItemsTests() {
        grid.Columns.Add(new TextColumn { FieldName = "Name" });
        native = (NativeGrid)grid.ToHandler(Host.Context).PlatformView;
    }
    string[] Rows() => Enumerable.Range(0, native.RowCount).Select(r => native.GetCellText(r, 0)).ToArray();
    T Bind<T>(T item, string fieldName) where T : BindableObject {
        item.SetValue(FilterItemBase.FieldNameProperty.DeclaringType == typeof(FilterItemBase) && item is FilterItemBase ? FilterItemBase.FieldNameProperty : FilterFormItemBase.FieldNameProperty, fieldName);
        return item;
    }

    [Fact]
    public void CheckItemModelFiltersTheGrid() {
        var item = new FilterCheckItem { FieldName = "InStock", Context = grid.FilteringContext };
        item.FilterModel.Value = false;
        Assert.Equal(new[] { "Bread" }, Rows());
        item.FilterModel.Value = null;
        Assert.Equal(4, Rows().Length);
    }
}
