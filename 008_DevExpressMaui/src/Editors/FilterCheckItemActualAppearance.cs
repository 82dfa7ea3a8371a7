/*
 * Exposes a check filter item's resolved CheckedColor, using the PrimaryAccent theme resource as
 * its fallback.
 */
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Editors {
    public class FilterCheckItemActualAppearance : FilterCheckItemBaseActualAppearance {
        internal FilterCheckItemActualAppearance(FilterCheckItem owner) : base(owner) { }

        public Color CheckedColor => (Color)GetValue(FilterCheckItem.CheckedColorProperty, "PrimaryAccent");
    }
}
