/*
 * Units for a tab item length; ConvertTabSizeToGridLength produces Star, Auto or Absolute.
 */
namespace DevExpress.Maui.Controls {
	public enum TabItemLengthUnitType {
		Absolute,
		Auto,
		Star
	}
}
