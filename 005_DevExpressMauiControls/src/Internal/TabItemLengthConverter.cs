/*
 * Converts text into a TabItemLength. The base class handles "auto" and plain numbers, and this
 * TryParse adds star lengths: "*" means one star and "2.5*" means 2.5 stars.
 */
using System;
using System.Globalization;

namespace DevExpress.Maui.Controls.Internal {
    public class TabItemLengthConverter : TabLengthBaseTypeConverter {
        protected override object Auto() {
            return TabItemLength.Auto;
        }

        protected override object Fixed(double length) {
            return new TabItemLength(length, TabItemLengthUnitType.Absolute);
        }

        protected override bool TryParse(string value, out object result) {
            if(String.Equals(value, "*", StringComparison.OrdinalIgnoreCase)) {
                result = new TabItemLength(1, TabItemLengthUnitType.Star);
                return true;
            }
            // Parses the text before the trailing star with invariant culture. Text such as "abc*"
            // fails here and returns false, so the base converter throws FormatException.
            if(value.EndsWith("*", StringComparison.Ordinal) && double.TryParse(value.AsSpan(0, value.Length - 1), NumberStyles.Number, CultureInfo.InvariantCulture, out double length)) {
                result = new TabItemLength(length, TabItemLengthUnitType.Star);
                return true;
            }
            result = null;
            return false;
        }
    }
}
