// Stand-in for the vendor's native Android list (com.devexpress.dxlistview, bound as DevExpress.Android.CollectionView):
// the types 001's bindings name that 001 does not hold.
using System;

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
