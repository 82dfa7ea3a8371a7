/*
 * Kinds of change a tab item collection can report: add, remove, replace or reset.
 */
namespace DevExpress.Maui.Controls {
	public enum NotifyTabItemCollectionChangedAction {
		Add,
		Remove,
		Replace,
		Reset,
	}
}
