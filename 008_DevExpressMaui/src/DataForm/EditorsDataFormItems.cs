/*
 * Defines four form items, for numeric, password, on/off switch and plain text fields, that hold
 * editor settings as bindable properties and pass them to the control the form shows. Each static
 * constructor registers its properties through a registrar, and the public properties wrap those
 * registrations. The attribute constructors copy only the values an editor attribute reports as
 * set, so every other property keeps its registered default. Three of the items override
 * RegisterMapper to build on the base mapper and push their own properties onto the typed editor;
 * the switch item instead sets up its control once in CustomizeEditor.
 */
namespace DevExpress.Maui.DataForm {
    using DevExpress.Maui.DataForm.Internal;
    using DevExpress.Maui.Editors;
    using DevExpress.Maui.Core.Internal;
    using Microsoft.Maui;
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Graphics;
    using System;
    using DevExpress.Maui.Core;

    /// <summary>
    /// Numeric item whose registered defaults are read from NumericEdit's own defaults, so an item
    /// with nothing set configures the editor the same way a bare NumericEdit would.
    /// </summary>
    public class DataFormNumericItem : DataFormTextItemWithAffixBase {
        public static readonly BindableProperty AllowLoopingProperty;
        public static readonly BindableProperty StepValueProperty;
        public static readonly BindableProperty MinValueProperty;
        public static readonly BindableProperty MaxValueProperty;
        public static readonly BindableProperty MaxDecimalDigitCountProperty;
        public static readonly BindableProperty SelectValueOnFocusProperty;
        public static readonly BindableProperty AllowNullValueProperty;
        public static readonly BindableProperty UpDownIconAlignmentProperty;
        public static readonly BindableProperty IsUpDownIconVisibleProperty;
        /// <summary>
        /// Empty on purpose: calling it forces the static constructor to run, which registers the
        /// bindable properties before they are used.
        /// </summary>
        internal static void Init() {
        }
#pragma warning disable CS8618
        /// <summary>
        /// Each default is read from the matching NumericEdit property and cast to this item's CLR
        /// type; if the editor's default had another runtime type, the cast would throw while the
        /// type is initialised.
        /// </summary>
        static DataFormNumericItem() {
            var registrator = BindableRegistrar.New<DataFormNumericItem>();
            AllowLoopingProperty = registrator.Create(it => it.AllowLooping)
                .WithDefaultValue((bool)NumericEdit.AllowLoopingProperty.DefaultValue)
                .AsProperty();
            StepValueProperty = registrator.Create(it => it.StepValue)
                .WithDefaultValue((decimal)NumericEdit.StepValueProperty.DefaultValue)
                .AsProperty();
            MinValueProperty = registrator.Create(it => it.MinValue)
                .WithDefaultValue((decimal)NumericEdit.MinValueProperty.DefaultValue)
                .AsProperty();
            MaxValueProperty = registrator.Create(it => it.MaxValue)
                .WithDefaultValue((decimal)NumericEdit.MaxValueProperty.DefaultValue)
                .AsProperty();
            MaxDecimalDigitCountProperty = registrator.Create(it => it.MaxDecimalDigitCount)
                .WithDefaultValue((int)NumericEdit.MaxDecimalDigitCountProperty.DefaultValue)
                .AsProperty();
            SelectValueOnFocusProperty = registrator.Create(it => it.SelectValueOnFocus)
                .WithDefaultValue((bool)NumericEdit.SelectValueOnFocusProperty.DefaultValue)
                .AsProperty();
            AllowNullValueProperty = registrator.Create(it => it.AllowNullValue)
                .WithDefaultValue((bool)NumericEdit.AllowNullValueProperty.DefaultValue)
                .AsProperty();
            UpDownIconAlignmentProperty = registrator.Create(it => it.UpDownIconAlignment)
                .WithDefaultValue((UpDownIconAlignment)NumericEdit.UpDownIconAlignmentProperty.DefaultValue)
                .AsProperty();
            IsUpDownIconVisibleProperty = registrator.Create(it => it.IsUpDownIconVisible)
                .WithDefaultValue((bool)NumericEdit.IsUpDownIconVisibleProperty.DefaultValue)
                .AsProperty();
        }
#pragma warning restore CS8618

