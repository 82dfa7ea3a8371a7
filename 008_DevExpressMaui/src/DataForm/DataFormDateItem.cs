/*
 * Describes a date field of a data form. It keeps picker, range, format and autofill settings as
 * bindable properties, builds a DateEdit as its editor, and mirrors each setting onto that editor
 * through a property mapper. The static constructor registers every property once. The
 * attribute-based constructor overrides only the values that an editor attribute marks as set.
 * CreateEditor subscribes to the editor's picker events and re-raises them from the item, and
 * RegisterMapper must receive an editor that is a DateEdit, since it casts to one.
 */
using System;
using System.Globalization;
using System.Linq.Expressions;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.DataForm.Internal;
using DevExpress.Maui.Editors;
using Microsoft.Maui.Controls;
namespace DevExpress.Maui.DataForm {
    public class DataFormDateItem : DataFormTextItemBase {
        public static readonly BindableProperty PickerActiveViewTypeProperty;
        public static readonly BindableProperty PickerFirstDayOfWeekProperty;
        public static readonly BindableProperty PickerShowTrailingDaysProperty;
        public static readonly BindableProperty PickerDisplayDateProperty;
        public static readonly BindableProperty PickerButtonAreaTemplateProperty;
        public static readonly BindableProperty MinDateProperty;
        public static readonly BindableProperty MaxDateProperty;
        public static readonly BindableProperty UseNativePickerProperty;
        public static readonly BindableProperty AutofillContentTypeProperty;
        public static readonly BindableProperty DisplayFormatProperty;
        /// <summary>
        /// The body is empty, but calling it still runs the static constructor first, because
        /// accessing any static member of a type with a static constructor triggers it; this
        /// guarantees the properties below are registered, and it hides the base class's Init.
        /// </summary>
        internal new static void Init() { }
        /// <summary>
        /// These events are raised only by the forwarding handlers at the end of the class, and the
        /// sender they pass on is the DateEdit, not this item.
        /// </summary>
        public event EventHandler<DisableDateEventArgs> PickerDisableDate;
        public event EventHandler<CustomDayOfWeekCellAppearanceEventArgs> PickerCustomDayOfWeekCellAppearance;
        public event EventHandler<CustomSelectableCellAppearanceEventArgs> PickerCustomDayCellAppearance;
        public event EventHandler<CustomSelectableCellAppearanceEventArgs> PickerCustomMonthCellAppearance;
        public event EventHandler<CustomSelectableCellAppearanceEventArgs> PickerCustomYearCellAppearance;
        /// <summary>
        /// Runs once, before any static member is used, and every default is evaluated at that
        /// moment: PickerFirstDayOfWeek takes the current culture's first day and PickerDisplayDate
        /// takes DateTime.Today as they are then, so later culture or date changes do not move
        /// these defaults.
        /// </summary>
        static DataFormDateItem() {
            var dependencies = BindableRegistrar.New<DataFormDateItem>();
            PickerActiveViewTypeProperty = dependencies
                .Create<DXCalendarViewType>(it => it.PickerActiveViewType)
                .WithDefaultValue(DXCalendarViewType.Month)
                .AsProperty();
            PickerFirstDayOfWeekProperty = dependencies
                .Create<DayOfWeek>(it => it.PickerFirstDayOfWeek)
                .WithDefaultValue(CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek)
                .AsProperty();
            PickerDisplayDateProperty = dependencies
                .Create<DateTime>(it => it.PickerDisplayDate)
                .WithDefaultValue(DateTime.Today)
                .AsProperty();
            PickerButtonAreaTemplateProperty = dependencies
                .Create<DataTemplate>(it => it.PickerButtonAreaTemplate)
                .AsProperty();
            // MinDate and MaxDate default to the extremes of DateTime, so until they are set the
            // range is no narrower than DateTime itself.
            MinDateProperty = dependencies
                .Create<DateTime>(it => it.MinDate)
                .WithDefaultValue(DateTime.MinValue)
                .AsProperty();
            MaxDateProperty = dependencies
                .Create<DateTime>(it => it.MaxDate)
                .WithDefaultValue(DateTime.MaxValue)
                .AsProperty();
            PickerShowTrailingDaysProperty = dependencies
                .Create<bool>(it => it.PickerShowTrailingDays)
                .WithDefaultValue(false)
                .AsProperty();
            UseNativePickerProperty = dependencies
                .Create<bool>(it => it.UseNativePicker)
                .WithDefaultValue(false)
                .AsProperty();
            AutofillContentTypeProperty = dependencies
                .Create<DateAutofillContentType>(it => it.AutofillContentType)
                .AsProperty();
            // Copies the DateEdit's own default format, so an item with no format set starts with
            // the same value a bare DateEdit has; reading that property also forces DateEdit's
            // static initialization, and the cast assumes the default is a string or null.
            DisplayFormatProperty = dependencies
                .Create<string>(it => it.DisplayFormat)
                .WithDefaultValue((string)DateEdit.DisplayFormatProperty.DefaultValue)
                .AsProperty();                              
        }
        internal override EditorType EditorType => EditorType.Date;
        public DXCalendarViewType PickerActiveViewType {
            get { return (DXCalendarViewType)GetValue(PickerActiveViewTypeProperty); }
            set { SetValue(PickerActiveViewTypeProperty, value); }
        }
        public DayOfWeek PickerFirstDayOfWeek {
            get { return (DayOfWeek)GetValue(PickerFirstDayOfWeekProperty); }
            set { SetValue(PickerFirstDayOfWeekProperty, value); }
        }
        public DateTime PickerDisplayDate {
            get { return (DateTime)GetValue(PickerDisplayDateProperty); }
            set { SetValue(PickerDisplayDateProperty, value); }
        }
        public DataTemplate PickerButtonAreaTemplate {
            get { return (DataTemplate)GetValue(PickerButtonAreaTemplateProperty); }
            set { SetValue(PickerButtonAreaTemplateProperty, value); }
        }
        public DateTime MinDate {
            get { return (DateTime)GetValue(MinDateProperty); }
            set { SetValue(MinDateProperty, value); }
        }
        public DateTime MaxDate {
            get { return (DateTime)GetValue(MaxDateProperty); }
            set { SetValue(MaxDateProperty, value); }
        }
        public bool PickerShowTrailingDays {
            get { return (bool)GetValue(PickerShowTrailingDaysProperty); }
            set { SetValue(PickerShowTrailingDaysProperty, value); }
        }
        public bool UseNativePicker {
            get { return (bool)GetValue(UseNativePickerProperty); }
            set { SetValue(UseNativePickerProperty, value); }
        }
        public DateAutofillContentType AutofillContentType {
            get { return (DateAutofillContentType)GetValue(AutofillContentTypeProperty); }
            set { SetValue(AutofillContentTypeProperty, value); }
        }
        public string DisplayFormat {
            get { return (string)GetValue(DisplayFormatProperty); }
            set { SetValue(DisplayFormatProperty, value); }
        }
        public DataFormDateItem() { }
        /// <summary>
        /// Copies only attribute values whose IsSet check passes, so anything the attribute leaves
        /// unset keeps the registered default; for example, an attribute that sets only MaxDate
        /// leaves MinDate at DateTime.MinValue. For view type, first day, display date and the date
        /// range, IsSet is asked by the attribute member's name while the value is read from its
        /// Value-suffixed counterpart, and PickerShowTrailingDays is fed from
        /// PickerShowTrailingDates.
        /// </summary>
        internal DataFormDateItem(DataFormDateEditorAttribute editorAttribute) : base(editorAttribute) {
            if (editorAttribute.IsSet(nameof(editorAttribute.PickerActiveViewType)))
                PickerActiveViewType = editorAttribute.PickerActiveViewTypeValue;
            if (editorAttribute.IsSet(nameof(editorAttribute.PickerFirstDayOfWeek)))
                PickerFirstDayOfWeek = editorAttribute.PickerFirstDayOfWeekValue;
            if (editorAttribute.IsSet(nameof(editorAttribute.PickerDisplayDate)))
                PickerDisplayDate = editorAttribute.PickerDisplayDateValue;
            if (editorAttribute.IsSet(nameof(editorAttribute.MinDate)))
                MinDate = editorAttribute.MinDateValue;
            if (editorAttribute.IsSet(nameof(editorAttribute.MaxDate)))
                MaxDate = editorAttribute.MaxDateValue;
            if (editorAttribute.IsSet(nameof(editorAttribute.DisplayFormat)))
                DisplayFormat = editorAttribute.DisplayFormat;
            if (editorAttribute.IsSet(nameof(editorAttribute.PickerShowTrailingDates)))
                PickerShowTrailingDays = editorAttribute.PickerShowTrailingDates;
            if (editorAttribute.IsSet(nameof(editorAttribute.UseNativePicker)))
                UseNativePicker = editorAttribute.UseNativePicker;
            if (editorAttribute.IsSet(nameof(editorAttribute.AutofillContentType)))
                AutofillContentType = editorAttribute.AutofillContentType;
        }
        internal override Type GetDefaultPropertyType() => typeof(DateTime);
        /// <summary>
        /// Sealed, so derived items cannot swap the editor that RegisterMapper casts to DateEdit.
        /// Each call creates a fresh editor and subscribes this item's five forwarding handlers to
        /// it.
        /// </summary>
        private protected sealed override VisualElement CreateEditor() {
            var e = new DateEdit();
            e.PickerCustomDayCellAppearance += OnPickerCustomDayCellAppearance;
            e.PickerCustomDayOfWeekCellAppearance += OnPickerCustomDayOfWeekCellAppearance;
            e.PickerCustomMonthCellAppearance += OnPickerCustomMonthCellAppearance;
            e.PickerCustomYearCellAppearance += OnPickerCustomYearCellAppearance;
            e.PickerDisableDate += OnPickerDisableDate;
            return e;
        }
        internal override IDataFormPropertyMapper RegisterMapper(VisualElement editor) {
            // The base class's mapper is built first and passed in as the starting point; the cast
            // throws InvalidCastException if the editor is not a DateEdit.
            var mapper = PropertyMapper.Create<DataFormDateItem, DateEdit>(this, (DateEdit)editor, base.RegisterMapper(editor));
            // Each mapping pairs one item property with a setter that writes the value onto the
            // same-named DateEdit property, so a property added to this class needs a line here to
            // reach the editor through this mapper.
            mapper.RegisterMapping(PickerActiveViewTypeProperty, (e, v) => e.PickerActiveViewType = v);
            mapper.RegisterMapping(PickerFirstDayOfWeekProperty, (e, v) => e.PickerFirstDayOfWeek = v);
            mapper.RegisterMapping(PickerDisplayDateProperty, (e, v) => e.PickerDisplayDate = v);
            mapper.RegisterMapping(PickerButtonAreaTemplateProperty, (e, v) => e.PickerButtonAreaTemplate = v);
            mapper.RegisterMapping(MinDateProperty, (e, v) => e.MinDate = v);
            mapper.RegisterMapping(MaxDateProperty, (e, v) => e.MaxDate = v);
            mapper.RegisterMapping(PickerShowTrailingDaysProperty, (e, v) => e.PickerShowTrailingDays = v);
            mapper.RegisterMapping(UseNativePickerProperty, (e, v) => e.UseNativePicker = v);
            mapper.RegisterMapping(AutofillContentTypeProperty, (e, v) => e.AutofillContentType = v);
            mapper.RegisterMapping(DisplayFormatProperty, (e, v) => e.DisplayFormat = v);
            return mapper;
        }
        /// <summary>
        /// Each forwarder uses a null-conditional invoke, so if the item has no subscribers the
        /// editor's event is dropped; the sender and arguments pass through unchanged, so handlers
        /// can change the editor's argument objects.
        /// </summary>
        void OnPickerCustomDayCellAppearance(object sender, CustomSelectableCellAppearanceEventArgs e) => PickerCustomDayCellAppearance?.Invoke(sender, e);
        void OnPickerCustomDayOfWeekCellAppearance(object sender, CustomDayOfWeekCellAppearanceEventArgs e) => PickerCustomDayOfWeekCellAppearance?.Invoke(sender, e);
        void OnPickerCustomMonthCellAppearance(object sender, CustomSelectableCellAppearanceEventArgs e) => PickerCustomMonthCellAppearance?.Invoke(sender, e);
        void OnPickerCustomYearCellAppearance(object sender, CustomSelectableCellAppearanceEventArgs e) => PickerCustomYearCellAppearance?.Invoke(sender, e);
        void OnPickerDisableDate(object sender, DisableDateEventArgs e) => PickerDisableDate?.Invoke(sender, e);
    }
}
