/*
 * Two byte-sized placements, center or edge, for an item header.
 */
namespace DevExpress.Maui.Controls {
	public enum ItemHeaderPlacement : byte {
		Center = 0,
		Edge = 1
	}
}
