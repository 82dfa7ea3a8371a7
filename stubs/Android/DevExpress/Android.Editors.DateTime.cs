// Stand-in for the vendor's native date and time editors (DevExpress.Android.Editors.DateEdit and TimeEdit, their
// changed-event arguments, DialogStateChangedEventArgs, the picker listener and formatter interfaces, DXTimeFormatMode)
// and for the picker dialog fragments they show. Each editor keeps its date or time, limits, icons and settings and
// shows its value through its formatter. Told to show its picker, the editor opens its picker dialog (or, for a date
// editor with a DatePickerListener, asks the listener to show its own) and reports DialogStateChange; the dialog stays
// open until the person picks or cancels, then the editor takes the picked value, raises DateChanged/TimeChanged and
// reports the dialog closed, as the native editor does.
//
// How the host acts as the person at the phone (on the handler's PlatformView):
//   SimulateTap()                       a tap on the editor opens its picker (EditBase's tap for a plain editor).
//   PickerDialog.SimulatePick(...)      in the open dialog: DatePickerDialogFragment.SimulatePick(year, zeroBasedMonth,
//                                       day) (false outside the editor's min and max), TimePickerDialogFragment
//                                       .SimulatePick(hour, minute).
//   PickerDialog.SimulateCancel()       closes the open dialog without a value.
// On the host's screen: "tap NAME" opens the picker, "pick NAME 2024-05-17" / "pick NAME 14:30" picks in the open
// picker, "tap NAME cancel" cancels it, "tap NAME date|time" taps the icon.
using System;
using System.Collections.Generic;
using System.Globalization;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using AndroidX.Fragment.App;

namespace DevExpress.Android.Editors {
    public enum DXTimeFormatMode { Auto, H12, H24 }

    /// <summary>Shows and dismisses a picker of its own in place of the native date picker dialog.</summary>
    public interface IDateEditPickerListener {
        void Show();
        void Dismiss();
    }
    /// <summary>The shown text of a date (zero-based month).</summary>
    public interface IDateEditFormatter { string Format(int year, int month, int day); }
    /// <summary>The shown text of a time.</summary>
    public interface ITimeEditFormatter { string Format(int hour, int minute); }

    public partial class DialogStateChangedEventArgs : EventArgs {
        public DialogStateChangedEventArgs(bool isDialogShown) { IsDialogShown = isDialogShown; }
        public bool IsDialogShown { get; }
    }

    /// <summary>A picker dialog fragment: open from Show until a pick, a cancel or Dismiss; it tells its owner of each.</summary>
    public abstract partial class PickerDialogFragment : Java.Lang.Object {
        readonly Action closed;
        protected PickerDialogFragment(Action closed) { this.closed = closed; }
        public bool IsShowing { get; private set; }
        public FragmentManager FragmentManager { get; private set; }
        public void Show(FragmentManager manager) {
            FragmentManager = manager;
            IsShowing = true;
        }
        public void Dismiss() {
            if(!IsShowing)
                return;
            IsShowing = false;
            closed();
        }
        public bool SimulateCancel() {
            if(!IsShowing)
                return false;
            Dismiss();
            return true;
        }
    }

    public partial class DatePickerDialogFragment : PickerDialogFragment {
        readonly DateEdit owner;
        public DatePickerDialogFragment(DateEdit owner, Action closed) : base(closed) { this.owner = owner; }
        /// <summary>A tap on a day and OK: false while closed or for a day outside the editor's min and max.</summary>
        public bool SimulatePick(int year, int zeroBasedMonth, int day) {
            var date = new DateTime(year, zeroBasedMonth + 1, day);
            if(!IsShowing || date < owner.MinDate || date > owner.MaxDate)
                return false;
            owner.OnDatePicked(year, zeroBasedMonth, day);
            Dismiss();
            return true;
        }
    }

    public partial class TimePickerDialogFragment : PickerDialogFragment {
        readonly TimeEdit owner;
        public TimePickerDialogFragment(TimeEdit owner, Action closed) : base(closed) { this.owner = owner; }
        /// <summary>A time set on the clock and OK; false while closed.</summary>
        public bool SimulatePick(int hour, int minute) {
            if(!IsShowing || hour < 0 || hour > 23 || minute < 0 || minute > 59)
                return false;
            owner.OnTimePicked(hour, minute);
            Dismiss();
            return true;
        }
    }

    public partial class DateEdit : EditBase, global::Android.Stubs.IScreenView {
        public partial class DateChangedEventArgs : EventArgs {
            public DateChangedEventArgs(int year, int month, int dayOfMonth) { Year = year; Month = month; DayOfMonth = dayOfMonth; }
            public int Year { get; }
            public int Month { get; }
            public int DayOfMonth { get; }
        }
        public partial class MinDateChangedEventArgs : DateChangedEventArgs {
            public MinDateChangedEventArgs(int year, int month, int dayOfMonth) : base(year, month, dayOfMonth) { }
        }
        public partial class MaxDateChangedEventArgs : DateChangedEventArgs {
            public MaxDateChangedEventArgs(int year, int month, int dayOfMonth) : base(year, month, dayOfMonth) { }
        }

