/*
 * Declares the public enums and bindable appearance classes of the date, time and calendar
 * editors, the controller interfaces their handlers call, XAML type converters for nullable dates
 * and times, and the Android formatters that render the native date and time editors' text. Each
 * appearance property is created with RaiseChanged as its change callback, so a change to any
 * colour or font goes through that one callback. The converters turn XAML strings into nullable
 * values, where an empty text means null. Both formatters hold the MAUI editor as Element plus a
 * format string, and TimeFormatter passes its result through DateFormatter.FormatValue, so both
 * share one wrapping and fallback path.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Editors {
    /// <summary>Whether the time editor shows a 12- or 24-hour clock; Auto follows the platform setting or the culture.</summary>
    public enum TimeFormatMode { Auto, HourFormat12, HourFormat24 }

    /// <summary>What the date editor's text is to the platform's autofill service.</summary>
    public enum DateAutofillContentType { None, BirthDate }

    /// <summary>The calendar's view: the days of a month, the months of a year, or years.</summary>
    public enum DXCalendarViewType { Month, Year, Decade }

    /// <summary>Appearance of calendar cells that can be selected or disabled: how a selected and a disabled cell look.</summary>
    public abstract class CalendarSelectableCellAppearance : CalendarCellAppearance {
        /// <summary>
        /// Each appearance class gets its own registrar typed to itself, so the lambdas below can
        /// name its own properties.
        /// </summary>
        static readonly BindableRegistrar<CalendarSelectableCellAppearance> registrar = BindableRegistrar.New<CalendarSelectableCellAppearance>();
        /// <summary>
        /// Every selected and disabled property here passes RaiseChanged, so setting any one of
        /// them reports a change just as the inherited cell properties do.
        /// </summary>
        public static readonly BindableProperty SelectedBackgroundColorProperty = registrar.Create(it => it.SelectedBackgroundColor).WhenChanged(RaiseChanged).AsProperty();
        public static readonly BindableProperty SelectedEllipseBackgroundColorProperty = registrar.Create(it => it.SelectedEllipseBackgroundColor).WhenChanged(RaiseChanged).AsProperty();
        public static readonly BindableProperty SelectedTextColorProperty = registrar.Create(it => it.SelectedTextColor).WhenChanged(RaiseChanged).AsProperty();
        public static readonly BindableProperty SelectedFontFamilyProperty = registrar.Create(it => it.SelectedFontFamily).WhenChanged(RaiseChanged).AsProperty();
        public static readonly BindableProperty SelectedFontSizeProperty = registrar.Create(it => it.SelectedFontSize).WhenChanged(RaiseChanged).AsProperty();
        public static readonly BindableProperty SelectedFontAttributesProperty = registrar.Create(it => it.SelectedFontAttributes).WhenChanged(RaiseChanged).AsProperty();
        public static readonly BindableProperty DisabledBackgroundColorProperty = registrar.Create(it => it.DisabledBackgroundColor).WhenChanged(RaiseChanged).AsProperty();
        public static readonly BindableProperty DisabledTextColorProperty = registrar.Create(it => it.DisabledTextColor).WhenChanged(RaiseChanged).AsProperty();
        public static readonly BindableProperty DisabledFontFamilyProperty = registrar.Create(it => it.DisabledFontFamily).WhenChanged(RaiseChanged).AsProperty();
        public static readonly BindableProperty DisabledFontSizeProperty = registrar.Create(it => it.DisabledFontSize).WhenChanged(RaiseChanged).AsProperty();
        public static readonly BindableProperty DisabledFontAttributesProperty = registrar.Create(it => it.DisabledFontAttributes).WhenChanged(RaiseChanged).AsProperty();
        public Color SelectedBackgroundColor { get => (Color)GetValue(SelectedBackgroundColorProperty); set => SetValue(SelectedBackgroundColorProperty, value); }
        public Color SelectedEllipseBackgroundColor { get => (Color)GetValue(SelectedEllipseBackgroundColorProperty); set => SetValue(SelectedEllipseBackgroundColorProperty, value); }
        public Color SelectedTextColor { get => (Color)GetValue(SelectedTextColorProperty); set => SetValue(SelectedTextColorProperty, value); }
        public string SelectedFontFamily { get => (string)GetValue(SelectedFontFamilyProperty); set => SetValue(SelectedFontFamilyProperty, value); }
        /// <summary>
        /// FontSizeConverter lets XAML give the size as a number or as one of the MAUI named sizes.
        /// </summary>
        [TypeConverter(typeof(FontSizeConverter))]
        public double SelectedFontSize { get => (double)GetValue(SelectedFontSizeProperty); set => SetValue(SelectedFontSizeProperty, value); }
        public FontAttributes SelectedFontAttributes { get => (FontAttributes)GetValue(SelectedFontAttributesProperty); set => SetValue(SelectedFontAttributesProperty, value); }
        public Color DisabledBackgroundColor { get => (Color)GetValue(DisabledBackgroundColorProperty); set => SetValue(DisabledBackgroundColorProperty, value); }
        public Color DisabledTextColor { get => (Color)GetValue(DisabledTextColorProperty); set => SetValue(DisabledTextColorProperty, value); }
        public string DisabledFontFamily { get => (string)GetValue(DisabledFontFamilyProperty); set => SetValue(DisabledFontFamilyProperty, value); }
        [TypeConverter(typeof(FontSizeConverter))]
        public double DisabledFontSize { get => (double)GetValue(DisabledFontSizeProperty); set => SetValue(DisabledFontSizeProperty, value); }
        public FontAttributes DisabledFontAttributes { get => (FontAttributes)GetValue(DisabledFontAttributesProperty); set => SetValue(DisabledFontAttributesProperty, value); }
    }
    /// <summary>Appearance of the calendar's day cells; besides, how today's cell looks.</summary>
    public class CalendarDayCellAppearance : CalendarSelectableCellAppearance {
        /// <summary>
        /// Today's look is a separate set of properties on top of the selected and disabled ones;
        /// month and year cells derive from the selectable base and lack it.
        /// </summary>
        static readonly BindableRegistrar<CalendarDayCellAppearance> registrar = BindableRegistrar.New<CalendarDayCellAppearance>();
        public static readonly BindableProperty TodayBackgroundColorProperty = registrar.Create(it => it.TodayBackgroundColor).WhenChanged(RaiseChanged).AsProperty();
        public static readonly BindableProperty TodayEllipseBackgroundColorProperty = registrar.Create(it => it.TodayEllipseBackgroundColor).WhenChanged(RaiseChanged).AsProperty();
        public static readonly BindableProperty TodayTextColorProperty = registrar.Create(it => it.TodayTextColor).WhenChanged(RaiseChanged).AsProperty();
        public static readonly BindableProperty TodayFontFamilyProperty = registrar.Create(it => it.TodayFontFamily).WhenChanged(RaiseChanged).AsProperty();
        public static readonly BindableProperty TodayFontSizeProperty = registrar.Create(it => it.TodayFontSize).WhenChanged(RaiseChanged).AsProperty();
        public static readonly BindableProperty TodayFontAttributesProperty = registrar.Create(it => it.TodayFontAttributes).WhenChanged(RaiseChanged).AsProperty();
        public Color TodayBackgroundColor { get => (Color)GetValue(TodayBackgroundColorProperty); set => SetValue(TodayBackgroundColorProperty, value); }
        public Color TodayEllipseBackgroundColor { get => (Color)GetValue(TodayEllipseBackgroundColorProperty); set => SetValue(TodayEllipseBackgroundColorProperty, value); }
        public Color TodayTextColor { get => (Color)GetValue(TodayTextColorProperty); set => SetValue(TodayTextColorProperty, value); }
        public string TodayFontFamily { get => (string)GetValue(TodayFontFamilyProperty); set => SetValue(TodayFontFamilyProperty, value); }
        [TypeConverter(typeof(FontSizeConverter))]
        public double TodayFontSize { get => (double)GetValue(TodayFontSizeProperty); set => SetValue(TodayFontSizeProperty, value); }
        public FontAttributes TodayFontAttributes { get => (FontAttributes)GetValue(TodayFontAttributesProperty); set => SetValue(TodayFontAttributesProperty, value); }
    }
    /// <summary>Appearance of the calendar's month cells.</summary>
    public class CalendarMonthCellAppearance : CalendarSelectableCellAppearance { }
    /// <summary>Appearance of the calendar's year cells.</summary>
    public class CalendarYearCellAppearance : CalendarSelectableCellAppearance { }
    /// <summary>Appearance of the calendar's header: its background, and the title's and subtitle's text colour and font.</summary>
    public class CalendarHeaderAppearance : AppearanceBase {
        /// <summary>
        /// Title and subtitle each have their own colour, family, size and attributes; every one is
        /// registered with RaiseChanged like the cell appearances.
        /// </summary>
        static readonly BindableRegistrar<CalendarHeaderAppearance> registrar = BindableRegistrar.New<CalendarHeaderAppearance>();
        public static readonly BindableProperty BackgroundColorProperty = registrar.Create(it => it.BackgroundColor).WhenChanged(RaiseChanged).AsProperty();
        public static readonly BindableProperty HeaderTitleTextColorProperty = registrar.Create(it => it.HeaderTitleTextColor).WhenChanged(RaiseChanged).AsProperty();
        public static readonly BindableProperty HeaderTitleFontFamilyProperty = registrar.Create(it => it.HeaderTitleFontFamily).WhenChanged(RaiseChanged).AsProperty();
        public static readonly BindableProperty HeaderTitleFontSizeProperty = registrar.Create(it => it.HeaderTitleFontSize).WhenChanged(RaiseChanged).AsProperty();
        public static readonly BindableProperty HeaderTitleFontAttributesProperty = registrar.Create(it => it.HeaderTitleFontAttributes).WhenChanged(RaiseChanged).AsProperty();
        public static readonly BindableProperty HeaderSubtitleTextColorProperty = registrar.Create(it => it.HeaderSubtitleTextColor).WhenChanged(RaiseChanged).AsProperty();
        public static readonly BindableProperty HeaderSubtitleFontFamilyProperty = registrar.Create(it => it.HeaderSubtitleFontFamily).WhenChanged(RaiseChanged).AsProperty();
        public static readonly BindableProperty HeaderSubtitleFontSizeProperty = registrar.Create(it => it.HeaderSubtitleFontSize).WhenChanged(RaiseChanged).AsProperty();
        public static readonly BindableProperty HeaderSubtitleFontAttributesProperty = registrar.Create(it => it.HeaderSubtitleFontAttributes).WhenChanged(RaiseChanged).AsProperty();
        internal static void Init() { }
        public Color BackgroundColor { get => (Color)GetValue(BackgroundColorProperty); set => SetValue(BackgroundColorProperty, value); }
        public Color HeaderTitleTextColor { get => (Color)GetValue(HeaderTitleTextColorProperty); set => SetValue(HeaderTitleTextColorProperty, value); }
        public string HeaderTitleFontFamily { get => (string)GetValue(HeaderTitleFontFamilyProperty); set => SetValue(HeaderTitleFontFamilyProperty, value); }
        /// <summary>
        /// FontSizeConverter accepts the MAUI named sizes as well as numbers, as for the cell
        /// fonts.
        /// </summary>
        [TypeConverter(typeof(FontSizeConverter))]
        public double HeaderTitleFontSize { get => (double)GetValue(HeaderTitleFontSizeProperty); set => SetValue(HeaderTitleFontSizeProperty, value); }
        public FontAttributes HeaderTitleFontAttributes { get => (FontAttributes)GetValue(HeaderTitleFontAttributesProperty); set => SetValue(HeaderTitleFontAttributesProperty, value); }
        public Color HeaderSubtitleTextColor { get => (Color)GetValue(HeaderSubtitleTextColorProperty); set => SetValue(HeaderSubtitleTextColorProperty, value); }
        public string HeaderSubtitleFontFamily { get => (string)GetValue(HeaderSubtitleFontFamilyProperty); set => SetValue(HeaderSubtitleFontFamilyProperty, value); }
        [TypeConverter(typeof(FontSizeConverter))]
        public double HeaderSubtitleFontSize { get => (double)GetValue(HeaderSubtitleFontSizeProperty); set => SetValue(HeaderSubtitleFontSizeProperty, value); }
        public FontAttributes HeaderSubtitleFontAttributes { get => (FontAttributes)GetValue(HeaderSubtitleFontAttributesProperty); set => SetValue(HeaderSubtitleFontAttributesProperty, value); }
    }
}

namespace DevExpress.Maui.Editors.Internal {
    /// <summary>What the date editor's handler asks of it besides: its date icon's handlers and taps.</summary>
    interface IDateEditController : IEditController {
        /// <summary>
        /// The date icon answers a tap with a bool, as SendClearIconClicked does in
        /// IEditController.
        /// </summary>
        bool HasDateIconClickedHandler { get; }
        bool SendDateIconClicked();
    }

    /// <summary>What the time editor's handler asks of it besides: its time icon's handlers and taps.</summary>
    interface ITimeEditController : IEditController {
        /// <summary>
        /// Mirrors IDateEditController for the time icon.
        /// </summary>
        bool HasTimeIconClickedHandler { get; }
        bool SendTimeIconClicked();
    }

    /// <summary>The platform's answer whether the clock is a 24-hour one (registered with the DependencyService).</summary>
    public interface IPlatformCultureService {
        bool Is24HourFormatCulture { get; }
    }

    /// <summary>Reads a XAML time or date text as a nullable DateTime; an empty text is null.</summary>
    public class NullableDateTimeConverter : TypeConverter {
        /// <summary>
        /// Only strings convert; any other source type is left to the base TypeConverter.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => sourceType == typeof(string);
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
            // A non-string value gives null here too, and whitespace is trimmed, so both null and
            // a blank XAML attribute turn into a null DateTime.
            string text = (value as string)?.Trim();
            if(string.IsNullOrEmpty(text))
                return null;
            // A time text is tried first. For example, "14:30" parses as a TimeSpan of 14 h 30
            // min, and the result is DateTime.MinValue at 14:30, with the date part left at the
            // earliest day.
            if(TimeSpan.TryParse(text, CultureInfo.InvariantCulture, out var time))
                return DateTime.MinValue + time;
            // Any other text must be a date DateTime can read in the invariant culture; otherwise
            // Parse throws FormatException. The culture argument is not used.
            return DateTime.Parse(text, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>Reads a XAML time text ("14:30") as a nullable TimeSpan; an empty text is null.</summary>
    public class NullableTimeSpanConverter : TypeConverter {
        /// <summary>
        /// Like NullableDateTimeConverter, this accepts strings only.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => sourceType == typeof(string);
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
            string text = (value as string)?.Trim();
            // Non-empty text goes straight to TimeSpan.Parse with the invariant culture, so
            // "14:30" gives 14 h 30 min, and unreadable text throws instead of giving null.
            return string.IsNullOrEmpty(text) ? null : TimeSpan.Parse(text, CultureInfo.InvariantCulture);
        }
    }
}

namespace DevExpress.Maui.Editors.Android.Internal {
    static class DateEditExtensions {
        /// <summary>The Android autofill hint of a date; empty when the editor takes no part in autofill.</summary>
        public static string ToAutofillHints(this DateAutofillContentType type) {
            // "birthDateFull" is the Android autofill hint for a full birth date; the other value
            // gives no hint.
            return type == DateAutofillContentType.BirthDate ? "birthDateFull" : string.Empty;
        }
    }

    /// <summary>Formats the native date editor's date with the DateEdit's DisplayFormat, keeping the editor's time of day.</summary>
    class DateFormatter : Java.Lang.Object, DevExpress.Android.Editors.IDateEditFormatter {
        /// <summary>
        /// This must hold a format before Format runs, because FormatValue calls Contains on it and
        /// catches only FormatException.
        /// </summary>
        public string FormatString { get; set; }
        /// <summary>
        /// This is read on every Format call for the editor's current time of day. With no element
        /// or a null Date, midnight is used.
        /// </summary>
        public DateEdit Element { get; set; }
        /// <summary>
        /// The native picker counts months from 0, hence the +1: a zeroBasedMonth of 0 builds
        /// January. A day that the month lacks makes the DateTime constructor throw.
        /// </summary>
        public string Format(int year, int zeroBasedMonth, int day) {
            // Adding the editor's time of day lets a DisplayFormat with hours show the editor's
            // actual time rather than midnight.
            var date = new DateTime(year, zeroBasedMonth + 1, day) + (Element?.Date?.TimeOfDay ?? TimeSpan.Zero);
            return FormatValue(date, FormatString);
        }
        internal static string FormatValue(DateTime value, string format) {
            // This is shared with TimeFormatter, so both editors wrap formats and fall back the
            // same way.
            try {
                // A bare pattern such as "d" is wrapped as "{0:d}". A text that already holds a
                // brace, such as "Due {0:d}", is used as a composite format as it stands. Both are
                // formatted in the current culture.
                return string.Format(CultureInfo.CurrentCulture, format.Contains('{') ? format : "{0:" + format + "}", value);
            } catch(FormatException) {
                // A pattern string.Format cannot read falls back to the value's default text in
                // the current culture, so the editor still shows something.
                return value.ToString(CultureInfo.CurrentCulture);
            }
        }
    }

    /// <summary>
    /// Formats the native time editor's time with the TimeEdit's format; with none, as a 24-hour ("14:05") or 12-hour
    /// ("2:05 PM") clock by the TimeEdit's TimeFormatMode.
    /// </summary>
    class TimeFormatter : Java.Lang.Object, DevExpress.Android.Editors.ITimeEditFormatter {
        /// <summary>
        /// An empty or null format here is not an error, unlike in DateFormatter: Format picks a
        /// default clock pattern.
        /// </summary>
        public string FormatString { get; set; }
        /// <summary>
        /// Read only for TimeFormatMode; a null element counts as Auto.
        /// </summary>
        public TimeEdit Element { get; set; }
        /// <summary>
        /// For example, hour 14 and minute 5 give "14:05" when the clock is 24-hour. On a 12-hour
        /// clock they give "2:05 PM", with the AM/PM text taken from the current culture.
        /// </summary>
        public string Format(int hour, int minute) {
            string format = FormatString;
            if(string.IsNullOrEmpty(format))
                format = DevExpress.Maui.Editors.Internal.EditorsHelper.GetIs24HourFormat(Element?.TimeFormatMode ?? TimeFormatMode.Auto) ? "HH:mm" : "h:mm tt";
            // The time is built on DateTime.MinValue, so only the time of day carries meaning; a
            // format that includes date parts shows that earliest day.
            return DateFormatter.FormatValue(DateTime.MinValue.AddHours(hour).AddMinutes(minute), format);
        }
    }
}
