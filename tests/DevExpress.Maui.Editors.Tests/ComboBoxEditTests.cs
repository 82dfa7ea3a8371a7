/*
 * Tests the combo box against its Android view. Create builds one over Milk, Bread and Mint shown
 * by Name, and ShownRows counts the rows its drop-down list shows. Each test simulates taps,
 * typing or picks and checks selection, filtering and whether the list is open.
 */
using System.Collections.Generic;
using DevExpress.Maui.Core;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Platform;
using Native = DevExpress.Android.Editors;

namespace DevExpress.Maui.Editors.Tests;

public class ComboBoxEditTests {
    /// <summary>
    /// Shared item type, which the autocomplete tests reuse.
    /// </summary>
    public class Good {
        public string Name { get; set; }
    }
    static readonly Good Milk = new() { Name = "Milk" }, Bread = new() { Name = "Bread" }, Mint = new() { Name = "Mint" };

    static (ComboBoxEdit, Native.ComboBoxEdit) Create() {
        var edit = new ComboBoxEdit { ItemsSource = new List<Good> { Milk, Bread, Mint }, DisplayMember = "Name" };
        return (edit, (Native.ComboBoxEdit)edit.ToHandler(Host.Context).PlatformView);
    }
    static int ShownRows(Native.ComboBoxEdit native) => ((DevExpress.Android.CollectionView.DXListViewNative)native.DropDownList).ShownViews.Count;

    [Fact]
    public void PickingAnItemInTheDropDownSelectsItAndCloses() {
        var (edit, native) = Create();
        int changed = 0;
        edit.SelectionChanged += (s, e) => changed++;
        // A tap opens the drop-down with all three items.
        Assert.True(native.SimulateTap());
        Assert.True(edit.IsDropDownOpen);
        Assert.Equal(3, ShownRows(native));

        // Picking row 1 selects Bread and raises SelectionChanged once. It also closes the list on
        // both the editor and the native view.
        Assert.True(native.SimulatePickItem(1));
        Assert.Equal((Bread, 1, 1), (edit.SelectedItem, edit.SelectedIndex, changed));
        Assert.False(edit.IsDropDownOpen);
        Assert.False(native.IsDropDownShown);
        Assert.Equal(("Bread", "Bread"), (native.DisplayText, edit.DisplayText));
    }

    [Fact]
    public void TypedFilterTextNarrowsTheItemsOnlyWhenFilteringIsOn() {
        var (edit, native) = Create();
        // Typing is refused while IsFilterEnabled is off.
        Assert.False(native.SimulateTextInput("Mi"));
        edit.IsFilterEnabled = true;
        Assert.True(native.SimulateTextInput("Mi"));
        Assert.Equal("Mi", edit.FilterText);
        Assert.Equal(2, ShownRows(native));
        // Row 1 of the filtered list (Milk, Mint) is Mint, yet SelectedIndex is its index in the
        // full source, 2.
        Assert.True(native.SimulatePickItem(1));
        Assert.Equal((Mint, 2), (edit.SelectedItem, edit.SelectedIndex));

        // With Contains, no item holds "xyz", and the list shows one empty item.
        edit.FilterCondition = DataFilterCondition.Contains;
        native.SimulateTextInput("xyz");
        Assert.True(edit.HasEmptyItem);
        Assert.Equal(1, ShownRows(native));
    }

    [Fact]
    public void SelectedIndexSetBeforeItemsIsAppliedWhenTheyCome() {
        // The index is kept until items come, then it resolves to the third item.
        var edit = new ComboBoxEdit { SelectedIndex = 2 };
        Assert.Null(edit.SelectedItem);
        edit.ItemsSource = new List<Good> { Milk, Bread, Mint };
        Assert.Equal(Mint, edit.SelectedItem);
    }
}
