/*
 * Byte-sized placement for header content: Default or one of four sides.
 */
namespace DevExpress.Maui.Controls {
	public enum HeaderContentPosition : byte {
		Default = 0,
		Top = 1,
		Bottom = 2,
		Left = 3,
		Right = 4
	}
}
