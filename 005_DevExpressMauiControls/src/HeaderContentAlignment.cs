/*
 * Byte-sized alignment for header content: start, end or center.
 */
namespace DevExpress.Maui.Controls {
	public enum HeaderContentAlignment : byte {
		Start = 0,
		End = 1,
		Center = 2
	}
}
