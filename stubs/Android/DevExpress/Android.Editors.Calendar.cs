// Stand-in for the vendor's native calendar picker (DevExpress.Android.Editors.Pickers.DateEditPicker, its view states,
// its header view) and the five cell and header view-provider interfaces it asks for its views
// (DevExpress.Android.Editors.Pickers.Providers). The picker keeps its displayed year and (zero-based) month, min and max,
// view state (days of a month, months of a year, years of a decade) and settings. It lays out 7 day-of-week cells and
// 42 day cells (month state) or 12 month or year cells and asks its providers for them: a cell it already holds is
// offered back through Check and, when the provider keeps it, refreshed through Update; otherwise Request makes a new one
// (null: the cell stays empty). The header view is refreshed through the header provider.
// A tap on an enabled day cell within min and max selects that date and raises DayCellTap; a tap on the header moves
// month -> year -> decade, a tap on a month or year cell goes down to it; each raises ActiveViewChanged and
// DisplayYearMonthChanged as the real picker does. Settings set by code raise nothing.
//
// How the host acts as the person at the phone (on the handler's PlatformView):
//   SimulateDayCellTap(cellIndex)   a tap on a day cell (false: no cell, a disabled one, or out of min and max).
//   SimulatePick(date)              goes to the date's month (as the arrows would) and taps its day cell.
//   SimulateCellTap(cellIndex)      a tap on a month (year state) or year (decade state) cell.
//   SimulateHeaderTap()             a tap on the header title.
//   SimulatePrevious(), SimulateNext()  the header's arrow buttons.
// On the host's screen (the header, then the cells; [17]: drawn on an ellipse, (17): disabled): "pick NAME 2024-05-17" taps that day, "tap NAME" the header, "tap NAME prev|next" the arrows,
// "tap NAME N" the N-th (1-based) month or year cell; "pick 2024-05-17" for a calendar with no name (as in a date editor's picker).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using DevExpress.Android.Editors.Pickers.Providers;

namespace DevExpress.Android.Editors.Pickers {
    /// <summary>What the picker shows: the days of a month, the months of a year, the years of a decade.</summary>
    public enum CalendarViewStates { StateMonth = 0, StateYear = 1, StateDecade = 2 }

    /// <summary>The picker's header: a title and a subtitle.</summary>
    public partial class CalendarHeaderView : ViewGroup {
        public CalendarHeaderView(Context context) : base(context) {
            TitleTextView = new TextView(context);
            SubtitleTextView = new TextView(context);
            AddView(TitleTextView);
            AddView(SubtitleTextView);
        }
        public TextView TitleTextView { get; }
        public TextView SubtitleTextView { get; }
    }

    public partial class DateEditPicker : ViewGroup, global::Android.Stubs.IScreenView {
        public partial class DayCellTapEventArgs : EventArgs {
            public DayCellTapEventArgs(int year, int zeroBasedMonth, int cellIndex) { Year = year; ZeroBasedMonth = zeroBasedMonth; CellIndex = cellIndex; }
            public int Year { get; }
            public int ZeroBasedMonth { get; }
            public int CellIndex { get; }
        }
        public partial class DisplayYearMonthChangedEventArgs : EventArgs {
            public DisplayYearMonthChangedEventArgs(int year, int zeroBasedMonth) { Year = year; ZeroBasedMonth = zeroBasedMonth; }
            public int Year { get; }
            public int ZeroBasedMonth { get; }
        }
        public partial class ActiveViewChangedEventArgs : EventArgs {
            public ActiveViewChangedEventArgs(int viewType) { ViewType = viewType; }
            public int ViewType { get; }
        }

        View[] dayOfWeekCells = new View[0];
        View[] cells = new View[0];
        CalendarViewStates? cellsState;
        bool rebuildPending = true;

        public DateEditPicker(Context context) : base(context) {
            Header = new CalendarHeaderView(context);
            Year = DateTime.Today.Year;
            ZeroBasedMonth = DateTime.Today.Month - 1;
        }

        public event EventHandler<DayCellTapEventArgs> DayCellTap;
        public event EventHandler<DisplayYearMonthChangedEventArgs> DisplayYearMonthChanged;
        public event EventHandler<ActiveViewChangedEventArgs> ActiveViewChanged;
        public event EventHandler SizeChanged;

