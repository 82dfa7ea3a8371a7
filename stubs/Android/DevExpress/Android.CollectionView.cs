// Stand-in for the vendor's native Android list (com.devexpress.dxlistview, bound as DevExpress.Android.CollectionView):
// the types 001's bindings name that 001 does not hold.
using System;
using System.Collections.Generic;

namespace DevExpress.Android.CollectionView {
    /// <summary>A scroll of the native list: deltas, offsets and sizes in pixels, visible item range by index.</summary>
    public partial class ListViewScrolledEventArgs : Java.Lang.Object {
        public int DeltaX { get; set; }
        public int DeltaY { get; set; }
        public int OffsetX { get; set; }
        public int OffsetY { get; set; }
        public int FirstVisibleItemIndex { get; set; }
        public int LastVisibleItemIndex { get; set; }
        public int ViewportWidth { get; set; }
        public int ViewportHeight { get; set; }
        public int ExtentWidth { get; set; }
        public int ExtentHeight { get; set; }
    }
}

namespace DevExpress.Android.CollectionView.Core {
    public partial class DXSize : Java.Lang.Object {
        public int Width { get; set; }
        public int Height { get; set; }
    }
    public partial class MotionDirection : Java.Lang.Object { }
    public partial class DXAsyncViewAdapter : Java.Lang.Object { }
    public partial interface IItemsViewAdapterListener : global::Android.Runtime.IJavaObject { }
}

namespace DevExpress.Android.CollectionView.Layouts {
    public partial class LayoutElement : Java.Lang.Object { }
    public partial class LayoutAnchor : Java.Lang.Object { }
    public partial class ItemSizeRange : Java.Lang.Object { }
    public partial class Thickness : Java.Lang.Object { }
}

namespace DevExpress.Android.CollectionView.Swipes {
    public partial interface IRecycleListener : global::Android.Runtime.IJavaObject { }
    public partial class RecycleEventArgs : EventArgs { }

    /// <summary>The listener the binding's Recycle event hands to the native layout; it raises Handler for the sender.</summary>
    public sealed partial class IRecycleListenerImplementor : Java.Lang.Object, IRecycleListener {
        readonly object sender;
        public IRecycleListenerImplementor(object sender) { this.sender = sender; }
        public EventHandler<RecycleEventArgs> Handler;
        public static bool __IsEmpty(IRecycleListenerImplementor value) => value.Handler == null;
    }
}

namespace DevExpress.Android.CollectionView {
    public enum DXLOrientation { Vertical = 0, Horizontal = 1 }

    /// <summary>
    /// The native list: it keeps the settings it is given and shows every item of its view provider (no viewport here):
    /// Rebuild recycles the shown views and requests one per index, UpdateItems rebinds them. Taps come from the host
    /// through TapItem and go to the native listener as a touch would.
    /// </summary>
    public partial class DXListViewNative : global::DevExpress.Android.Core.DXNativeView {
        readonly List<global::Android.Views.View> shownViews = new List<global::Android.Views.View>();
        bool disposed;
        public DXListViewNative(global::Android.Content.Context context) : base(context) { }

        public Core.IDXListItemViewProvider ItemsViewProvider { get; set; }
        public Swipes.IDXSwipeItemsViewProvider SwipeItemsViewProvider { get; set; }
        /// <summary>The managed implementation of the Java ListViewListener interface (001's IListViewListener).</summary>
        public global::Android.Runtime.IJavaObject NativeListener { get; set; }
        public Swipes.ISwipeViewListener SwipeViewListener { get; set; }
        public bool AllowCascadeUpdate { get; set; }
        public DXLOrientation Orientation { get; set; }
        public bool ReduceSizeToContent { get; set; }
        public int MinItemSize { get; set; }
        public int ItemSize { get; set; }
        public int ItemSpacing { get; set; }
        public int GroupItemSpacing { get; set; }
        public int MinGroupItemSize { get; set; }
        public int GroupItemSize { get; set; }
        public global::Android.Graphics.Color IndicatorColor { get; set; }
        public bool PullToRefreshEnabled { get; set; }
        public bool LoadMoreEnabled { get; set; }
        public bool Refreshing { get; set; }
        public bool ScrollBarVisible { get; set; }
        /// <summary>The index ScrollToItem last brought into view.</summary>
        public int ScrolledToItem { get; private set; } = -1;
        /// <summary>The item views shown, by visible index.</summary>
        public IReadOnlyList<global::Android.Views.View> ShownViews => shownViews;


