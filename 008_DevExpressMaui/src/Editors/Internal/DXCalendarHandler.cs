/*
 * Android handler that wraps DateEditPicker for a DXCalendar element. ConnectHandler attaches five
 * view providers built from the element, applies all properties, subscribes to native events, and
 * registers itself as the element's NativeControl; DisconnectHandler undoes these steps. Native
 * events flow back to the element: day taps set SelectedDate, month navigation sets DisplayDate,
 * view switches set ActiveViewType, and size changes call PlatformSizeChanged. The native side
 * uses zero-based months and DateTime uses one-based months, so each crossing adds or subtracts
 * one.
 */
using System;
using Android.Views;
using DevExpress.Android.Editors.Pickers;
using DevExpress.Android.Editors.Pickers.Providers;
using DevExpress.Maui.Editors.Android.Internal;
using DevExpress.Maui.Core.Android.Internal;
using DevExpress.Maui.Core.Internal;
using ColorExtensions = DevExpress.Maui.Core.Android.Internal.DXColorExtensions;
using DevExpress.Maui.Controls.Android.Internal;

namespace DevExpress.Maui.Editors.Internal {
    public class DXCalendarHandler : Core.Android.Internal.DXViewHandler<DXCalendar, DateEditPicker>, IDXCalendarNative {
        DayOfWeekViewProvider dayOfWeekViewProvider;
        DayOfMonthViewProvider dayOfMonthViewProvider;
        MonthViewProvider monthViewProvider;
        YearViewProvider yearViewProvider;
        CalendarHeaderViewProvider headerViewProvider;
        /// <summary>
        /// Used only by OnSizeChanged, through DoLockedActionIfNotLocked.
        /// </summary>
        readonly Locker LayoutLocker = new Locker();

