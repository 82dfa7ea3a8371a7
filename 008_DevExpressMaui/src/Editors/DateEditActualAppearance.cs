/*
 * Works out the date editor's look and calendar picker settings, each read from a DateEdit
 * property with a theme resource or fixed default.
 */
using System;
using System.Globalization;

using DevExpress.Maui.Core;

using Microsoft.Maui;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Editors {

	public class DateEditActualAppearance : EditBaseActualAppearance {

		internal DateEditActualAppearance(EditBase owner) : base(owner) {

		}

		public Color PickerBackgroundColor => (Color)GetValue(DateEdit.PickerBackgroundColorProperty, "Surface_Flyout_background");

		public Color PickerButtonBackgroundColor => (Color)GetValue(DateEdit.PickerButtonBackgroundColorProperty, "TransparentBrush");

		public Color PickerButtonPressedBackgroundColor => (Color)GetValue(DateEdit.PickerButtonPressedBackgroundColorProperty, "TransparentBrush");

		public Color PickerButtonTextColor => (Color)GetValue(DateEdit.PickerButtonTextColorProperty, "PrimaryAccent");

		public double PickerHorizontalCellSpacing => (double)GetValue(DateEdit.PickerHorizontalCellSpacingProperty, "DXCalendarHorizontalCellSpacing");

		public double PickerVerticalCellSpacing => (double)GetValue(DateEdit.PickerVerticalCellSpacingProperty, "DXCalendarVerticalCellSpacing");

		public bool PickerShowTrailingDays => (bool)GetValue(DateEdit.PickerShowTrailingDaysProperty, () => false);

		/// <summary>
		/// Defaults to 14 on every side, from the static field below.
		/// </summary>
		public Thickness PickerPadding => (Thickness)GetValue(DateEdit.PickerPaddingProperty, () => DefaultPickerPadding);

		/// <summary>
		/// When unset, the first day of the week comes from the current culture; a culture whose
		/// DateTimeFormat starts on Monday shows Monday first.
		/// </summary>
		public DayOfWeek PickerFirstDayOfWeek => (DayOfWeek)GetValue(DateEdit.PickerFirstDayOfWeekProperty, () => DefaultPickerFirstDayOfWeek);

		public double PickerCellMinSize => (double)GetValue(DateEdit.PickerCellMinSizeProperty, "DXCalendarCellMinSize");

		/// <summary>
		/// Follows the general IconColor when unset.
		/// </summary>
		public Color DateIconColor => (Color)GetValue(DateEdit.DateIconColorProperty, () => IconColor);

		protected override DateEdit Element => (DateEdit)base.Element!;

		static readonly Thickness DefaultPickerPadding = new Thickness(14);

		/// <summary>
		/// Static readonly, so the culture is read once when the type initializes; a later change
		/// to CurrentCulture does not change this default.
		/// </summary>
		static readonly DayOfWeek DefaultPickerFirstDayOfWeek = CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;

		/// <summary>
		/// Hides the clear icon by default.
		/// </summary>
		protected override object GetClearVisibilityDefaultValue() => IconVisibility.Never;
	}
}