        public void Rebuild() {
            var provider = ItemsViewProvider;
            for(int i = 0; i < shownViews.Count; i++)
                provider?.RecycleView(shownViews[i], i, provider.GetViewTypeByIndex(i));
            shownViews.Clear();
            for(int i = 0; provider != null && i < provider.ItemCount; i++) {
                var view = provider.RequestViewByIndex(i);
                provider.EnableView(view, i);
                shownViews.Add(view);
            }
        }
        /// <summary>Rebinds the shown views; a view that no longer fits its index (another template) is replaced.</summary>
        public void UpdateItems() {
            var provider = ItemsViewProvider;
            if(provider == null) return;
            if(provider.ItemCount != shownViews.Count) { Rebuild(); return; }
            for(int i = 0; i < shownViews.Count; i++) {
                if(provider.CheckView(shownViews[i], i)) {
                    provider.UpdateView(shownViews[i], i);
                    continue;
                }
                provider.RecycleView(shownViews[i], i, provider.GetViewTypeByIndex(i));
                shownViews[i] = provider.RequestViewByIndex(i);
                provider.EnableView(shownViews[i], i);
            }
        }
        public void ScrollToItem(int index) { ScrolledToItem = index; }
        /// <summary>The data source is changed first, then the views follow it, then the move is reported complete.</summary>
        public void MoveItem(int fromIndex, int toIndex, Java.Lang.IRunnable updateDataSource, Java.Lang.IRunnable complete, bool animate) {
            updateDataSource?.Run();
            Rebuild();
            complete?.Run();
        }
        public bool IsDisposed() => disposed;
        /// <summary>A tap on the item at the visible index, as the touch handling reports it.</summary>
        public void TapItem(int visibleIndex) {
            if(!Enabled || NativeListener == null || visibleIndex < 0 || visibleIndex >= shownViews.Count) return;
            Java.Interop.JniPeers.CallInterfaceMethod(NativeListener, "itemTap", "(I)V", visibleIndex);
            Java.Interop.JniPeers.CallInterfaceMethod(NativeListener, "itemTapConfirmed", "(I)V", visibleIndex);
        }
        protected override void Dispose(bool disposing) {
            disposed = true;
            base.Dispose(disposing);
        }
    }
}

namespace DevExpress.Android.CollectionView.Core {
    /// <summary>Supplies the native list with item views by visible index and takes them back for reuse.</summary>
    public partial interface IDXListItemViewProvider : global::Android.Runtime.IJavaObject {
        int ItemCount { get; }
        global::Android.Views.View RequestViewByIndex(int index);
        global::Android.Views.View GetViewByIndex(int index);
        void EnableView(global::Android.Views.View view, int index);
        bool CheckView(global::Android.Views.View view, int index);
        void UpdateView(global::Android.Views.View view, int index);
        void RecycleView(global::Android.Views.View view, int index, int viewType);
        int GetViewTypeByIndex(int visibleIndex);
    }
}

namespace DevExpress.Android.CollectionView.Swipes {
    /// <summary>The edge a row's swipe actions come from (a Java enum).</summary>
    public sealed partial class DXSwipeGroup : Java.Lang.Object {
        public static readonly DXSwipeGroup Start = new DXSwipeGroup();
        public static readonly DXSwipeGroup End = new DXSwipeGroup();
    }
    /// <summary>Supplies the swipe action views of a row and says whether the row may be swiped.</summary>
    public partial interface IDXSwipeItemsViewProvider : global::Android.Runtime.IJavaObject {
        IList<global::Android.Views.View> GetSwipeViews(int visibleIndex, DXSwipeGroup swipeGroup);
        IList<Java.Lang.Integer> GetSwipeViewColors(int visibleIndex, DXSwipeGroup swipeGroup);
        IList<Java.Lang.Integer> GetSwipeViewSizes(int visibleIndex, DXSwipeGroup swipeGroup);
        Java.Lang.Boolean GetAllowFullSwipe(int visibleIndex, DXSwipeGroup swipeGroup);
        void RecycleViews(int visibleIndex, DXSwipeGroup swipeGroup, IList<global::Android.Views.View> views);
        Java.Lang.Boolean IsSwipeAllowed(int visibleIndex, DXSwipeGroup swipeGroup);
    }
    public partial interface ISwipeViewListener : global::Android.Runtime.IJavaObject {
        void SwipeItemTap(int containerIndex, int itemIndex, DXSwipeGroup swipeGroup);
    }
}