        View.IOnClickListener dateIconClickedListener;
        bool customPickerShown;

        public DateEdit(Context context) : base(context) {
            PickerDialog = new DatePickerDialogFragment(this, () => SetDialogShown(false));
        }

        public event EventHandler<DateChangedEventArgs> DateChanged;
        public event EventHandler<MinDateChangedEventArgs> MinDateChanged;
        public event EventHandler<MaxDateChangedEventArgs> MaxDateChanged;
        public event EventHandler<DialogStateChangedEventArgs> DialogStateChange;

        public FragmentManager FragmentManager { get; set; }
        public IDateEditPickerListener DatePickerListener { get; set; }
        public IDateEditFormatter Formatter { get; set; }
        public DatePickerDialogFragment PickerDialog { get; }
        public DateTime? CurrentDate { get; private set; }
        public DateTime MinDate { get; private set; } = DateTime.MinValue;
        public DateTime MaxDate { get; private set; } = DateTime.MaxValue.Date;
        public bool IsDialogShown => PickerDialog.IsShowing || customPickerShown;
        public Drawable DateIcon { get; set; }
        public bool DateIconVisible { get; set; } = true;
        public int DateIconColor { get; set; }
        public int DisabledDateIconColor { get; set; }

        public override string DisplayText => CurrentDate is DateTime d
            ? Formatter?.Format(d.Year, d.Month - 1, d.Day) ?? d.ToString("d", CultureInfo.CurrentCulture)
            : string.Empty;

        public void SetDateIconClickedListener(View.IOnClickListener listener) { dateIconClickedListener = listener; }
        /// <summary>Sets the shown date (zero-based month) without telling DateChanged.</summary>
        public void SetCurrentDate(int year, int month, int day) {
            CurrentDate = new DateTime(year, month + 1, day);
            RefreshDisplayDate();
        }
        public void ClearCurrentDate() {
            CurrentDate = null;
            RefreshDisplayDate();
        }
        /// <summary>A minimum above the maximum pulls the maximum up, and MaxDateChanged tells it.</summary>
        public void SetMinDate(int year, int month, int day) {
            MinDate = new DateTime(year, month + 1, day);
            if(MaxDate < MinDate) {
                MaxDate = MinDate;
                MaxDateChanged?.Invoke(this, new MaxDateChangedEventArgs(year, month, day));
            }
        }
        /// <summary>A maximum below the minimum pulls the minimum down, and MinDateChanged tells it.</summary>
        public void SetMaxDate(int year, int month, int day) {
            MaxDate = new DateTime(year, month + 1, day);
            if(MinDate > MaxDate) {
                MinDate = MaxDate;
                MinDateChanged?.Invoke(this, new MinDateChangedEventArgs(year, month, day));
            }
        }
        public void RefreshDisplayDate() { InternalEditor.Text = DisplayText; }

        /// <summary>Opens the picker: the listener's own when one is set, else the native dialog through the fragment manager.</summary>
        public void ShowDateDialog() {
            if(IsDialogShown)
                return;
            if(DatePickerListener != null) {
                customPickerShown = true;
                DatePickerListener.Show();
            } else
                PickerDialog.Show(FragmentManager);
            SetDialogShown(true);
        }
        public void HideDateDialog() {
            if(customPickerShown) {
                customPickerShown = false;
                DatePickerListener?.Dismiss();
                SetDialogShown(false);
            } else
                PickerDialog.Dismiss();
        }
        internal void OnDatePicked(int year, int month, int day) {
            SetCurrentDate(year, month, day);
            DateChanged?.Invoke(this, new DateChangedEventArgs(year, month, day));
        }
        void SetDialogShown(bool shown) { DialogStateChange?.Invoke(this, new DialogStateChangedEventArgs(shown)); }

        /// <summary>A tap on the editor opens the picker.</summary>
        public new bool SimulateTap() {
            if(!Enabled || ReadOnly)
                return false;
            ShowDateDialog();
            return true;
        }
        /// <summary>A tap on the date icon: its listener when set (unless it handles the tap, the picker opens), else the picker.</summary>
        public bool SimulateDateIconClick() {
            if(!Enabled)
                return false;
            if(dateIconClickedListener is OnClickHandledListener handled && handled.OnHandledClick(this))
                return true;
            if(dateIconClickedListener != null && dateIconClickedListener is not OnClickHandledListener)
                dateIconClickedListener.OnClick(this);
            return SimulateTap();
        }
        protected override IEnumerable<string> ExtraIcons {
            get {
                if(DateIconVisible)
                    yield return "[date]";
                if(PickerDialog.IsShowing)
                    yield return $"[date picker open: {CurrentDate ?? DateTime.Today:yyyy-MM-dd}; pick or tap cancel]";
            }
        }
        bool global::Android.Stubs.IScreenView.Act(string action, string[] words) {
            string word = words.Length > 0 ? words[0].ToLowerInvariant() : null;
            switch(action) {
                case "tap" when word == null:
                    return SimulateTap();
                case "tap" when word == "date":
                    return SimulateDateIconClick();
                case "tap" when word == "cancel":
                    return PickerDialog.SimulateCancel();
                case "pick" when words.Length == 1 && DateTime.TryParse(words[0], CultureInfo.InvariantCulture, DateTimeStyles.None, out var date):
                    return PickerDialog.SimulatePick(date.Year, date.Month - 1, date.Day);
            }
            return Act(action, words);
        }
    }

