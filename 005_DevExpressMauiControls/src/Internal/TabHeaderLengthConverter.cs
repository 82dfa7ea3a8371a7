/*
 * Converts text into a TabHeaderLength through the base converter. "auto" maps to Auto, and a
 * plain number maps to an absolute length.
 */
namespace DevExpress.Maui.Controls.Internal {

    public class TabHeaderLengthConverter : TabLengthBaseTypeConverter {
        protected override object Auto() {
            return TabHeaderLength.Auto;
        }
        protected override object Fixed(double length) {
            return new TabHeaderLength(length, TabHeaderUnitType.Absolute);
        }

        /// <summary>
        /// Accepts no extra forms, so any other text makes the base converter throw
        /// FormatException.
        /// </summary>
        protected override bool TryParse(string value, out object result) {
            result = null;
            return false;
        }
    }
}
