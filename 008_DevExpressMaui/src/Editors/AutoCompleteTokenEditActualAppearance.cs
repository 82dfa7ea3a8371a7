/*
 * Resolves the look of the tokens in a token auto-complete editor. Token values are read from the
 * editor's TokenAppearance object rather than from the editor itself, each with a fallback that is
 * a theme resource key, a constant or a method. Background, border and pressed colors, border
 * thickness and pressed text color fall back to pairs of virtual resource getters. GetBoxModeValue
 * picks the filled or outlined getter from the editor's current BoxMode, so a subclass can replace
 * either default by overriding one getter.
 */
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System;

namespace DevExpress.Maui.Editors {
    public class AutoCompleteTokenEditActualAppearance : AutoCompleteEditBaseActualAppearance {
        /// <summary>
        /// Token text color has a single default, Alt_Foreground, in every box mode; only the
        /// pressed text color differs between filled and outlined.
        /// </summary>
        public Color TokenTextColor { get { return (Color)GetValue(Element.TokenAppearance, TokenAppearance.TextColorProperty, GetTokenTextColor); } }
        public Color TokenBackgroundColor { get { return (Color)GetValue(Element.TokenAppearance, TokenAppearance.BackgroundColorProperty, GetTokenBackgroundColor); } }
        public Color TokenBorderColor { get { return (Color)GetValue(Element.TokenAppearance, TokenAppearance.BorderColorProperty, GetTokenBorderColor); } }
        public Color TokenPressedBackgroundColor { get { return (Color)GetValue(Element.TokenAppearance, TokenAppearance.PressedBackgroundColorProperty, GetTokenPressedBackgroundColor); } }
        public Color TokenPressedBorderColor { get { return (Color)GetValue(Element.TokenAppearance, TokenAppearance.PressedBorderColorProperty, GetTokenPressedBorderColor); } }
        public double TokenBorderThickness { get { return (double)GetValue(Element.TokenAppearance, TokenAppearance.BorderThicknessProperty, GetTokenBorderThickness); } }
        public Color TokenPressedTextColor { get { return (Color)GetValue(Element.TokenAppearance, TokenAppearance.PressedTextColorProperty, GetTokenPressedTextColor); } }
        public CornerRadius TokenCornerRadius { get { return (CornerRadius)GetValue(Element.TokenAppearance, TokenAppearance.CornerRadiusProperty, "DXChipCornerRadius"); } }
        public double TokenFontSize { get { return (double)GetValue(Element.TokenAppearance, TokenAppearance.FontSizeProperty, () => DefaultChipFontSize); } }
        public double TokenIconIndent { get { return (double)GetValue(Element.TokenAppearance, TokenAppearance.IconIndentProperty, "DXChipIconIndent"); } }
        /// <summary>
        /// DXColor.Default is the fallback for both token icon colors, not a theme resource.
        /// </summary>
        public Color TokenIconColor { get { return (Color)GetValue(Element.TokenAppearance, TokenAppearance.IconColorProperty, () => DXColor.Default); } }
        public Color TokenPressedIconColor { get { return (Color)GetValue(Element.TokenAppearance, TokenAppearance.PressedIconColorProperty, () => DXColor.Default); } }
        public string TokenFontFamily { get { return (string)GetValue(Element.TokenAppearance, TokenAppearance.FontFamilyProperty, () => null); } }
        /// <summary>
        /// Tokens fall back to bold text, the same as the Chip default.
        /// </summary>
        public FontAttributes TokenFontAttributes { get { return (FontAttributes)GetValue(Element.TokenAppearance, TokenAppearance.FontAttributesProperty, () => FontAttributes.Bold); } }
        public Thickness TokenPadding { get { return (Thickness)GetValue(Element.TokenAppearance, TokenAppearance.PaddingProperty, GetPadding); } }