        public IDayOfWeekViewProvider DayOfWeekViewProvider { get; set; }
        public IDayOfMonthViewProvider DayOfMonthViewProvider { get; set; }
        public IMonthViewProvider MonthViewProvider { get; set; }
        public IYearViewProvider YearViewProvider { get; set; }
        public IHeaderViewProvider HeaderViewProvider { get; set; }

        public int CellMinSize { get; set; }
        public int HorizontalCellsSpacing { get; set; }
        public int VerticalCellsSpacing { get; set; }
        public global::Android.Graphics.Color PreviousButtonImageColor { get; private set; }
        public global::Android.Graphics.Color NextButtonImageColor { get; private set; }
        public global::Android.Graphics.Color NavigationButtonsRippleColor { get; private set; }
        public int[] ViewPadding { get; private set; } = new int[4];

        public int Year { get; private set; }
        public int ZeroBasedMonth { get; private set; }
        public int Decade => Year / 10;
        public DateTime MinDate { get; private set; } = DateTime.MinValue;
        public DateTime MaxDate { get; private set; } = DateTime.MaxValue.Date;
        public CalendarViewStates ViewState { get; private set; }
        /// <summary>The date of the last day cell the person tapped and the picker took.</summary>
        public DateTime? SelectedDate { get; private set; }
        public CalendarHeaderView Header { get; }

        /// <summary>The cells of the current state as its providers gave them (a day's may be null).</summary>
        public IReadOnlyList<View> Cells { get { EnsureCells(); return cells; } }
        public IReadOnlyList<View> DayOfWeekCells { get { EnsureCells(); return dayOfWeekCells; } }

        public void SetPreviousButtonImageColor(global::Android.Graphics.Color color) { PreviousButtonImageColor = color; }
        public void SetNextButtonImageColor(global::Android.Graphics.Color color) { NextButtonImageColor = color; }
        public void SetPressedRippleColorForNavigationButtons(global::Android.Graphics.Color color) { NavigationButtonsRippleColor = color; }
        public void SetViewPadding(int left, int top, int right, int bottom) { ViewPadding = new[] { left, top, right, bottom }; }
        public void SetMinDate(int year, int zeroBasedMonth, int day) { MinDate = new DateTime(year, zeroBasedMonth + 1, day); }
        public void SetMaxDate(int year, int zeroBasedMonth, int day) { MaxDate = new DateTime(year, zeroBasedMonth + 1, day); }
        public void SetYearMonth(int year, int zeroBasedMonth) {
            Year = year;
            ZeroBasedMonth = zeroBasedMonth;
        }
        public void SwitchToViewType(int viewType) { ViewState = (CalendarViewStates)viewType; }
        public void ResetToDefaultView() { ViewState = CalendarViewStates.StateMonth; }
        /// <summary>Asks the providers for every cell anew.</summary>
        public void Rebuild() { rebuildPending = true; }
        /// <summary>Offers the held cells back to the providers (Check, Update) on the next draw.</summary>
        public void Update() { }

