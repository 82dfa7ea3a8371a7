/*
 * Resolves the colors, fonts and spacing that list-style filter items use. Each value comes from
 * the matching bindable property on the owning FilterListItemBase, with a fallback given either as
 * a theme resource key or as a delegate that produces a default. The default editor background
 * depends on the item's EditorBoxMode. The radio and checked subclasses only tie the constructor
 * to their own item type.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System;

namespace DevExpress.Maui.Editors {
    public abstract class FilterListItemBaseActualAppearance : FilterItemBaseActualAppearance {
        /// <summary>
        /// Sixteen units on every side, returned by the EditorPadding fallback delegate.
        /// </summary>
        readonly Thickness defaultEditorPadding = new Thickness(16);
        protected FilterListItemBaseActualAppearance(FilterListItemBase owner) : base(owner) { }

        public Color ItemTextColor => (Color)GetValue(FilterListItemBase.ItemTextColorProperty, "Default_Foreground");
        public Color SelectedItemBackgroundColor => (Color)GetValue(FilterListItemBase.SelectedItemBackgroundColorProperty, "Item_Selection_Background");
        public Color SelectedItemTextColor => (Color)GetValue(FilterListItemBase.SelectedItemTextColorProperty, "Default_Foreground");
        public double ItemFontSize => (double)GetValue(FilterListItemBase.ItemFontSizeProperty, "FormPickerItemFontSize");
        public Thickness ItemContentPadding => (Thickness)GetValue(FilterListItemBase.ItemContentPaddingProperty, "FormPickerItemItemPadding");
        /// <summary>
        /// Font attributes and family are read directly from the item, with no fallback.
        /// </summary>
        public Microsoft.Maui.Controls.FontAttributes ItemFontAttributes => Element.ItemFontAttributes;
        public string ItemFontFamily => Element.ItemFontFamily;
        public Color ItemBorderColor => (Color)GetValue(FilterListItemBase.ItemBorderColorProperty, "FormItemSeparatorColor");

        public Color EditorTextColor => (Color)GetValue(FilterListItemBase.EditorTextColorProperty, "Default_Foreground");
        public Color EditorBorderColor => (Color)GetValue(FilterListItemBase.EditorBorderColorProperty, "EditorStroke");
        public Color EditorFocusedBorderColor => (Color)GetValue(FilterListItemBase.EditorFocusedBorderColorProperty, "PrimaryAccent");
        /// <summary>
        /// Internal, unlike the neighbouring properties; its fallback is a fixed 16 instead of a
        /// resource key.
        /// </summary>
        internal double EditorTextFontSize => (double)GetValue(FilterListItemBase.EditorTextFontSizeProperty, () => { return 16d; });
        public Color EditorBackgroundColor => (Color)GetValue(FilterListItemBase.EditorBackgroundColorProperty, GetDefaultBackgroundColor);
        public Thickness EditorPadding => (Thickness)GetValue(FilterListItemBase.EditorPaddingProperty, () => { return defaultEditorPadding; });
        Color FilledBackgroundColor => (Color)FindResource("NeutralFilledBackground");
        Color OutlinedBackgroundColor => (Color)FindResource("TransparentBrush");
        protected override FilterListItemBase Element => (FilterListItemBase)base.Element;

        object GetDefaultBackgroundColor() =>
            GetBoxModeValue(
                () => FilledBackgroundColor,
                () => OutlinedBackgroundColor
            );
        /// <summary>
        /// Only BoxMode.Filled takes the filled value, and every other mode uses the outlined one,
        /// so an Outlined editor gets the TransparentBrush resource. Delegates are passed so that
        /// only the chosen resource is looked up.
        /// </summary>
        object GetBoxModeValue(Func<object> getFilledValue, Func<object> getOutlinedValue) {
            if(Element.EditorBoxMode != BoxMode.Filled)
                return getOutlinedValue();
            return getFilledValue();
        }
    }

    /// <summary>
    /// These subclasses add nothing beyond internal constructors typed to their owner.
    /// </summary>
    public class FilterRadioListItemActualAppearance : FilterListItemBaseActualAppearance {
        internal FilterRadioListItemActualAppearance(FilterRadioListItem owner) : base(owner) { }
    }
    public class FilterCheckedListItemActualAppearance : FilterListItemBaseActualAppearance {
        internal FilterCheckedListItemActualAppearance(FilterCheckedListItem owner) : base(owner) { }
    }
}
