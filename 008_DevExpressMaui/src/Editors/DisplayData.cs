/*
 * Data objects for calendar cells and headers. DisplayData holds display text and a disabled flag.
 * CalendarCellData adds a date with trailing and selected flags, and DayOfWeekCellData is always
 * disabled. The static factories build HeaderData titles for month, year and decade views.
 */
using System;

namespace DevExpress.Maui.Editors {
    public class DisplayData {
        /// <summary>
        /// Title is the full month name and subtitle the four-digit year, both formatted with the
        /// current culture from the month's first day.
        /// </summary>
        internal static HeaderData CreateMonthViewHeaderData(int year, int month) {
            return new HeaderData(new DateTime(year, month, 1).ToString("MMMM"), new DateTime(year, month, 1).ToString("yyyy"));
        }
        internal static HeaderData CreateYearViewHeaderData(int year) {
            return new HeaderData($"{year}", "");
        }
        /// <summary>
        /// The argument is a decade index, not a year: 5 gives "50 - 59".
        /// </summary>
        internal static HeaderData CreateDecadeViewHeaderData(int decade) {
            return new HeaderData($"{decade * 10} - {decade * 10 + 9}", "");
        }
        protected DisplayData(string displayText) {
            DisplayText = displayText;
        }

        public bool IsDisabled { get; internal set; }
        public string DisplayText { get; internal set; }
    }
    public class CalendarCellData : DisplayData {
        public DateTime Date { get; }
        public bool IsTrailing { get; internal set; }
        public bool IsSelected { get; internal set; }
        public CalendarCellData(DateTime date, string displayText) : base(displayText) {
            Date = date;
        }
    }
    public class DayOfWeekCellData : DisplayData {
        public DayOfWeek DayOfWeek { get; }
        /// <summary>
        /// The modulo keeps the index in the seven-entry AbbreviatedDayNames range; the culture's
        /// abbreviation is upper-cased.
        /// </summary>
        public DayOfWeekCellData(DayOfWeek dayOfWeek) : base(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.AbbreviatedDayNames[((int)dayOfWeek) % 7].ToUpper()) {
            DayOfWeek = dayOfWeek;
            IsDisabled = true;
        }
    }
    /// <summary>
    /// The title doubles as DisplayText through the base constructor.
    /// </summary>
    internal class HeaderData : DisplayData {
        public HeaderData(string title, string subtitle)
            : base(title) {
            TitleText = title;
            SubtitleText = subtitle;
        }
        public string TitleText { get; internal set; }
        public string SubtitleText { get; internal set; }
    }
}
