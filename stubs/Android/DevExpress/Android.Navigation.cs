// Stand-in for the vendor's native bottom sheet parts (DevExpress.Android.Navigation.Modal, DevExpress.Android.Navigation.Tabs.Models):
// the grabber layout that holds the sheet's content under its grabber line, the receiver of the touches outside a non-modal
// sheet (they go to the window behind, so they do not cancel the sheet), the Java bottom sheet callback, a padding in pixels.
using Android.Content;
using Android.Views;

namespace DevExpress.Android.Navigation.Modal {
    public interface IBottomSheetCallback {
        void onSlide(View bottomSheet, float slideOffset);
        void onStateChanged(View bottomSheet, int newState);
    }

    public partial class GrabberLayout : global::Android.Widget.FrameLayout {
        public GrabberLayout(Context context) : base(context) { }
        public float LayoutCornerRadius { get; set; }
        public bool DrawGrabberLine { get; set; }
        public int GrabberColor { get; set; }
        public DevExpress.Android.Navigation.Tabs.Models.Padding Padding { get; set; }
    }

    public partial class TouchReceiver : Java.Lang.Object, View.IOnTouchListener {
        public TouchReceiver(Context context) { }
        /// <summary>Takes the touch, so the dialog's outside tap does not happen; the window behind gets it.</summary>
        public bool OnTouch(View v, MotionEvent e) => true;
    }
}

namespace DevExpress.Android.Navigation.Tabs.Models {
    public partial class Padding : Java.Lang.Object {
        public float Left { get; set; }
        public float Top { get; set; }
        public float Right { get; set; }
        public float Bottom { get; set; }
    }
}