        protected override DateEditPicker CreateNativeView() {
            return new DateEditPicker(Context);
        }
        protected override void ConnectHandler(DateEditPicker nativeView) {
            base.ConnectHandler(nativeView);
            dayOfWeekViewProvider = new DayOfWeekViewProvider(Context, Element);
            Control.DayOfWeekViewProvider = dayOfWeekViewProvider;
            dayOfMonthViewProvider = new DayOfMonthViewProvider(Context, Element);
            Control.DayOfMonthViewProvider = dayOfMonthViewProvider;
            monthViewProvider = new MonthViewProvider(Context, Element);
            Control.MonthViewProvider = monthViewProvider;
            yearViewProvider = new YearViewProvider(Context, Element);
            Control.YearViewProvider = yearViewProvider;

            headerViewProvider = new CalendarHeaderViewProvider(Element);
            Control.HeaderViewProvider = headerViewProvider;
            // UpdateAll runs after the providers are attached and before the event subscriptions,
            // so native events raised while initial values are applied do not reach these
            // handlers.
            UpdateAll();
            Control.DayCellTap += OnNativeDayCellTap;
            Control.DisplayYearMonthChanged += OnNativeDisplayYearMonthChanged;
            Control.ActiveViewChanged += OnActiveViewChanged;
            Control.SizeChanged += OnSizeChanged;
            // Assigned last, so the element calls Update, Rebuild or ResetToDefaultView only after
            // setup is complete.
            Element.NativeControl = this;
        }
        void OnSizeChanged(object? sender, EventArgs e) {
            LayoutLocker.DoLockedActionIfNotLocked(() => {
                if(Element != null) {
                    Element.PlatformSizeChanged();
                }
            });
        }
        void OnActiveViewChanged(object? sender, DateEditPicker.ActiveViewChangedEventArgs e) {
            Element.SetValueFromRenderer(DXCalendar.ActiveViewTypeProperty, (DXCalendarViewType)e.ViewType);
        }
        void OnNativeDisplayYearMonthChanged(object sender, DateEditPicker.DisplayYearMonthChangedEventArgs e) {
            // The native year and month index become the first day of that month. For example,
            // month index 4 in year Y gives DateTime(Y, 5, 1).
            Element.SetValueFromRenderer(DXCalendar.DisplayDateProperty, new DateTime(e.Year, e.ZeroBasedMonth + 1, 1));
        }
        /// <summary>
        /// The cell index is resolved to a date through the element. Taps are ignored when no date
        /// maps to the cell or the date is disabled. Otherwise the month is converted back to
        /// zero-based, because SetSelectedDateFromNative expects that.
        /// </summary>
        void OnNativeDayCellTap(object sender, DateEditPicker.DayCellTapEventArgs e) {
            DateTime? date = Element.GetDateFromCellIndex(e.Year, e.ZeroBasedMonth + 1, e.CellIndex);
            if(!date.HasValue)
                return;
            DateTime tappedDate = date.Value;
            if(Element.IsDisabledDate(e.CellIndex, tappedDate))
                return;
            SetSelectedDateFromNative(tappedDate.Year, tappedDate.Month - 1, tappedDate.Day);
        }
        /// <summary>
        /// NativeControl is cleared first so the element stops calling into this handler. Each
        /// provider is detached from the control before it is disposed, and the base disconnect
        /// runs last.
        /// </summary>
        protected override void DisconnectHandler(DateEditPicker nativeView) {
            Element.NativeControl = null;
            Control.DayCellTap -= OnNativeDayCellTap;
            Control.DisplayYearMonthChanged -= OnNativeDisplayYearMonthChanged;
            Control.ActiveViewChanged -= OnActiveViewChanged;
            Control.SizeChanged -= OnSizeChanged;
            Control.DayOfWeekViewProvider = null!;
            dayOfWeekViewProvider.Dispose();
            dayOfWeekViewProvider = null!;
            Control.DayOfMonthViewProvider = null!;
            dayOfMonthViewProvider.Dispose();
            dayOfMonthViewProvider = null!;
            Control.MonthViewProvider = null!;
            monthViewProvider.Dispose();
            monthViewProvider = null!;
            Control.YearViewProvider = null!;
            yearViewProvider.Dispose();
            yearViewProvider = null!;
            Control.HeaderViewProvider = null!;
            headerViewProvider.Dispose();
            headerViewProvider = null!;
            base.DisconnectHandler(nativeView);
        }
        protected override void Setup() {
            base.Setup();
            // Turning off padding and child clipping lets the picker's children draw into the
            // padding area and past their own bounds.
            Control.SetClipToPadding(false);
            Control.SetClipChildren(false);
        }
        public override void UpdateValue(string property) {
            switch(property) {
                case nameof(Element.ActiveViewType):
                    UpdateActiveViewType();
                    break;
                case nameof(Element.HorizontalCellSpacing):
                    UpdateHorizontalCellSpacing();
                    break;
                case nameof(Element.VerticalCellSpacing):
                    UpdateVerticalCellSpacing();
                    break;
                case nameof(Element.DisplayDate):
                    UpdateDisplayDate();
                    break;
                case nameof(Element.FirstDayOfWeek):
                    UpdateFirstDayOfWeek();
                    break;
                case nameof(Element.SelectedDate):
                    UpdateSelectedDate();
                    break;
                case nameof(Element.Padding):
                    UpdatePadding();
                    break;
                case nameof(Element.MinDate):
                    UpdateMinDate();
                    break;
                case nameof(Element.MaxDate):
                    UpdateMaxDate();
                    break;
                case nameof(Element.BackgroundColor):
                    UpdateBackgroundColor();
                    break;
                case nameof(Element.BackwardIconColor):
                    UpdateBackwardIconColor();
                    break;
                case nameof(Element.ForwardIconColor):
                    UpdateForwardIconColor();
                    break;
                case nameof(Element.PressedItemColor):
                    UpdatePressedItemColor();
                    break;
                case nameof(Element.CellMinSize):
                    UpdateCellMinSize();
                    break;
                default:
                    base.UpdateValue(property);
                    break;
            }
        }
        protected override void UpdateAll() {
            base.UpdateAll();
            UpdateDatePropertiesInRightOrder();
        }
        /// <summary>
        /// The range (MinDate, MaxDate) is applied first, then DisplayDate, FirstDayOfWeek and
        /// SelectedDate, then spacing, colors and padding, and finally ActiveViewType and
        /// CellMinSize. Reordering changes which state the native picker holds when each date call
        /// runs.
        /// </summary>
        void UpdateDatePropertiesInRightOrder() {
            UpdateMinDate();
            UpdateMaxDate();
            UpdateDisplayDate();
            UpdateFirstDayOfWeek();
            UpdateSelectedDate();
            UpdateHorizontalCellSpacing();
            UpdateVerticalCellSpacing();
            UpdateBackgroundColor();
            UpdatePadding();
            UpdateBackwardIconColor();
            UpdateForwardIconColor();
            UpdatePressedItemColor();
            UpdateActiveViewType();
            UpdateCellMinSize();
        }

