// Stand-in for the vendor's native Android base view (DevExpress.Android.Core.DXNativeView): it keeps the maximum size it is given.
namespace DevExpress.Android.Core {
    public partial class DXNativeView : global::Android.Widget.FrameLayout {
        public DXNativeView(global::Android.Content.Context context) : base(context) { }
        public int MaximumWidth { get; set; } = int.MaxValue;
        public int MaximumHeight { get; set; } = int.MaxValue;
    }
}
