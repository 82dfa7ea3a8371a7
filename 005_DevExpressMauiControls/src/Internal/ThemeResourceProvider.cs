/*
 * Lazily builds each theme dictionary on its first request and returns that same cached instance
 * on every later request.
 */
namespace DevExpress.Maui.Controls.Internal {
	using Microsoft.Maui.Controls;

	internal static class ThemeResourceProvider {
		static ResourceDictionary? lightTheme;
		static ResourceDictionary? darkTheme;

		public static ResourceDictionary LightTheme {
			get { return lightTheme ?? (lightTheme = new LightTheme()); }
		}
		public static ResourceDictionary DarkTheme {
			get { return darkTheme ?? (darkTheme = new DarkTheme()); }
		}
	}
}