    public partial class TimeEdit : EditBase, global::Android.Stubs.IScreenView {
        public partial class TimeChangedEventArgs : EventArgs {
            public TimeChangedEventArgs(int hour, int minute) { Hour = hour; Minute = minute; }
            public int Hour { get; }
            public int Minute { get; }
        }

        View.IOnClickListener timeIconClickedListener;

        public TimeEdit(Context context) : base(context) {
            PickerDialog = new TimePickerDialogFragment(this, () => DialogStateChange?.Invoke(this, new DialogStateChangedEventArgs(false)));
        }

        public event EventHandler<TimeChangedEventArgs> TimeChanged;
        public event EventHandler<DialogStateChangedEventArgs> DialogStateChange;

        public FragmentManager FragmentManager { get; set; }
        public ITimeEditFormatter Formatter { get; set; }
        public TimePickerDialogFragment PickerDialog { get; }
        public DXTimeFormatMode TimeFormatMode { get; set; }
        /// <summary>The shown time; null when cleared.</summary>
        public TimeSpan? Time { get; private set; }
        public Drawable TimeIcon { get; set; }
        public bool TimeIconVisible { get; set; } = true;
        public int TimeIconColor { get; set; }
        public int DisabledTimeIconColor { get; set; }

        public override string DisplayText => Time is TimeSpan t
            ? Formatter?.Format(t.Hours, t.Minutes) ?? t.ToString(@"hh\:mm", CultureInfo.InvariantCulture)
            : string.Empty;

        public void SetTimeIconClickedListener(View.IOnClickListener listener) { timeIconClickedListener = listener; }
        /// <summary>Sets the shown time without telling TimeChanged.</summary>
        public void SetTime(int hour, int minute) {
            Time = new TimeSpan(hour, minute, 0);
            InternalEditor.Text = DisplayText;
        }
        public void ClearTime() {
            Time = null;
            InternalEditor.Text = DisplayText;
        }
        public void ShowTimeDialog() {
            if(PickerDialog.IsShowing)
                return;
            PickerDialog.Show(FragmentManager);
            DialogStateChange?.Invoke(this, new DialogStateChangedEventArgs(true));
        }
        public void HideTimeDialog() { PickerDialog.Dismiss(); }
        internal void OnTimePicked(int hour, int minute) {
            SetTime(hour, minute);
            TimeChanged?.Invoke(this, new TimeChangedEventArgs(hour, minute));
        }

        /// <summary>A tap on the editor opens the picker.</summary>
        public new bool SimulateTap() {
            if(!Enabled || ReadOnly)
                return false;
            ShowTimeDialog();
            return true;
        }
        /// <summary>A tap on the time icon: its listener when set (unless it handles the tap, the picker opens), else the picker.</summary>
        public bool SimulateTimeIconClick() {
            if(!Enabled)
                return false;
            if(timeIconClickedListener is OnClickHandledListener handled && handled.OnHandledClick(this))
                return true;
            if(timeIconClickedListener != null && timeIconClickedListener is not OnClickHandledListener)
                timeIconClickedListener.OnClick(this);
            return SimulateTap();
        }
        protected override IEnumerable<string> ExtraIcons {
            get {
                if(TimeIconVisible)
                    yield return "[time]";
                if(PickerDialog.IsShowing)
                    yield return $"[time picker open: {Time ?? TimeSpan.Zero:hh\\:mm}; pick or tap cancel]";
            }
        }
        bool global::Android.Stubs.IScreenView.Act(string action, string[] words) {
            string word = words.Length > 0 ? words[0].ToLowerInvariant() : null;
            switch(action) {
                case "tap" when word == null:
                    return SimulateTap();
                case "tap" when word == "time":
                    return SimulateTimeIconClick();
                case "tap" when word == "cancel":
                    return PickerDialog.SimulateCancel();
                case "pick" when words.Length == 1 && TimeSpan.TryParse(words[0], CultureInfo.InvariantCulture, out var time):
                    return PickerDialog.SimulatePick(time.Hours, time.Minutes);
            }
            return Act(action, words);
        }
    }
}
