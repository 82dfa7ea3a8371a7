using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Core.Internal {
    static class ThemeResourceProviderCore {
        static ResourceDictionary lightTheme;
        static ResourceDictionary darkTheme;
        public static ResourceDictionary LightTheme => lightTheme ??= new LightThemeCore();
        public static ResourceDictionary DarkTheme => darkTheme ??= new DarkThemeCore();
    }
    /// <summary>The core part's light theme resources.</summary>
    public class LightThemeCore : ResourceDictionary {
        public LightThemeCore() {
            Add("DXContentPresenter_TextColor", Color.FromArgb("#1C1B1F"));
            Add("DXContentPresenter_FontSize", 14d);
            Add("DXContentPresenter_Padding", new Thickness(0));
        }
    }
    /// <summary>The core part's dark theme resources.</summary>
    public class DarkThemeCore : ResourceDictionary {
        public DarkThemeCore() {
            Add("DXContentPresenter_TextColor", Color.FromArgb("#E6E1E5"));
            Add("DXContentPresenter_FontSize", 14d);
            Add("DXContentPresenter_Padding", new Thickness(0));
        }
    }
}