        int CellCount => ViewState == CalendarViewStates.StateMonth ? 42 : 12;
        /// <summary>Lays out the cells as a draw would: new ones when the state changed or a rebuild is pending, else recycled.</summary>
        void EnsureCells() {
            bool rebuild = rebuildPending || cellsState != ViewState;
            if(rebuild && cellsState != null && cellsState != ViewState)
                SizeChanged?.Invoke(this, EventArgs.Empty);
            if(rebuild) {
                cells = new View[CellCount];
                dayOfWeekCells = new View[ViewState == CalendarViewStates.StateMonth ? 7 : 0];
            }
            rebuildPending = false;
            cellsState = ViewState;
            for(int i = 0; i < dayOfWeekCells.Length && DayOfWeekViewProvider != null; i++)
                dayOfWeekCells[i] = Recycle(dayOfWeekCells[i], v => DayOfWeekViewProvider.Check(v, i), v => DayOfWeekViewProvider.Update(v, i), () => DayOfWeekViewProvider.Request(i));
            for(int i = 0; i < cells.Length; i++) {
                switch(ViewState) {
                    case CalendarViewStates.StateMonth when DayOfMonthViewProvider != null:
                        cells[i] = Recycle(cells[i], v => DayOfMonthViewProvider.Check(v, Year, ZeroBasedMonth, i), v => DayOfMonthViewProvider.Update(v, Year, ZeroBasedMonth, i), () => DayOfMonthViewProvider.Request(Year, ZeroBasedMonth, i));
                        break;
                    case CalendarViewStates.StateYear when MonthViewProvider != null:
                        cells[i] = Recycle(cells[i], v => MonthViewProvider.Check(v, Year, i), v => MonthViewProvider.Update(v, Year, i), () => MonthViewProvider.Request(Year, i));
                        break;
                    case CalendarViewStates.StateDecade when YearViewProvider != null:
                        cells[i] = Recycle(cells[i], v => YearViewProvider.Check(v, Decade, i), v => YearViewProvider.Update(v, Decade, i), () => YearViewProvider.Request(Decade, i));
                        break;
                }
            }
            HeaderViewProvider?.Update(Header, Decade, Year, ZeroBasedMonth, ViewState);
            RemoveAllViews();
            AddView(Header);
            foreach(var cell in dayOfWeekCells.Concat(cells).Where(c => c != null))
                AddView(cell);
        }
        static View Recycle(View held, Func<View, bool> check, Action<View> update, Func<View> request) {
            if(held != null && check(held)) {
                update(held);
                return held;
            }
            return request();
        }

        /// <summary>The date a day cell shows: found by the cell that reads "1" among the first row, else by the culture's first day of the week.</summary>
        DateTime DateOfDayCell(int cellIndex) {
            var first = new DateTime(Year, ZeroBasedMonth + 1, 1);
            int firstIndex = Array.FindIndex(cells.Take(7).ToArray(), c => (c as TextView)?.Text == "1");
            if(firstIndex < 0)
                firstIndex = (7 + (int)first.DayOfWeek - (int)CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek) % 7;
            return first.AddDays(cellIndex - firstIndex);
        }
        void ChangeYearMonth(int year, int zeroBasedMonth) {
            SetYearMonth(year, zeroBasedMonth);
            DisplayYearMonthChanged?.Invoke(this, new DisplayYearMonthChangedEventArgs(year, zeroBasedMonth));
        }
        void ChangeViewState(CalendarViewStates state) {
            ViewState = state;
            ActiveViewChanged?.Invoke(this, new ActiveViewChangedEventArgs((int)state));
        }

        public bool SimulateDayCellTap(int cellIndex) {
            EnsureCells();
            if(ViewState != CalendarViewStates.StateMonth || cellIndex < 0 || cellIndex >= cells.Length || cells[cellIndex] is not { Enabled: true })
                return false;
            var date = DateOfDayCell(cellIndex);
            if(date < MinDate.Date || date > MaxDate)
                return false;
            SelectedDate = date;
            DayCellTap?.Invoke(this, new DayCellTapEventArgs(Year, ZeroBasedMonth, cellIndex));
            return true;
        }
        public bool SimulatePick(DateTime date) {
            if(ViewState != CalendarViewStates.StateMonth)
                return false;
            if(date.Year != Year || date.Month - 1 != ZeroBasedMonth)
                ChangeYearMonth(date.Year, date.Month - 1);
            EnsureCells();
            int index = Enumerable.Range(0, cells.Length).FirstOrDefault(i => DateOfDayCell(i) == date.Date, -1);
            return SimulateDayCellTap(index);
        }
        public bool SimulateCellTap(int cellIndex) {
            EnsureCells();
            if(ViewState == CalendarViewStates.StateMonth || cellIndex < 0 || cellIndex >= cells.Length || cells[cellIndex] is not { Enabled: true })
                return false;
            if(ViewState == CalendarViewStates.StateYear) {
                ChangeYearMonth(Year, cellIndex);
                ChangeViewState(CalendarViewStates.StateMonth);
            } else {
                ChangeYearMonth(Decade * 10 + cellIndex, ZeroBasedMonth);
                ChangeViewState(CalendarViewStates.StateYear);
            }
            return true;
        }
        public bool SimulateHeaderTap() {
            if(ViewState == CalendarViewStates.StateDecade)
                return false;
            ChangeViewState(ViewState + 1);
            return true;
        }
        public bool SimulatePrevious() => Move(-1);
        public bool SimulateNext() => Move(1);
        bool Move(int step) {
            int months = ViewState switch { CalendarViewStates.StateMonth => step, CalendarViewStates.StateYear => 12 * step, _ => 120 * step };
            int yearMonth = Year * 12 + ZeroBasedMonth + months;
            int min = MinDate.Year * 12 + MinDate.Month - 1, max = MaxDate.Year * 12 + MaxDate.Month - 1;
            if(yearMonth < min && step < 0 || yearMonth > max && step > 0)
                return false;
            ChangeYearMonth(yearMonth / 12, yearMonth % 12);
            return true;
        }

