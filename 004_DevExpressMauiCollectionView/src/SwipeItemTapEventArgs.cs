/*
 * Immutable data for a tap on a swipe item, giving its item handle and item.
 */
namespace DevExpress.Maui.CollectionView {
	public class SwipeItemTapEventArgs {
		public int ItemHandle { get; }
		public object Item { get; }
		internal SwipeItemTapEventArgs(int itemHandle, object item) {
			this.ItemHandle = itemHandle;
			this.Item = item;
		}
	}
}