        protected override AutoCompleteTokenEdit Element { get { return (AutoCompleteTokenEdit)base.Element; } }
        /// <summary>
        /// Each filled or outlined getter is virtual, so a subclass can swap one default without
        /// touching the property that uses it. Filled border and background both use
        /// DoubleFilled_Background, so by default a filled token's border has the same color as its
        /// fill.
        /// </summary>
        protected virtual object GetFilledTokenBackgroundColor() { return FindResource("DoubleFilled_Background"); }
        protected virtual object GetFilledTokenBorderColor() { return FindResource("DoubleFilled_Background"); }
        protected virtual object GetOutlinedTokenBackgroundColor() { return FindResource("TransparentBrush"); }
        protected virtual object GetOutlinedTokenBorderColor() { return FindResource("EditorStroke"); }
        protected virtual object GetFilledTokenPressedBackgroundColor() { return FindResource("DoubleFilledSelectedChipBackgroundColor"); }
        protected virtual object GetFilledTokenPressedBorderColor() { return FindResource("DoubleFilledSelectedChipBackgroundColor"); }
        protected virtual object GetOutlinedTokenPressedBackgroundColor() { return FindResource("Outlined_Pressed_Background"); }
        protected virtual object GetOutlinedTokenPressedBorderColor() { return FindResource("EditorStroke"); }
        protected virtual object GetFilledTokenBorderThickness() { return FindResource("DXChipFilledBorderThickness"); }
        protected virtual object GetOutlinedTokenBorderThickness() { return FindResource("DXChipOutlinedBorderThickness"); }
        protected virtual object GetFilledTokenPressedTextColor() { return FindResource("DoubleFilledSelectedChipTextColor"); }
        protected virtual object GetOutlinedTokenPressedTextColor() { return FindResource("Default_Foreground"); }
        protected virtual object GetTokenTextColor() { return FindResource("Alt_Foreground"); }
        protected virtual object GetTokenRemoveIconColor() { return FindResource("Alt_Foreground"); }
        /// <summary>
        /// Only the delegate for the current mode is invoked: Filled selects the first, and any
        /// other BoxMode value selects the outlined one. For example, with BoxMode.Filled the token
        /// background falls back to DoubleFilled_Background, otherwise to TransparentBrush.
        /// </summary>
        protected object GetBoxModeValue(Func<object> getFilledValue, Func<object> getOutlinedValue) {
            return Element.BoxMode == DevExpress.Maui.Editors.BoxMode.Filled ? getFilledValue() : getOutlinedValue();
        }

        /// <summary>
        /// Makes Never the fallback clear icon visibility for token editors.
        /// </summary>
        protected override object GetClearVisibilityDefaultValue() { return IconVisibility.Never; }

        /// <summary>
        /// Both padding resources are looked up through FindResource on every access rather than
        /// cached.
        /// </summary>
        Thickness PaddingWithoutIcons { get { return (Thickness)FindResource("DXChipPaddingWithoutIcons"); } }
        Thickness PaddingWithCheckIcon { get { return (Thickness)FindResource("DXChipPaddingWithCheckIcon"); } }
        /// <summary>
        /// These private helpers bind each token property to its filled and outlined getters;
        /// passing method groups lets GetBoxModeValue call just one of them.
        /// </summary>
        object GetTokenBackgroundColor() { return GetBoxModeValue(GetFilledTokenBackgroundColor, GetOutlinedTokenBackgroundColor); }
        object GetTokenBorderColor() { return GetBoxModeValue(GetFilledTokenBorderColor, GetOutlinedTokenBorderColor); }
        object GetTokenPressedBackgroundColor() { return GetBoxModeValue(GetFilledTokenPressedBackgroundColor, GetOutlinedTokenPressedBackgroundColor); }
        object GetTokenPressedBorderColor() { return GetBoxModeValue(GetFilledTokenPressedBorderColor, GetOutlinedTokenPressedBorderColor); }
        object GetTokenPressedTextColor() { return GetBoxModeValue(GetFilledTokenPressedTextColor, GetOutlinedTokenPressedTextColor); }
        object GetTokenBorderThickness() { return GetBoxModeValue(GetFilledTokenBorderThickness, GetOutlinedTokenBorderThickness); }
        /// <summary>
        /// Check-icon padding is used only when token icons are enabled and IconMember is
        /// non-empty; IsTokenIconVisible true with an empty IconMember still gives
        /// PaddingWithoutIcons.
        /// </summary>
        object GetPadding() {
            return Element.IsTokenIconVisible && !string.IsNullOrEmpty(Element.IconMember) ? PaddingWithCheckIcon : PaddingWithoutIcons;
        }

        internal AutoCompleteTokenEditActualAppearance(AutoCompleteTokenEdit owner) : base(owner) {
        }
    }
}
