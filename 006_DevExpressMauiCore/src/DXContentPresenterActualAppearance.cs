/*
 * Read-only view of the values a DXContentPresenter actually uses. Most getters call the base
 * GetValue with the presenter's bindable property and either a resource key or a delegate that
 * yields a default. GetThemeResources picks the light or dark dictionary from
 * ThemeResourceProviderCore. One static cache is handed to the base for all instances.
 */
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System.Collections.Generic;

namespace DevExpress.Maui.Core {
    public class DXContentPresenterActualAppearance : ActualAppearanceBase {
        internal DXContentPresenterActualAppearance(DXContentPresenter owner) : base(owner) { }
        protected override DXContentPresenter Element { get { return (DXContentPresenter)base.Element; } }

        public Color BackgroundColor {
            // Read straight from the presenter's BackgroundColor value, bypassing the base lookup.
            get { return (Color)Element.GetValue(VisualElement.BackgroundColorProperty); }
        }

        public Color TextColor {
            get { return (Color)GetValue(DXContentPresenter.TextColorProperty, "DXContentPresenter_TextColor"); }
        }

        public string FontFamily {
            // For FontFamily the delegate yields null, and for FontAttributes it yields the enum
            // default.
            get { return (string)GetValue(DXContentPresenter.FontFamilyProperty, () => { return null; }); }
        }

        public double FontSize {
            get { return (double)GetValue(DXContentPresenter.FontSizeProperty, "DXContentPresenter_FontSize"); }
        }

        public FontAttributes FontAttributes {
            get { return (FontAttributes)GetValue(DXContentPresenter.FontAttributesProperty, () => { return default(FontAttributes); }); }
        }

        internal Thickness Padding {
            // Padding has no bindable property on the presenter and is looked up by its resource
            // key alone.
            get { return (Thickness)GetValue("DXContentPresenter_Padding"); }
        }

        /// <summary>
        /// Static, so every instance shares this one dictionary through GetResourceCache.
        /// </summary>
        static readonly Dictionary<string, object> resourceCache = new();

        protected override ResourceDictionary GetThemeResources(bool isLight) {
            return isLight ? ThemeResourceProviderCore.LightTheme : ThemeResourceProviderCore.DarkTheme;
        }

        protected override Dictionary<string, object> GetResourceCache() { return resourceCache; }
    }
}
