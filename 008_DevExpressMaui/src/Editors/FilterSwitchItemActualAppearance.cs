/*
 * Exposes a filter switch item's resolved ThumbColor, with the PrimaryAccent theme resource as its
 * fallback, like the checked color.
 */
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Editors {
    public class FilterSwitchItemActualAppearance : FilterCheckItemBaseActualAppearance {
        internal FilterSwitchItemActualAppearance(FilterSwitchItem owner) : base(owner) { }

        public Color ThumbColor => (Color)GetValue(FilterSwitchItem.ThumbColorProperty, "PrimaryAccent");
    }
}