        /// <summary>A cell's text: in brackets when drawn on an ellipse (the selected day, today), in parentheses when disabled.</summary>
        static string CellText(View cell) => cell == null ? "" : (cell as TextView)?.Text is not string text ? "[]"
            : cell.Background is global::Android.Graphics.Drawables.GradientDrawable ? $"[{text}]" : cell.Enabled ? text : $"({text})";
        public IEnumerable<string> ScreenLines {
            get {
                EnsureCells();
                yield return $"< {Header.TitleTextView.Text} {Header.SubtitleTextView.Text} >";
                if(dayOfWeekCells.Length > 0)
                    yield return string.Join(" ", dayOfWeekCells.Select(c => (c as TextView)?.Text));
                int perRow = ViewState == CalendarViewStates.StateMonth ? 7 : 4;
                for(int row = 0; row * perRow < cells.Length; row++)
                    yield return string.Join(" ", cells.Skip(row * perRow).Take(perRow).Select(CellText));
            }
        }
        public bool ShowsContent => false;
        public bool Act(string action, string[] words) {
            string word = words.Length > 0 ? words[0].ToLowerInvariant() : null;
            switch(action) {
                case "tap" when word == null:
                    return SimulateHeaderTap();
                case "tap" when word == "prev":
                    return SimulatePrevious();
                case "tap" when word == "next":
                    return SimulateNext();
                case "tap" when int.TryParse(word, out int number):
                    return SimulateCellTap(number - 1);
                case "pick" when words.Length == 1 && DateTime.TryParse(words[0], CultureInfo.InvariantCulture, DateTimeStyles.None, out var date):
                    return SimulatePick(date);
            }
            return false;
        }
        /// <summary>"pick 2024-05-17" for a calendar with no name.</summary>
        public Func<bool> TextAction(string action, string text)
            => action == "pick" && DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) ? () => SimulatePick(date) : null;
    }
}

namespace DevExpress.Android.Editors.Pickers.Providers {
    /// <summary>The weekday-name cells above the day grid (cell 0..6).</summary>
    public interface IDayOfWeekViewProvider {
        bool Check(View view, int cellIndex);
        View Request(int cellIndex);
        void Update(View view, int cellIndex);
    }
    /// <summary>The day cells of a month (cell 0..41; zero-based month); Request may give null for an empty cell.</summary>
    public interface IDayOfMonthViewProvider {
        bool Check(View view, int year, int zeroBasedMonth, int cellIndex);
        View Request(int year, int zeroBasedMonth, int cellIndex);
        void Update(View view, int year, int zeroBasedMonth, int cellIndex);
    }
    /// <summary>The month cells of a year (cell 0..11).</summary>
    public interface IMonthViewProvider {
        bool Check(View view, int year, int cellIndex);
        View Request(int year, int cellIndex);
        void Update(View view, int year, int cellIndex);
    }
    /// <summary>The year cells of a decade (cell 0..11).</summary>
    public interface IYearViewProvider {
        bool Check(View view, int decade, int cellIndex);
        View Request(int decade, int cellIndex);
        void Update(View view, int decade, int cellIndex);
    }
    /// <summary>Fills the picker's header for its state (zero-based month).</summary>
    public interface IHeaderViewProvider {
        void Update(View view, int decade, int year, int month, Pickers.CalendarViewStates states);
    }
}