        public bool AllowLooping {
            get => (bool)GetValue(AllowLoopingProperty);
            set => SetValue(AllowLoopingProperty, value);
        }
        public decimal StepValue {
            get => (decimal)GetValue(StepValueProperty);
            set => SetValue(StepValueProperty, value);
        }
        public decimal MinValue {
            get => (decimal)GetValue(MinValueProperty);
            set => SetValue(MinValueProperty, value);
        }
        public decimal MaxValue {
            get => (decimal)GetValue(MaxValueProperty);
            set => SetValue(MaxValueProperty, value);
        }
        public int MaxDecimalDigitCount {
            get => (int)GetValue(MaxDecimalDigitCountProperty);
            set => SetValue(MaxDecimalDigitCountProperty, value);
        }
        public bool SelectValueOnFocus {
            get => (bool)GetValue(SelectValueOnFocusProperty);
            set => SetValue(SelectValueOnFocusProperty, value);
        }
        public bool AllowNullValue {
            get => (bool)GetValue(AllowNullValueProperty);
            set => SetValue(AllowNullValueProperty, value);
        }
        public UpDownIconAlignment UpDownIconAlignment {
            get => (UpDownIconAlignment)GetValue(UpDownIconAlignmentProperty);
            set => SetValue(UpDownIconAlignmentProperty, value);
        }
        public bool IsUpDownIconVisible {
            get => (bool)GetValue(IsUpDownIconVisibleProperty);
            set => SetValue(IsUpDownIconVisibleProperty, value);
        }
        /// <summary>
        /// Reports the numeric editor kind to code that works with the base item type.
        /// </summary>
        internal override EditorType EditorType => EditorType.Numeric;

        /// <summary>
        /// Copies a value only when IsSet reports that name, so the string names must match the
        /// attribute's property names exactly. Step, minimum and maximum pass through
        /// Convert.ToDecimal, so the attribute can hold other numeric types: a double 0.5 becomes
        /// 0.5m, while a double beyond the decimal range throws OverflowException.
        /// </summary>
        void ApplyAttribute(DataFormNumericEditorAttribute editorAttribute) {
            if(editorAttribute.IsSet("AllowLooping"))
                AllowLooping = editorAttribute.AllowLooping;
            if(editorAttribute.IsSet("StepValue"))
                StepValue = Convert.ToDecimal(editorAttribute.StepValue);
            if(editorAttribute.IsSet("MinValue"))
                MinValue = Convert.ToDecimal(editorAttribute.MinValue);
            if(editorAttribute.IsSet("MaxValue"))
                MaxValue = Convert.ToDecimal(editorAttribute.MaxValue);
            if(editorAttribute.IsSet("MaxDecimalDigitCount"))
                MaxDecimalDigitCount = editorAttribute.MaxDecimalDigitCount;
            if(editorAttribute.IsSet("SelectValueOnFocus"))
                SelectValueOnFocus = editorAttribute.SelectValueOnFocus;
            if(editorAttribute.IsSet("AllowNullValue"))
                AllowNullValue = editorAttribute.AllowNullValue;
            if(editorAttribute.IsSet("UpDownIconAlignment"))
                UpDownIconAlignment = editorAttribute.UpDownIconAlignment;
            if(editorAttribute.IsSet("IsUpDownIconVisible"))
                IsUpDownIconVisible = editorAttribute.IsUpDownIconVisible;
        }
        public DataFormNumericItem() {
        }
        /// <summary>
        /// The base constructor handles the shared attribute settings first, then ApplyAttribute
        /// adds the numeric ones on top.
        /// </summary>
        internal DataFormNumericItem(DataFormNumericEditorAttribute editorAttribute) : base(editorAttribute) {
            ApplyAttribute(editorAttribute);
        }
        /// <summary>
        /// The data type the item expects for its value when nothing else specifies one.
        /// </summary>
        internal override Type GetDefaultPropertyType() {
            return typeof(decimal);
        }
        /// <summary>
        /// Sealed, so every numeric item shows a NumericEdit, with its text aligned to the start.
        /// </summary>
        private protected sealed override VisualElement CreateEditor() => new NumericEdit() {
            TextHorizontalAlignment = TextAlignment.Start
        };
        /// <summary>
        /// Reads the item's current value and normalises it through the static overload.
        /// </summary>
        internal decimal? GetDecimalValue() => GetDecimalValue(GetValue());
        /// <summary>
        /// Null stays null. Other values go through Convert.ChangeType, so an int 5 or a string "5"
        /// both give 5m. A double such as 1e30 overflows decimal and yields null. Other conversion
        /// errors, such as FormatException for non-numeric text or InvalidCastException for a type
        /// that can't convert, propagate to the caller.
        /// </summary>
        static decimal? GetDecimalValue(object? sourceValue) {
            if(sourceValue == null)
                return null;
            try {
                return (decimal)Convert.ChangeType(sourceValue, typeof(decimal));
            }
            catch(OverflowException) {
                return null;
            }
        }
        /// <summary>
        /// Builds on the base mapper so its mappings stay in place, then adds one setter per
        /// numeric property. The cast requires the editor to be a NumericEdit and throws
        /// InvalidCastException otherwise.
        /// </summary>
        internal override IDataFormPropertyMapper RegisterMapper(VisualElement editor) {
            var mapper = PropertyMapper.Create(this, (NumericEdit)editor, base.RegisterMapper(editor));
            mapper.RegisterMapping(AllowLoopingProperty, (NumericEdit e, bool v) => e.AllowLooping = v);
            mapper.RegisterMapping(StepValueProperty, (NumericEdit e, decimal v) => e.StepValue = v);
            mapper.RegisterMapping(MinValueProperty, (NumericEdit e, decimal v) => e.MinValue = v);
            mapper.RegisterMapping(MaxValueProperty, (NumericEdit e, decimal v) => e.MaxValue = v);
            mapper.RegisterMapping(MaxDecimalDigitCountProperty, (NumericEdit e, int v) => e.MaxDecimalDigitCount = v);
            mapper.RegisterMapping(SelectValueOnFocusProperty, (NumericEdit e, bool v) => e.SelectValueOnFocus = v);
            mapper.RegisterMapping(AllowNullValueProperty, (NumericEdit e, bool v) => e.AllowNullValue = v);
            mapper.RegisterMapping(UpDownIconAlignmentProperty, (NumericEdit e, UpDownIconAlignment v) => e.UpDownIconAlignment = v);
            mapper.RegisterMapping(IsUpDownIconVisibleProperty, (NumericEdit e, bool v) => e.IsUpDownIconVisible = v);
            return mapper;
        }
        /// <summary>
        /// Compares both values as decimals, so an int 5 and a decimal 5.0m count as equal, and two
        /// nulls count as equal. Any value that converts to null, including an overflowing one,
        /// also compares equal to null.
        /// </summary>
        internal override bool IsValuesEquals(object value1, object value2) {
            var decimalValue1 = GetDecimalValue(value1);
            var decimalValue2 = GetDecimalValue(value2);
            return decimalValue1 == decimalValue2;
        }
    }

