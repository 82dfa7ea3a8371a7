/*
 * Gives the collection view's appearance base its theme resources: a light or dark dictionary from
 * ThemeResourceProvider, chosen by the isLight flag.
 */
using System.Collections.Generic;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.CollectionView.Internal {
    public abstract class CollectionViewActualAppearance : ActualAppearanceBase {
        protected CollectionViewActualAppearance(IAppearanceOwner owner) : base(owner) { }

        protected override ResourceDictionary GetThemeResources(bool isLight) {
            return isLight ? ThemeResourceProvider.LightTheme : ThemeResourceProvider.DarkTheme;
        }

        protected override Dictionary<string, object> GetResourceCache() {
            return resourceCache;
        }

        /// <summary>
        /// Static, so resolved values are cached once and shared by every instance and subclass.
        /// </summary>
        static readonly Dictionary<string, object> resourceCache = new Dictionary<string, object>();
    }
}
