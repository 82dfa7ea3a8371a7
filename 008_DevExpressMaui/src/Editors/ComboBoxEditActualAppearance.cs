/*
 * Works out the combo box appearance and adds the values the picker container reads through
 * IPickerContainerActualAppearance. Most picker members are explicit interface implementations,
 * visible only through that interface. Each maps an ItemsEditBase drop-down property onto a picker
 * setting, with a theme resource key as its default.
 */
using DevExpress.Maui.Core.Internal;

using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Editors {

	public class ComboBoxEditActualAppearance : ComboBoxEditBaseActualAppearance, IPickerContainerActualAppearance {

		internal ComboBoxEditActualAppearance(ComboBoxEdit owner) : base(owner) {

		}

		ComboBoxEdit ComboBox => (ComboBoxEdit)Element!;

		/// <summary>
		/// Outline button values take only a resource key, with no owner property, so they follow
		/// the theme and cannot be set per editor.
		/// </summary>
		public Color OutlineButtonTextColor => (Color)GetValue("PrimaryAccent");

		public Color OutlineButtonPressedTextColor => (Color)GetValue("PrimaryAccent_Pressed");

		public Color OutlineButtonBorderColor => (Color)GetValue("EditorStroke");

		public double OutlineButtonBorderThickness => (double)GetValue("DXEditBaseBorderThickness");

		/// <summary>
		/// The page, popup and bottom-sheet backgrounds all read DropDownBackgroundColorProperty,
		/// so setting it once colors all three; when it is unset each falls back to its own
		/// resource key.
		/// </summary>
		public Color PickerPageBackgroundColor => (Color)GetValue(ItemsEditBase.DropDownBackgroundColorProperty, "PickerPageBackgroundColor");
		Color IPickerContainerActualAppearance.PickerPopupBackgroundColor => (Color)GetValue(ItemsEditBase.DropDownBackgroundColorProperty, "PickerPopupBackgroundColor");
		Color IPickerContainerActualAppearance.PickerTitleColor => (Color)GetValue("Default_Foreground");
		Color IPickerContainerActualAppearance.PickerBottomSheetBackgroundColor => (Color)GetValue(ItemsEditBase.DropDownBackgroundColorProperty, "PickerBottomSheetBackgroundColor");
		Thickness IPickerContainerActualAppearance.ButtonPanelPadding => (Thickness)GetValue("FormPickerItemButtonPanelPadding");
		Thickness IPickerContainerActualAppearance.ButtonPanelBoxModeNonePadding => (Thickness)GetValue("FormPickerItemButtonPanelBoxModeNonePadding");
		double IPickerContainerActualAppearance.OutlineButtonFontSize => (double)GetValue("FormPickerItemButtonBoxModeNoneFontSize");
		FontAttributes IPickerContainerActualAppearance.OutlineButtonFontAttributes => (FontAttributes)GetValue("FormPickerItemButtonBoxModeNoneFontAttributes");
		/// <summary>
		/// Item padding, text color, font size and selected-item colors come from the drop-down
		/// item properties of ItemsEditBase.
		/// </summary>
		Thickness IPickerContainerActualAppearance.PickerItemPadding => (Thickness)GetValue(ItemsEditBase.DropDownItemPaddingProperty, "FormPickerItemItemPadding");
		Color IPickerContainerActualAppearance.PickerItemTextColor => (Color)GetValue(ItemsEditBase.DropDownItemTextColorProperty, "Default_Foreground");
		double IPickerContainerActualAppearance.PickerItemFontSize => (double)GetValue(ItemsEditBase.DropDownItemFontSizeProperty, "FormPickerItemFontSize");
		Color IPickerContainerActualAppearance.PickerSelectedItemBackgroundColor => (Color)GetValue(ItemsEditBase.DropDownSelectedItemBackgroundColorProperty, "Item_Selection_Background");
		Color IPickerContainerActualAppearance.PickerSelectedItemTextColor => (Color)GetValue(ItemsEditBase.DropDownSelectedItemTextColorProperty, "Default_Foreground");
	}
}
