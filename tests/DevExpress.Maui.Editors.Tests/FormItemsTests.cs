/*
 * Tests form items, list pickers, the combo box in page mode and the non-native date edit popup,
 * each placed on a navigation page by Host.Show. Input goes through native views: a simulated
 * touch on an item's ripple view group, taps on the native list a picker shows, and native clicks
 * on buttons found by their text. The tests then check MAUI properties, raised events, the state
 * of the picker's container and the navigation stack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Maui.CollectionView;
using DevExpress.Maui.Controls;
using DevExpress.Maui.Core;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using NativeList = DevExpress.Android.CollectionView.DXListViewNative;
using NativeRipple = DevExpress.Maui.Editors.Android.Internal.DXRippleEffectViewGroup;
using static DevExpress.Maui.Editors.Tests.Host;

namespace DevExpress.Maui.Editors.Tests;

public class FormItemsTests {
    /// <summary>A finger on the item's row.</summary>
    static bool Tap(FormItemBase item) => ((NativeRipple)((View)((IVisualTreeElement)item).GetVisualChildren().Single()).Handler.PlatformView).SimulateTouch();
    /// <summary>
    /// Returns the native list of the one collection view inside the container.
    /// </summary>
    static NativeList List(object container) => (NativeList)Inside<DXCollectionView>(container).Single().Handler.PlatformView;
    /// <summary>
    /// Clicks the native view of the single button whose text matches exactly; Single throws when
    /// none or several match.
    /// </summary>
    static void Click(object container, string text) => ((DevExpress.Android.Editors.SimpleButton)Inside<SimpleButton>(container).Single(b => b.Text == text).Handler.PlatformView).PerformClick();
    /// <summary>
    /// The items source shared by every test in the class.
    /// </summary>
    static readonly List<string> Goods = new() { "Milk", "Bread", "Mint" };

    [Fact]
    public void TappingAFormItemRaisesTapThenItsCommandUnlessHandled() {
        var item = new FormItem { Text = "Milk", Detail = "1 l", AllowTap = true, TapCommandParameter = "milk" };
        Show(item);
        var taps = new List<object>();
        item.TapCommand = new Command(p => taps.Add(p));
        item.Tap += (s, e) => taps.Add("tap");
        Assert.True(Tap(item));
        // Tap is raised first, and TapCommand then runs with its parameter.
        Assert.Equal(new object[] { "tap", "milk" }, taps);

        // This handler marks the tap handled, so the next tap adds only the first handler's entry
        // and skips the command, making three entries in all.
        item.Tap += (s, e) => e.Handled = true;
        Tap(item);
        Assert.Equal(3, taps.Count);
        item.AllowTap = false;
        // With AllowTap false, the touch is not taken.
        Assert.False(Tap(item));
    }

    [Fact]
    public void TappingACheckItemMovesItsValueOnThroughIndeterminateWhenAllowed() {
        var item = new FormCheckItem { Text = "Milk", AllowIndeterminateInput = true };
        Show(item);
        var editor = Inside<CheckEdit>(item).Single();
        // Allowing indeterminate input makes taps cycle through false, true, null and false again,
        // and the check editor follows each value.
        Tap(item);
        Assert.Equal((true, true), (item.IsChecked, editor.IsChecked));
        Tap(item);
        Assert.Null(item.IsChecked);
        Tap(item);
        Assert.False(item.IsChecked);
        // A value set on the item from code reaches the editor too.
        item.IsChecked = true;
        Assert.True(editor.IsChecked);
    }

    [Fact]
    public void SwitchItemFollowsTapsAndItsSwitchBothWays() {
        var item = new FormSwitchItem { Text = "Bread" };
        Show(item);
        var toggle = Inside<Switch>(item).Single();
        // A tap turns both the item and its switch on, and turning the switch off turns the item
        // off.
        Tap(item);
        Assert.Equal((true, true), (item.IsToggled, toggle.IsToggled));
        toggle.IsToggled = false;
        Assert.False(item.IsToggled);
    }

    [Theory]
    [InlineData(PickerShowMode.Page)]
    [InlineData(PickerShowMode.Popup)]
    [InlineData(PickerShowMode.BottomSheet)]
    public void ListPickerPicksAnItemInItsShowModeAndCloses(PickerShowMode mode) {
        var item = new FormListPickerItem { Text = "Good", ItemsSource = Goods, PickerShowMode = mode, PickerTitle = "Goods" };
        var navigation = Show(item);
        object container = null;
        item.PickerShowing += (s, e) => container = e.Container;
        Assert.True(Tap(item));
        // Each mode has its own container: Page pushes a page titled with PickerTitle, Popup opens
        // a popup, and BottomSheet fully expands a sheet.
        Assert.True(mode switch {
            PickerShowMode.Page => navigation.CurrentPage == container && ((Page)container).Title == "Goods",
            PickerShowMode.Popup => ((DXPopup)container).IsOpen,
            _ => ((BottomSheet)container).State == BottomSheetState.FullExpanded,
        });
        var list = List(container);
        // All three goods are shown as rows.
        Assert.Equal(3, list.ShownViews.Count);

        // Row 1 is Bread. Picking it closes the container: the page is popped back to a stack of
        // one, the popup closes, or the sheet hides.
        list.TapItem(1);
        Assert.Equal("Bread", item.SelectedItem);
        Assert.False(item.ContainerTracker.IsOpened);
        Assert.True(mode switch {
            PickerShowMode.Page => navigation.Navigation.NavigationStack.Count == 1,
            PickerShowMode.Popup => !((DXPopup)container).IsOpen,
            _ => ((BottomSheet)container).State == BottomSheetState.Hidden,
        });
        // The item then shows the picked text in a visible label.
        Assert.Contains(Inside<Label>(item), l => l.Text == "Bread" && l.IsVisible);
    }

    [Fact]
    public void ComboBoxInPageModeShowsItsListOnAPageAndPicksThere() {
        var edit = new ComboBoxEdit { ItemsSource = Goods, PickerShowMode = DropDownShowMode.Page, LabelText = "Good" };
        var navigation = Show(edit);
        var native = (DevExpress.Android.Editors.ComboBoxEdit)edit.Handler.PlatformView;
        Assert.True(native.SimulateTap());
        // Page mode pushes a page titled with LabelText and opens the drop-down without creating
        // the native drop-down list.
        Assert.Equal((2, "Good", true, false), (navigation.Navigation.NavigationStack.Count, navigation.CurrentPage.Title, edit.IsDropDownOpen, native.DropDownList != null));

        // Row 2 is Mint; picking it selects Mint, pops the page and closes the drop-down.
        List(navigation.CurrentPage).TapItem(2);
        Assert.Equal(("Mint", 1, false), (edit.SelectedItem, navigation.Navigation.NavigationStack.Count, edit.IsDropDownOpen));
        Assert.Equal("Mint", native.DisplayText);
    }

    [Fact]
    public void DateEditWithoutNativePickerPicksInItsCalendarPopupOnOkAndCancelLeavesTheDate() {
        var edit = new DateEdit { Date = new DateTime(2024, 5, 3), MaxDate = new DateTime(2024, 5, 20) };
        Show(edit);
        var native = (DevExpress.Android.Editors.DateEdit)edit.Handler.PlatformView;
        Assert.True(native.SimulateTap());
        // Without the native picker, the date edit opens a popup holding a calendar.
        var popup = (DXPopup)((Internal.AdvancedDatePickerListener)native.DatePickerListener).DialogWrapper.Popup;
        Assert.True(popup.IsOpen && edit.IsPickerShown);
        var calendar = Inside<DXCalendar>(popup).Single();
        var picker = (DevExpress.Android.Editors.Pickers.DateEditPicker)calendar.Handler.PlatformView;
        // 21 May is past MaxDate, which is 20 May, so the calendar refuses it; 17 May is accepted.
        Assert.False(picker.SimulatePick(new DateTime(2024, 5, 21)));
        Assert.True(picker.SimulatePick(new DateTime(2024, 5, 17)));
        // Cancel drops the pick and closes the popup, so the date stays 3 May.
        Click(popup, "CANCEL");
        Assert.Equal((new DateTime(2024, 5, 3), false), (edit.Date, edit.IsPickerShown));

        native.SimulateTap();
        // Reopening resets the calendar to the edit's date, not to the dropped pick.
        Assert.Equal(new DateTime(2024, 5, 3), calendar.SelectedDate);
        picker.SimulatePick(new DateTime(2024, 5, 17));
        // A pick commits only on OK.
        Assert.Equal(new DateTime(2024, 5, 3), edit.Date);
        Click(popup, "OK");
        Assert.Equal((new DateTime(2024, 5, 17), false, false), (edit.Date, popup.IsOpen, edit.IsPickerShown));
    }

    [Fact]
    public void MultipleSelectionWaitsForApplyAndCancelDropsThePicks() {
        var item = new FormListPickerItem { ItemsSource = Goods, IsMultipleSelectionEnabled = true, PickerShowMode = PickerShowMode.BottomSheet };
        Show(item);
        object sheet = null;
        item.PickerShowing += (s, e) => sheet = e.Container;
        Tap(item);
        List(sheet).TapItem(0);
        List(sheet).TapItem(2);
        // In multiple-selection mode, picks stay pending until Apply.
        Assert.Null(item.SelectedItems);
        Click(sheet, "Cancel");
        Assert.Null(item.SelectedItems);

        Tap(item);
        // Cancel dropped the earlier picks of Milk and Mint, so tapping Mint again selects only
        // Mint, and Apply commits just that.
        List(sheet).TapItem(2);
        Click(sheet, "Apply");
        Assert.Equal(new object[] { "Mint" }, item.SelectedItems.Cast<object>());
        Assert.Equal(BottomSheetState.Hidden, ((BottomSheet)sheet).State);
        // The selection appears as a single chip.
        Assert.Equal("Mint", Inside<Chip>(item).Single().Text);
    }

    [Fact]
    public void ClearButtonShowsWithASelectionAndClearsIt() {
        var item = new FormListPickerItem { ItemsSource = Goods };
        Show(item);
        // No button is visible while nothing is selected.
        Assert.DoesNotContain(Inside<SimpleButton>(item), b => b.IsVisible);
        item.SelectedItem = "Milk";
        var clear = Inside<SimpleButton>(item).Single();
        Assert.Equal((true, "Clear"), (clear.IsVisible, clear.Text));
        ((DevExpress.Android.Editors.SimpleButton)clear.Handler.PlatformView).PerformClick();
        Assert.Null(item.SelectedItem);
        Assert.False(clear.IsVisible);

        // Never keeps the clear button hidden even when there is a selection.
        item.ClearButtonVisibility = VisibilityState.Never;
        item.SelectedItem = "Milk";
        Assert.False(clear.IsVisible);
    }

    [Fact]
    public void SearchPanelFiltersThePickersList() {
        var item = new FormListPickerItem { ItemsSource = Goods };
        var navigation = Show(item);
        Tap(item);
        // The default show mode pushes a page holding a search editor and the list.
        var search = Inside<TextEdit>(navigation.CurrentPage).Single();
        ((DevExpress.Android.Editors.TextEdit)search.Handler.PlatformView).SimulateTextInput("Mi");
        var list = List(navigation.CurrentPage);
        // Mi matches Milk and Mint, so two rows remain, and row 1 of the filtered list is Mint.
        Assert.Equal(2, list.ShownViews.Count);
        list.TapItem(1);
        Assert.Equal("Mint", item.SelectedItem);
    }

    [Fact]
    public void CancelledShowingOrBackFromThePickerPageLeavesThePickerClosed() {
        var item = new FormListPickerItem { ItemsSource = Goods };
        var navigation = Show(item);
        EventHandler<PickerShowingEventArgs> cancel = (s, e) => e.Cancel = true;
        item.PickerShowing += cancel;
        Tap(item);
        // The cancelled show pushes nothing and leaves the picker closed.
        Assert.Equal((1, false), (navigation.Navigation.NavigationStack.Count, item.ContainerTracker.IsOpened));
        item.PickerShowing -= cancel;
        Tap(item);
        Assert.True(item.ContainerTracker.IsOpened);
        // Back pops the picker page and marks the picker closed, so the next tap can push the page
        // again.
        Assert.True(navigation.SendBackButtonPressed());
        Assert.Equal((1, false), (navigation.Navigation.NavigationStack.Count, item.ContainerTracker.IsOpened));
        Tap(item);
        Assert.Equal(2, navigation.Navigation.NavigationStack.Count);
    }

    [Fact]
    public void GroupHidesTheLastItemsSeparatorUnlessAskedAndItsEmptyHeader() {
        var first = new FormItem { Text = "Milk" };
        var last = new FormItem { Text = "Bread" };
        var group = new FormGroupItem { Items = { first, last } };
        Show(group);
        // By default, every item except the last shows a separator.
        Assert.Equal((true, false), (first.FormItemLayout.ShowSeparator, last.FormItemLayout.ShowSeparator));
        group.ShowLastItemSeparator = true;
        Assert.True(last.FormItemLayout.ShowSeparator);
        group.ShowLastItemSeparator = false;
        // After the removal the first item is the last, so it loses its separator, while the
        // removed item's layout shows one again.
        group.Items.Remove(last);
        Assert.Equal((false, true), (first.FormItemLayout.ShowSeparator, last.FormItemLayout.ShowSeparator));
        // An empty header leaves no visible empty label; setting Header makes the label show.
        Assert.DoesNotContain(Inside<Label>(group), l => l.IsVisible && string.IsNullOrEmpty(l.Text));
        group.Header = "Goods";
        Assert.Contains(Inside<Label>(group), l => l.IsVisible && l.Text == "Goods");
        var tea = new FormItem { Text = "Tea" };
        group.Items.Insert(0, tea);
        // Inserting at index 0 puts Tea before Milk in the visual order.
        Assert.Equal(new[] { tea, first }, Inside<FormItem>(group));
    }

    [Fact]
    public void ItemShowsItsContentAsTextAViewOrThroughItsTemplate() {
        var item = new FormItem { Text = "Milk", Content = "1 l" };
        Show(item);
        // Text content is shown in a label.
        Assert.Equal("1 l", ((Label)item.FormItemLayout.Content).Text);
        var view = new Entry();
        item.Content = view;
        // A view given as content is used as it is.
        Assert.Same(view, item.FormItemLayout.Content);
        item.ContentTemplate = new DataTemplate(() => { var label = new Label(); label.SetBinding(Label.TextProperty, "."); return label; });
        item.Content = "2 l";
        // With a template, the string becomes the binding context of the template's label, so the
        // label shows 2 l.
        Assert.Equal("2 l", ((Label)item.FormItemLayout.Content).Text);
        item.Content = null;
        item.ContentTemplate = null;
        // Clearing both the content and the template leaves the layout with no content.
        Assert.Null(item.FormItemLayout.Content);
    }
}
