/*
 * Abstract base for check-style filter item appearances that narrows Element to the
 * FilterCheckItemBase owner.
 */
namespace DevExpress.Maui.Editors {
    public abstract class FilterCheckItemBaseActualAppearance : FormItemActualAppearance {
        protected FilterCheckItemBaseActualAppearance(FilterCheckItemBase owner) : base(owner) { }

        protected override FilterCheckItemBase Element => (FilterCheckItemBase)Owner;
    }
}
