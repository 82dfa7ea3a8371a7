/*
 * A time editor that keeps one value in two bindable forms, Time as a nullable DateTime and
 * TimeSpan as a nullable TimeSpan, both two-way by default. When either one changes, its callback
 * converts the value and writes the other form through the renderer-side setter. A lock flag keeps
 * the mirrored write from running the second callback. One TimeChanged event and one
 * TimeChangedCommand execution follow. The native picker pushes hour and minute through
 * SetTimeFromNative. Time-icon clicks arrive through ITimeEditController, which raises
 * TimeIconClicked and then runs TimeIconCommand. FinishEdit signals listeners through
 * RaiseForceChange.
 */
using DevExpress.Maui.Editors.Internal;
using Microsoft.Maui.Controls;
using System;
using System.Windows.Input;
using System.ComponentModel;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui.Graphics;
using SysDateTime = System.DateTime;

namespace DevExpress.Maui.Editors
{
    [ContentProperty("Content")]
    public class TimeEdit : EditBase, ITimeEditController {
        /// <summary>
        /// The registrar is used here only for TimeIcon. The other properties go through the static
        /// Register or through BindingUtils.
        /// </summary>
        static readonly BindableRegistrar<TimeEdit> builder = BindableRegistrar.New<TimeEdit>();

        /// <summary>
        /// The default is null, and changes go to OnTimeChanged, which keeps TimeSpan in step.
        /// </summary>
        public static readonly BindableProperty TimeProperty = BindableRegistrar<TimeEdit>.Register(x => x.Time)
            .WithDefaultValue(null)
            .WithDefaultBinding(BindingMode.TwoWay)
            .WhenChanged(x => x.OnTimeChanged())
            .AsProperty();

        /// <summary>
        /// The default is null, and changes go to OnTimeSpanChanged, which keeps Time in step.
        /// </summary>
        public static readonly BindableProperty TimeSpanProperty = BindableRegistrar<TimeEdit>.Register(x => x.TimeSpan)
            .WithDefaultValue(null)
            .WithDefaultBinding(BindingMode.TwoWay)
            .WhenChanged(x => x.OnTimeSpanChanged())
            .AsProperty();

        public static readonly BindableProperty TimeFormatModeProperty = BindableRegistrar<TimeEdit>.Register(x => x.TimeFormatMode)
            .WithDefaultValue(TimeFormatMode.Auto)
            .WithDefaultBinding(BindingMode.OneWay)
            .AsProperty();

        /// <summary>
        /// This uses the same icon pattern as the password icons: old and new sources go to
        /// OnIconChanged, and nested changes are reported as IconType.Time.
        /// </summary>
        public static readonly BindableProperty TimeIconProperty = builder.Create(t => t.TimeIcon).WithDefaultValue((ImageSource)null).WhenChanged((e, o, n) => e.OnIconChanged(o, n, e.OnTimeIconPropertyChanged)).AsProperty();
        public static readonly BindableProperty TimeIconCommandProperty = BindingUtils.Instance.CreateBindableProperty((TimeEdit t) => t.TimeIconCommand);
        public static readonly BindableProperty TimeIconCommandParameterProperty = BindingUtils.Instance.CreateBindableProperty((TimeEdit t) => t.TimeIconCommandParameter);

        public static readonly BindableProperty TimeChangedCommandProperty = BindableRegistrar<TimeEdit>.Register(t => t.TimeChangedCommand).AsProperty();
        public static readonly BindableProperty TimeChangedCommandParameterProperty = BindableRegistrar<TimeEdit>.Register(t => t.TimeChangedCommandParameter).AsProperty();

        public static readonly BindableProperty IsTimeIconVisibleProperty = BindableRegistrar<TimeEdit>.Register(x => x.IsTimeIconVisible)
            .WithDefaultValue(true)
            .WithDefaultBinding(BindingMode.OneWay)
            .AsProperty();

        /// <summary>
        /// The binding is two-way by default, so a shown or closed picker can flow back to a bound
        /// source.
        /// </summary>
        public static readonly BindableProperty IsPickerShownProperty = BindableRegistrar<TimeEdit>.Register(x => x.IsPickerShown)
            .WithDefaultValue(false)
            .WithDefaultBinding(BindingMode.TwoWay)
            .AsProperty();

        public static readonly BindableProperty TimeIconColorProperty = BindableRegistrar<TimeEdit>.Register(x => x.TimeIconColor)
            .WithDefaultValue(DXColor.NullColor)
            .AsProperty();

