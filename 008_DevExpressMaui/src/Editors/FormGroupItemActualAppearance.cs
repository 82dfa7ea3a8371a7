/*
 * Resolved appearance values for a form group item: padding, header font, color and margin,
 * separator and item spacing. Most getters pass a bindable property together with a theme resource
 * key to the base GetValue. Header font family and attributes come straight from the element with
 * no key. Theme resources are taken from the light or dark dictionary, and the base is handed a
 * static cache dictionary.
 */
using System.Collections.Generic;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Editors.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Compatibility;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Editors {
    public class FormGroupItemActualAppearance : ActualAppearanceBase {
        /// <summary>
        /// Static, so every group appearance instance shares it. It is separate from the cache used
        /// by form item appearances.
        /// </summary>
        static readonly Dictionary<string, object> FormItemGroupResourceCache = new();
        public FormGroupItemActualAppearance(IAppearanceOwner owner) : base(owner) { }
        public Thickness Padding => (Thickness)GetValue(Microsoft.Maui.Controls.Layout.PaddingProperty, "FormGroupItemPadding");
        public double HeaderFontSize => (double)GetValue(FormGroupItem.HeaderFontSizeProperty, "FormItemFontSize");
        /// <summary>
        /// No resource key is involved, so this is whatever the element holds, including its
        /// default.
        /// </summary>
        public string HeaderFontFamily => (string)Element.GetValue(FormGroupItem.HeaderFontFamilyProperty);
        public FontAttributes HeaderFontAttributes => (FontAttributes)Element.GetValue(FormGroupItem.HeaderFontAttributesProperty);
        public Color HeaderColor => (Color)GetValue(FormGroupItem.HeaderColorProperty, "Default_Foreground");
        public Thickness HeaderMargin => (Thickness)GetValue(FormGroupItem.HeaderMarginProperty, "FormItemTextMargin");
        public Color SeparatorColor => (Color)GetValue(FormGroupItem.SeparatorColorProperty, "FormItemSeparatorColor");
        public double SeparatorThickness => (double)GetValue(FormGroupItem.SeparatorThicknessProperty, "DXEditBaseBorderThickness");
        public double ItemSpacing => (double)GetValue(FormGroupItem.ItemSpacingProperty, "FormGroupItemItemSpacing");
        protected override Dictionary<string, object> GetResourceCache() {
            return FormItemGroupResourceCache;
        }
        /// <summary>
        /// Example: isLight true returns LightTheme, and false returns DarkTheme.
        /// </summary>
        protected override ResourceDictionary GetThemeResources(bool isLight) {
            return isLight ? ThemeResourceProvider.LightTheme : ThemeResourceProvider.DarkTheme;
        }
    }
}
