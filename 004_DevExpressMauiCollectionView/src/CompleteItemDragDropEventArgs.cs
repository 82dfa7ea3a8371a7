/*
 * Event data for a finished item drag: Set stores the source handle in the base class and fetches
 * that handle's item from the owning view, and Clear drops the item.
 */
namespace DevExpress.Maui.CollectionView {
	using System;
	using DevExpress.Android.CollectionView;
	
	public class CompleteItemDragDropEventArgs : ItemEventArgs {
		public object Item { get; private set; }
		internal CompleteItemDragDropEventArgs() { }
		[Obsolete]
		internal void Set(int itemHandle) { }
		internal void Set(DXCollectionView owner, int fromItemHandle, int toItemHandle) {
			base.Set(fromItemHandle);
			Item = owner.GetItem(fromItemHandle);
		}
		internal void Clear() {
			Item = null;
		}
	}
}
