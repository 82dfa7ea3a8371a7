/*
 * Forwards callbacks from the native Android list control to the MAUI DXCollectionView. Each
 * IListViewListener method hands its indices or request to the matching method on the stored view,
 * and for the "Can..." queries it returns the view's answer. Scroll events are the only ones that
 * are transformed first: pixel values are converted through the stored Context, and the
 * orientation decides which axis is used. Dispose drops the view reference before the Java peer is
 * released.
 */
using Android.Content;
using DevExpress.Android.CollectionView;
using Microsoft.Maui.Platform;
using Java.Lang;
using IJavaObject = Android.Runtime.IJavaObject;

namespace DevExpress.Maui.CollectionView.Android.Internal {
    public class ListViewDelegate : Object, IListViewListener, IJavaObject {
        DXCollectionView ListView { get; set; }
        Context Context { get; }

        public ListViewDelegate(Context context, DXCollectionView listView) {
            ListView = listView;
            this.Context = context;
        }

        /// <summary>
        /// The native list asks before it starts a drag and again before each drop, so the
        /// collection view decides which indices may move and where they may go.
        /// </summary>
        bool IListViewListener.CanStartDrag(int sourceIndex) {
            return ListView.CanDragItem(sourceIndex);
        }
        bool IListViewListener.CanDrop(int sourceIndex, int targetIndex) {
            return ListView.CanDropItem(sourceIndex, targetIndex);
        }
        void IListViewListener.Drop(int sourceIndex, int targetIndex) {
            ListView.Drop(sourceIndex, targetIndex);
        }
        void IListViewListener.ItemTap(int visibleIndex) {
            ListView.ItemTap(visibleIndex);
        }
        void IListViewListener.ItemTapConfirmed(int visibleIndex) {
            ListView.ItemTapConfirmed(visibleIndex);
        }
        void IListViewListener.ItemDoubleTap(int visibleIndex) {
            ListView.ItemDoubleTap(visibleIndex);
        }
        void IListViewListener.ItemLongPress(int visibleIndex) {
            ListView.ItemLongPress(visibleIndex);
        }
        /// <summary>
        /// Pull-to-refresh and load-more both follow a query-then-start pattern: the native side
        /// calls the Can method first and then the start method.
        /// </summary>
        bool IListViewListener.CanPullToRefresh() {
            return ListView.CanPullToRefreshExecute();
        }
        void IListViewListener.PullToRefresh() {
            ListView.StartPullToRefresh();
        }
        bool IListViewListener.CanLoadMore() {
            return ListView.CanLoadMoreExecute();
        }
        void IListViewListener.LoadMore() {
            ListView.StartLoadMore();
        }
        void IListViewListener.Scrolled(ListViewScrolledEventArgs e) {
            // A horizontal list reports X delta, X offset and widths, and a vertical list reports
            // the Y values and heights. FromPixels divides by the display density, so a 300 px
            // offset on a density-3 screen arrives as 100. The first and last visible item indices
            // are passed unchanged because they are not measurements.
            if(ListView.Orientation == LayoutOrientation.Horizontal)  ListView.RaiseScrolled(
                            Context.FromPixels(e.DeltaX),
                            Context.FromPixels(e.OffsetX),
                            e.FirstVisibleItemIndex,
                            e.LastVisibleItemIndex,
                            Context.FromPixels(e.ViewportWidth),
                            Context.FromPixels(e.ExtentWidth)
                        );
            else ListView.RaiseScrolled(
                            Context.FromPixels(e.DeltaY),
                            Context.FromPixels(e.OffsetY),
                            e.FirstVisibleItemIndex,
                            e.LastVisibleItemIndex,
                            Context.FromPixels(e.ViewportHeight),
                            Context.FromPixels(e.ExtentHeight)
                        );
        }
        /// <summary>
        /// Clearing ListView before base disposal means this delegate no longer keeps the
        /// collection view reachable.
        /// </summary>
        protected override void Dispose(bool disposing) {
            ListView = null;
            base.Dispose(disposing);
        }
    }
}