    /// <summary>
    /// Password item holding a string value; it adds autofill and character-limit settings to the
    /// shared text item base.
    /// </summary>
    public class DataFormPasswordItem : DataFormTextItemBase {
        public static readonly BindableProperty AutofillContentTypeProperty;
        public static readonly BindableProperty MaxCharacterCountProperty;
        public static readonly BindableProperty MaxCharacterCountOverflowModeProperty;

        /// <summary>
        /// Empty on purpose: calling it triggers the static constructor that registers the
        /// properties.
        /// </summary>
        internal static void Init() {
        }
#pragma warning disable CS8618
        /// <summary>
        /// No defaults are passed here, so the initial values come from the registrar instead of
        /// from PasswordEdit.
        /// </summary>
        static DataFormPasswordItem() {
            var registrator = BindableRegistrar.New<DataFormPasswordItem>();
            AutofillContentTypeProperty = registrator.Create(p => p.AutofillContentType).AsProperty();
            MaxCharacterCountProperty = registrator.Create(p => p.MaxCharacterCount).AsProperty();
            MaxCharacterCountOverflowModeProperty = registrator.Create(p => p.MaxCharacterCountOverflowMode).AsProperty();
        }
#pragma warning restore CS8618

        public PasswordAutofillContentType AutofillContentType {
            get => (PasswordAutofillContentType)GetValue(AutofillContentTypeProperty);
            set => SetValue(AutofillContentTypeProperty, value);
        }
        public int MaxCharacterCount {
            get => (int)GetValue(MaxCharacterCountProperty);
            set => SetValue(MaxCharacterCountProperty, value);
        }
        public OverflowMode MaxCharacterCountOverflowMode {
            get => (OverflowMode)GetValue(MaxCharacterCountOverflowModeProperty);
            set => SetValue(MaxCharacterCountOverflowModeProperty, value);
        }
        internal override EditorType EditorType => EditorType.Password;
        public DataFormPasswordItem() {
        }
        /// <summary>
        /// Shared settings come from the base constructor; the password settings are copied only
        /// when the attribute marks them as set.
        /// </summary>
        internal DataFormPasswordItem(DataFormPasswordEditorAttribute editorAttribute) : base(editorAttribute) {
            if(editorAttribute.IsSet("AutofillContentType"))
                AutofillContentType = editorAttribute.AutofillContentType;
            if(editorAttribute.IsSet("MaxCharacterCount"))
                MaxCharacterCount = editorAttribute.MaxCharacterCount;
            if(editorAttribute.IsSet("MaxCharacterCountOverflowMode"))
                MaxCharacterCountOverflowMode = editorAttribute.MaxCharacterCountOverflowMode;
        }
        internal override Type GetDefaultPropertyType() {
            return typeof(string);
        }
        /// <summary>
        /// Sealed, so the password item always shows a PasswordEdit.
        /// </summary>
        private protected sealed override VisualElement CreateEditor() => new PasswordEdit();
        /// <summary>
        /// Keeps the base mappings and adds the password-specific ones. The cast requires a
        /// PasswordEdit.
        /// </summary>
        internal override IDataFormPropertyMapper RegisterMapper(VisualElement editor) {
            var mapper = PropertyMapper.Create(this, (PasswordEdit)editor, base.RegisterMapper(editor));
            mapper.RegisterMapping(AutofillContentTypeProperty, (PasswordEdit e, PasswordAutofillContentType v) => e.AutofillContentType = v);
            mapper.RegisterMapping(MaxCharacterCountProperty, (PasswordEdit e, int v) => e.MaxCharacterCount = v);
            mapper.RegisterMapping(MaxCharacterCountOverflowModeProperty, (PasswordEdit e, OverflowMode v) => e.MaxCharacterCountOverflowMode = v);
            return mapper;
        }
    }

