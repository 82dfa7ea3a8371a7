/*
 * Base for filter item appearances. It supplies one static resource cache shared by every instance
 * of every subclass, and picks the light or dark ThemeResourceProvider dictionary by a flag.
 */
using System.Collections.Generic;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Editors.Internal;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Editors {
    public abstract class FilterItemBaseActualAppearance : ActualAppearanceBase {
        static readonly Dictionary<string, object> resourceCache = new Dictionary<string, object>();

        protected FilterItemBaseActualAppearance(IAppearanceOwner owner) : base(owner) { }

        protected override Dictionary<string, object> GetResourceCache() => resourceCache;

        protected override ResourceDictionary GetThemeResources(bool isLight) =>
            isLight ? ThemeResourceProvider.LightTheme : ThemeResourceProvider.DarkTheme;
    }
}
