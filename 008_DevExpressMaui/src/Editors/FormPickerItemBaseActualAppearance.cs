/*
 * Adds picker appearance values to form item appearance: popup, page and bottom sheet backgrounds,
 * item text and selection colors, item font and padding, and outline button and button panel
 * styling. It implements IPickerContainerActualAppearance, partly through explicit members. The
 * three background colors read the same PickerBackgroundColorProperty and differ only in their
 * theme key. Button values use theme keys alone, and item font attributes and family come straight
 * from the owner element.
 */
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Editors {
    public abstract class FormPickerItemBaseActualAppearance : FormItemBaseActualAppearance, IPickerContainerActualAppearance {
        protected FormPickerItemBaseActualAppearance(IAppearanceOwner owner) : base(owner) { }
        /// <summary>
        /// PickerBackgroundColorProperty is shared with the page and bottom sheet backgrounds
        /// below. Only the resource key differs.
        /// </summary>
        public Color PickerPopupBackgroundColor => (Color)GetValue(FormPickerItemBase.PickerBackgroundColorProperty, "PickerPopupBackgroundColor");
        /// <summary>
        /// Explicit interface member, reachable only through IPickerContainerActualAppearance.
        /// </summary>
        Color IPickerContainerActualAppearance.PickerTitleColor => (Color)GetValue(FormPickerItemBase.PickerTitleColorProperty, "Default_Foreground");
        public Color PickerPageBackgroundColor => (Color)GetValue(FormPickerItemBase.PickerBackgroundColorProperty, "PickerPageBackgroundColor");
        public Color PickerBottomSheetBackgroundColor => (Color)GetValue(FormPickerItemBase.PickerBackgroundColorProperty, "PickerBottomSheetBackgroundColor");
        public Color PickerItemTextColor => (Color)GetValue(FormPickerItemBase.PickerItemTextColorProperty, "Default_Foreground");
        public Color PickerSelectedItemBackgroundColor => (Color)GetValue(FormPickerItemBase.PickerSelectedItemBackgroundColorProperty, "Item_Selection_Background");
        public Color PickerSelectedItemTextColor => (Color)GetValue(FormPickerItemBase.PickerSelectedItemTextColorProperty, "Default_Foreground");
        public double PickerItemFontSize => (double)GetValue(FormPickerItemBase.PickerItemFontSizeProperty, "FormPickerItemFontSize");
        public Thickness PickerItemPadding => (Thickness)GetValue(FormPickerItemBase.PickerItemPaddingProperty, "FormPickerItemItemPadding");
        /// <summary>
        /// Read from the owner element's own property, with no theme lookup.
        /// </summary>
        public FontAttributes PickerItemFontAttributes => OwnerElement.PickerItemFontAttributes;
        public string PickerItemFontFamily => OwnerElement.PickerItemFontFamily;
        /// <summary>
        /// No bindable property, so outline button values come from theme keys only.
        /// </summary>
        public Color OutlineButtonTextColor => (Color)GetValue("PrimaryAccent");
        public Color OutlineButtonPressedTextColor => (Color)GetValue("PrimaryAccent_Pressed");
        public Color OutlineButtonBorderColor => (Color)GetValue("EditorStroke");
        public double OutlineButtonBorderThickness => (double)GetValue("DXEditBaseBorderThickness");
        internal Thickness ButtonPanelPadding => (Thickness)GetValue("FormPickerItemButtonPanelPadding");
        internal Thickness ButtonPanelBoxModeNonePadding => (Thickness)GetValue("FormPickerItemButtonPanelBoxModeNonePadding");
        /// <summary>
        /// The internal panel paddings are forwarded to the interface's explicit members.
        /// </summary>
        Thickness IPickerContainerActualAppearance.ButtonPanelPadding => ButtonPanelPadding;
        Thickness IPickerContainerActualAppearance.ButtonPanelBoxModeNonePadding => ButtonPanelBoxModeNonePadding;
        double IPickerContainerActualAppearance.OutlineButtonFontSize => (double)GetValue("FormPickerItemButtonBoxModeNoneFontSize");
        FontAttributes IPickerContainerActualAppearance.OutlineButtonFontAttributes => (FontAttributes)GetValue("FormPickerItemButtonBoxModeNoneFontAttributes");
        /// <summary>
        /// A direct cast of the base element. An owner that is not a FormPickerItemBase throws
        /// InvalidCastException.
        /// </summary>
        FormPickerItemBase OwnerElement => (FormPickerItemBase)base.Element;
    }
}
