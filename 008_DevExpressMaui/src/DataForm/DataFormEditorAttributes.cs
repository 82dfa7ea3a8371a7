/*
 * Attributes placed on properties of a form's DataObject, each naming the editor the form builds
 * for that property and carrying settings for it. Every setting is kept in one dictionary per
 * attribute, keyed by the property's name, so a setting counts as given only if its setter ran.
 * IsSet lets a reader tell an unset setting from one set to its default value. Each concrete
 * attribute's CreateItem builds the matching form item and hands it the attribute. Settings that
 * XAML cannot give as typed values (keyboard, dates, colours) are stored as strings and turned
 * into typed values on each read by internal ...Value members.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using DevExpress.Maui.Core;
using DevExpress.Maui.Editors;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.DataForm {
    /// <summary>
    /// Names the editor that the form generates for a property of its DataObject, with settings for it. Only the settings
    /// given in the attribute are taken over (IsSet); dates are written "yyyy-MM-dd", colours as MAUI reads them.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public abstract class EditorDataTypeAttribute : Attribute {
        /// <summary>
        /// Holds only the settings whose setters ran. A key is the C# property name, taken from
        /// CallerMemberName in Get and Set, so a getter and a setter of the same property always
        /// meet at the same key.
        /// </summary>
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        /// <summary>
        /// Reading IsEnabled looks up "IsEnabled". A missing key gives default(T), so an unset bool
        /// reads false and an unset string reads null. The cast unboxes the stored value, which the
        /// same property's setter stored with type T.
        /// </summary>
        protected T Get<T>([CallerMemberName] string name = null) => values.TryGetValue(name, out object value) ? (T)value : default;
        /// <summary>
        /// A repeated assignment overwrites the earlier one. Assigning a default value such as
        /// false still adds the key, so IsSet turns true.
        /// </summary>
        protected void Set(object value, [CallerMemberName] string name = null) { values[name] = value; }
        /// <summary>
        /// The lookup uses the dictionary's default string comparer, so the name must match the
        /// property name exactly, case included.
        /// </summary>
        public bool IsSet(string propertyName) => values.ContainsKey(propertyName);
        /// <summary>The form item that shows the property.</summary>
        internal abstract DataFormItem CreateItem();

        /// <summary>
        /// Unset, this reads null; check IsSet before taking it over.
        /// </summary>
        public string AutomationId { get => Get<string>(); set => Set(value); }
        /// <summary>
        /// Unset, this reads false, the same as when it is set to false; only IsSet tells the two
        /// apart.
        /// </summary>
        public bool IsEnabled { get => Get<bool>(); set => Set(value); }
    }

    public abstract class DataFormTextEditorAttributeBase : EditorDataTypeAttribute {
        public string InplaceLabelText { get => Get<string>(); set => Set(value); }
        public bool IsInplaceLabelFloating { get => Get<bool>(); set => Set(value); }
        public string Placeholder { get => Get<string>(); set => Set(value); }
        /// <summary>The keyboard by its name ("Numeric", "Email", ...).</summary>
        public string Keyboard { get => Get<string>(); set => Set(value); }
        /// <summary>
        /// Turns the keyboard name into a MAUI Keyboard with a new KeyboardTypeConverter on each
        /// read, parsing with the invariant culture.
        /// </summary>
        internal Microsoft.Maui.Keyboard KeyboardValue => (Microsoft.Maui.Keyboard)new Microsoft.Maui.Converters.KeyboardTypeConverter().ConvertFromInvariantString(Keyboard);
        public ReturnType ReturnType { get => Get<ReturnType>(); set => Set(value); }
        public CharacterCasing CharacterCasing { get => Get<CharacterCasing>(); set => Set(value); }
        public bool IsReadOnly { get => Get<bool>(); set => Set(value); }
        public IconVisibility ClearIconVisibility { get => Get<IconVisibility>(); set => Set(value); }
    }

    public abstract class DataFormTextEditorWithAffixAttributeBase : DataFormTextEditorAttributeBase {
        public string Prefix { get => Get<string>(); set => Set(value); }
        public string Suffix { get => Get<string>(); set => Set(value); }
        public string DisplayFormat { get => Get<string>(); set => Set(value); }
    }

    public class DataFormTextEditorAttribute : DataFormTextEditorWithAffixAttributeBase {
        /// <summary>
        /// The item receives this attribute and reads its settings from it.
        /// </summary>
        internal override DataFormItem CreateItem() => new DataFormTextItem(this);
        public AutofillContentType AutofillContentType { get => Get<AutofillContentType>(); set => Set(value); }
        public int MaxCharacterCount { get => Get<int>(); set => Set(value); }
        public OverflowMode MaxCharacterCountOverflowMode { get => Get<OverflowMode>(); set => Set(value); }
    }

    public class DataFormMaskedEditorAttribute : DataFormTextEditorWithAffixAttributeBase {
        internal override DataFormItem CreateItem() => new DataFormMaskedItem(this);
        public string Mask { get => Get<string>(); set => Set(value); }
        public char MaskPlaceholderChar { get => Get<char>(); set => Set(value); }
        public AutofillContentType AutofillContentType { get => Get<AutofillContentType>(); set => Set(value); }
        public int MaxCharacterCount { get => Get<int>(); set => Set(value); }
        public OverflowMode MaxCharacterCountOverflowMode { get => Get<OverflowMode>(); set => Set(value); }
    }

    public class DataFormNumericEditorAttribute : DataFormTextEditorWithAffixAttributeBase {
        internal override DataFormItem CreateItem() => new DataFormNumericItem(this);
        public bool AllowLooping { get => Get<bool>(); set => Set(value); }
        public double StepValue { get => Get<double>(); set => Set(value); }
        public double MinValue { get => Get<double>(); set => Set(value); }
        public double MaxValue { get => Get<double>(); set => Set(value); }
        public int MaxDecimalDigitCount { get => Get<int>(); set => Set(value); }
        public bool SelectValueOnFocus { get => Get<bool>(); set => Set(value); }
        public bool AllowNullValue { get => Get<bool>(); set => Set(value); }
        public UpDownIconAlignment UpDownIconAlignment { get => Get<UpDownIconAlignment>(); set => Set(value); }
        public bool IsUpDownIconVisible { get => Get<bool>(); set => Set(value); }
    }

    public class DataFormPasswordEditorAttribute : DataFormTextEditorAttributeBase {
        internal override DataFormItem CreateItem() => new DataFormPasswordItem(this);
        /// <summary>
        /// Uses the password kind of autofill type, unlike the text, masked and multiline
        /// attributes.
        /// </summary>
        public PasswordAutofillContentType AutofillContentType { get => Get<PasswordAutofillContentType>(); set => Set(value); }
        public int MaxCharacterCount { get => Get<int>(); set => Set(value); }
        public OverflowMode MaxCharacterCountOverflowMode { get => Get<OverflowMode>(); set => Set(value); }
    }

    public class DataFormMultilineEditorAttribute : DataFormTextEditorAttributeBase {
        internal override DataFormItem CreateItem() => new DataFormMultilineItem(this);
        public int MinLineCount { get => Get<int>(); set => Set(value); }
        public int MaxLineCount { get => Get<int>(); set => Set(value); }
        public AutofillContentType AutofillContentType { get => Get<AutofillContentType>(); set => Set(value); }
        public int MaxCharacterCount { get => Get<int>(); set => Set(value); }
        public OverflowMode MaxCharacterCountOverflowMode { get => Get<OverflowMode>(); set => Set(value); }
    }

    public class DataFormDateEditorAttribute : DataFormTextEditorAttributeBase {
        internal override DataFormItem CreateItem() => new DataFormDateItem(this);
        public DXCalendarViewType PickerActiveViewType { get => Get<DXCalendarViewType>(); set => Set(value); }
        /// <summary>
        /// Returns the stored view type as it is. When unset, it is the enum's default value.
        /// </summary>
        internal DXCalendarViewType PickerActiveViewTypeValue => PickerActiveViewType;
        public DayOfWeek PickerFirstDayOfWeek { get => Get<DayOfWeek>(); set => Set(value); }
        internal DayOfWeek PickerFirstDayOfWeekValue => PickerFirstDayOfWeek;
        public string PickerDisplayDate { get => Get<string>(); set => Set(value); }
        /// <summary>
        /// The string is parsed on each read. When unset, Get returns null and the parse throws, so
        /// read this only when PickerDisplayDate is set.
        /// </summary>
        internal DateTime PickerDisplayDateValue => ParseDate(PickerDisplayDate);
        public string MinDate { get => Get<string>(); set => Set(value); }
        /// <summary>
        /// The same parse and the same rule on null apply as for PickerDisplayDateValue.
        /// </summary>
        internal DateTime MinDateValue => ParseDate(MinDate);
        public string MaxDate { get => Get<string>(); set => Set(value); }
        internal DateTime MaxDateValue => ParseDate(MaxDate);
        public string DisplayFormat { get => Get<string>(); set => Set(value); }
        public bool PickerShowTrailingDates { get => Get<bool>(); set => Set(value); }
        public bool UseNativePicker { get => Get<bool>(); set => Set(value); }
        public DateAutofillContentType AutofillContentType { get => Get<DateAutofillContentType>(); set => Set(value); }
        /// <summary>
        /// Parsing with the invariant culture makes the same string give the same date on every
        /// device, whatever the device's culture. Text that DateTime cannot read throws
        /// FormatException.
        /// </summary>
        static DateTime ParseDate(string date) => DateTime.Parse(date, CultureInfo.InvariantCulture);
    }

    public class DataFormTimeEditorAttribute : DataFormTextEditorAttributeBase {
        internal override DataFormItem CreateItem() => new DataFormTimeItem(this);
    }

    public class DataFormComboBoxEditorAttribute : DataFormTextEditorAttributeBase {
        internal override DataFormItem CreateItem() => new DataFormComboBoxItem(this);
        public string DisplayMember { get => Get<string>(); set => Set(value); }
        public string ValueMember { get => Get<string>(); set => Set(value); }
        public string NoResultsFoundText { get => Get<string>(); set => Set(value); }
        public bool IsFilterEnabled { get => Get<bool>(); set => Set(value); }
        public DataFilterCondition FilterCondition { get => Get<DataFilterCondition>(); set => Set(value); }
        public StringComparison FilterComparisonType { get => Get<StringComparison>(); set => Set(value); }
        public DropDownShowMode PickerShowMode { get => Get<DropDownShowMode>(); set => Set(value); }
    }

    public class DataFormAutoCompleteEditorAttribute : DataFormTextEditorAttributeBase {
        internal override DataFormItem CreateItem() => new DataFormAutoCompleteItem(this);
        public string NoResultsFoundText { get => Get<string>(); set => Set(value); }
        public LoadingProgressMode LoadingProgressMode { get => Get<LoadingProgressMode>(); set => Set(value); }
        public string DisplayMember { get => Get<string>(); set => Set(value); }
        public IconVisibility SubmitIconVisibility { get => Get<IconVisibility>(); set => Set(value); }
    }

    public class DataFormCheckBoxEditorAttribute : EditorDataTypeAttribute {
        /// <summary>
        /// The check box item receives this attribute and takes over the settings that IsSet
        /// reports.
        /// </summary>
        internal override DataFormItem CreateItem() => new DataFormCheckBoxItem(this);
        public bool AllowIndeterminateInput { get => Get<bool>(); set => Set(value); }
        public LayoutAlignment EditorHorizontalAlignment { get => Get<LayoutAlignment>(); set => Set(value); }
    }

    public class DataFormSwitchEditorAttribute : EditorDataTypeAttribute {
        internal override DataFormItem CreateItem() => new DataFormSwitchItem(this);
        public LayoutAlignment EditorHorizontalAlignment { get => Get<LayoutAlignment>(); set => Set(value); }
        public string OnColor { get => Get<string>(); set => Set(value); }
        /// <summary>
        /// Parses the stored colour string with MAUI's Color.Parse on each read, which accepts
        /// colour names and hex forms.
        /// </summary>
        internal Color OnColorValue => Color.Parse(OnColor);
        public string ThumbColor { get => Get<string>(); set => Set(value); }
        /// <summary>
        /// Parsed on each read, the same way as OnColorValue.
        /// </summary>
        internal Color ThumbColorValue => Color.Parse(ThumbColor);
    }
}
