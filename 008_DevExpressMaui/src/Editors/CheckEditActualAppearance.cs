/*
 * Resolves the check box, label and padding values of a check editor, each read from a CheckEdit
 * property through GetValue with a fallback: a theme resource key for colors and the indent, and a
 * constant for padding, font family and font size.
 */
using DevExpress.Maui.Editors.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Editors {
    public class CheckEditActualAppearance : EditorsActualAppearance {
        /// <summary>
        /// LabelFontSize falls back to this value of 16.
        /// </summary>
        private const double DefaultFontSize = 16;
        internal CheckEditActualAppearance(CheckEdit owner) : base(owner) { }
        public Color CheckBoxColor { get { return (Color)GetValue(CheckEdit.CheckBoxColorProperty, "EditorStroke"); } }
        public Color CheckedCheckBoxColor { get { return (Color)GetValue(CheckEdit.CheckedCheckBoxColorProperty, "PrimaryAccent"); } }
        /// <summary>
        /// Disabled unchecked and disabled checked boxes both fall back to
        /// Outlined_Disabled_Border, so by default they share one color.
        /// </summary>
        public Color DisabledCheckBoxColor { get { return (Color)GetValue(CheckEdit.DisabledCheckBoxColorProperty, "Outlined_Disabled_Border"); } }
        public Color DisabledCheckedCheckBoxColor { get { return (Color)GetValue(CheckEdit.DisabledCheckedCheckBoxColorProperty, "Outlined_Disabled_Border"); } }
        public Color LabelColor { get { return (Color)GetValue(CheckEdit.LabelColorProperty, "Alt_Foreground"); } }
        public Color DisabledLabelColor { get { return (Color)GetValue(CheckEdit.DisabledLabelColorProperty, "Disabled_Text"); } }
        /// <summary>
        /// Padding falls back to Thickness.Zero, so by default nothing is added around the content.
        /// </summary>
        public Thickness Padding { get { return (Thickness)GetValue(CheckEdit.PaddingProperty, () => Thickness.Zero); } }
        /// <summary>
        /// CheckBoxIntent exposes CheckBoxIndentProperty, with the DXCheckBoxIndent resource as
        /// fallback.
        /// </summary>
        public double CheckBoxIntent { get { return (double)GetValue(CheckEdit.CheckBoxIndentProperty, "DXCheckBoxIndent"); } }
        public string LabelFontFamily { get { return (string)GetValue(CheckEdit.LabelFontFamilyProperty, () => null); } }
        public double LabelFontSize { get { return (double)GetValue(CheckEdit.LabelFontSizeProperty, () => DefaultFontSize); } }

        protected override CheckEdit Element { get { return (CheckEdit)base.Element; } }
    }
}
