/*
 * Cancelable event data raised before a swipe item appears, naming the swipe item, its row handle,
 * its data item and which side it belongs to.
 */
namespace DevExpress.Maui.CollectionView {
using System.ComponentModel;

	public class SwipeItemShowingEventArgs : CancelEventArgs {
		public SwipeItemBase SwipeItem { get; private set; }
		public int RowHandle { get; private set; }
		public object Item { get; private set; }
		public bool IsStartSwipeItem { get; private set; }
		internal SwipeItemShowingEventArgs() { }
		internal void Set(SwipeItemBase swipeItem, int rowHandle, object item, bool isStartSwipeItem) {
			SwipeItem = swipeItem;
			RowHandle = rowHandle;
			Item = item;
			IsStartSwipeItem = isStartSwipeItem;
			// Resets Cancel so each fill starts uncanceled, whatever an earlier handler chose.
			Cancel = false;
		}
		internal void Clear() {
			SwipeItem = null;
			Item = null;
		}
	}
}
