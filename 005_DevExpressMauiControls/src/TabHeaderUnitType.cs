/*
 * Header size units: a fixed absolute value or automatic sizing.
 */
namespace DevExpress.Maui.Controls {
	public enum TabHeaderUnitType {
		Absolute,
		Auto
	}
}