        void UpdateCellMinSize() {
            // Converts the appearance size to pixels and truncates it with the int cast; for
            // example, 40.6 px becomes 40.
            Control.CellMinSize = (int)Context.DXToPixels(Element.ActualAppearance.CellMinSize);
        }
        void UpdateActiveViewType() {
            // The element's view type is passed as its integer value, and OnActiveViewChanged
            // casts it back the same way.
            Control.SwitchToViewType((int)Element.ActiveViewType);
        }
        void UpdateHorizontalCellSpacing() {
            Control.HorizontalCellsSpacing = (int)Context.DXToPixels(Element.ActualAppearance.HorizontalCellSpacing);
        }
        void UpdateVerticalCellSpacing() {
            Control.VerticalCellsSpacing = (int)Context.DXToPixels(Element.ActualAppearance.VerticalCellSpacing);
        }
        void UpdateBackwardIconColor() {
            Control.SetPreviousButtonImageColor(ColorExtensions.ToAndroidColor(Element.ActualAppearance.BackwardIconColor));
        }
        void UpdateForwardIconColor() {
            Control.SetNextButtonImageColor(ColorExtensions.ToAndroidColor(Element.ActualAppearance.ForwardIconColor));
        }
        void UpdatePressedItemColor() {
            Control.SetPressedRippleColorForNavigationButtons(ColorExtensions.ToAndroidColor(Element.ActualAppearance.PressedItemColor));
        }
        void UpdateMinDate() {
            var minDate = Element.MinDate;
            // The month goes to the native picker zero-based; for example, December is passed as
            // 11.
            Control.SetMinDate(minDate.Year, minDate.Month - 1, minDate.Day);
        }
        void UpdateMaxDate() {
            var maxDate = Element.MaxDate;
            Control.SetMaxDate(maxDate.Year, maxDate.Month - 1, maxDate.Day);
        }
        void UpdateDisplayDate() {
            Control.SetYearMonth(Element.DisplayDate.Year, Element.DisplayDate.Month - 1);
        }
        void UpdateFirstDayOfWeek() {
            // No value is passed; the native picker is fully rebuilt.
            Control.Rebuild();
        }
        void UpdatePadding() {
            var itemPadding = Element.ActualAppearance.Padding;
            Control.SetViewPadding((int)Context.DXToPixels(itemPadding.Left), (int)Context.DXToPixels(itemPadding.Top), (int)Context.DXToPixels(itemPadding.Right), (int)Context.DXToPixels(itemPadding.Bottom));
        }
        void UpdateBackgroundColor() {
            Control.SetBackgroundColor(Element.ActualAppearance.BackgroundColor.ToAndroidColor());
        }
        void UpdateSelectedDate() {
            // No value is passed; the native picker only refreshes its display.
            Control.Update();
        }
        /// <summary>
        /// Keeps the hour, minute, second, millisecond and Kind of the existing value, and takes
        /// the day from the native arguments. Ticks below a millisecond are dropped. For example,
        /// an existing time of 14:30:05.250 with day 9 and month index 2 gives the 9th of March at
        /// 14:30:05.250.
        /// </summary>
        DateTime GetDateTimeFromNative(DateTime timePartOfDateTime, int year, int zeroBasedMonth, int dayOfMonth) {
            int monthNumber = zeroBasedMonth + 1;
            return
                new DateTime(
                    year,
                    monthNumber,
                    dayOfMonth,
                    timePartOfDateTime.Hour,
                    timePartOfDateTime.Minute,
                    timePartOfDateTime.Second,
                    timePartOfDateTime.Millisecond,
                    timePartOfDateTime.Kind
                );
        }

        /// <summary>
        /// A negative year, month or day clears the selection to null. With no current
        /// SelectedDate, DateTime.Today supplies the time, so the new value falls at midnight.
        /// </summary>
        void SetSelectedDateFromNative(int year, int zeroBasedMonth, int dayOfMonth) {
            if(year > -1 && zeroBasedMonth > -1 && dayOfMonth > -1) {
                var originalDate = Element.SelectedDate ?? DateTime.Today;
                var newDate = GetDateTimeFromNative(originalDate, year, zeroBasedMonth, dayOfMonth);
                Element.SetValueFromRenderer(DXCalendar.SelectedDateProperty, newDate);
            } else {
                Element.SetValueFromRenderer(DXCalendar.SelectedDateProperty, null);
            }
        }
        /// <summary>
        /// These public members make up the IDXCalendarNative calls the element reaches through
        /// NativeControl, and each one delegates straight to the native picker.
        /// </summary>
        public void Update() {
            Control.Update();
        }
        public void Rebuild() {
            Control.Rebuild();
        }
        public void ResetToDefaultView() {
            Control.ResetToDefaultView();
        }
    }
}
