using System;
using System.ComponentModel;
using System.Globalization;
using DevExpress.Maui.Core;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Editors {
    /// <summary>Whether the time editor shows a 12- or 24-hour clock; Auto follows the platform setting or the culture.</summary>
    public enum TimeFormatMode { Auto, HourFormat12, HourFormat24 }

    /// <summary>What the date editor's text is to the platform's autofill service.</summary>
    public enum DateAutofillContentType { None, BirthDate }

    /// <summary>The calendar's view: the days of a month, the months of a year, or years.</summary>
    public enum DXCalendarViewType { Month, Year, Decade }

    /// <summary>Appearance of the calendar's day cells.</summary>
    public class CalendarDayCellAppearance : CalendarCellAppearance { }
    /// <summary>Appearance of the calendar's month cells.</summary>
    public class CalendarMonthCellAppearance : CalendarCellAppearance { }
    /// <summary>Appearance of the calendar's year cells.</summary>
    public class CalendarYearCellAppearance : CalendarCellAppearance { }
    /// <summary>Appearance of the calendar's header.</summary>
    public class CalendarHeaderAppearance : AppearanceBase {
        internal static void Init() { }
    }
}

namespace DevExpress.Maui.Editors.Internal {
    /// <summary>What the date editor's handler asks of it besides: its date icon's handlers and taps.</summary>
    interface IDateEditController : IEditController {
        bool HasDateIconClickedHandler { get; }
        bool SendDateIconClicked();
    }

    /// <summary>What the time editor's handler asks of it besides: its time icon's handlers and taps.</summary>
    interface ITimeEditController : IEditController {
        bool HasTimeIconClickedHandler { get; }
        bool SendTimeIconClicked();
    }

    /// <summary>The platform's answer whether the clock is a 24-hour one (registered with the DependencyService).</summary>
    public interface IPlatformCultureService {
        bool Is24HourFormatCulture { get; }
    }

    /// <summary>Reads a XAML time or date text as a nullable DateTime; an empty text is null.</summary>
    public class NullableDateTimeConverter : TypeConverter {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => sourceType == typeof(string);
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
            string text = (value as string)?.Trim();
            if(string.IsNullOrEmpty(text))
                return null;
            if(TimeSpan.TryParse(text, CultureInfo.InvariantCulture, out var time))
                return DateTime.MinValue + time;
            return DateTime.Parse(text, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>Reads a XAML time text ("14:30") as a nullable TimeSpan; an empty text is null.</summary>
    public class NullableTimeSpanConverter : TypeConverter {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => sourceType == typeof(string);
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
            string text = (value as string)?.Trim();
            return string.IsNullOrEmpty(text) ? null : TimeSpan.Parse(text, CultureInfo.InvariantCulture);
        }
    }
}

namespace DevExpress.Maui.Editors.Android.Internal {
    static class DateEditExtensions {
        /// <summary>The Android autofill hint of a date; empty when the editor takes no part in autofill.</summary>
        public static string ToAutofillHints(this DateAutofillContentType type) {
            return type == DateAutofillContentType.BirthDate ? "birthDateFull" : string.Empty;
        }
    }

    /// <summary>Formats the native date editor's date with the DateEdit's DisplayFormat, keeping the editor's time of day.</summary>
    class DateFormatter : Java.Lang.Object, DevExpress.Android.Editors.IDateEditFormatter {
        public string FormatString { get; set; }
        public DateEdit Element { get; set; }
        public string Format(int year, int zeroBasedMonth, int day) {
            var date = new DateTime(year, zeroBasedMonth + 1, day) + (Element?.Date?.TimeOfDay ?? TimeSpan.Zero);
            return FormatValue(date, FormatString);
        }
        internal static string FormatValue(DateTime value, string format) {
            try {
                return string.Format(CultureInfo.CurrentCulture, format.Contains('{') ? format : "{0:" + format + "}", value);
            } catch(FormatException) {
                return value.ToString(CultureInfo.CurrentCulture);
            }
        }
    }

    /// <summary>
    /// Formats the native time editor's time with the TimeEdit's format; with none, as a 24-hour ("14:05") or 12-hour
    /// ("2:05 PM") clock by the TimeEdit's TimeFormatMode.
    /// </summary>
    class TimeFormatter : Java.Lang.Object, DevExpress.Android.Editors.ITimeEditFormatter {
        public string FormatString { get; set; }
        public TimeEdit Element { get; set; }
        public string Format(int hour, int minute) {
            string format = FormatString;
            if(string.IsNullOrEmpty(format))
                format = DevExpress.Maui.Editors.Internal.EditorsHelper.GetIs24HourFormat(Element?.TimeFormatMode ?? TimeFormatMode.Auto) ? "HH:mm" : "h:mm tt";
            return DateFormatter.FormatValue(DateTime.MinValue.AddHours(hour).AddMinutes(minute), format);
        }
    }
}
