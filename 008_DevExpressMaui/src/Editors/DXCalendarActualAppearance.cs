/*
 * Exposes the resolved look of a DXCalendar as read-only properties, grouped by calendar part: the
 * calendar itself, day, day-of-week, month and year cells, and the header. Almost every getter
 * hands a bindable property and either a string key or a delegate returning null to the base
 * GetValue, then casts what comes back. Cell and header getters also pass the matching appearance
 * object from the calendar. Nothing is cached here, so each read queries the calendar again and
 * reflects its current state. Font attributes of day, month and year cells skip GetValue and use a
 * null check on the appearance object instead.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using DevExpress.Maui.CollectionView;
using Microsoft.Maui.Graphics;
using DevExpress.Maui.Editors.Internal;

namespace DevExpress.Maui.Editors {
	/// <summary>
	/// Derives from EditorsActualAppearance, whose GetValue overloads do the lookups; this class
	/// only chooses, for each value, which property, which appearance object and which key to pass.
	/// </summary>
	public class DXCalendarActualAppearance : EditorsActualAppearance {

		/// <summary>
		/// Internal constructor, so instances are created only inside this assembly and always with
		/// a DXCalendar owner, which is handed to the base class.
		/// </summary>
		internal DXCalendarActualAppearance(DXCalendar owner) : base(owner) {
		}
		/// <summary>
		/// Narrows the base Element to DXCalendar so the getters can reach DayCellAppearance,
		/// HeaderAppearance and the other appearance objects; the cast throws InvalidCastException
		/// if the base element is of any other type.
		/// </summary>
		protected override DXCalendar Element { get { return (DXCalendar)base.Element; } }
		/// <summary>
		/// Shared by all instances; because Thickness is a struct, each read of CellPadding returns
		/// a copy with 2 on every side.
		/// </summary>
		static readonly Thickness DefaultCellPadding = new Thickness(2);
		/// <summary>
		/// Same as DefaultCellPadding but with 8 on every side, returned by LargeCellPadding.
		/// </summary>
		static readonly Thickness DefaultLargeCellPadding = new Thickness(8);
		/// <summary>
		/// Calendar-level values use the two-argument GetValue with no appearance object; the
		/// background reads the standard VisualElement.BackgroundColorProperty rather than a
		/// DXCalendar property.
		/// </summary>
		public Color BackgroundColor { get { return (Color)GetValue(VisualElement.BackgroundColorProperty, "Surface_Flyout_background"); } }
		public Color BackwardIconColor { get { return (Color)GetValue(DXCalendar.BackwardIconColorProperty, "Foreground_On_Accent"); } }
		public Color ForwardIconColor { get { return (Color)GetValue(DXCalendar.ForwardIconColorProperty, "Foreground_On_Accent"); } }
		public Color PressedItemColor { get { return (Color)GetValue(DXCalendar.PressedItemColorProperty, "Ripple_Transparent"); } }
		/// <summary>
		/// The (double) cast unboxes the result, so GetValue must return a boxed double here; a
		/// null result would throw NullReferenceException, unlike the Color casts, which pass null
		/// through.
		/// </summary>
		public double CellMinSize { get { return (double)GetValue(DXCalendar.CellMinSizeProperty, "DXCalendarCellMinSize"); } }
		public double HorizontalCellSpacing { get { return (double)GetValue(DXCalendar.HorizontalCellSpacingProperty, "DXCalendarHorizontalCellSpacing"); } }
		public double VerticalCellSpacing { get { return (double)GetValue(DXCalendar.VerticalCellSpacingProperty, "DXCalendarVerticalCellSpacing"); } }
		public Thickness Padding { get { return (Thickness)GetValue(DXCalendar.PaddingProperty, "DXCalendarPadding"); } }
		/// <summary>
		/// Unlike the getters above, the two padding values ignore the calendar entirely and are
		/// fixed at 2 and 8.
		/// </summary>
		public Thickness CellPadding { get { return DefaultCellPadding; } }
		public Thickness LargeCellPadding { get { return DefaultLargeCellPadding; } }

		/// <summary>
		/// Day cell values pass Element.DayCellAppearance as the first argument. The same bindable
		/// property, for example BackgroundColorProperty, is reused with DayOfWeekCellAppearance,
		/// MonthCellAppearance and YearCellAppearance, so the object passed decides which cell kind
		/// is read.
		/// </summary>
		public Color DayCellBackgroundColor { get { return (Color)GetValue(Element.DayCellAppearance, CalendarCellAppearance.BackgroundColorProperty, "TransparentBrush"); } }
		public Color DayCellTextColor { get { return (Color)GetValue(Element.DayCellAppearance, CalendarCellAppearance.TextColorProperty, "Default_Foreground"); } }
		/// <summary>
		/// Selected and disabled states come from CalendarSelectableCellAppearance properties while
		/// the base values come from CalendarCellAppearance, so the appearance object passed must
		/// carry both sets.
		/// </summary>
		public Color DayCellSelectedBackgroundColor { get { return (Color)GetValue(Element.DayCellAppearance, CalendarSelectableCellAppearance.SelectedBackgroundColorProperty, "TransparentBrush"); } }
		public Color DayCellSelectedEllipseBackgroundColor { get { return (Color)GetValue(Element.DayCellAppearance, CalendarSelectableCellAppearance.SelectedEllipseBackgroundColorProperty, "PrimaryAccent"); } }
		public Color DayCellSelectedTextColor { get { return (Color)GetValue(Element.DayCellAppearance, CalendarSelectableCellAppearance.SelectedTextColorProperty, "Foreground_On_Accent"); } }
		public Color DayCellDisabledBackgroundColor { get { return (Color)GetValue(Element.DayCellAppearance, CalendarSelectableCellAppearance.DisabledBackgroundColorProperty, "TransparentBrush"); } }
		public Color DayCellDisabledTextColor { get { return (Color)GetValue(Element.DayCellAppearance, CalendarSelectableCellAppearance.DisabledTextColorProperty, "Disabled_Text"); } }
		/// <summary>
		/// The today state exists only for day cells and uses CalendarDayCellAppearance properties;
		/// the month and year groups have no counterpart.
		/// </summary>
		public Color DayCellTodayBackgroundColor { get { return (Color)GetValue(Element.DayCellAppearance, CalendarDayCellAppearance.TodayBackgroundColorProperty, "TransparentBrush"); } }
		public Color DayCellTodayEllipseBackgroundColor { get { return (Color)GetValue(Element.DayCellAppearance, CalendarDayCellAppearance.TodayEllipseBackgroundColorProperty, "Filled_Disabled_Background"); } }
		public Color DayCellTodayTextColor { get { return (Color)GetValue(Element.DayCellAppearance, CalendarDayCellAppearance.TodayTextColorProperty, "Default_Foreground"); } }

		/// <summary>
		/// Font families pass a delegate returning null instead of a string key, so if GetValue
		/// uses the delegate's result, the getter returns null, which the string cast lets through.
		/// </summary>
		public string DayCellFontFamily { get { return (string)GetValue(Element.DayCellAppearance, CalendarCellAppearance.FontFamilyProperty, () => { return null; }); } }
		public double DayCellFontSize { get { return (double)GetValue(Element.DayCellAppearance, CalendarCellAppearance.FontSizeProperty, "DXCalendarCellFontSize"); } }
		public string DayCellSelectedFontFamily { get { return (string)GetValue(Element.DayCellAppearance, CalendarSelectableCellAppearance.SelectedFontFamilyProperty, () => { return null; }); } }
		public double DayCellSelectedFontSize { get { return (double)GetValue(Element.DayCellAppearance, CalendarSelectableCellAppearance.SelectedFontSizeProperty, "DXCalendarCellFontSize"); } }
		public string DayCellTodayFontFamily { get { return (string)GetValue(Element.DayCellAppearance, CalendarDayCellAppearance.TodayFontFamilyProperty, () => { return null; }); } }
		public double DayCellTodayFontSize { get { return (double)GetValue(Element.DayCellAppearance, CalendarDayCellAppearance.TodayFontSizeProperty, "DXCalendarCellFontSize"); } }
		public string DayCellDisabledFontFamily { get { return (string)GetValue(Element.DayCellAppearance, CalendarSelectableCellAppearance.DisabledFontFamilyProperty, () => { return null; }); } }
		/// <summary>
		/// Bypasses GetValue. The ?. turns the read into a nullable FontAttributes that is null
		/// only when DayCellAppearance is null, and in that case the bindable property's
		/// DefaultValue is unboxed. When the appearance object exists, its FontAttributes is
		/// returned as is, with no key involved.
		/// </summary>
		public FontAttributes DayCellFontAttributes { get { return Element.DayCellAppearance?.FontAttributes ?? (FontAttributes)CalendarCellAppearance.FontAttributesProperty.DefaultValue; } }
		public double DayCellDisabledFontSize { get { return (double)GetValue(Element.DayCellAppearance, CalendarSelectableCellAppearance.DisabledFontSizeProperty, "DXCalendarCellFontSize"); } }
		/// <summary>
		/// Same pattern for each state: with a null DayCellAppearance, the disabled, selected and
		/// today attributes each fall to the DefaultValue of their own bindable property, not to
		/// the base FontAttributesProperty.
		/// </summary>
		public FontAttributes DayCellDisabledFontAttributes { get { return Element.DayCellAppearance?.DisabledFontAttributes ?? (FontAttributes)CalendarSelectableCellAppearance.DisabledFontAttributesProperty.DefaultValue; } }
		public FontAttributes DayCellSelectedFontAttributes { get { return Element.DayCellAppearance?.SelectedFontAttributes ?? (FontAttributes)CalendarSelectableCellAppearance.SelectedFontAttributesProperty.DefaultValue; } }
		public FontAttributes DayCellTodayFontAttributes { get { return Element.DayCellAppearance?.TodayFontAttributes ?? (FontAttributes)CalendarDayCellAppearance.TodayFontAttributesProperty.DefaultValue; } }

		/// <summary>
		/// Day-of-week cells have only the base CalendarCellAppearance values, with no selected,
		/// disabled or today state, and their text color key "Alt_Foreground" differs from the day
		/// cell's "Default_Foreground".
		/// </summary>
		public Color DayOfWeekCellBackgroundColor { get { return (Color)GetValue(Element.DayOfWeekCellAppearance, CalendarCellAppearance.BackgroundColorProperty, "TransparentBrush"); } }
		public Color DayOfWeekCellTextColor { get { return (Color)GetValue(Element.DayOfWeekCellAppearance, CalendarCellAppearance.TextColorProperty, "Alt_Foreground"); } }
		public string DayOfWeekCellFontFamily { get { return (string)GetValue(Element.DayOfWeekCellAppearance, CalendarCellAppearance.FontFamilyProperty, () => { return null; }); } }
		public double DayOfWeekCellFontSize { get { return (double)GetValue(Element.DayOfWeekCellAppearance, CalendarCellAppearance.FontSizeProperty, "DXCalendarDayOfWeekCellFontSize"); } }
		/// <summary>
		/// Unlike day, month and year cells, day-of-week font attributes go through GetValue with a
		/// string key, as the header's do.
		/// </summary>
		public FontAttributes DayOfWeekCellFontAttributes { get { return (FontAttributes)GetValue(Element.DayOfWeekCellAppearance, CalendarCellAppearance.FontAttributesProperty, "DXCalendarDayOfWeekCellFontAttributes"); } }

		/// <summary>
		/// Month cells mirror day cells minus the today state. Their keys match the year group
		/// except for the disabled background, which passes "Filled_Disabled_Background" where day
		/// and year cells pass "TransparentBrush".
		/// </summary>
		public Color MonthCellBackgroundColor { get { return (Color)GetValue(Element.MonthCellAppearance, CalendarCellAppearance.BackgroundColorProperty, "TransparentBrush"); } }
		public Color MonthCellTextColor { get { return (Color)GetValue(Element.MonthCellAppearance, CalendarCellAppearance.TextColorProperty, "Alt_Foreground"); } }
		public Color MonthCellSelectedBackgroundColor { get { return (Color)GetValue(Element.MonthCellAppearance, CalendarSelectableCellAppearance.SelectedBackgroundColorProperty, "TransparentBrush"); } }
		public Color MonthCellSelectedEllipseBackgroundColor { get { return (Color)GetValue(Element.MonthCellAppearance, CalendarSelectableCellAppearance.SelectedEllipseBackgroundColorProperty, "PrimaryAccent"); } }
		public Color MonthCellSelectedTextColor { get { return (Color)GetValue(Element.MonthCellAppearance, CalendarSelectableCellAppearance.SelectedTextColorProperty, "Foreground_On_Accent"); } }
		public Color MonthCellDisabledBackgroundColor { get { return (Color)GetValue(Element.MonthCellAppearance, CalendarSelectableCellAppearance.DisabledBackgroundColorProperty, "Filled_Disabled_Background"); } }
		public Color MonthCellDisabledTextColor { get { return (Color)GetValue(Element.MonthCellAppearance, CalendarSelectableCellAppearance.DisabledTextColorProperty, "Disabled_Text"); } }

		/// <summary>
		/// Month font families, like the day group, pass the null-returning delegate; all font
		/// sizes in this group share the "DXCalendarCellFontSize" key.
		/// </summary>
		public string MonthCellFontFamily { get { return (string)GetValue(Element.MonthCellAppearance, CalendarCellAppearance.FontFamilyProperty, () => { return null; }); } }
		public double MonthCellFontSize { get { return (double)GetValue(Element.MonthCellAppearance, CalendarCellAppearance.FontSizeProperty, "DXCalendarCellFontSize"); } }
		public string MonthCellSelectedFontFamily { get { return (string)GetValue(Element.MonthCellAppearance, CalendarSelectableCellAppearance.SelectedFontFamilyProperty, () => { return null; }); } }
		public double MonthCellSelectedFontSize { get { return (double)GetValue(Element.MonthCellAppearance, CalendarSelectableCellAppearance.SelectedFontSizeProperty, "DXCalendarCellFontSize"); } }
		public string MonthCellDisabledFontFamily { get { return (string)GetValue(Element.MonthCellAppearance, CalendarSelectableCellAppearance.DisabledFontFamilyProperty, () => { return null; }); } }
		public double MonthCellDisabledFontSize { get { return (double)GetValue(Element.MonthCellAppearance, CalendarSelectableCellAppearance.DisabledFontSizeProperty, "DXCalendarCellFontSize"); } }
		/// <summary>
		/// With a null MonthCellAppearance, these three return the DefaultValue of their bindable
		/// properties; otherwise they return the appearance object's own values.
		/// </summary>
		public FontAttributes MonthCellFontAttributes { get { return Element.MonthCellAppearance?.FontAttributes ?? (FontAttributes)CalendarCellAppearance.FontAttributesProperty.DefaultValue; } }
		public FontAttributes MonthCellDisabledFontAttributes { get { return Element.MonthCellAppearance?.DisabledFontAttributes ?? (FontAttributes)CalendarSelectableCellAppearance.DisabledFontAttributesProperty.DefaultValue; } }
		public FontAttributes MonthCellSelectedFontAttributes { get { return Element.MonthCellAppearance?.SelectedFontAttributes ?? (FontAttributes)CalendarSelectableCellAppearance.SelectedFontAttributesProperty.DefaultValue; } }

		/// <summary>
		/// Year cells use the same properties and keys as month cells apart from the disabled
		/// background, each read through YearCellAppearance.
		/// </summary>
		public Color YearCellBackgroundColor { get { return (Color)GetValue(Element.YearCellAppearance, CalendarCellAppearance.BackgroundColorProperty, "TransparentBrush"); } }
		public Color YearCellTextColor { get { return (Color)GetValue(Element.YearCellAppearance, CalendarCellAppearance.TextColorProperty, "Alt_Foreground"); } }
		public Color YearCellSelectedBackgroundColor { get { return (Color)GetValue(Element.YearCellAppearance, CalendarSelectableCellAppearance.SelectedBackgroundColorProperty, "TransparentBrush"); } }
		public Color YearCellSelectedEllipseBackgroundColor { get { return (Color)GetValue(Element.YearCellAppearance, CalendarSelectableCellAppearance.SelectedEllipseBackgroundColorProperty, "PrimaryAccent"); } }
		public Color YearCellSelectedTextColor { get { return (Color)GetValue(Element.YearCellAppearance, CalendarSelectableCellAppearance.SelectedTextColorProperty, "Foreground_On_Accent"); } }
		public Color YearCellDisabledBackgroundColor { get { return (Color)GetValue(Element.YearCellAppearance, CalendarSelectableCellAppearance.DisabledBackgroundColorProperty, "TransparentBrush"); } }
		public Color YearCellDisabledTextColor { get { return (Color)GetValue(Element.YearCellAppearance, CalendarSelectableCellAppearance.DisabledTextColorProperty, "Disabled_Text"); } }

		/// <summary>
		/// Year font family and size getters follow the month pattern: a null-returning delegate
		/// for families and "DXCalendarCellFontSize" for every size.
		/// </summary>
		public string YearCellFontFamily { get { return (string)GetValue(Element.YearCellAppearance, CalendarCellAppearance.FontFamilyProperty, () => { return null; }); } }
		public double YearCellFontSize { get { return (double)GetValue(Element.YearCellAppearance, CalendarCellAppearance.FontSizeProperty, "DXCalendarCellFontSize"); } }
		public string YearCellSelectedFontFamily { get { return (string)GetValue(Element.YearCellAppearance, CalendarSelectableCellAppearance.SelectedFontFamilyProperty, () => { return null; }); } }
		public double YearCellSelectedFontSize { get { return (double)GetValue(Element.YearCellAppearance, CalendarSelectableCellAppearance.SelectedFontSizeProperty, "DXCalendarCellFontSize"); } }
		public string YearCellDisabledFontFamily { get { return (string)GetValue(Element.YearCellAppearance, CalendarSelectableCellAppearance.DisabledFontFamilyProperty, () => { return null; }); } }
		public double YearCellDisabledFontSize { get { return (double)GetValue(Element.YearCellAppearance, CalendarSelectableCellAppearance.DisabledFontSizeProperty, "DXCalendarCellFontSize"); } }
		/// <summary>
		/// Same null check on YearCellAppearance as for day and month cells, with DefaultValue used
		/// only when that object is null.
		/// </summary>
		public FontAttributes YearCellFontAttributes { get { return Element.YearCellAppearance?.FontAttributes ?? (FontAttributes)CalendarCellAppearance.FontAttributesProperty.DefaultValue; } }
		public FontAttributes YearCellDisabledFontAttributes { get { return Element.YearCellAppearance?.DisabledFontAttributes ?? (FontAttributes)CalendarSelectableCellAppearance.DisabledFontAttributesProperty.DefaultValue; } }
		public FontAttributes YearCellSelectedFontAttributes { get { return Element.YearCellAppearance?.SelectedFontAttributes ?? (FontAttributes)CalendarSelectableCellAppearance.SelectedFontAttributesProperty.DefaultValue; } }

		/// <summary>
		/// Header values are read through HeaderAppearance with CalendarHeaderAppearance properties
		/// and split into title and subtitle variants. The header background passes
		/// "PrimaryAccent", the key the cell groups use for the selected ellipse.
		/// </summary>
		public Color HeaderBackgroundColor { get { return (Color)GetValue(Element.HeaderAppearance, CalendarHeaderAppearance.BackgroundColorProperty, "PrimaryAccent"); } }
		public Color HeaderTitleTextColor { get { return (Color)GetValue(Element.HeaderAppearance, CalendarHeaderAppearance.HeaderTitleTextColorProperty, "Foreground_On_Accent"); } }
		public Color HeaderSubtitleTextColor { get { return (Color)GetValue(Element.HeaderAppearance, CalendarHeaderAppearance.HeaderSubtitleTextColorProperty, "Foreground_On_Accent"); } }
		/// <summary>
		/// Title and subtitle font families pass the null-returning delegate, like the cell groups.
		/// </summary>
		public string HeaderTitleFontFamily { get { return (string)GetValue(Element.HeaderAppearance, CalendarHeaderAppearance.HeaderTitleFontFamilyProperty, () => { return null; }); } }
		public string HeaderSubtitleFontFamily { get { return (string)GetValue(Element.HeaderAppearance, CalendarHeaderAppearance.HeaderSubtitleFontFamilyProperty, () => { return null; }); } }
		public double HeaderTitleFontSize { get { return (double)GetValue(Element.HeaderAppearance, CalendarHeaderAppearance.HeaderTitleFontSizeProperty, "DXCalendarHeaderTitleFontSize"); } }
		public double HeaderSubtitleFontSize { get { return (double)GetValue(Element.HeaderAppearance, CalendarHeaderAppearance.HeaderSubtitleFontSizeProperty, "DXCalendarHeaderSubtitleFontSize"); } }
		/// <summary>
		/// Both header font attribute getters go through GetValue with their own key, so, unlike
		/// the cell font attributes, they do not check HeaderAppearance for null here.
		/// </summary>
		public FontAttributes HeaderTitleFontAttributes { get { return (FontAttributes)GetValue(Element.HeaderAppearance, CalendarHeaderAppearance.HeaderTitleFontAttributesProperty, "DXCalendarHeaderTitleFontAttributes"); } }
		public FontAttributes HeaderSubtitleFontAttributes { get { return (FontAttributes)GetValue(Element.HeaderAppearance, CalendarHeaderAppearance.HeaderSubtitleFontAttributesProperty, "DXCalendarHeaderSubtitleFontAttributes"); } }
	}
}