        internal static readonly BindableProperty FormatProperty = BindingUtils.Instance.CreateBindableProperty((TimeEdit t) => t.Format);
        internal static readonly BindableProperty SetTimeOnShowDialogProperty = BindableRegistrar<TimeEdit>.Register(x => x.SetTimeOnShowDialog)
             .WithDefaultValue(true)
            .WithDefaultBinding(BindingMode.OneWay)
             .AsProperty();

        /// <summary>
        /// This backing delegate sits behind the custom-accessor TimeIconClicked event. It lets
        /// subscription changes be announced, and lets HasTimeIconClickedHandler test for
        /// subscribers.
        /// </summary>
        private event HandledEventHandler timeIconClicked;
        /// <summary>
        /// OnTimeSpanChanged sets this flag while it writes Time, so that OnTimeChanged ignores
        /// that write.
        /// </summary>
        bool lockOnTimeChanged;
        /// <summary>
        /// OnTimeChanged sets this flag while it writes TimeSpan, so that OnTimeSpanChanged ignores
        /// that write.
        /// </summary>
        bool lockOnTimeSpanChanged;

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static void Init() { }

        /// <summary>
        /// The converter lets XAML attribute strings be turned into a nullable DateTime.
        /// </summary>
        [TypeConverter(typeof(NullableDateTimeConverter))]
        public SysDateTime? Time {
            get { return (SysDateTime?)GetValue(TimeProperty); }
            set { SetValue(TimeProperty, value); }
        }

        /// <summary>
        /// The converter lets XAML attribute strings be turned into a nullable TimeSpan.
        /// </summary>
        [TypeConverter(typeof(NullableTimeSpanConverter))]
        public TimeSpan? TimeSpan {
            get { return (TimeSpan?)GetValue(TimeSpanProperty); }
            set { SetValue(TimeSpanProperty, value); }
        }

        public TimeFormatMode TimeFormatMode {
            get { return (TimeFormatMode)GetValue(TimeFormatModeProperty); }
            set { SetValue(TimeFormatModeProperty, value); }
        }

        public ImageSource TimeIcon
        {
            get { return (ImageSource)GetValue(TimeIconProperty); }
            set { SetValue(TimeIconProperty, value); }
        }
        public ICommand TimeIconCommand {
            get { return (ICommand)GetValue(TimeIconCommandProperty); }
            set { SetValue(TimeIconCommandProperty, value); }
        }
        public object TimeIconCommandParameter {
            get { return GetValue(TimeIconCommandParameterProperty); }
            set { SetValue(TimeIconCommandParameterProperty, value); }
        }
        public ICommand TimeChangedCommand {
            get { return (ICommand)GetValue(TimeChangedCommandProperty); }
            set { SetValue(TimeChangedCommandProperty, value); }
        }
        public object TimeChangedCommandParameter {
            get { return GetValue(TimeChangedCommandParameterProperty); }
            set { SetValue(TimeChangedCommandParameterProperty, value); }
        }
        public bool IsTimeIconVisible {
            get { return (bool)GetValue(IsTimeIconVisibleProperty); }
            set { SetValue(IsTimeIconVisibleProperty, value); }
        }
        public bool IsPickerShown {
            get { return (bool)GetValue(IsPickerShownProperty); }
            set { SetValue(IsPickerShownProperty, value); }
        }
        public Color TimeIconColor {
            get { return (Color)GetValue(TimeIconColorProperty); }
            set { SetValue(TimeIconColorProperty, value); }
        }
        internal string Format {
            get { return (string)GetValue(FormatProperty); }
            set { SetValue(FormatProperty, value); }
        }
        internal bool SetTimeOnShowDialog {
            get { return (bool)GetValue(SetTimeOnShowDialogProperty); }
            set { SetValue(SetTimeOnShowDialogProperty, value); }
        }
        public new TimeEditActualAppearance ActualAppearance { get { return (TimeEditActualAppearance)base.ActualAppearance; } }

        /// <summary>
        /// Each add or remove raises RaiseIconClickedHandledChanged for the Time icon. Anything
        /// that depends on whether a click handler exists can then read the state again.
        /// </summary>
        public event HandledEventHandler TimeIconClicked {
            add {
                timeIconClicked += value;
                RaiseIconClickedHandledChanged(IconType.Time);
            }
            remove {
                timeIconClicked -= value;
                RaiseIconClickedHandledChanged(IconType.Time);
            }
        }
        public event EventHandler TimeChanged;
        internal event EventHandler RaiseForceChange;
        protected override void OnBindingContextChanged() {
            base.OnBindingContextChanged();
            SetInheritedContext(TimeIcon);
        }
        protected override EditBaseActualAppearance CreateActualAppearance() { return new TimeEditActualAppearance(this); }

