/*
 * Implements a MAUI calendar view whose state lives in bindable properties: the selection, the
 * allowed range, the display date, the cell templates and the appearance objects. A platform
 * control, stored in NativeControl, asks it for each cell's data and styling. The Create*CellData
 * methods work out a cell's date and its disabled, selected and trailing flags. The
 * Get*CellViewInfo methods turn those flags into colors and fonts from ActualAppearance, then
 * raise the Custom*CellAppearance events so subscribers can restyle the cell. Changes to state or
 * appearance call NativeControl.Update, while changes to templates or layout call Rebuild, and
 * both do nothing while NativeControl is null. Coercion and the MinDate and MaxDate handlers keep
 * SelectedDate and DisplayDate inside the range.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Editors.Internal;
using Microsoft.Maui.Graphics;
namespace DevExpress.Maui.Editors {
	public class DXCalendar : View, IDXViewController, IAppearanceOwner {
		/// <summary>
		/// Shared registrar that creates every bindable property below for this class.
		/// </summary>
		static readonly BindableRegistrar<DXCalendar> registrar = BindableRegistrar.New<DXCalendar>();
		/// <summary>
		/// Coercion clamps a non-null value into the MinDate to MaxDate range, and null passes
		/// through unchanged; once the value actually changes, OnSelectedDateChanged notifies
		/// listeners and refreshes the native view.
		/// </summary>
		public static readonly BindableProperty SelectedDateProperty = registrar.Create<DateTime?>(x => x.SelectedDate).WithDefaultValue(null).WithDefaultBinding(BindingMode.TwoWay).WithCoerce((it, newValue) => it.CoerceSelectedDate(newValue)).WhenChanged(it => it.OnSelectedDateChanged()).AsProperty();
		/// <summary>
		/// No coercion here: OnMinDateChanged moves MaxDate, SelectedDate and DisplayDate instead
		/// when the new minimum passes them.
		/// </summary>
		public static readonly BindableProperty MinDateProperty = registrar.Create<DateTime>(x => x.MinDate).WithDefaultValue(DateTime.MinValue).WithDefaultBinding(BindingMode.TwoWay).WhenChanged(it => it.OnMinDateChanged()).AsProperty();
		public static readonly BindableProperty MaxDateProperty = registrar.Create<DateTime>(x => x.MaxDate).WithDefaultValue(DateTime.MaxValue).WithDefaultBinding(BindingMode.TwoWay).WhenChanged(it => it.OnMaxDateChanged()).AsProperty();
		/// <summary>
		/// DateTime.Today is evaluated once, when the static fields initialize, so the default is
		/// that day rather than the day the property is read.
		/// </summary>
		public static readonly BindableProperty DisplayDateProperty = registrar.Create<DateTime>(x => x.DisplayDate).WithDefaultValue(DateTime.Today).WithDefaultBinding(BindingMode.TwoWay).WithCoerce((it, newValue) => it.CoerceDisplayDate(newValue)).AsProperty();
		public static readonly BindableProperty ActiveViewTypeProperty = registrar.Create<DXCalendarViewType>(x => x.ActiveViewType).WithDefaultBinding(BindingMode.TwoWay).AsProperty();
		public static readonly BindableProperty CellMinSizeProperty = registrar.Create<double>(x => x.CellMinSize).AsProperty();
		/// <summary>
		/// The culture's first day of week is read once at static initialization; a change rebuilds
		/// the native layout because it shifts every day cell.
		/// </summary>
		public static readonly BindableProperty FirstDayOfWeekProperty = registrar.Create<DayOfWeek>(x => x.FirstDayOfWeek).WithDefaultValue(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek).WhenChanged(it => it.RebuildNativeLayout()).AsProperty();
		public static readonly BindableProperty ShowTrailingDaysProperty = registrar.Create<bool>(x => x.ShowTrailingDays).WhenChanged(it => it.RebuildNativeLayout()).AsProperty();
		public static readonly BindableProperty HorizontalCellSpacingProperty = registrar.Create<double>(it => it.HorizontalCellSpacing).AsProperty();
		public static readonly BindableProperty VerticalCellSpacingProperty = registrar.Create<double>(it => it.VerticalCellSpacing).AsProperty();
		public static readonly BindableProperty PaddingProperty = registrar.Create<Thickness>(it => it.Padding).AsProperty();
		/// <summary>
		/// Template changes rebuild the native layout instead of only updating it, because they
		/// change the cell views themselves.
		/// </summary>
		internal static readonly BindableProperty HeaderTemplateProperty = registrar.Create<DataTemplate>(x => x.HeaderTemplate).WhenChanged(it => it.RebuildNativeLayout()).AsProperty();
		public static readonly BindableProperty DayCellTemplateProperty = registrar.Create<DataTemplate>(x => x.DayCellTemplate).WhenChanged(it => it.RebuildNativeLayout()).AsProperty();
		public static readonly BindableProperty DayOfWeekCellTemplateProperty = registrar.Create<DataTemplate>(x => x.DayOfWeekCellTemplate).WhenChanged(it => it.RebuildNativeLayout()).AsProperty();
		public static readonly BindableProperty MonthCellTemplateProperty = registrar.Create<DataTemplate>(x => x.MonthCellTemplate).WhenChanged(it => it.RebuildNativeLayout()).AsProperty();
		public static readonly BindableProperty YearCellTemplateProperty = registrar.Create<DataTemplate>(x => x.YearCellTemplate).WhenChanged(it => it.RebuildNativeLayout()).AsProperty();
		/// <summary>
		/// Each appearance change detaches the old object and attaches the new one, so only the
		/// current appearance is linked to this calendar.
		/// </summary>
		public static readonly BindableProperty DayCellAppearanceProperty = registrar.Create<CalendarDayCellAppearance>(x => x.DayCellAppearance).WhenChanged((it, oldValue, newValue) => it.OnCalendarAppearanceChanged(oldValue, newValue)).AsProperty();
		public static readonly BindableProperty DayOfWeekCellAppearanceProperty = registrar.Create<CalendarDayOfWeekCellAppearance>(x => x.DayOfWeekCellAppearance).WhenChanged((it, oldValue, newValue) => it.OnCalendarAppearanceChanged(oldValue, newValue)).AsProperty();
		public static readonly BindableProperty MonthCellAppearanceProperty = registrar.Create<CalendarMonthCellAppearance>(x => x.MonthCellAppearance).WhenChanged((it, oldValue, newValue) => it.OnCalendarAppearanceChanged(oldValue, newValue)).AsProperty();
		public static readonly BindableProperty YearCellAppearanceProperty = registrar.Create<CalendarYearCellAppearance>(x => x.YearCellAppearance).WhenChanged((it, oldValue, newValue) => it.OnCalendarAppearanceChanged(oldValue, newValue)).AsProperty();
		public static readonly BindableProperty HeaderAppearanceProperty = registrar.Create<CalendarHeaderAppearance>(x => x.HeaderAppearance).WhenChanged((it, oldValue, newValue) => it.OnCalendarAppearanceChanged(oldValue, newValue)).AsProperty();
		public static readonly BindableProperty SelectedDateChangedCommandProperty = registrar.Create<ICommand>(t => t.SelectedDateChangedCommand).AsProperty();
		public static readonly BindableProperty SelectedDateChangedCommandParameterProperty = registrar.Create<object>(t => t.SelectedDateChangedCommandParameter).AsProperty();
		/// <summary>
		/// These internal colors have no change handler, so setting them does not refresh the
		/// native control by itself.
		/// </summary>
		internal static readonly BindableProperty BackwardIconColorProperty = registrar.Create<Color>(x => x.BackwardIconColor).AsProperty();
		internal static readonly BindableProperty ForwardIconColorProperty = registrar.Create<Color>(x => x.ForwardIconColor).AsProperty();
		internal static readonly BindableProperty PressedItemColorProperty = registrar.Create<Color>(x => x.PressedItemColor).AsProperty();
		/// <summary>
		/// Cache of dates that the DisableDate event marked disabled, keyed by cell index, so the
		/// index refers to a grid position and not to a date; enabled results are never stored.
		/// </summary>
		Dictionary<int, DateTime> DisabledDates { get; } = new Dictionary<int, DateTime>();
		/// <summary>
		/// Runs the editors' handler registration before the class is first used.
		/// </summary>
		static DXCalendar() {
			EditorsHandlersRegistrar.Init();
		}
		/// <summary>
		/// Empty on purpose: a call is enough to make the runtime run the static constructor above.
		/// </summary>
		internal static void Init() { }
		public DayOfWeek FirstDayOfWeek {
			get { return (DayOfWeek)GetValue(FirstDayOfWeekProperty); }
			set { SetValue(FirstDayOfWeekProperty, value); }
		}
		public bool ShowTrailingDays {
			get { return (bool)GetValue(ShowTrailingDaysProperty); }
			set { SetValue(ShowTrailingDaysProperty, value); }
		}
		public double CellMinSize {
			get { return (double)GetValue(CellMinSizeProperty); }
			set { SetValue(CellMinSizeProperty, value); }
		}
		public double HorizontalCellSpacing {
			get { return (double)GetValue(HorizontalCellSpacingProperty); }
			set { SetValue(HorizontalCellSpacingProperty, value); }
		}
		public double VerticalCellSpacing {
			get { return (double)GetValue(VerticalCellSpacingProperty); }
			set { SetValue(VerticalCellSpacingProperty, value); }
		}
		public Thickness Padding {
			get { return (Thickness)GetValue(PaddingProperty); }
			set { SetValue(PaddingProperty, value); }
		}
		internal DataTemplate HeaderTemplate {
			get { return (DataTemplate)GetValue(HeaderTemplateProperty); }
			set { SetValue(HeaderTemplateProperty, value); }
		}
		public DataTemplate DayCellTemplate {
			get { return (DataTemplate)GetValue(DayCellTemplateProperty); }
			set { SetValue(DayCellTemplateProperty, value); }
		}
		public DataTemplate DayOfWeekCellTemplate {
			get { return (DataTemplate)GetValue(DayOfWeekCellTemplateProperty); }
			set { SetValue(DayOfWeekCellTemplateProperty, value); }
		}
		public DataTemplate MonthCellTemplate {
			get { return (DataTemplate)GetValue(MonthCellTemplateProperty); }
			set { SetValue(MonthCellTemplateProperty, value); }
		}
		public DataTemplate YearCellTemplate {
			get { return (DataTemplate)GetValue(YearCellTemplateProperty); }
			set { SetValue(YearCellTemplateProperty, value); }
		}
		public CalendarDayCellAppearance DayCellAppearance {
			get { return (CalendarDayCellAppearance)GetValue(DayCellAppearanceProperty); }
			set { SetValue(DayCellAppearanceProperty, value); }
		}
		public CalendarDayOfWeekCellAppearance DayOfWeekCellAppearance {
			get { return (CalendarDayOfWeekCellAppearance)GetValue(DayOfWeekCellAppearanceProperty); }
			set { SetValue(DayOfWeekCellAppearanceProperty, value); }
		}
		public CalendarMonthCellAppearance MonthCellAppearance {
			get { return (CalendarMonthCellAppearance)GetValue(MonthCellAppearanceProperty); }
			set { SetValue(MonthCellAppearanceProperty, value); }
		}
		public CalendarYearCellAppearance YearCellAppearance {
			get { return (CalendarYearCellAppearance)GetValue(YearCellAppearanceProperty); }
			set { SetValue(YearCellAppearanceProperty, value); }
		}
		public CalendarHeaderAppearance HeaderAppearance {
			get { return (CalendarHeaderAppearance)GetValue(HeaderAppearanceProperty); }
			set { SetValue(HeaderAppearanceProperty, value); }
		}
		internal Color BackwardIconColor {
			get { return (Color)GetValue(BackwardIconColorProperty); }
			set { SetValue(BackwardIconColorProperty, value); }
		}
		internal Color ForwardIconColor {
			get { return (Color)GetValue(ForwardIconColorProperty); }
			set { SetValue(ForwardIconColorProperty, value); }
		}
		internal Color PressedItemColor {
			get { return (Color)GetValue(PressedItemColorProperty); }
			set { SetValue(PressedItemColorProperty, value); }
		}
		/// <summary>
		/// Platform-side control; while it is null, UpdateViewInNative, RebuildNativeLayout and
		/// ResetToDefaultView do nothing.
		/// </summary>
		internal IDXCalendarNative NativeControl { get; set; }
		public DateTime? SelectedDate {
			get { return (DateTime?)GetValue(SelectedDateProperty); }
			set { SetValue(SelectedDateProperty, value); }
		}
		public DateTime MinDate {
			get { return (DateTime)GetValue(MinDateProperty); }
			set { SetValue(MinDateProperty, value); }
		}
		public DateTime MaxDate {
			get { return (DateTime)GetValue(MaxDateProperty); }
			set { SetValue(MaxDateProperty, value); }
		}
		public DateTime DisplayDate {
			get { return (DateTime)GetValue(DisplayDateProperty); }
			set { SetValue(DisplayDateProperty, value); }
		}
		public DXCalendarViewType ActiveViewType {
			get { return (DXCalendarViewType)GetValue(ActiveViewTypeProperty); }
			set { SetValue(ActiveViewTypeProperty, value); }
		}
		/// <summary>
		/// Raised from CheckDate for dates inside the range; a handler sets IsDisabled to block a
		/// date.
		/// </summary>
		public event EventHandler<DisableDateEventArgs> DisableDate;
		public event EventHandler<EventArgs> SelectedDateChanged;
		public ICommand SelectedDateChangedCommand {
			get { return (ICommand)GetValue(SelectedDateChangedCommandProperty); }
			set { SetValue(SelectedDateChangedCommandProperty, value); }
		}
		public object SelectedDateChangedCommandParameter {
			get { return GetValue(SelectedDateChangedCommandParameterProperty); }
			set { SetValue(SelectedDateChangedCommandParameterProperty, value); }
		}
		public event EventHandler<CustomDayOfWeekCellAppearanceEventArgs> CustomDayOfWeekCellAppearance;
		public event EventHandler<CustomSelectableCellAppearanceEventArgs> CustomDayCellAppearance;
		public event EventHandler<CustomSelectableCellAppearanceEventArgs> CustomMonthCellAppearance;
		public event EventHandler<CustomSelectableCellAppearanceEventArgs> CustomYearCellAppearance;
		/// <summary>
		/// Gives all five appearance properties non-null instances; each SetValue goes through
		/// OnCalendarAppearanceChanged, which attaches the instance to this calendar, and its
		/// native update is a no-op because NativeControl is not yet set.
		/// </summary>
		public DXCalendar() {
			ActualAppearance = new DXCalendarActualAppearance(this);
			SetValue(DayOfWeekCellAppearanceProperty, new CalendarDayOfWeekCellAppearance());
			SetValue(DayCellAppearanceProperty, new CalendarDayCellAppearance());
			SetValue(HeaderAppearanceProperty, new CalendarHeaderAppearance());
			SetValue(MonthCellAppearanceProperty, new CalendarMonthCellAppearance());
			SetValue(YearCellAppearanceProperty, new CalendarYearCellAppearance());
		}
		public DXCalendarActualAppearance ActualAppearance { get; }
		/// <summary>
		/// Raises the event first, then runs the command only when CanExecute accepts the
		/// parameter, then refreshes the native view so the new selection is drawn.
		/// </summary>
		void OnSelectedDateChanged() {
			SelectedDateChanged?.Invoke(this, EventArgs.Empty);
			if(SelectedDateChangedCommand?.CanExecute(SelectedDateChangedCommandParameter) ?? false) {
				SelectedDateChangedCommand.Execute(SelectedDateChangedCommandParameter);
			}
			UpdateViewInNative();
		}
		/// <summary>
		/// Example: when MinDate is the 10th of a month, setting the 5th yields the 10th; values
		/// past MaxDate yield MaxDate.
		/// </summary>
		internal DateTime? CoerceSelectedDate(DateTime? newValue) {
			if(newValue.HasValue) {
				if(newValue.Value < MinDate) return MinDate;
				if(newValue.Value > MaxDate) return MaxDate;
			}
			return newValue;
		}
		/// <summary>
		/// Same clamping as CoerceSelectedDate but for a non-nullable value, so the view cannot
		/// scroll outside the range.
		/// </summary>
		internal DateTime CoerceDisplayDate(DateTime newValue) {
			if(newValue < MinDate) return MinDate;
			if(newValue > MaxDate) return MaxDate;
			return newValue;
		}
		/// <summary>
		/// Coercion only runs when a value is set, so raising MinDate does not re-coerce existing
		/// values and this handler moves them by hand. Pushing MaxDate up triggers
		/// OnMaxDateChanged, which then sees MinDate equal to MaxDate and leaves MinDate as it is.
		/// A null SelectedDate compares as false and stays null.
		/// </summary>
		void OnMinDateChanged() {
			if(MaxDate < MinDate)
				MaxDate = MinDate;
			if(SelectedDate < MinDate)
				SelectedDate = MinDate;
			if(DisplayDate < MinDate)
				DisplayDate = MinDate;
			UpdateViewInNative();
		}
		/// <summary>
		/// Mirror of OnMinDateChanged: lowering MaxDate below MinDate drags MinDate down, and the
		/// selection and display date are pulled back into the range.
		/// </summary>
		void OnMaxDateChanged() {
			if(MinDate > MaxDate)
				MinDate = MaxDate;
			if(SelectedDate > MaxDate)
				SelectedDate = MaxDate;
			if(DisplayDate > MaxDate)
				DisplayDate = MaxDate;
			UpdateViewInNative();
		}
		/// <summary>
		/// Both casts are null-conditional, so a null old or new appearance is allowed.
		/// </summary>
		void OnCalendarAppearanceChanged(AppearanceBase oldValue, AppearanceBase newValue) {
			((IAppearanceElement)oldValue)?.Detach();
			((IAppearanceElement)newValue)?.Attach(this);
			UpdateViewInNative();
		}
		/// <summary>
		/// Only acts when a native control exists; the display date returns to the selection, or to
		/// today when nothing is selected, and DisplayDate coercion still clamps it into the range.
		/// </summary>
		internal void ResetToDefaultView() {
			if(NativeControl != null)
				DisplayDate = SelectedDate ?? DateTime.Today;
		}
		/// <summary>
		/// Refreshes the existing native cells; RebuildNativeLayout below is the heavier call, used
		/// when the layout or templates change.
		/// </summary>
		void UpdateViewInNative() {
			NativeControl?.Update();
		}
		void RebuildNativeLayout() {
			NativeControl?.Rebuild();
		}
		/// <summary>
		/// The args wrap the same view info object that is later returned, so changes made by
		/// handlers reach the native control.
		/// </summary>
		internal void RaiseCustomDayOfWeekCellAppearance(CellViewInfo viewInfo, DayOfWeekCellData data) {
			CustomDayOfWeekCellAppearance?.Invoke(this, new CustomDayOfWeekCellAppearanceEventArgs(viewInfo, data));
		}
		internal void RaiseCustomDayCellAppearance(SelectableCellViewInfo viewInfo, CalendarCellData data) {
			CustomDayCellAppearance?.Invoke(this, new CustomSelectableCellAppearanceEventArgs(viewInfo, data));
		}
		internal void RaiseCustomMonthCellAppearance(SelectableCellViewInfo viewInfo, CalendarCellData data) {
			CustomMonthCellAppearance?.Invoke(this, new CustomSelectableCellAppearanceEventArgs(viewInfo, data));
		}
		internal void RaiseCustomYearCellAppearance(SelectableCellViewInfo viewInfo, CalendarCellData data) {
			CustomYearCellAppearance?.Invoke(this, new CustomSelectableCellAppearanceEventArgs(viewInfo, data));
		}
		/// <summary>
		/// -1 marks no selection; it never matches, because valid DateTime years start at 1.
		/// </summary>
		int SelectedYear => !SelectedDate.HasValue ? -1 : SelectedDate.Value.Year;
		/// <summary>
		/// -1 never matches a computed index, whose smallest value is 1*12+0 = 12.
		/// </summary>
		int SelectedYearMonth => !SelectedDate.HasValue ? -1 : CalculateYearMonth(SelectedDate.Value);
		internal int MinYearMonth => CalculateYearMonth(MinDate);
		internal int MaxYearMonth => CalculateYearMonth(MaxDate);
		/// <summary>
		/// Linear month number, so months compare correctly across years: year 10, month 3 gives
		/// 10*12+3-1 = 122, and month 2 of year 11 gives 133.
		/// </summary>
		internal int CalculateYearMonth(DateTime date) {
			return date.Year * 12 + date.Month - 1;
		}
		/// <summary>
		/// Dates out of range are skipped because IsDisabledDate treats them as disabled anyway.
		/// When the cache already holds this same date at this index, the event is not raised
		/// again. Otherwise the stale entry for the index is dropped and the event is raised, and
		/// only a disabled result is cached, so enabled dates raise the event on every call.
		/// </summary>
		void CheckDate(int cellIndex, DateTime date) {
			if(IsDateOutOfLimitInterval(date)) return;
			DateTime disabledDate;
			if(DisabledDates.TryGetValue(cellIndex, out disabledDate) && disabledDate == date)
				return;
			else DisabledDates.Remove(cellIndex);
			if(DisableDate != null) {
				DisableDateEventArgs args = new DisableDateEventArgs(date);
				DisableDate?.Invoke(this, args);
				if(args.IsDisabled) DisabledDates.Add(cellIndex, date);
			}
		}
		/// <summary>
		/// Refreshes the cache for the cell, then treats the date as disabled if it lies out of
		/// range or if the cache holds exactly this date at this index.
		/// </summary>
		internal bool IsDisabledDate(int cellIndex, DateTime date) {
			CheckDate(cellIndex, date);
			bool isDisabledIndex = DisabledDates.TryGetValue(cellIndex, out DateTime disabledDate);
			return IsDateOutOfLimitInterval(date) || (isDisabledIndex && disabledDate == date);
		}
		internal bool IsDateOutOfLimitInterval(DateTime date) {
			return date < MinDate || date > MaxDate;
		}
		/// <summary>
		/// Seven header cells start at FirstDayOfWeek: with Monday (1) first, cell 6 gives (6+1)%7
		/// = 0, which is Sunday.
		/// </summary>
		internal DayOfWeekCellData CreateDayOfWeekCellData(int cellIndex) {
			if(cellIndex < 0 || cellIndex > 6) throw new ArgumentOutOfRangeException(nameof(cellIndex));
			return new DayOfWeekCellData((DayOfWeek)((cellIndex + (int)FirstDayOfWeek) % 7));
		}
		/// <summary>
		/// The day grid has 42 cells, six rows of seven. weekShift counts the leading cells that
		/// belong to the previous month: when the first of the month is a Wednesday (3) and
		/// FirstDayOfWeek is Monday (1), weekShift is (7+3-1)%7 = 2, so cell 2 holds the 1st and
		/// cell 0 holds two days earlier. Dates past either end of the DateTime range return null.
		/// </summary>
		internal DateTime? GetDateFromCellIndex(int year, int month, int cellIndex) {
			if(cellIndex < 0 || cellIndex > 41) throw new ArgumentOutOfRangeException(nameof(cellIndex));
			try {
				var dateTime = new DateTime(year, month, 1);
				var weekShift = (7 + (int)dateTime.DayOfWeek - (int)FirstDayOfWeek) % 7;
				return dateTime.AddDays(cellIndex - weekShift);
			} catch(ArgumentOutOfRangeException) { return null; }
		}
		/// <summary>
		/// A null date becomes an empty, disabled cell. A trailing cell belongs to a neighboring
		/// month; when ShowTrailingDays is false, it gets empty text, is disabled and is never
		/// selected. Selection compares only the date part, and disabled state comes from
		/// IsDisabledDate, which keys the cache by cellIndex.
		/// </summary>
		internal CalendarCellData CreateDayCellData(int year, int month, int cellIndex) {
			var dateTime = GetDateFromCellIndex(year, month, cellIndex);
			if(!dateTime.HasValue)
				return new CalendarCellData(default, string.Empty) { IsDisabled = true };
			var date = dateTime.Value;
			bool isTrailing = date.Month != month;
			bool isTrailingCellShown = !isTrailing || ShowTrailingDays;
			return new CalendarCellData(date, isTrailingCellShown ? date.Day.ToString() : "") {
				IsDisabled = IsDisabledDate(cellIndex, date) || (isTrailing && !ShowTrailingDays),
				IsSelected = date.Date == (SelectedDate == null ? DateTime.MinValue : SelectedDate.Value.Date) && isTrailingCellShown,
				IsTrailing = isTrailing
			};
		}
		/// <summary>
		/// Twelve cells hold months 1 to 12 of the year, and range checks use month numbers: a
		/// month is disabled only when it falls wholly outside the months of MinDate and MaxDate,
		/// so the month that contains MinDate stays enabled even when MinDate falls mid-month.
		/// Years outside the DateTime range give an empty, disabled cell.
		/// </summary>
		internal CalendarCellData CreateMonthCellData(int year, int cellIndex) {
			if(cellIndex < 0 || cellIndex > 11) throw new ArgumentOutOfRangeException(nameof(cellIndex));
			int yearMonth = year * 12 + cellIndex;
			try {
				var date = new DateTime(year, cellIndex + 1, 1);
				return new CalendarCellData(date, date.ToString("MMM")) {
					IsDisabled = yearMonth < MinYearMonth || yearMonth > MaxYearMonth,
					IsSelected = yearMonth == SelectedYearMonth
				};
			} catch(ArgumentOutOfRangeException) { return new CalendarCellData(default, string.Empty) { IsDisabled = true }; }
		}
		/// <summary>
		/// Twelve cells start at decade*10: for decade 10, they hold years 100 to 111, and cells 10
		/// and 11 spill into the next decade and are marked trailing. Range and selection compare
		/// whole years only.
		/// </summary>
		internal CalendarCellData CreateYearCellData(int decade, int cellIndex) {
			if(cellIndex < 0 || cellIndex > 11) throw new ArgumentOutOfRangeException(nameof(cellIndex));
			int year = decade * 10 + cellIndex;
			try {
				var date = new DateTime(year, 1, 1);
				return new CalendarCellData(date, date.ToString("yyyy")) {
					IsDisabled = year < MinDate.Year || year > MaxDate.Year,
					IsSelected = year == SelectedYear,
					IsTrailing = cellIndex > 9
				};
			} catch(ArgumentOutOfRangeException) { return new CalendarCellData(default, string.Empty) { IsDisabled = true }; }
		}
		/// <summary>
		/// Defaults come first, then subscribers may change the view info. DisplayText is assigned
		/// after the event, so any text a handler sets is replaced.
		/// </summary>
		internal CellViewInfo GetDayOfWeekCellViewInfo(DayOfWeekCellData cellData) {
			var viewInfo = new CellViewInfo {
				BackgroundColor = ActualAppearance.DayOfWeekCellBackgroundColor,
				TextColor = ActualAppearance.DayOfWeekCellTextColor,
				FontAttributes = ActualAppearance.DayOfWeekCellFontAttributes,
				FontFamily = ActualAppearance.DayOfWeekCellFontFamily,
				FontSize = ActualAppearance.DayOfWeekCellFontSize,
				Padding = ActualAppearance.CellPadding
			};
			RaiseCustomDayOfWeekCellAppearance(viewInfo, cellData);
			viewInfo.DisplayText = cellData.DisplayText;
			return viewInfo;
		}
		/// <summary>
		/// The header gets no custom appearance event and takes its text directly from the header
		/// data.
		/// </summary>
		internal HeaderViewInfo GetHeaderViewInfo(HeaderData cellData) {
			return new HeaderViewInfo {
				BackgroundColor = ActualAppearance.HeaderBackgroundColor,
				TitleTextColor = ActualAppearance.HeaderTitleTextColor,
				TitleFontAttributes = ActualAppearance.HeaderTitleFontAttributes,
				TitleFontFamily = ActualAppearance.HeaderTitleFontFamily,
				TitleFontSize = ActualAppearance.HeaderTitleFontSize,
				TitleText = cellData.TitleText,
				SubtitleTextColor = ActualAppearance.HeaderSubtitleTextColor,
				SubtitleFontAttributes = ActualAppearance.HeaderSubtitleFontAttributes,
				SubtitleFontFamily = ActualAppearance.HeaderSubtitleFontFamily,
				SubtitleFontSize = ActualAppearance.HeaderSubtitleFontSize,
				SubtitleText = cellData.SubtitleText
			};
		}
		/// <summary>
		/// The states are checked in order of precedence: selected first, then disabled or
		/// trailing, then today. A selected cell is never drawn with the today style, and only the
		/// selected and today states set an ellipse color.
		/// </summary>
		internal SelectableCellViewInfo GetDayCellViewInfo(CalendarCellData cellData) {
			var viewInfo = new SelectableCellViewInfo() {
				BackgroundColor = ActualAppearance.DayCellBackgroundColor,
				TextColor = ActualAppearance.DayCellTextColor,
				FontAttributes = ActualAppearance.DayCellFontAttributes,
				FontFamily = ActualAppearance.DayCellFontFamily,
				FontSize = ActualAppearance.DayCellFontSize,
				Padding = ActualAppearance.CellPadding
			};
			if(cellData.IsSelected) {
				viewInfo.BackgroundColor = ActualAppearance.DayCellSelectedBackgroundColor;
				viewInfo.TextColor = ActualAppearance.DayCellSelectedTextColor;
				viewInfo.FontSize = ActualAppearance.DayCellSelectedFontSize;
				viewInfo.FontAttributes = ActualAppearance.DayCellSelectedFontAttributes;
				viewInfo.FontFamily = ActualAppearance.DayCellSelectedFontFamily;
				viewInfo.EllipseBackgroundColor = ActualAppearance.DayCellSelectedEllipseBackgroundColor;
			}
			else if(cellData.IsDisabled || cellData.IsTrailing) {
				viewInfo.BackgroundColor = ActualAppearance.DayCellDisabledBackgroundColor;
				viewInfo.TextColor = ActualAppearance.DayCellDisabledTextColor;
				viewInfo.FontSize = ActualAppearance.DayCellDisabledFontSize;
				viewInfo.FontAttributes = ActualAppearance.DayCellDisabledFontAttributes;
				viewInfo.FontFamily = ActualAppearance.DayCellDisabledFontFamily;
			}
			else if(cellData.Date == DateTime.Today && !cellData.IsSelected) {
				viewInfo.BackgroundColor = ActualAppearance.DayCellTodayBackgroundColor;
				viewInfo.TextColor = ActualAppearance.DayCellTodayTextColor;
				viewInfo.FontSize = ActualAppearance.DayCellTodayFontSize;
				viewInfo.FontAttributes = ActualAppearance.DayCellTodayFontAttributes;
				viewInfo.FontFamily = ActualAppearance.DayCellTodayFontFamily;
				viewInfo.EllipseBackgroundColor = ActualAppearance.DayCellTodayEllipseBackgroundColor;
			}
			// Handlers see the style that the state logic chose and may override it, except for
			// DisplayText, which is assigned afterwards.
			RaiseCustomDayCellAppearance(viewInfo, cellData);
			viewInfo.DisplayText = cellData.DisplayText;
			return viewInfo;
		}
		/// <summary>
		/// Same state order as day cells but with no today style; CreateMonthCellData never sets
		/// IsTrailing, so only disabled months take the second branch.
		/// </summary>
		internal SelectableCellViewInfo GetMonthCellViewInfo(CalendarCellData cellData) {
			var viewInfo = new SelectableCellViewInfo() {
				BackgroundColor = ActualAppearance.MonthCellBackgroundColor,
				TextColor = ActualAppearance.MonthCellTextColor,
				FontAttributes = ActualAppearance.MonthCellFontAttributes,
				FontFamily = ActualAppearance.MonthCellFontFamily,
				FontSize = ActualAppearance.MonthCellFontSize,
				Padding = ActualAppearance.LargeCellPadding
			};
			if(cellData.IsSelected) {
				viewInfo.BackgroundColor = ActualAppearance.MonthCellSelectedBackgroundColor;
				viewInfo.TextColor = ActualAppearance.MonthCellSelectedTextColor;
				viewInfo.FontSize = ActualAppearance.MonthCellSelectedFontSize;
				viewInfo.FontAttributes = ActualAppearance.MonthCellSelectedFontAttributes;
				viewInfo.FontFamily = ActualAppearance.MonthCellSelectedFontFamily;
				viewInfo.EllipseBackgroundColor = ActualAppearance.MonthCellSelectedEllipseBackgroundColor;
			}
			else if(cellData.IsDisabled || cellData.IsTrailing) {
				viewInfo.BackgroundColor = ActualAppearance.MonthCellDisabledBackgroundColor;
				viewInfo.TextColor = ActualAppearance.MonthCellDisabledTextColor;
				viewInfo.FontSize = ActualAppearance.MonthCellDisabledFontSize;
				viewInfo.FontAttributes = ActualAppearance.MonthCellDisabledFontAttributes;
				viewInfo.FontFamily = ActualAppearance.MonthCellDisabledFontFamily;
			}
			RaiseCustomMonthCellAppearance(viewInfo, cellData);
			viewInfo.DisplayText = cellData.DisplayText;
			return viewInfo;
		}
		/// <summary>
		/// The trailing year cells 10 and 11 get the disabled style unless they hold the selected
		/// year.
		/// </summary>
		internal SelectableCellViewInfo GetYearCellViewInfo(CalendarCellData cellData) {
			var viewInfo = new SelectableCellViewInfo() {
				BackgroundColor = ActualAppearance.YearCellBackgroundColor,
				TextColor = ActualAppearance.YearCellTextColor,
				FontAttributes = ActualAppearance.YearCellFontAttributes,
				FontFamily = ActualAppearance.YearCellFontFamily,
				FontSize = ActualAppearance.YearCellFontSize,
				Padding = ActualAppearance.LargeCellPadding
			};
			if(cellData.IsSelected) {
				viewInfo.BackgroundColor = ActualAppearance.YearCellSelectedBackgroundColor;
				viewInfo.TextColor = ActualAppearance.YearCellSelectedTextColor;
				viewInfo.FontSize = ActualAppearance.YearCellSelectedFontSize;
				viewInfo.FontAttributes = ActualAppearance.YearCellSelectedFontAttributes;
				viewInfo.FontFamily = ActualAppearance.YearCellSelectedFontFamily;
				viewInfo.EllipseBackgroundColor = ActualAppearance.YearCellSelectedEllipseBackgroundColor;
			}
			else if(cellData.IsDisabled || cellData.IsTrailing) {
				viewInfo.BackgroundColor = ActualAppearance.YearCellDisabledBackgroundColor;
				viewInfo.TextColor = ActualAppearance.YearCellDisabledTextColor;
				viewInfo.FontSize = ActualAppearance.YearCellDisabledFontSize;
				viewInfo.FontAttributes = ActualAppearance.YearCellDisabledFontAttributes;
				viewInfo.FontFamily = ActualAppearance.YearCellDisabledFontFamily;
			}
			RaiseCustomYearCellAppearance(viewInfo, cellData);
			viewInfo.DisplayText = cellData.DisplayText;
			return viewInfo;
		}
		/// <summary>
		/// Private backing event for the explicit IDXViewController.InvalidateView, so callers
		/// subscribe only through the interface.
		/// </summary>
		event EventHandler<DXViewInvalidateEventArgs> invalidateView;
		event EventHandler<DXViewInvalidateEventArgs> IDXViewController.InvalidateView {
			add { invalidateView += value; }
			remove { invalidateView -= value; }
		}
		/// <summary>
		/// Forwards an appearance change to invalidateView subscribers and passes the theme flag
		/// along.
		/// </summary>
		void IAppearanceOwner.OnAppearanceChanged(bool isThemeChanged) {
			invalidateView?.Invoke(this, new DXViewInvalidateEventArgs(isThemeChanged));
		}
		/// <summary>
		/// Exposes the view's own IsLoaded through the explicit IAppearanceOwner member.
		/// </summary>
		bool IAppearanceOwner.IsLoaded => IsLoaded;
	}
}
