/*
 * Adds the wait indicator and submit icon colors of auto-complete editors, each read from an
 * editor property through GetValue with a fallback: PrimaryAccent, or the inherited IconColor for
 * the submit icon.
 */
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Editors {
    public class AutoCompleteEditBaseActualAppearance : ItemsEditBaseActualAppearance {
        internal AutoCompleteEditBaseActualAppearance(AutoCompleteEditBase owner) : base(owner) { }
        protected override AutoCompleteEditBase Element { get { return (AutoCompleteEditBase)base.Element; } }
        public Color WaitIndicatorColor { get { return (Color)GetValue(AutoCompleteEditBase.WaitIndicatorColorProperty, "PrimaryAccent"); } }
        public Color SubmitIconColor { get { return (Color)GetValue(AutoCompleteEdit.SubmitIconColorProperty, () => IconColor); } }
    }
}
