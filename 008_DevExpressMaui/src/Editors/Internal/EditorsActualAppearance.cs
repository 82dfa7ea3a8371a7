/*
 * Base appearance for editors that gives the base class the light or dark theme dictionary, a
 * resource cache shared by all editor appearances, and a default chip font size that depends on
 * the platform.
 */
using System.Collections.Generic;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;

namespace DevExpress.Maui.Editors.Internal {
    public abstract class EditorsActualAppearance : ActualAppearanceBase {
        protected const double DefaultChipFontSizeForAndroid = 14d;
        protected const double DefaultChipFontSizeForiOS = 15d;
        /// <summary>
        /// Static, so every instance of every subclass shares one cache, which GetResourceCache
        /// hands to the base class.
        /// </summary>
        static readonly Dictionary<string, object> resourceCache = new Dictionary<string, object>();
        protected EditorsActualAppearance(IAppearanceOwner owner) : base(owner) {}
        protected override ResourceDictionary GetThemeResources(bool isLight) {
            if(isLight) {
                return ThemeResourceProvider.LightTheme;
            }
            return ThemeResourceProvider.DarkTheme;
        }
        protected override Dictionary<string, object> GetResourceCache() {
            return resourceCache;
        }
        /// <summary>
        /// iOS gets 15; every other platform falls back to the Android size of 14.
        /// </summary>
        protected double DefaultChipFontSize => DeviceInfo.Current.Platform == DevicePlatform.iOS ? DefaultChipFontSizeForiOS : DefaultChipFontSizeForAndroid;
    }
}
