/*
 * Lets a handler read and restyle one cell. Text and the disabled state come from the cell's data,
 * while colors and font come from its view info. Every setter writes straight into those objects
 * rather than into values held here. Subclasses reach the data through the protected Data
 * property.
 */
using System.ComponentModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
namespace DevExpress.Maui.Editors {
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class CustomCellAppearanceEventArgs<DisplayDataType> where DisplayDataType : DisplayData {
		protected DisplayDataType Data { get; }
		CellViewInfo ViewInfo { get; }
		public string DisplayText {
			get { return Data.DisplayText; }
			set { Data.DisplayText = value; }
		}
		public Color BackgroundColor {
			get { return ViewInfo.BackgroundColor; }
			set { ViewInfo.BackgroundColor = value; }
		}
		public Color TextColor {
			get { return ViewInfo.TextColor; }
			set { ViewInfo.TextColor = value; }
		}
		public string FontFamily {
			get { return ViewInfo.FontFamily; }
			set { ViewInfo.FontFamily = value; }
		}
		public double FontSize {
			get { return ViewInfo.FontSize; }
			set { ViewInfo.FontSize = value; }
		}
		public FontAttributes FontAttributes {
			get { return ViewInfo.FontAttributes; }
			set { ViewInfo.FontAttributes = value; }
		}
		/// <summary>
		/// Read-only: a handler can see the disabled state but cannot change it here.
		/// </summary>
		public bool IsDisabled {
			get { return Data.IsDisabled; }
		}
		internal CustomCellAppearanceEventArgs(CellViewInfo viewInfo, DisplayDataType data) {
			Data = data;
			ViewInfo = viewInfo;
		}
	}
}
