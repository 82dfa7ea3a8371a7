/*
 * Names the three states a bottom sheet can be in, hidden included.
 */
namespace DevExpress.Maui.Controls {
	public enum BottomSheetState {
		FullExpanded,
		HalfExpanded,
		Hidden,
	}
}
