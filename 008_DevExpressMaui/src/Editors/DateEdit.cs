/*
 * Implements a bindable date editor that holds a nullable date kept between a minimum and a
 * maximum bound, along with icon, command and picker (calendar) settings. Each property is a
 * BindableProperty built through one shared static registrar. The coercion callbacks on Date,
 * MinDate and MaxDate clamp incoming values, and the bound-change handlers re-clamp an already
 * stored Date when a bound moves. A change to Date raises DateChanged and then runs
 * DateChangedCommand. The IDateEditController members and the internal Raise methods let the
 * picker side ask about icon handlers, report icon clicks, and pass per-cell appearance and
 * disable-date requests to the public events.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Input;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Editors {
    public class DateEdit : EditBase, Editors.Internal.IDateEditController {
        /// <summary>
        /// This field must stay above every property field that uses it. C# runs static field
        /// initializers in textual order, so a registrar declared further down would still be null
        /// when those initializers run, and type initialization would fail.
        /// </summary>
        static readonly BindableRegistrar<DateEdit> builder = BindableRegistrar.New<DateEdit>();
        /// <summary>
        /// The cast works because CreateActualAppearance below returns a DateEditActualAppearance.
        /// A subclass that overrides that method to return another type would make this getter
        /// throw InvalidCastException.
        /// </summary>
        public new DateEditActualAppearance ActualAppearance {
            get { return (DateEditActualAppearance)base.ActualAppearance; }
        }
        /// <summary>
        /// Null means no date and is never clamped. A non-null value goes through the coercion
        /// lambda in DateProperty when it is set, and the MinDate and MaxDate change handlers
        /// re-check it when a bound moves.
        /// </summary>
        public DateTime? Date {
            get { return (DateTime?)GetValue(DateProperty); }
            set { SetValue(DateProperty, value); }
        }
        public DateTime MinDate {
            get { return (DateTime)GetValue(MinDateProperty); }
            set { SetValue(MinDateProperty, value); }
        }
        public DateTime MaxDate {
            get { return (DateTime)GetValue(MaxDateProperty); }
            set { SetValue(MaxDateProperty, value); }
        }
        public string DisplayFormat {
            get { return (string)GetValue(DisplayFormatProperty); }
            set { SetValue(DisplayFormatProperty, value); }
        }
        public ImageSource DateIcon {
            get { return (ImageSource)GetValue(DateIconProperty); }
            set { SetValue(DateIconProperty, value); }
        }
        public ICommand DateIconCommand {
            get { return (ICommand)GetValue(DateIconCommandProperty); }
            set { SetValue(DateIconCommandProperty, value); }
        }
        public object DateIconCommandParameter {
            get { return GetValue(DateIconCommandParameterProperty); }
            set { SetValue(DateIconCommandParameterProperty, value); }
        }
        public ICommand DateChangedCommand {
            get { return (ICommand)GetValue(DateChangedCommandProperty); }
            set { SetValue(DateChangedCommandProperty, value); }
        }
        public object DateChangedCommandParameter {
            get { return GetValue(DateChangedCommandParameterProperty); }
            set { SetValue(DateChangedCommandParameterProperty, value); }
        }
        public bool IsDateIconVisible {
            get { return (bool)GetValue(IsDateIconVisibleProperty); }
            set { SetValue(IsDateIconVisibleProperty, value); }
        }
        public bool IsPickerShown {
            get { return (bool)GetValue(IsPickerShownProperty); }
            set { SetValue(IsPickerShownProperty, value); }
        }
        public Color DateIconColor {
            get { return (Color)GetValue(DateIconColorProperty); }
            set { SetValue(DateIconColorProperty, value); }
        }
        public DateAutofillContentType AutofillContentType {
            get { return (DateAutofillContentType)GetValue(AutofillContentTypeProperty); }
            set { SetValue(AutofillContentTypeProperty, value); }
        }
        public DXCalendarViewType PickerActiveViewType {
            get { return (DXCalendarViewType)GetValue(PickerActiveViewTypeProperty); }
            set { SetValue(PickerActiveViewTypeProperty, value); }
        }
        /// <summary>
        /// The default comes from the initializer of PickerDisplayDateProperty, which runs once per
        /// type load and not once per instance.
        /// </summary>
        public DateTime PickerDisplayDate {
            get { return (DateTime)GetValue(PickerDisplayDateProperty); }
            set { SetValue(PickerDisplayDateProperty, value); }
        }
        public Color PickerBackgroundColor {
            get { return (Color)GetValue(PickerBackgroundColorProperty); }
            set { SetValue(PickerBackgroundColorProperty, value); }
        }
        public DayOfWeek PickerFirstDayOfWeek {
            get { return (DayOfWeek)GetValue(PickerFirstDayOfWeekProperty); }
            set { SetValue(PickerFirstDayOfWeekProperty, value); }
        }
        public bool PickerShowTrailingDays {
            get { return (bool)GetValue(PickerShowTrailingDaysProperty); }
            set { SetValue(PickerShowTrailingDaysProperty, value); }
        }
        public double PickerCellMinSize {
            get { return (double)GetValue(PickerCellMinSizeProperty); }
            set { SetValue(PickerCellMinSizeProperty, value); }
        }
        public double PickerHorizontalCellSpacing {
            get { return (double)GetValue(PickerHorizontalCellSpacingProperty); }
            set { SetValue(PickerHorizontalCellSpacingProperty, value); }
        }
        public double PickerVerticalCellSpacing {
            get { return (double)GetValue(PickerVerticalCellSpacingProperty); }
            set { SetValue(PickerVerticalCellSpacingProperty, value); }
        }
        public DataTemplate PickerDayCellTemplate {
            get { return (DataTemplate)GetValue(PickerDayCellTemplateProperty); }
            set { SetValue(PickerDayCellTemplateProperty, value); }
        }
        public DataTemplate PickerDayOfWeekCellTemplate {
            get { return (DataTemplate)GetValue(PickerDayOfWeekCellTemplateProperty); }
            set { SetValue(PickerDayOfWeekCellTemplateProperty, value); }
        }
        public DataTemplate PickerMonthCellTemplate {
            get { return (DataTemplate)GetValue(PickerMonthCellTemplateProperty); }
            set { SetValue(PickerMonthCellTemplateProperty, value); }
        }
        public DataTemplate PickerYearCellTemplate {
            get { return (DataTemplate)GetValue(PickerYearCellTemplateProperty); }
            set { SetValue(PickerYearCellTemplateProperty, value); }
        }
        public CalendarDayCellAppearance PickerDayCellAppearance {
            get { return (CalendarDayCellAppearance)GetValue(PickerDayCellAppearanceProperty); }
            set { SetValue(PickerDayCellAppearanceProperty, value); }
        }
        public CalendarDayOfWeekCellAppearance PickerDayOfWeekCellAppearance {
            get { return (CalendarDayOfWeekCellAppearance)GetValue(PickerDayOfWeekCellAppearanceProperty); }
            set { SetValue(PickerDayOfWeekCellAppearanceProperty, value); }
        }
        public CalendarMonthCellAppearance PickerMonthCellAppearance {
            get { return (CalendarMonthCellAppearance)GetValue(PickerMonthCellAppearanceProperty); }
            set { SetValue(PickerMonthCellAppearanceProperty, value); }
        }
        public CalendarYearCellAppearance PickerYearCellAppearance {
            get { return (CalendarYearCellAppearance)GetValue(PickerYearCellAppearanceProperty); }
            set { SetValue(PickerYearCellAppearanceProperty, value); }
        }
        public CalendarHeaderAppearance PickerHeaderAppearance {
            get { return (CalendarHeaderAppearance)GetValue(PickerHeaderAppearanceProperty); }
            set { SetValue(PickerHeaderAppearanceProperty, value); }
        }
        public Thickness PickerPadding {
            get { return (Thickness)GetValue(PickerPaddingProperty); }
            set { SetValue(PickerPaddingProperty, value); }
        }
        public DataTemplate PickerButtonAreaTemplate {
            get { return (DataTemplate)GetValue(PickerButtonAreaTemplateProperty); }
            set { SetValue(PickerButtonAreaTemplateProperty, value); }
        }
        /// <summary>
        /// The three internal button colours have no default set in their property definitions, so
        /// they start at the type's default value.
        /// </summary>
        internal Color PickerButtonBackgroundColor {
            get { return (Color)GetValue(PickerButtonBackgroundColorProperty); }
            set { SetValue(PickerButtonBackgroundColorProperty, value); }
        }
        internal Color PickerButtonPressedBackgroundColor {
            get { return (Color)GetValue(PickerButtonPressedBackgroundColorProperty); }
            set { SetValue(PickerButtonPressedBackgroundColorProperty, value); }
        }
        internal Color PickerButtonTextColor {
            get { return (Color)GetValue(PickerButtonTextColorProperty); }
            set { SetValue(PickerButtonTextColorProperty, value); }
        }
        public bool UseNativePicker {
            get { return (bool)GetValue(UseNativePickerProperty); }
            set { SetValue(UseNativePickerProperty, value); }
        }
        /// <summary>
        /// This is an internal switch that defaults to true and uses one-way default binding, as
        /// set in SetDateOnShowDialogProperty.
        /// </summary>
        internal bool SetDateOnShowDialog {
            get { return (bool)GetValue(SetDateOnShowDialogProperty); }
            set { SetValue(SetDateOnShowDialogProperty, value); }
        }
        static internal void Init() { }
        public DateEdit() { }
        /// <summary>
        /// The coercion receives the owning editor as o and the incoming value as n, and returns
        /// the value to store. Example: with MinDate on the 10th of a month and MaxDate on the
        /// 20th, assigning the 5th stores the 10th, assigning the 25th stores the 20th, and
        /// assigning the 15th or null stores that value unchanged.
        /// </summary>
        public static readonly BindableProperty DateProperty = builder.Create<DateTime?>(x => x.Date)
            .WithDefaultValue(default(DateTime?))
            .WithDefaultBinding()
            .WithCoerce((o, n) => {
                // An empty date is kept as it is, so clearing the editor is always possible
                // whatever the bounds are.
                if(n == null)
                    return n;
                // The lower bound is checked first. Because the MinDate and MaxDate coercions keep
                // MinDate at or below MaxDate, at most one of these two branches can apply to any
                // value.
                if(n < o.MinDate)
                    return o.MinDate;
                if(n > o.MaxDate)
                    return o.MaxDate;
                return n;
            })
            .WhenChanged(t =>  t.OnDateChanged())
            .AsProperty();

        /// <summary>
        /// The default of DateTime.MinValue puts no lower limit on Date. The coercion stops MinDate
        /// from going past MaxDate, so the order of assignment matters. Example: with Min 1 and Max
        /// 5, setting Min to 8 first stores 5; setting Max to 10 afterwards leaves Min at 5. When
        /// moving the whole range upward, raise MaxDate first.
        /// </summary>
        public static readonly BindableProperty MinDateProperty = builder.Create<DateTime>(x => x.MinDate)
            .WithDefaultValue(DateTime.MinValue)
            .WithDefaultBinding()
            .WithCoerce((o, n) => { return n > o.MaxDate ? o.MaxDate : n; })
            .WhenChanged(t => t.OnMinDateChanged())
            .AsProperty();

        /// <summary>
        /// This mirrors MinDateProperty. The default of DateTime.MaxValue puts no upper limit on
        /// Date, and a new MaxDate below MinDate is stored as MinDate. When moving the whole range
        /// downward, lower MinDate first, or MaxDate will be held at the old minimum.
        /// </summary>
        public static readonly BindableProperty MaxDateProperty = builder.Create<DateTime>(x => x.MaxDate)
            .WithDefaultValue(DateTime.MaxValue)
            .WithDefaultBinding()
            .WithCoerce((o, n) => { return n < o.MinDate ? o.MinDate : n; })
            .WhenChanged(t => t.OnMaxDateChanged())
            .AsProperty();

        /// <summary>
        /// "D" is the .NET standard long-date format specifier.
        /// </summary>
        public static readonly BindableProperty DisplayFormatProperty = builder.Create<string>(x => x.DisplayFormat)
            .WithDefaultValue("D")
            .WithDefaultBinding()
            .AsProperty();

        /// <summary>
        /// On every change, the old and new icon sources go to OnIconChanged together with
        /// OnDateIconPropertyChanged. This lets that handler receive property changes of the icon
        /// currently in use, tagged as the date icon.
        /// </summary>
        public static readonly BindableProperty DateIconProperty =
            builder.Create<ImageSource>(t => t.DateIcon)
                 .WithDefaultValue(null)
                 .WhenChanged((e, o, n) => {
                     e.OnIconChanged(o, n, e.OnDateIconPropertyChanged);
                 })
                 .AsProperty();

        /// <summary>
        /// Unlike the other properties, these two are created through BindingUtils and not through
        /// the registrar, with OneWay as their default binding mode.
        /// </summary>
        public static readonly BindableProperty DateIconCommandProperty = BindingUtils.Instance.CreateBindableProperty<DateEdit, ICommand>(t => t.DateIconCommand, defaultBindingMode: BindingMode.OneWay);
        public static readonly BindableProperty DateIconCommandParameterProperty = BindingUtils.Instance.CreateBindableProperty<DateEdit, object>(t => t.DateIconCommandParameter, defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// No default value is given, so the command is null until it is set. OnDateChanged passes
        /// it, together with DateChangedCommandParameter, to ExecuteCommand after DateChanged has
        /// been raised.
        /// </summary>
        public static readonly BindableProperty DateChangedCommandProperty =
            builder.Create<ICommand>(t => t.DateChangedCommand)
                .AsProperty();

        public static readonly BindableProperty DateChangedCommandParameterProperty =
            builder.Create<object>(t => t.DateChangedCommandParameter)
                .AsProperty();

        /// <summary>
        /// The default is true, so the date icon is part of the editor unless it is switched off.
        /// </summary>
        public static readonly BindableProperty IsDateIconVisibleProperty = builder.Create<bool>(x => x.IsDateIconVisible)
            .WithDefaultValue(true)
            .WithDefaultBinding(BindingMode.OneWay)
            .AsProperty();

        public static readonly BindableProperty IsPickerShownProperty = builder.Create<bool>(x => x.IsPickerShown)
            .WithDefaultValue(false)
            .WithDefaultBinding()
            .AsProperty();


        /// <summary>
        /// The default is DXColor.NullColor and not a concrete colour.
        /// </summary>
        public static readonly BindableProperty DateIconColorProperty = builder.Create<Color>(x => x.DateIconColor)
            .WithDefaultValue(DXColor.NullColor)
            .AsProperty();

        public static readonly BindableProperty AutofillContentTypeProperty = builder.Create<DateAutofillContentType>(it => it.AutofillContentType)
            .WithDefaultValue(DateAutofillContentType.None)
            .AsProperty();

        /// <summary>
        /// The default is false.
        /// </summary>
        public static readonly BindableProperty UseNativePickerProperty = builder.Create<bool>(x => x.UseNativePicker)
            .WithDefaultValue(false)
            .AsProperty();

        public static readonly BindableProperty PickerActiveViewTypeProperty = builder.Create<DXCalendarViewType>(x => x.PickerActiveViewType)
           .WithDefaultBinding()
           .AsProperty();

        /// <summary>
        /// DateTime.Today is read once, when the static initializer runs. Editors created on later
        /// days still get the day the type was loaded as their default, unless the value is set.
        /// </summary>
        public static readonly BindableProperty PickerDisplayDateProperty = builder.Create<DateTime>(x => x.PickerDisplayDate)
            .WithDefaultValue(DateTime.Today)
            .AsProperty();

        public static readonly BindableProperty PickerBackgroundColorProperty = builder.Create<Color>(x => x.PickerBackgroundColor)
            .AsProperty();

        /// <summary>
        /// The current culture's first day of week is read once, at type initialization. Later
        /// changes to CultureInfo.CurrentCulture do not change this default.
        /// </summary>
        public static readonly BindableProperty PickerFirstDayOfWeekProperty = builder.Create<DayOfWeek>(x => x.PickerFirstDayOfWeek)
            .WithDefaultValue(CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek)
            .AsProperty();

        public static readonly BindableProperty PickerShowTrailingDaysProperty = builder.Create<bool>(x => x.PickerShowTrailingDays)
            .AsProperty();

        public static readonly BindableProperty PickerCellMinSizeProperty = builder.Create<double>(it => it.PickerCellMinSize)
            .AsProperty();

        public static readonly BindableProperty PickerHorizontalCellSpacingProperty = builder.Create<double>(it => it.PickerHorizontalCellSpacing)
            .AsProperty();

        public static readonly BindableProperty PickerVerticalCellSpacingProperty = builder.Create<double>(it => it.PickerVerticalCellSpacing)
            .AsProperty();

        public static readonly BindableProperty PickerDayCellTemplateProperty = builder.Create<DataTemplate>(x => x.PickerDayCellTemplate)
            .AsProperty();

        public static readonly BindableProperty PickerDayOfWeekCellTemplateProperty = builder.Create<DataTemplate>(x => x.PickerDayOfWeekCellTemplate)
            .AsProperty();

        public static readonly BindableProperty PickerMonthCellTemplateProperty = builder.Create<DataTemplate>(x => x.PickerMonthCellTemplate)
            .AsProperty();

        public static readonly BindableProperty PickerYearCellTemplateProperty = builder.Create<DataTemplate>(x => x.PickerYearCellTemplate)
            .AsProperty();

        /// <summary>
        /// All five picker appearance properties share OnStyleChanged. It moves the Parent link
        /// from the replaced appearance object to the new one and gives the new one the inherited
        /// context.
        /// </summary>
        public static readonly BindableProperty PickerDayCellAppearanceProperty = builder.Create<CalendarDayCellAppearance>(x => x.PickerDayCellAppearance)
            .WhenChanged((it, oldValue, newValue) => it.OnStyleChanged(oldValue, newValue))
            .AsProperty();

        public static readonly BindableProperty PickerDayOfWeekCellAppearanceProperty = builder.Create<CalendarDayOfWeekCellAppearance>(x => x.PickerDayOfWeekCellAppearance)
            .WhenChanged((it, oldValue, newValue) => it.OnStyleChanged(oldValue, newValue))
            .AsProperty();

        public static readonly BindableProperty PickerMonthCellAppearanceProperty = builder.Create<CalendarMonthCellAppearance>(x => x.PickerMonthCellAppearance)
            .WhenChanged((it, oldValue, newValue) => it.OnStyleChanged(oldValue, newValue))
            .AsProperty();

        public static readonly BindableProperty PickerYearCellAppearanceProperty = builder.Create<CalendarYearCellAppearance>(x => x.PickerYearCellAppearance)
            .WhenChanged((it, oldValue, newValue) => it.OnStyleChanged(oldValue, newValue))
            .AsProperty();

        public static readonly BindableProperty PickerHeaderAppearanceProperty = builder.Create<CalendarHeaderAppearance>(x => x.PickerHeaderAppearance)
            .WhenChanged((it, oldValue, newValue) => it.OnStyleChanged(oldValue, newValue))
            .AsProperty();
        public static readonly BindableProperty PickerPaddingProperty = builder.Create<Thickness>(it => it.PickerPadding)
            .AsProperty();

        public static readonly BindableProperty PickerButtonAreaTemplateProperty = builder.Create<DataTemplate>(it => it.PickerButtonAreaTemplate)
            .AsProperty();

        internal static readonly BindableProperty PickerButtonBackgroundColorProperty = builder.Create<Color>(it => it.PickerButtonBackgroundColor)
            .AsProperty();

        internal static readonly BindableProperty PickerButtonPressedBackgroundColorProperty = builder.Create<Color>(it => it.PickerButtonPressedBackgroundColor)
            .AsProperty();

        internal static readonly BindableProperty PickerButtonTextColorProperty = builder.Create<Color>(it => it.PickerButtonTextColor)
            .AsProperty();

        internal static readonly BindableProperty SetDateOnShowDialogProperty = builder.Create<bool>(x => x.SetDateOnShowDialog)
            .WithDefaultValue(true)
            .WithDefaultBinding(BindingMode.OneWay)
            .AsProperty();

        /// <summary>
        /// DateChanged is raised with EventArgs.Empty and carries no old or new value, so handlers
        /// must read Date themselves. It fires after coercion, so the value they read is already
        /// clamped.
        /// </summary>
        public event System.EventHandler DateChanged;
        /// <summary>
        /// Inside this class, these picker events are invoked only by the internal RaiseCalendar
        /// methods in the IDateEditController region. Each one passes its arguments object through
        /// unchanged, so handlers report back by changing those arguments.
        /// </summary>
        public event System.EventHandler<DisableDateEventArgs> PickerDisableDate;
        public event System.EventHandler<CustomDayOfWeekCellAppearanceEventArgs> PickerCustomDayOfWeekCellAppearance;
        public event System.EventHandler<CustomSelectableCellAppearanceEventArgs> PickerCustomDayCellAppearance;
        public event System.EventHandler<CustomSelectableCellAppearanceEventArgs> PickerCustomMonthCellAppearance;
        public event System.EventHandler<CustomSelectableCellAppearanceEventArgs> PickerCustomYearCellAppearance;
        /// <summary>
        /// After the base update, the icon and each of the five appearance objects go to
        /// SetInheritedContext. There is no null check here, so unset ones are passed as well.
        /// </summary>
        protected override void OnBindingContextChanged() {
            base.OnBindingContextChanged();
            SetInheritedContext(DateIcon);
            SetInheritedContext(PickerDayCellAppearance);
            SetInheritedContext(PickerMonthCellAppearance);
            SetInheritedContext(PickerYearCellAppearance);
            SetInheritedContext(PickerHeaderAppearance);
            SetInheritedContext(PickerDayOfWeekCellAppearance);
        }
        /// <summary>
        /// The old object's Parent is cleared before the new one is attached, so an appearance
        /// object swapped out no longer points at this editor. A null new value only detaches the
        /// old one.
        /// </summary>
        void OnStyleChanged(AppearanceBase oldValue, AppearanceBase newValue) {
            if(oldValue != null)
                oldValue.Parent = null;
            if(newValue != null) {
                newValue.Parent = this;
                SetInheritedContext(newValue);
            }
        }

        /// <summary>
        /// Subscribers to the event run before the command. An override that does not call the base
        /// method stops both the event and DateChangedCommand.
        /// </summary>
        protected virtual void OnDateChanged() {
            DateChanged?.Invoke(this, EventArgs.Empty);
            ExecuteCommand(DateChangedCommand, DateChangedCommandParameter);
        }

        /// <summary>
        /// Date's coercion runs only when Date itself is assigned, so raising MinDate above a
        /// stored date would leave that date out of range. This handler reassigns it, which goes
        /// through coercion again and raises DateChanged. Example: with Date on the 5th, setting
        /// MinDate to the 10th changes Date to the 10th.
        /// </summary>
        void OnMinDateChanged() {
            if(Date == null)
                return;
            // Equality is allowed. A date exactly on the new minimum is kept and raises no extra
            // change.
            if(Date < MinDate)
                Date = MinDate;
        }

        /// <summary>
        /// This is the mirror of OnMinDateChanged. Lowering MaxDate below a stored date moves Date
        /// down to the new maximum, and a null Date is left alone.
        /// </summary>
        void OnMaxDateChanged() {
            if(Date == null)
                return;
            if(Date > MaxDate)
                Date = MaxDate;
        }

        /// <summary>
        /// The object returned here is what the ActualAppearance getter casts, so it must remain a
        /// DateEditActualAppearance.
        /// </summary>
        protected override EditBaseActualAppearance CreateActualAppearance() {
            return new DateEditActualAppearance(this);
        }
        #region IDateEditController
        /// <summary>
        /// In the shown code, only FinishEdit raises this event.
        /// </summary>
        internal event EventHandler RaiseForceChange;

        /// <summary>
        /// This is true when either a DateIconClicked subscriber or a DateIconCommand is present.
        /// It is the condition that the DateIconClicked accessors ask the base to re-evaluate.
        /// </summary>
        bool Editors.Internal.IDateEditController.HasDateIconClickedHandler => dateIconClicked != null || DateIconCommand != null;
        /// <summary>
        /// The args start with Handled false, so when there is no subscriber the method returns
        /// false. The return value reports only what the event handlers set.
        /// </summary>
        bool Editors.Internal.IDateEditController.SendDateIconClicked() {
            HandledEventArgs handledEventArgs = new HandledEventArgs(false);
            dateIconClicked?.Invoke(this, handledEventArgs);
            // The command runs even when a handler has set Handled to true, so marking the click
            // handled does not suppress DateIconCommand.
            ExecuteCommand(DateIconCommand, DateIconCommandParameter);
            return handledEventArgs.Handled;
        }
        internal void RaiseCalendarCustomYearCellAppearance(CustomSelectableCellAppearanceEventArgs e) {
            PickerCustomYearCellAppearance?.Invoke(this, e);
        }
        internal void RaiseCalendarCustomMonthCellAppearance(CustomSelectableCellAppearanceEventArgs e) {
            PickerCustomMonthCellAppearance?.Invoke(this, e);
        }
        internal void RaiseCalendarCustomDayCellAppearance(CustomSelectableCellAppearanceEventArgs e) {
            PickerCustomDayCellAppearance?.Invoke(this, e);
        }
        internal void RaiseCalendarCustomDayOfWeekCellAppearance(CustomDayOfWeekCellAppearanceEventArgs e) {
            PickerCustomDayOfWeekCellAppearance?.Invoke(this, e);
        }
        internal void RaiseCalendarDisableDate(DisableDateEventArgs e) {
            PickerDisableDate?.Invoke(this, e);
        }
        #endregion
        /// <summary>
        /// This is the backing delegate field for the custom accessors below. It is needed because
        /// an event with explicit add/remove has no storage of its own, and SendDateIconClicked
        /// invokes it directly.
        /// </summary>
        event HandledEventHandler dateIconClicked;
        /// <summary>
        /// Both accessors update the delegate first and then call RaiseIconClickedHandledChanged
        /// for the date icon. This way, whatever listens sees the new subscription state when
        /// HasDateIconClickedHandler is re-read. The notification fires even when removing a
        /// handler that was never added.
        /// </summary>
        public event HandledEventHandler DateIconClicked {
            add {
                dateIconClicked += value;
                RaiseIconClickedHandledChanged(Editors.Internal.IconType.Date);
            }
            remove {
                dateIconClicked -= value;
                RaiseIconClickedHandledChanged(Editors.Internal.IconType.Date);
            }
        }
        /// <summary>
        /// This override does no editing work here. It only raises RaiseForceChange with a fresh
        /// EventArgs, so finishing an edit depends on whatever has subscribed to that event.
        /// </summary>
        internal override void FinishEdit() {
            RaiseForceChange?.Invoke(this, new EventArgs());
        }
        /// <summary>
        /// This is the callback passed to OnIconChanged for the date icon. It forwards only the
        /// changed property's name, tagged as the date icon, and drops the sender.
        /// </summary>
        void OnDateIconPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            RaiseIconPropertyChanged(Editors.Internal.IconType.Date, e.PropertyName);
        }
    }
}
