/*
 * Tests the chip groups against their Android chip group view. Connect creates the handler, and
 * NativeChips picks the native chips out of the group's item views. Each test taps chips or remove
 * icons and checks selection, events, the native checked state and the bound items.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Platform;
using Native = DevExpress.Android.Editors;

namespace DevExpress.Maui.Editors.Tests;

public class ChipsTests {
    static Native.ChipGroup Connect(ChipGroup group) => (Native.ChipGroup)group.ToHandler(Host.Context).PlatformView;
    /// <summary>The native chips the group shows, in order.</summary>
    static Native.Chip[] NativeChips(Native.ChipGroup group)
        => group.ItemViews.OfType<Core.Android.Internal.DXViewContainer>().Select(c => (Native.Chip)c.PlatformView).ToArray();

    [Fact]
    public void ChoiceChipGroupTapRaisesTapAndSelectsOneChip() {
        // The chips are given directly, so SelectedItem is the Chip object itself.
        var group = new ChoiceChipGroup { Chips = { new Chip { Text = "Cash" }, new Chip { Text = "Card" } } };
        var chips = NativeChips(Connect(group));
        int tapped = 0, chipTapped = 0, changed = 0;
        group.Chips[1].Tap += (s, e) => chipTapped++;
        group.ChipTap += (s, e) => tapped++;
        group.SelectionChanged += (s, e) => changed++;

        // Tapping a chip selects it and checks its native chip.
        Assert.True(chips[0].SimulateTap());
        Assert.Equal((0, group.Chips[0], true), (group.SelectedIndex, group.SelectedItem, chips[0].Checked));
        // Selecting chip 1 unchecks chip 0, leaving one choice at a time.
        chips[1].SimulateTap();
        Assert.Equal((1, group.Chips[1], false, true), (group.SelectedIndex, group.SelectedItem, chips[0].Checked, chips[1].Checked));
        // ChipTap counts both taps, chip 1's own Tap counts only its tap, and SelectionChanged
        // counts both selections.
        Assert.Equal((2, 1, 2), (tapped, chipTapped, changed));
    }

    [Fact]
    public void ChoiceChipGroupSelectedChipStaysSelectedOnTapUnlessDeselectIsAllowed() {
        // A SelectedItem set before the handler exists shows as a checked native chip.
        var group = new ChoiceChipGroup { ItemsSource = new[] { "Cash", "Card" }, SelectedItem = "Card" };
        var chips = NativeChips(Connect(group));
        Assert.Equal((1, true), (group.SelectedIndex, chips[1].Checked));
        // Without AllowDeselect, tapping the selected chip keeps it selected. With it, the tap
        // clears the selection to index -1.
        chips[1].SimulateTap();
        Assert.Equal("Card", group.SelectedItem);
        group.AllowDeselect = true;
        chips[1].SimulateTap();
        Assert.Equal((-1, null, false), (group.SelectedIndex, group.SelectedItem, chips[1].Checked));
    }

    [Fact]
    public void FilterChipGroupTapsAddAndRemoveSelectedItems() {
        var group = new FilterChipGroup { ItemsSource = new[] { "Milk", "Bread", "Tea" } };
        var chips = NativeChips(Connect(group));
        // Filter chips toggle: each tap adds or removes its item. Selection keeps tap order,
        // giving Milk and Tea, then Tea alone.
        chips[0].SimulateTap();
        chips[2].SimulateTap();
        Assert.Equal(new object[] { "Milk", "Tea" }, group.SelectedItems.Cast<object>());
        chips[0].SimulateTap();
        Assert.Equal(new object[] { "Tea" }, group.SelectedItems.Cast<object>());
        Assert.Equal((false, true), (chips[0].Checked, chips[2].Checked));
    }

    [Fact]
    public void InputChipGroupRemoveIconRemovesTheChipAndItsItem() {
        var items = new ObservableCollection<string> { "4600123", "4600456" };
        var group = new InputChipGroup { ItemsSource = items };
        // The editor is not in the group's tree: on the phone it takes the application's context.
        group.InnerEditor.ToHandler(Host.Context);
        var native = Connect(group);
        object removed = null;
        group.ChipRemoveIconClicked += (s, e) => removed = e.Item;

        // The remove icon raises ChipRemoveIconClicked with the item and removes it from the
        // ObservableCollection. The native chips are rebuilt to match.
        Assert.True(NativeChips(native)[0].SimulateRemoveIconTap());
        Assert.Equal("4600123", removed);
        Assert.Equal(new[] { "4600456" }, items);
        Assert.Equal(new[] { "4600456" }, NativeChips(native).Select(c => c.Text));
        // ItemViews still holds two views with one chip left. The other view is no chip container,
        // and NativeChips skips it.
        Assert.Equal(2, native.ItemViews.Count);
    }
}
