/*
 * Appearance for checked chip group filter items; it adds nothing to the shared chip defaults.
 */
namespace DevExpress.Maui.Editors {
    public class FilterCheckedChipGroupItemActualAppearance : FilterChipGroupItemBaseActualAppearance {
        internal FilterCheckedChipGroupItemActualAppearance(FilterCheckedChipGroupItem owner) : base(owner) { }
    }
}
