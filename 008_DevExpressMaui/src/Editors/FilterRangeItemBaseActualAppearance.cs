/*
 * Applies the same appearance scheme as the list filter items to range filter items. Editor colors
 * and font size come from FilterRangeItemBase properties with resource-key or delegate fallbacks,
 * and EditorBoxMode chooses the default editor background.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System;

namespace DevExpress.Maui.Editors {
    public abstract class FilterRangeItemBaseActualAppearance : FormItemActualAppearance {
        /// <summary>
        /// The value returned by the EditorTextFontSize fallback delegate.
        /// </summary>
        protected static readonly double DefaultFontSize = 14d;
        protected static readonly double MicroFontSize = 12d;

        protected FilterRangeItemBaseActualAppearance(FilterRangeItemBase owner) : base(owner) { }

        public Color EditorTextColor => (Color)GetValue(FilterRangeItemBase.EditorTextColorProperty, "Default_Foreground");
        public Color EditorBorderColor => (Color)GetValue(FilterRangeItemBase.EditorBorderColorProperty, "EditorStroke");
        public Color EditorFocusedBorderColor => (Color)GetValue(FilterRangeItemBase.EditorFocusedBorderColorProperty, "PrimaryAccent");
        public double EditorTextFontSize => (double)GetValue(FilterRangeItemBase.EditorTextFontSizeProperty, () => { return DefaultFontSize; });
        public Color EditorBackgroundColor => (Color)GetValue(FilterRangeItemBase.EditorBackgroundColorProperty, GetDefaultBackgroundColor);

        Color FilledBackgroundColor => (Color)FindResource("NeutralFilledBackground");
        Color OutlinedBackgroundColor => (Color)FindResource("TransparentBrush");
        /// <summary>
        /// Casts Owner; the constructor signature already requires the owner to be a
        /// FilterRangeItemBase.
        /// </summary>
        protected override FilterRangeItemBase Element => (FilterRangeItemBase)Owner;

        object GetDefaultBackgroundColor() =>
            GetBoxModeValue(
                () => FilledBackgroundColor,
                () => OutlinedBackgroundColor
            );
        object GetBoxModeValue(Func<object> getFilledValue, Func<object> getOutlinedValue) {
            // Any mode other than Filled yields the TransparentBrush resource, and Filled yields
            // NeutralFilledBackground.
            if(Element.EditorBoxMode != BoxMode.Filled)
                return getOutlinedValue();
            return getFilledValue();
        }
    }

    /// <summary>
    /// The numeric and date subclasses only tie the constructor to their own item type.
    /// </summary>
    public class FilterNumericRangeItemActualAppearance : FilterRangeItemBaseActualAppearance {
        internal FilterNumericRangeItemActualAppearance(FilterNumericRangeItem owner) : base(owner) { }
    }
    public class FilterDateRangeItemActualAppearance : FilterRangeItemBaseActualAppearance {
        internal FilterDateRangeItemActualAppearance(FilterDateRangeItem owner) : base(owner) { }
    }
}
