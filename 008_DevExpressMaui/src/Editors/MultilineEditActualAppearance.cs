/*
 * Text-edit appearance for MultilineEdit that adds nothing beyond narrowing Element to that type.
 */
namespace DevExpress.Maui.Editors {
    public class MultilineEditActualAppearance : TextEditBaseActualAppearance {
        internal MultilineEditActualAppearance(MultilineEdit owner) : base(owner) { }
        protected override MultilineEdit Element { get { return (MultilineEdit)base.Element; } }
    }
}
