/*
 * Horizontal placement choices for a popup, with Default and Stretch.
 */
namespace DevExpress.Maui.Controls {
	public enum PopupHorizontalAlignment {
		Default,
		Left,
		Center,
		Right,
		Stretch
	}
}
