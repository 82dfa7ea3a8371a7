/*
 * The two horizontal sides, left or right, on which an icon can sit.
 */
namespace DevExpress.Maui.Controls {
	public enum IconHorizontalPosition {
		Left,
		Right
	}
}
