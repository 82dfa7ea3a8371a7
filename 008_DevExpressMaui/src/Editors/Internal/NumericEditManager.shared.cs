/*
 * Keeps a numeric editor's decimal value and its text in step. Setting Text parses the typed
 * string and updates Value, keeping partial input such as a lone minus sign, a trailing separator
 * or a leading zero that parses to the current value; setting Value, MinValue or MaxValue
 * re-renders the text with the cloned NumberFormat. InternalSetValue and InternalSetText set
 * isProcessing while they raise ValueChanged and TextChanged, so a handler that writes Text back
 * only stores the string. Range and looping corrections apply only when AllowValidate is true.
 */
using System;
using System.Globalization;
using System.Linq;

namespace DevExpress.Maui.Editors.Internal {
    class NumericEditManager {
        const string MinusSign = "-";
        string text;
        decimal? value;
        decimal minValue;
        decimal maxValue;
        bool isProcessing;
        string decimalSeparator;
        public NumericEditManager() {
            // Starts at 0, not null.
            value = new decimal();
            minValue = Decimal.MinValue;
            maxValue = Decimal.MaxValue;
            // Cloned because the DecimalSeparator setter writes into this format, which the shared
            // culture object may not allow and should not receive.
            NumberFormat = CultureInfo.CurrentCulture.NumberFormat.Clone() as NumberFormatInfo;
            // Goes through the setter, which also sets DecimalSeparatorChar; text is still null
            // here, so nothing is re-rendered.
            DecimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;         
        }
        public bool AllowNullValue { get; set; }
        public bool AllowValidate { get; set; }
        NumberFormatInfo NumberFormat { get; }
        public string Text {
            get {
                return text;
            }
            set {
                if(text == value)
                    return;
                // Text that parses to the current value, or is just the separator or "-", is
                // stored as typed. With Value 5, "05" stays "05" instead of becoming "5".
                if(CheckZeroSymbolInput(value)) {
                    text = value;
                    return;
                }
                string oldText = text;
                text = value;
                if(isProcessing)
                    return;
                bool updateTextBox = false;
                // With a zero value, zeros around a decimal text are trimmed, so "0.50" becomes
                // ".5", and the text is always re-rendered.
                if(Value == 0m) {
                    if(text.Contains(DecimalSeparator))
                        text = text.Trim('0');
                    updateTextBox = true;
                }
                bool decimalSeparatorInputted = false;
                // A trailing separator, as in "12.", is stripped before parsing and put back when
                // the text is rendered.
                if(text.LastOrDefault() == DecimalSeparatorChar) {
                    text = text.Trim(DecimalSeparatorChar);
                    decimalSeparatorInputted = true;
                }
                decimal? newValue = ParseValue(text);
                if(newValue.HasValue) {
                    updateTextBox |= InternalSetValue(newValue) || decimalSeparatorInputted;
                    // Keeps the typed text when the value was not changed by validation and the
                    // text already equals the formatted value.
                    if(!updateTextBox && (newValue.Value.ToString(NumberFormat) == text.Trim(DecimalSeparatorChar)))
                        return;
                    InternalSetText(decimalSeparatorInputted && !text.Contains(DecimalSeparatorChar));
                } else {
                    // Empty or blank text gives null when allowed, otherwise 0; after a separator
                    // typed on a zero value it gives "0" plus the separator.
                    if(string.IsNullOrWhiteSpace(text)) {
                        if(AllowNullValue && !((Value == 0m) && decimalSeparatorInputted)) {
                            InternalSetValueAndText(null);
                            return;
                        }
                        InternalSetValueAndText(0, decimalSeparatorInputted);
                        return;
                    }
                    // Text that will not parse is thrown away: the old text is restored and then
                    // rewritten from Value.
                    text = oldText;
                    InternalSetText();
                }
            }
        }
        public decimal? Value {
            get {
                return value;
            }
            set {
                if(this.value == value)
                    return;
                // Null is turned into zero unless AllowNullValue is set.
                if(!value.HasValue && !AllowNullValue)
                    value = decimal.Zero;
                InternalSetValueAndText(value);
            }
        }
        public decimal MinValue {
            get {
                return minValue;
            }
            set {
                // Clamped so a new minimum never exceeds the current maximum.
                value = Math.Min(value, maxValue);
                if(minValue == value)
                    return;
                minValue = value;
                CorrectMinMax();
                InternalSetValueAndText(this.value);
            }
        }
        public decimal MaxValue {
            get {
                return maxValue;
            }
            set {
                if(maxValue == value)
                    return;
                maxValue = value;
                // The maximum is not clamped, so a swap may follow: with 0..10, setting MaxValue
                // to -5 gives -5..0.
                CorrectMinMax();
                InternalSetValueAndText(this.value);
            }
        }
        public bool AllowLooping { get; set; }
        public string DecimalSeparator {
            get {
                return decimalSeparator;
            }
            set {
                if(decimalSeparator == value)
                    return;
                string oldDecimalSeparator = decimalSeparator;
                decimalSeparator = value;
                NumberFormat.NumberDecimalSeparator = decimalSeparator;
                NumberFormat.CurrencyDecimalSeparator = decimalSeparator;
                // Convert.ToChar needs a string of exactly one character.
                DecimalSeparatorChar = Convert.ToChar(decimalSeparator);
                // Existing text is rewritten with the new separator through the Text setter, and
                // TextChanged is raised afterwards.
                if(!string.IsNullOrEmpty(text) && text.Contains(oldDecimalSeparator)) {
                    Text = text.Replace(oldDecimalSeparator, decimalSeparator);
                    TextChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }
        public char DecimalSeparatorChar { get; private set; }
        public int SelectionStart { get; set; }
        /// <summary>
        /// Returns true when the text should be kept exactly as typed.
        /// </summary>
        bool CheckZeroSymbolInput(string newText) {
            if(string.IsNullOrEmpty(newText))
                return false;
            decimal? newValue = ParseValue(newText);
            if(newValue.HasValue) {
                // Reassigns value only when the parsed number equals it and the text has no
                // separator.
                if(newValue == value && !newText.Contains(DecimalSeparatorChar))
                    value = newValue;
                return value == newValue;
            }
            if(newText == DecimalSeparator)
                return true;
            if(newText == MinusSign)
                return true;
            return false;
        }
        public event EventHandler TextChanged;
        public event EventHandler ValueChanged;
        /// <summary>
        /// A null Value stays null after adding; the Value setter then makes it zero unless nulls
        /// are allowed. On decimal overflow the value becomes MinValue when looping, otherwise
        /// decimal.MaxValue.
        /// </summary>
        public void IncreaseValue(decimal stepValue, int maxDecimalDigitCount) {
            try {
                var oldValue = Value;
                decimal limitedValue = LimitDecimalDigitCount(stepValue, maxDecimalDigitCount);
                var newValue = oldValue + limitedValue;
                Value = newValue;
            }catch(OverflowException) {
                Value = AllowLooping ? MinValue : decimal.MaxValue;
            }
            
        }
        public void DecreaseValue(decimal stepValue, int maxDecimalDigitCount) {
            try {
                var oldValue = Value;
                decimal limitedValue = LimitDecimalDigitCount(stepValue, maxDecimalDigitCount);
                var newValue = oldValue - limitedValue;
                Value = newValue;
            }catch(OverflowException) {
                Value = AllowLooping ? MaxValue : decimal.MinValue;
            }
        }
        /// <summary>
        /// A negative count leaves the step unchanged; otherwise it is rounded away from zero, so
        /// 0.125 with 2 digits becomes 0.13.
        /// </summary>
        static decimal LimitDecimalDigitCount(decimal limitedValue, int maxDecimalDigitCount) {
            if(maxDecimalDigitCount < 0) return limitedValue;
            return Math.Round(limitedValue, maxDecimalDigitCount, MidpointRounding.AwayFromZero);
        }
        void CorrectMinMax() {
            if(minValue > maxValue) {
                decimal temp = maxValue;
                maxValue = minValue;
                minValue = temp;
            }
        }
        void InternalSetValueAndText(decimal? value, bool addDecimalSeparator = false) {
            InternalSetValue(value);
            InternalSetText(addDecimalSeparator);
        }
        /// <summary>
        /// With validation off the value passes through unchanged; otherwise null becomes 0 unless
        /// nulls are allowed, and numbers are corrected to the range.
        /// </summary>
        public decimal? ValidateValue(decimal? newValue, bool allowValidate = true) {
            if(!allowValidate) return newValue;
            if(!newValue.HasValue) {
                if(!AllowNullValue) return 0;
                return null;
            } else 
                return allowValidate ? CorrectValue(newValue.Value) : newValue.Value;
        }
        /// <summary>
        /// Raises ValueChanged when the stored value changes or the request was corrected. Returns
        /// true when the stored value differs from the request: with AllowValidate and a maximum of
        /// 10, asking for 12 stores 10 and returns true, so the caller re-renders the text.
        /// </summary>
        bool InternalSetValue(decimal? newValue) {
            this.isProcessing = true;
            decimal? fixedValue = ValidateValue(newValue, AllowValidate);
            if(value != fixedValue || value != newValue) {
                value = fixedValue;
                ValueChanged?.Invoke(this, null);
            }
            this.isProcessing = false;
            return value != newValue;
        }
        /// <summary>
        /// A null value renders as an empty string; otherwise the value is formatted, optionally
        /// followed by the separator.
        /// </summary>
        void InternalSetText(bool addDecimalSeparator = false) {
            this.isProcessing = true;
            if(!Value.HasValue) {
                text = "";
                TextChanged?.Invoke(this, null);
                this.isProcessing = false;
                return;
            }
            text = !Value.HasValue ? string.Empty : Value.Value.ToString(NumberFormat);
            if(addDecimalSeparator && !text.Contains(DecimalSeparator))
                text += DecimalSeparator;
            TextChanged?.Invoke(this, null);
            this.isProcessing = false;
        }
        /// <summary>
        /// With range 0..10 and looping, 11 becomes 0 and -1 becomes 10; without looping they clamp
        /// to 10 and 0.
        /// </summary>
        decimal CorrectValue(decimal value) {
            if(value < MinValue) {
                if(!AllowLooping) return MinValue;
                return MaxValue;
            } else if(value > MaxValue) {
                if(!AllowLooping) return MaxValue;
                return MinValue;
            } else
                return value;
        }
        /// <summary>
        /// Without nulls, zero is pulled into the range: range 5..10 gives 5, range -10..-2 gives
        /// -2.
        /// </summary>
        internal void ClearText() {
            if(AllowNullValue)
                InternalSetValueAndText(null);
            else
                InternalSetValueAndText(Math.Min(Math.Max(0m, MinValue), MaxValue));
        }
        /// <summary>
        /// NumberStyles.Any with the cloned format also accepts currency symbols, group separators,
        /// parentheses and exponents; text that will not parse gives null.
        /// </summary>
        internal decimal? ParseValue(string text) {
            decimal value;
            if(decimal.TryParse(text, NumberStyles.Any, NumberFormat, out value))
                return value;
            return null;
        }
    }
}
