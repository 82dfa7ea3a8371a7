using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Editors {
    /// <summary>
    /// Affix colors, indent and font size for AutoCompleteEdit. Each comes from the app's value,
    /// else a theme resource, else a constant.
    /// </summary>
    public class AutoCompleteEditActualAppearance : AutoCompleteEditBaseActualAppearance {
        internal AutoCompleteEditActualAppearance(AutoCompleteEdit owner) : base(owner) { }

        /// <summary>
        /// The disabled affix color falls back to the disabled text color resource, the enabled
        /// one to the secondary text color, as in TextEdit and NumericEdit.
        /// </summary>
        public Color DisabledAffixColor { get { return (Color)GetValue(AutoCompleteEdit.DisabledAffixColorProperty, "Disabled_Text"); } }
        public Color AffixColor { get { return (Color)GetValue(AutoCompleteEdit.AffixColorProperty, "Alt_Foreground"); } }
        public double AffixIndent { get { return (double)GetValue(AutoCompleteEdit.AffixIndentProperty, "DXEditBaseAffixIndent"); } }
        /// <summary>
        /// 16 is a fixed fallback and does not follow any theme resource.
        /// </summary>
        public double AffixFontSize { get { return (double)GetValue(AutoCompleteEdit.AffixFontSizeProperty, () => DefaultFontSize); } }

        protected override AutoCompleteEdit Element { get { return (AutoCompleteEdit)base.Element; } }
    }
}
