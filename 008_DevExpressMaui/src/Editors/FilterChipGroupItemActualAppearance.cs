/*
 * Chip group filter item appearance that takes its outlined selected-chip background from
 * OutlinedSelection instead of the transparent base default.
 */
namespace DevExpress.Maui.Editors {
    public class FilterChipGroupItemActualAppearance : FilterChipGroupItemBaseActualAppearance {
        internal FilterChipGroupItemActualAppearance(FilterChipGroupItem owner) : base(owner) { }

        protected override object GetOutlinedChipSelectedBackgroundColor() {
            return FindResource("OutlinedSelection");
        }
    }
}
