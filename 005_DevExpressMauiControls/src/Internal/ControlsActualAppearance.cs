/*
 * Abstract appearance base for these controls, built on ActualAppearanceBase. Theme lookups return
 * the lazily created light or dark dictionary from ThemeResourceProvider. Every subclass shares
 * one static resource cache.
 */
namespace DevExpress.Maui.Controls.Internal {
	using System.Collections.Generic;
	using DevExpress.Maui.Core.Internal;
	using Microsoft.Maui.Controls;

	public abstract class ControlsActualAppearance : ActualAppearanceBase {
		static readonly Dictionary<string, object> resourceCache = new Dictionary<string, object>();

		protected ControlsActualAppearance(IAppearanceOwner owner) : base(owner) {
		}

		protected override ResourceDictionary GetThemeResources(bool isLight) {
			return isLight ? ThemeResourceProvider.LightTheme : ThemeResourceProvider.DarkTheme;
		}
		protected override Dictionary<string, object> GetResourceCache() {
			return resourceCache;
		}
	}
}