    /// <summary>
    /// Switch item for a bool value. It derives straight from DataFormItem, so it has none of the
    /// text, affix or mapper members of the other items.
    /// </summary>
    public class DataFormSwitchItem : DataFormItem {
        public static readonly BindableProperty EditorHorizontalAlignmentProperty;
        public static readonly BindableProperty OnColorProperty;
        public static readonly BindableProperty ThumbColorProperty;
        /// <summary>
        /// Empty on purpose: calling it triggers the static constructor that registers the
        /// properties.
        /// </summary>
        internal static void Init() {
        }
#pragma warning disable CS8618
        /// <summary>
        /// Alignment defaults to Start. The two colours are registered with no default, and
        /// CustomizeEditor checks IsSet to tell whether they were ever assigned.
        /// </summary>
        static DataFormSwitchItem() {
            var registrator = BindableRegistrar.New<DataFormSwitchItem>();
            EditorHorizontalAlignmentProperty = registrator.Create(it => it.EditorHorizontalAlignment)
                .WithDefaultValue(LayoutAlignment.Start)
                .AsProperty();
            OnColorProperty = registrator.Create(it => it.OnColor)
                .AsProperty();
            ThumbColorProperty = registrator.Create(it => it.ThumbColor)
                .AsProperty();
        }
#pragma warning restore CS8618

        internal override EditorType EditorType => EditorType.Switch;

        public LayoutAlignment EditorHorizontalAlignment {
            get => (LayoutAlignment)GetValue(EditorHorizontalAlignmentProperty);
            set => SetValue(EditorHorizontalAlignmentProperty, value);
        }
        public Color OnColor {
            get => (Color)GetValue(OnColorProperty);
            set => SetValue(OnColorProperty, value);
        }
        public Color ThumbColor {
            get => (Color)GetValue(ThumbColorProperty);
            set => SetValue(ThumbColorProperty, value);
        }

        public DataFormSwitchItem() {
        }
        /// <summary>
        /// The colours are read from the attribute's OnColorValue and ThumbColorValue members,
        /// while IsSet is checked under the names OnColor and ThumbColor.
        /// </summary>
        internal DataFormSwitchItem(DataFormSwitchEditorAttribute editorAttribute) : base(editorAttribute) {
            if(editorAttribute.IsSet("EditorHorizontalAlignment"))
                EditorHorizontalAlignment = editorAttribute.EditorHorizontalAlignment;
            if(editorAttribute.IsSet("OnColor"))
                OnColor = editorAttribute.OnColorValue;
            if(editorAttribute.IsSet("ThumbColor"))
                ThumbColor = editorAttribute.ThumbColorValue;
        }
        internal override Type GetDefaultPropertyType() {
            return typeof(bool);
        }
        /// <summary>
        /// Lets the layout place the switch by the item's own alignment property.
        /// </summary>
        internal override LayoutAlignment GetEditorAlignment() => EditorHorizontalAlignment;
        /// <summary>
        /// Sealed, so the switch item always shows a Switch.
        /// </summary>
        private protected sealed override VisualElement CreateEditor() => new Switch();
        /// <summary>
        /// Runs the base customisation first, then places the switch without letting it expand.
        /// Each colour is assigned only when it was set on the item; otherwise the Switch keeps its
        /// own colour. Because these values are applied here rather than through a mapper, nothing
        /// shown re-applies them when the item's properties change later.
        /// </summary>
        protected override void CustomizeEditor(VisualElement editor) {
            base.CustomizeEditor(editor);
            Switch switchElement = (Switch)editor;
            switchElement.HorizontalOptions = new LayoutOptions(EditorHorizontalAlignment, false);
            if(IsSet(OnColorProperty))
                switchElement.OnColor = OnColor;
            if(IsSet(ThumbColorProperty))
                switchElement.ThumbColor = ThumbColor;
        }
    }

