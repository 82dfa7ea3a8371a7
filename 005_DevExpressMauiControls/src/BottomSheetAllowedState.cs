/*
 * Enumerates which resting states a bottom sheet may use: full, half or both.
 */
namespace DevExpress.Maui.Controls {
	public enum BottomSheetAllowedState {
		FullExpanded,
		HalfExpanded,
		All
	}
}
