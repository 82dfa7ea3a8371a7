using System.Globalization;

namespace DevExpress.Maui.Core.Internal {
    /// <summary>Formats a value by a display format in a culture: a bare format ("0.##", "N2") or a composite one ("{0:N2} pcs").</summary>
    static class FormatStringConverter {
        public static object GetFormattedValue(string format, object value, CultureInfo culture) {
            if(string.IsNullOrEmpty(format))
                return value;
            return string.Format(culture, format.Contains('{') ? format : "{0:" + format + "}", value);
        }
    }
}
