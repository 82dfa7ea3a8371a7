/*
 * Produces the display text for a nullable decimal editor value in the current culture.
 */
using System.Globalization;
using DevExpress.Maui.Core.Internal;

namespace DevExpress.Maui.Editors.Internal {
    public static class NumericEditFormatter {
        private const int unlimitedDecimalDigitCount = -1;
        public static string GetDisplayText(decimal? editorValue, string editorDisplayFormat) {
            return GetDisplayText(editorValue, unlimitedDecimalDigitCount, editorDisplayFormat);
        }
        public static string GetDisplayText(decimal? editorValue, int maxDecimalDigitCount, string editorDisplayFormat) {
            CultureInfo culture = CultureInfo.CurrentCulture;
            // A null value shows as empty text.
            if(!editorValue.HasValue)
                return string.Empty;
            var decimalValue = editorValue.Value;
            string format = null;
            // A non-negative limit builds a custom pattern: 2 gives "0.##" and 0 gives "0.".
            if(maxDecimalDigitCount >= 0) {
                format = "0." + new string('#', maxDecimalDigitCount);
            }
            // A non-empty display format takes precedence over the digit-limit pattern.
            if(!string.IsNullOrEmpty(editorDisplayFormat)) {
                format = editorDisplayFormat;
            }
            // With no limit (the one-format overload passes -1) and no display format, the plain
            // culture ToString is used.
            if(string.IsNullOrEmpty(format)) {
                return decimalValue.ToString(culture);
            }
            else {
                return FormatStringConverter.GetFormattedValue(format, decimalValue, culture)?.ToString();
            }
        }
    }
}
