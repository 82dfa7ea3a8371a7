/*
 * Coalesces rebuild, item-update and scroll requests for a native collection view: each request
 * sets a flag and queues at most one DoInvalidate on the owner's dispatcher, and
 * BeginUpdate/EndUpdate hold requests until EndUpdate. DoInvalidate runs Rebuild, UpdateItems and
 * ScrollTo in that order, drops a pending UpdateItems when a rebuild is pending, and does nothing
 * once this wrapper or the native view is disposed.
 */
using System;
using DevExpress.Maui.Core.Internal;
namespace DevExpress.Maui.CollectionView.Internal {
	class NativeViewWrapper {
		readonly Locker invalidateLocker = new Locker();
		readonly DXCollectionView owner;
		readonly INativeCollectionView view;
		bool invalidate;
		bool disposed;
		bool rebuild;
		bool updateItems;
		bool scrollTo;
		int scrollToValue;
		internal INativeCollectionView RealView { get { return view; } }
		public NativeViewWrapper(DXCollectionView owner, INativeCollectionView view) {
			this.owner = owner;
			this.view = view;
		}
		public void BeginUpdate() {
			invalidateLocker.Lock();
		}
		public void EndUpdate() {
			invalidateLocker.Unlock();
			InvalidateCore();
		}
		public void Dispose() {
			disposed = true;
		}
		void DoInvalidate() {
			if(IsDisposed() || invalidateLocker) return;
			if(rebuild) updateItems = false;
			WhenTrue(ref rebuild, () => view.Rebuild());
			WhenTrue(ref updateItems, () => view.UpdateItems());
			WhenTrue(ref scrollTo, () => view.ScrollTo(scrollToValue));
		}
		void Invalidate(ref bool flag) {
			flag = true;
			InvalidateCore();
		}
		void InvalidateCore() {
			if(invalidate || invalidateLocker) return;
			invalidate = true;
			// If the dispatch is refused, the queued flag is reset so a later request can try
			// again; the pending flags stay set.
			if(!owner.Dispatcher.Dispatch(() => { DoInvalidate(); invalidate = false; })) {
				invalidate = false;
			}
		}
		public void Rebuild() {
			Invalidate(ref rebuild);
		}
		public void UpdateItems() {
			Invalidate(ref updateItems);
		}
		public void ScrollTo(int index) {
			scrollToValue = index;
			Invalidate(ref scrollTo);
		}
		/// <summary>
		/// Pending changes are applied synchronously first, so the move runs against an up-to-date
		/// native view.
		/// </summary>
		public void MoveItem(int fromVisibleIndex, int toVisibleIndex, Action updateDataSource, Action completeAction, bool animate) {
			DoInvalidate();
			view.MoveItem(fromVisibleIndex, toVisibleIndex, updateDataSource, completeAction, animate);
		}
		bool IsDisposed() {
			return disposed || view.IsDisposed();
		}
		/// <summary>
		/// The flag is cleared even when it was already false.
		/// </summary>
		internal static void WhenTrue(ref bool flag, Action action) {
			if(flag) action();
			flag = false;
		}
	}
}
