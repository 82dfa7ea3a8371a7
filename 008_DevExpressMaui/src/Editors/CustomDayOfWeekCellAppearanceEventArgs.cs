/*
 * Adds the cell's DayOfWeek, read from the DayOfWeekCellData through the base class's protected
 * Data; all styling members are inherited.
 */
using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
namespace DevExpress.Maui.Editors {
	public class CustomDayOfWeekCellAppearanceEventArgs : CustomCellAppearanceEventArgs<DayOfWeekCellData> {
		public DayOfWeek DayOfWeek {
			get { return Data.DayOfWeek; }
		}
		internal CustomDayOfWeekCellAppearanceEventArgs(CellViewInfo viewInfo, DayOfWeekCellData data) : base(viewInfo, data) { }
	}
}
