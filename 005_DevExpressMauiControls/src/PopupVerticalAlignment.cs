/*
 * Vertical placement choices for a popup, with Default.
 */
namespace DevExpress.Maui.Controls {
	public enum PopupVerticalAlignment {
		Default,
		Top,
		Center,
		Bottom
	}
}
