/*
 * Shared appearance base for form items. It maps text, detail, image, arrow, separator, spacing,
 * padding and pressed visuals to FormItemBase bindable properties plus theme resource keys, which
 * the base GetValue resolves. Font family and attribute values are read straight from the element.
 * Picker item appearances derive from it through FormPickerItemBaseActualAppearance.
 * FormItemActualAppearance, defined here, extends that picker base and only changes the inline
 * content text color.
 */
using System.Collections.Generic;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Editors.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Compatibility;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Editors {
    public abstract class FormItemBaseActualAppearance : ActualAppearanceBase {
        /// <summary>
        /// A static cache declared in the base. Derived classes that do not override
        /// GetResourceCache share this one dictionary.
        /// </summary>
        static readonly Dictionary<string, object> CellViewResourceCache = new();
        protected FormItemBaseActualAppearance(IAppearanceOwner owner) : base(owner) { }
        public double VerticalSpacing => (double)GetValue(FormItemBase.VerticalSpacingProperty, "FormItemVerticalSpacing");
        public double HorizontalSpacing => (double)GetValue(FormItemBase.HorizontalSpacingProperty, "FormItemHorizontalSpacing");
        /// <summary>
        /// Key only, with no bindable property, so the value can only come from theme resources.
        /// </summary>
        internal double TextDetailOverlap => (double)GetValue("FormItemTextDetailOverlap");
        public double TextFontSize => (double)GetValue(FormItemBase.TextFontSizeProperty, "FormItemFontSize");
        /// <summary>
        /// Read directly from the element, without a theme key.
        /// </summary>
        public string TextFontFamily => (string)Element.GetValue(FormItemBase.TextFontFamilyProperty);
        public FontAttributes TextFontAttributes => (FontAttributes)Element.GetValue(FormItemBase.TextFontAttributesProperty);
        public Color TextColor => (Color)GetValue(FormItemBase.TextColorProperty, "Default_Foreground");
        public Color DetailColor => (Color)GetValue(FormItemBase.DetailColorProperty, "Alt_Foreground");
        /// <summary>
        /// Uses the standard VisualElement background property, not a FormItemBase one.
        /// </summary>
        public Color BackgroundColor => (Color)GetValue(VisualElement.BackgroundColorProperty, "TransparentBrush");
        public Thickness ImageMargin => (Thickness)GetValue(FormItemBase.ImageMarginProperty, "FormItemImageMargin");
        public Thickness TextMargin => (Thickness)GetValue(FormItemBase.TextMarginProperty, "FormItemTextMargin");
        public double DetailFontSize => (double)GetValue(FormItemBase.DetailFontSizeProperty, "FormItemFontSize");
        public string DetailFontFamily => (string)Element.GetValue(FormItemBase.DetailFontFamilyProperty);
        public FontAttributes DetailFontAttributes => (FontAttributes)Element.GetValue(FormItemBase.DetailFontAttributesProperty);
        public Thickness DetailMargin => (Thickness)GetValue(FormItemBase.DetailMarginProperty, "FormItemTextMargin");
        public Thickness ArrowMargin => (Thickness)GetValue(FormItemBase.ArrowMarginProperty, "FormItemArrowMargin");
        public Color ArrowColor => (Color)GetValue(FormItemBase.ArrowColorProperty, "Default_Foreground");
        public Color SeparatorColor => (Color)GetValue(FormItemBase.SeparatorColorProperty, "FormItemSeparatorColor");
        public double SeparatorThickness => (double)GetValue(FormItemBase.SeparatorThicknessProperty, "DXEditBaseBorderThickness");
        /// <summary>
        /// Uses the standard Layout padding property with a form item specific theme key.
        /// </summary>
        public Thickness Padding => (Thickness)GetValue(Microsoft.Maui.Controls.Layout.PaddingProperty, "FormItemPadding");
        public Color PressedColor => (Color)GetValue(FormItemBase.PressedColorProperty, "FilledBackground");
        /// <summary>
        /// Virtual and resolved from the theme key only. Subclasses override it to add their own
        /// InlineContentTextColorProperty.
        /// </summary>
        public virtual Color InlineContentTextColor => (Color)GetValue("Alt_Foreground");
        protected override Dictionary<string, object> GetResourceCache() {
            return CellViewResourceCache;
        }
        /// <summary>
        /// The same light and dark dictionaries that the group appearance uses.
        /// </summary>
        protected override ResourceDictionary GetThemeResources(bool isLight) {
            return isLight ? ThemeResourceProvider.LightTheme : ThemeResourceProvider.DarkTheme;
        }
    }
    /// <summary>
    /// Derives from the picker appearance base, so a plain form item also exposes all the picker
    /// colors and sizes.
    /// </summary>
    public class FormItemActualAppearance : FormPickerItemBaseActualAppearance {
        public FormItemActualAppearance(IAppearanceOwner owner) : base(owner) { }
        /// <summary>
        /// Consults FormItem.InlineContentTextColorProperty, with the same "Alt_Foreground" key as
        /// the base.
        /// </summary>
        public override Color InlineContentTextColor => (Color)GetValue(FormItem.InlineContentTextColorProperty, "Alt_Foreground");
    }
}
