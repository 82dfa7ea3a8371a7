/*
 * Extends the cell appearance arguments with the date, selection and trailing flags from
 * CalendarCellData, plus an ellipse background color.
 */
using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
namespace DevExpress.Maui.Editors {
	public class CustomSelectableCellAppearanceEventArgs : CustomCellAppearanceEventArgs<CalendarCellData> {
		public DateTime Date {
			get { return Data.Date; }
		}
		public Color EllipseBackgroundColor {
			get { return ViewInfo.EllipseBackgroundColor; }
			set { ViewInfo.EllipseBackgroundColor = value; }
		}
		public bool IsSelected {
			get { return Data.IsSelected; }
		}
		public bool IsTrailing {
			get { return Data.IsTrailing; }
		}
		/// <summary>
		/// Holds the same object passed to the base, typed as SelectableCellViewInfo so that
		/// EllipseBackgroundColor can be reached.
		/// </summary>
		SelectableCellViewInfo ViewInfo { get; }
		internal CustomSelectableCellAppearanceEventArgs(SelectableCellViewInfo viewInfo, CalendarCellData data) : base(viewInfo, data) {
			ViewInfo = viewInfo;
		}
	}
}