        /// <summary>
        /// When Time is set, TimeSpan is locked, recomputed and written, then unlocked.
        /// OnTimeSpanChanged returns early during that write, so the change is reported only once.
        /// </summary>
        void OnTimeChanged() {
            if (lockOnTimeChanged) return;
            lockOnTimeSpanChanged = true;
            // The current TimeSpan, or TimeSpan.Zero when it is null, is passed as the second
            // argument to the conversion.
            var timeSpan = DateTimeConverter.TimeSpanFromTime(Time, TimeSpan.GetValueOrDefault());
            MauiReflection.Element.SetValueFromRenderer(this, TimeSpanProperty, timeSpan);
            lockOnTimeSpanChanged = false;
            RaiseTimeChangedAndExecuteCommand();
        }
        /// <summary>
        /// This is the mirror of OnTimeChanged. Setting TimeSpan recomputes Time while
        /// OnTimeChanged is locked out, then reports the change once.
        /// </summary>
        void OnTimeSpanChanged() {
            if (lockOnTimeSpanChanged) return;
            lockOnTimeChanged = true;
            // When Time is null, GetValueOrDefault passes default(DateTime) as the second
            // argument.
            var time = DateTimeConverter.TimeFromTimeSpan(TimeSpan, Time.GetValueOrDefault());
            MauiReflection.Element.SetValueFromRenderer(this, TimeProperty, time);
            lockOnTimeChanged = false;
            RaiseTimeChangedAndExecuteCommand();
        }
        /// <summary>
        /// The event is raised before the command runs, and both run after the two properties agree
        /// again.
        /// </summary>
        void RaiseTimeChangedAndExecuteCommand() {
            TimeChanged?.Invoke(this, EventArgs.Empty);
            ExecuteCommand(TimeChangedCommand, TimeChangedCommandParameter);
        }
        /// <summary>
        /// A negative hour clears Time to null and ignores minute. Otherwise only the hour and
        /// minute are replaced, and the date, seconds, milliseconds and Kind are kept from the
        /// current Time. If Time is null, they come from default(DateTime). For example, a current
        /// value of 10:15:42.500 with hour 18 and minute 30 becomes 18:30:42.500 on the same day.
        /// The write then goes through OnTimeChanged, so TimeSpan follows.
        /// </summary>
        internal void SetTimeFromNative(int hour, int minute)
        {
            SysDateTime? time = null;
            if (hour >= 0)
            {
                var current = Time.GetValueOrDefault();
                time = new SysDateTime(current.Year, current.Month, current.Day, hour, minute, current.Second, current.Millisecond, current.Kind);
            }
            MauiReflection.Element.SetValueFromRenderer(this, TimeProperty, time);
        }
        /// <summary>
        /// This is true when there is either an event subscriber or a command.
        /// </summary>
        bool ITimeEditController.HasTimeIconClickedHandler { get { return timeIconClicked != null || TimeIconCommand != null; } }
        /// <summary>
        /// Event subscribers run first and may set Handled. The command is executed afterwards
        /// whatever they decided. Only the Handled flag from the event is returned, so with no
        /// subscribers the result is false.
        /// </summary>
        bool ITimeEditController.SendTimeIconClicked() {
            var e = new HandledEventArgs(false);
            if (timeIconClicked != null)
                timeIconClicked(this, e);
            ExecuteCommand(TimeIconCommand, TimeIconCommandParameter);
            return e.Handled;
        }
        /// <summary>
        /// A new EventArgs is raised on each call. Any RaiseForceChange subscriber can use it to
        /// push pending input before editing ends.
        /// </summary>
        internal override void FinishEdit() {
            RaiseForceChange?.Invoke(this, new EventArgs());
        }
        /// <summary>
        /// This forwards the changed property's name from the time icon's image source, tagged as
        /// IconType.Time.
        /// </summary>
        void OnTimeIconPropertyChanged(object sender, PropertyChangedEventArgs e) {
            RaiseIconPropertyChanged(IconType.Time, e.PropertyName);
        }
    }
}
