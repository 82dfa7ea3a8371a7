/*
 * Builds each theme dictionary lazily on first access and returns that same instance afterwards,
 * so all callers share one light and one dark dictionary.
 */
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.CollectionView.Internal {
    static class ThemeResourceProvider {
        public static ResourceDictionary LightTheme {
            get { return lightTheme ?? (lightTheme = new LightTheme()); }
        }

        public static ResourceDictionary DarkTheme {
            get { return darkTheme ?? (darkTheme = new DarkTheme()); }
        }

        static ResourceDictionary lightTheme;
        static ResourceDictionary darkTheme;
    }
}
