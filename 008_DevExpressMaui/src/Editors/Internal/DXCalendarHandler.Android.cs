/*
 * Supplies the native Android calendar with views for its cells and its header, built from a
 * DXCalendar element. Each cell provider turns the native call's coordinates (year, zero-based
 * month, decade, cell index) into a cell data object through the calendar's Create…CellData
 * methods. It then hands that object to the base class's CheckViewCore, RequestCore or UpdateCore,
 * using the template and view info that the provider names. Day-of-month cells can be suppressed:
 * trailing days get no view unless ShowTrailingDays is set. The header provider chooses header
 * data by the current view state and copies colors, fonts and texts from the calendar's header
 * view info into a CalendarHeaderView.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Android.Views;
using DevExpress.Android.Editors;
using Android.Content;
using DevExpress.Android.Editors.Pickers;
using DevExpress.Android.Editors.Pickers.Providers;
using DevExpress.Maui.Core.Android.Internal;
using Android.Graphics;
using ARect = Android.Graphics.Rect;
using AView = Android.Views.View;
using IList = System.Collections.IList;
using DevExpress.Maui.Core.Internal;

namespace DevExpress.Maui.Editors.Internal {
    /// <summary>
    /// Day-of-week cells are identified by cell index alone.
    /// </summary>
    class DayOfWeekViewProvider : CellViewProvider<CellViewInfo, DayOfWeekCellData>, IDayOfWeekViewProvider {
        public DayOfWeekViewProvider(Context context, DXCalendar calendar) : base(context, calendar) { }
        protected override Microsoft.Maui.Controls.DataTemplate DataTemplate => Calendar.DayOfWeekCellTemplate;
        DayOfWeekCellData GetBindingContext(int cellIndex) => Calendar.CreateDayOfWeekCellData(cellIndex);
        /// <summary>
        /// Passes a factory rather than ready data, which leaves the base to decide when the cell
        /// data is built.
        /// </summary>
        public bool Check(AView view, int cellIndex) => CheckViewCore(view, () => GetBindingContext(cellIndex));
        public AView Request(int cellIndex) => RequestCore(GetBindingContext(cellIndex));
        public void Update(AView view, int cellIndex) => UpdateCore(view, GetBindingContext(cellIndex));
        protected override CellViewInfo GetCellViewInfo(DayOfWeekCellData cellDataContext) => Calendar.GetDayOfWeekCellViewInfo(cellDataContext);
    }

    class DayOfMonthViewProvider : CellViewProvider<SelectableCellViewInfo, CalendarCellData>, IDayOfMonthViewProvider {
        public DayOfMonthViewProvider(Context context, DXCalendar calendar) : base(context, calendar) { }

        protected override Microsoft.Maui.Controls.DataTemplate DataTemplate => Calendar.DayCellTemplate;
        /// <summary>
        /// Day cells are the only ones here that override IsCircle.
        /// </summary>
        protected override bool IsCircle => true;
        /// <summary>
        /// The native side counts months from zero and the calendar counts them from one; for
        /// example, zeroBasedMonth 0 becomes month 1.
        /// </summary>
        CalendarCellData GetBindingContext(int year, int zeroBasedMonth, int cellIndex) => Calendar.CreateDayCellData(year, zeroBasedMonth + 1, cellIndex);

        protected override SelectableCellViewInfo GetCellViewInfo(CalendarCellData cellDataContext) => Calendar.GetDayCellViewInfo(cellDataContext);

        public bool Check(AView view, int year, int zeroBasedMonth, int cellIndex) =>
            CheckViewCore(view, () => GetBindingContext(year, zeroBasedMonth, cellIndex));

        public AView Request(int year, int zeroBasedMonth, int cellIndex) {
            var bindingContext = GetBindingContext(year, zeroBasedMonth, cellIndex);
            // Returns null instead of a view for a cell that is not visible. For example, a
            // trailing day with ShowTrailingDays off yields no view.
            return IsViewVisible(bindingContext) ? RequestCore(bindingContext) : null;
        }

        public void Update(AView view, int year, int zeroBasedMonth, int cellIndex) =>
            UpdateCore(view, GetBindingContext(year, zeroBasedMonth, cellIndex));

        /// <summary>
        /// A cell is visible if it is not trailing, or if trailing days are shown.
        /// </summary>
        protected override bool IsViewVisible(CalendarCellData cellDataContext) => !cellDataContext.IsTrailing || Calendar.ShowTrailingDays;
    }

    class MonthViewProvider : CellViewProvider<SelectableCellViewInfo, CalendarCellData>, IMonthViewProvider {
        public MonthViewProvider(Context context, DXCalendar calendar) : base(context, calendar) { }
        protected override Microsoft.Maui.Controls.DataTemplate DataTemplate => Calendar.MonthCellTemplate;
        /// <summary>
        /// Month cells are identified by year and the cell's index within that year's grid.
        /// </summary>
        CalendarCellData GetBindingContext(int year, int cellIndex) => Calendar.CreateMonthCellData(year, cellIndex);
        protected override SelectableCellViewInfo GetCellViewInfo(CalendarCellData cellDataContext) => Calendar.GetMonthCellViewInfo(cellDataContext);

        public bool Check(AView view, int year, int cellIndex) => CheckViewCore(view, () => GetBindingContext(year, cellIndex));
        public AView Request(int year, int cellIndex) => RequestCore(GetBindingContext(year, cellIndex));
        public void Update(AView view, int year, int cellIndex) => UpdateCore(view, GetBindingContext(year, cellIndex));
    }

    class YearViewProvider : CellViewProvider<SelectableCellViewInfo, CalendarCellData>, IYearViewProvider {
        public YearViewProvider(Context context, DXCalendar calendar) : base(context, calendar) { }
        protected override Microsoft.Maui.Controls.DataTemplate DataTemplate => Calendar.YearCellTemplate;
        /// <summary>
        /// Year cells are identified by decade and the cell's index within that decade's grid.
        /// </summary>
        CalendarCellData GetBindingContext(int decade, int cellIndex) => Calendar.CreateYearCellData(decade, cellIndex);
        protected override SelectableCellViewInfo GetCellViewInfo(CalendarCellData cellDataContext) => Calendar.GetYearCellViewInfo(cellDataContext);

        public bool Check(AView view, int decade, int cellIndex) => CheckViewCore(view, () => GetBindingContext(decade, cellIndex));
        public AView Request(int decade, int cellIndex) => RequestCore(GetBindingContext(decade, cellIndex));
        public void Update(AView view, int decade, int cellIndex) => UpdateCore(view, GetBindingContext(decade, cellIndex));
    }

    /// <summary>
    /// Derives from Java.Lang.Object so that subclasses can implement the native provider interface
    /// and be handed to Java code.
    /// </summary>
    abstract class HeaderViewProvider : Java.Lang.Object {
        protected DXCalendar Calendar { get; }

        protected HeaderViewProvider(DXCalendar calendar) {
            Calendar = calendar;
        }

        protected HeaderViewInfo GetHeaderViewInfo(HeaderData dataContext) => Calendar.GetHeaderViewInfo(dataContext);

        /// <summary>
        /// The view info is fetched first; a view that is not a CalendarHeaderView is left
        /// unchanged. The title and subtitle each get background-independent steps in the same
        /// order: typeface, size from the built font, color, text, and centered alignment.
        /// </summary>
        protected void UpdateHeaderView(AView header, HeaderData dataContext) {
            var viewInfo = GetHeaderViewInfo(dataContext);
            var view = header as CalendarHeaderView;
            if (view == null) return;

            view.SetBackgroundColor(viewInfo.BackgroundColor.ToAndroidColor());
            var titleTypeFace = FontBuilder.CreateFont(viewInfo.TitleFontAttributes, viewInfo.TitleFontFamily, viewInfo.TitleFontSize);
            var subtitleTypeFace = FontBuilder.CreateFont(viewInfo.SubtitleFontAttributes, viewInfo.SubtitleFontFamily, viewInfo.SubtitleFontSize);
            view.TitleTextView.Typeface = titleTypeFace.ConvertToTypeface(Calendar);
            view.TitleTextView.TextSize = titleTypeFace.GetSize();
            view.TitleTextView.SetTextColor(viewInfo.TitleTextColor.ToAndroidColor());
            view.TitleTextView.Text = viewInfo.TitleText;
            view.TitleTextView.TextAlignment = TextAlignment.Center;
            view.SubtitleTextView.Typeface = subtitleTypeFace.ConvertToTypeface(Calendar);
            view.SubtitleTextView.TextSize = subtitleTypeFace.GetSize();
            view.SubtitleTextView.SetTextColor(viewInfo.SubtitleTextColor.ToAndroidColor());
            view.SubtitleTextView.Text = viewInfo.SubtitleText;
            view.SubtitleTextView.TextAlignment = TextAlignment.Center;
        }
    }

    class CalendarHeaderViewProvider : HeaderViewProvider, IHeaderViewProvider {
        public CalendarHeaderViewProvider(DXCalendar calendar) : base(calendar) {
        }
        /// <summary>
        /// Picks header data by view state: month view passes a one-based month (month 2 becomes
        /// 3), year view uses the year, and decade view uses the decade. Any other state gives
        /// null.
        /// </summary>
        HeaderData CreateBindingContext(int decade, int year, int month, CalendarViewStates states) {
            if (states == CalendarViewStates.StateMonth) {
                return DisplayData.CreateMonthViewHeaderData(year, month + 1);
            }
            if (states == CalendarViewStates.StateYear) {
                return DisplayData.CreateYearViewHeaderData(year);
            }
            if (states == CalendarViewStates.StateDecade) {
                return DisplayData.CreateDecadeViewHeaderData(decade);
            }
            return null;
        }


        /// <summary>
        /// Builds the header data for the given state and applies it to the supplied view.
        /// </summary>
        public void Update(AView view, int decade, int year, int month, CalendarViewStates states) => UpdateHeaderView(view, CreateBindingContext(decade, year, month, states));
    }
}
