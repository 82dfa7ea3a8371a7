/*
 * Parses XAML-style text into a tab length and leaves the concrete result to subclasses through
 * Auto, Fixed and TryParse.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace DevExpress.Maui.Controls.Internal {
    public abstract class TabLengthBaseTypeConverter : TypeConverter {
        protected abstract object Auto();
        protected abstract object Fixed(double length);
        protected abstract bool TryParse(string value, out object result);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object objectValue) {
            // A non-string input throws InvalidCastException at the cast; a null input returns
            // null.
            string text = (string)objectValue;
            if(text == null) {
                return null;
            }
            text = text.Trim();
            if(String.Equals(text, "auto", StringComparison.OrdinalIgnoreCase))
                return Auto();
            double result;
            // Parsing uses invariant culture, so "12.5" is an absolute 12.5 on any locale.
            // Subclass TryParse sees only text that is neither "auto" nor a plain number.
            if(double.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out result))
                return Fixed(result);

            if(TryParse(text, out object converted))
                return converted;

            throw new FormatException();
        }

    }
}