    /// <summary>
    /// Text item with affixes, autofill and a character limit. It inherits its editor from the base
    /// class, and RegisterMapper expects that editor to be a TextEdit.
    /// </summary>
    public class DataFormTextItem : DataFormTextItemWithAffixBase {
        public static readonly BindableProperty AutofillContentTypeProperty;
        public static readonly BindableProperty MaxCharacterCountProperty;
        public static readonly BindableProperty MaxCharacterCountOverflowModeProperty;

        /// <summary>
        /// Empty on purpose: calling it triggers the static constructor that registers the
        /// properties.
        /// </summary>
        internal static void Init() {
        }
#pragma warning disable CS8618
        /// <summary>
        /// No explicit defaults are given, so the registrar supplies the initial values for all
        /// three properties.
        /// </summary>
        static DataFormTextItem() {
            var registrator = BindableRegistrar.New<DataFormTextItem>();
            AutofillContentTypeProperty = registrator.Create(it => it.AutofillContentType).AsProperty();
            MaxCharacterCountProperty = registrator.Create(p => p.MaxCharacterCount).AsProperty();
            MaxCharacterCountOverflowModeProperty = registrator.Create(p => p.MaxCharacterCountOverflowMode).AsProperty();
        }
#pragma warning restore CS8618

        public AutofillContentType AutofillContentType {
            get => (AutofillContentType)GetValue(AutofillContentTypeProperty);
            set => SetValue(AutofillContentTypeProperty, value);
        }
        public int MaxCharacterCount {
            get => (int)GetValue(MaxCharacterCountProperty);
            set => SetValue(MaxCharacterCountProperty, value);
        }
        public OverflowMode MaxCharacterCountOverflowMode {
            get => (OverflowMode)GetValue(MaxCharacterCountOverflowModeProperty);
            set => SetValue(MaxCharacterCountOverflowModeProperty, value);
        }
        internal override EditorType EditorType => EditorType.Text;
        public DataFormTextItem() {
        }
        /// <summary>
        /// Shared settings come from the base constructor; the text settings are copied only when
        /// the attribute marks them as set.
        /// </summary>
        internal DataFormTextItem(DataFormTextEditorAttribute editorAttribute) : base(editorAttribute) {
            if(editorAttribute.IsSet("AutofillContentType"))
                AutofillContentType = editorAttribute.AutofillContentType;
            if(editorAttribute.IsSet("MaxCharacterCount"))
                MaxCharacterCount = editorAttribute.MaxCharacterCount;
            if(editorAttribute.IsSet("MaxCharacterCountOverflowMode"))
                MaxCharacterCountOverflowMode = editorAttribute.MaxCharacterCountOverflowMode;
        }

        internal override Type GetDefaultPropertyType() {
            return typeof(string);
        }
        /// <summary>
        /// Adds the text-specific mappings on top of the base mapper. The cast throws
        /// InvalidCastException if the inherited editor is not a TextEdit.
        /// </summary>
        internal override IDataFormPropertyMapper RegisterMapper(VisualElement editor) {
            var mapper = PropertyMapper.Create(this, (TextEdit)editor, base.RegisterMapper(editor));
            mapper.RegisterMapping(AutofillContentTypeProperty, (TextEdit e, AutofillContentType v) => e.AutofillContentType = v);
            mapper.RegisterMapping(MaxCharacterCountProperty, (TextEdit e, int v) => e.MaxCharacterCount = v);
            mapper.RegisterMapping(MaxCharacterCountOverflowModeProperty, (TextEdit e, OverflowMode v) => e.MaxCharacterCountOverflowMode = v);
            return mapper;
        }
    }
}
