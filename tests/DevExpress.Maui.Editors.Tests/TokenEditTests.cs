/*
 * Exercises the Android TokenEdit and AutoCompleteTokenEdit. The tests pick items in the native
 * combo box or type into the chips' inner editor. They then compare the MAUI selection
 * (SelectedItems, SelectedIndexes, Text, ItemsSource) with the texts on the native chips.
 * ChipTexts reads each chip either as the item view itself or as the first child of a wrapping
 * view group, and drops views with no chip text.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Platform;
using Native = DevExpress.Android.Editors;
using Good = DevExpress.Maui.Editors.Tests.ComboBoxEditTests.Good;

namespace DevExpress.Maui.Editors.Tests;

public class TokenEditTests {
    /// <summary>
    /// The same instances come back from every Goods call, so selections compare against these
    /// objects by reference.
    /// </summary>
    static readonly Good Milk = new() { Name = "Milk" }, Bread = new() { Name = "Bread" }, Mint = new() { Name = "Mint" };
    static List<Good> Goods() => new() { Milk, Bread, Mint };
    static IEnumerable<string> ChipTexts(ChipGroup chips) =>
        ((Native.ChipGroup)chips.Handler.PlatformView).ItemViews.Select(v => (v as Native.Chip ?? ((global::Android.Views.ViewGroup)v).GetChildAt(0) as Native.Chip)?.Text).Where(t => t != null);

    [Fact]
    public void PickedItemsBecomeTokensAndAPickOfATokensItemRemovesIt() {
        var edit = new TokenEdit { ItemsSource = Goods(), DisplayMember = "Name" };
        var native = (Native.ComboBoxEdit)edit.ToHandler(Host.Context).PlatformView;
        int changed = 0;
        edit.SelectionChanged += (s, e) => changed++;
        // A tap opens the drop-down; each pick then toggles one item, and the drop-down stays open
        // between picks.
        Assert.True(native.SimulateTap());
        Assert.True(native.SimulatePickItem(0));
        Assert.True(native.SimulatePickItem(2));
        Assert.Equal(new[] { Milk, Mint }, edit.SelectedItems.Cast<Good>());
        Assert.Equal(new[] { 0, 2 }, edit.SelectedIndexes);
        Assert.Equal(new[] { "Milk", "Mint" }, ChipTexts(edit.Chips));
        Assert.True(edit.IsDropDownOpen);

        // Picking an item that is already a token removes it, so Milk goes and only Mint's chip is
        // left; three picks give three SelectionChanged events.
        Assert.True(native.SimulatePickItem(0));
        Assert.Equal(new[] { Mint }, edit.SelectedItems.Cast<Good>());
        Assert.Equal(new[] { "Mint" }, ChipTexts(edit.Chips));
        Assert.Equal(3, changed);
    }

    [Fact]
    public void SelectedIndexesSelectTheirItemsAndANewItemsSourceClearsThem() {
        var edit = new TokenEdit { ItemsSource = Goods() };
        // Adding index 1 selects the item at that position, Bread, with no handler involved.
        edit.SelectedIndexes.Add(1);
        Assert.Equal(new[] { Bread }, edit.SelectedItems.Cast<Good>());
        // A new list, even one holding the same items, leaves SelectedItems null rather than
        // empty.
        edit.ItemsSource = Goods();
        Assert.Null(edit.SelectedItems);
    }

    [Fact]
    public void TypedTextGetsSuggestionsAndAPickAddsAToken() {
        var edit = new AutoCompleteTokenEdit { DisplayMember = "Name", ItemsSourceProvider = new FilteredItemsSourceProvider { ItemsSource = Goods() } };
        // The chips' editor is not in the editor's tree: on the phone it takes the application's context.
        var typing = (Native.TextEditBase)edit.Chips.InnerEditor.ToHandler(Host.Context).PlatformView;
        var native = (Native.AutoCompleteEdit)edit.ToHandler(Host.Context).PlatformView;
        // Typing "mi" filters the provider's list down to Milk and Mint and opens the drop-down;
        // index 1 of that filtered list is Mint.
        Assert.True(typing.SimulateTextInput("mi"));
        Assert.Equal("mi", edit.Text);
        Assert.Equal(new[] { Milk, Mint }, edit.ItemsSource.Cast<Good>());
        Assert.True(edit.IsDropDownOpen);

        Assert.True(native.SimulatePickItem(1));
        Assert.Equal(new[] { Mint }, edit.SelectedItems.Cast<Good>());
        Assert.Equal(new[] { "Mint" }, ChipTexts(edit.Chips));
    }
}
