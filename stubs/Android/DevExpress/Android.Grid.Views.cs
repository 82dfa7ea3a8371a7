// Stand-in for the vendor's native Android grid (com.devexpress.dxgrid, bound as DevExpress.Android.Grid): the types
// 003's bindings name that 003 does not hold.
namespace DevExpress.Android.Grid.Views {
    public partial class GridRowViewBase : global::Android.Widget.FrameLayout {
        public GridRowViewBase(global::Android.Content.Context context) : base(context) { }
    }
    /// <summary>A swipe action button; a tap goes to its tap listener.</summary>
    public partial class SwipeActionButton : global::Android.Widget.FrameLayout {
        public SwipeActionButton(global::Android.Content.Context context) : base(context) { }
        public partial interface IOnTapListener : global::Android.Runtime.IJavaObject {
            void OnSwipeButtonTap(SwipeActionButton button);
        }
    }
}

namespace DevExpress.Android.Grid.Utils {
    public partial class SwipeActionsContainerCache : Java.Lang.Object { }
}

namespace DevExpress.Android.Grid.Utils.Providers {
    public partial interface IViewPortWidthProvider : global::Android.Runtime.IJavaObject { }
    public partial interface ISwipeProvider : global::Android.Runtime.IJavaObject { }
}
