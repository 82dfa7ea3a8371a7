// Stand-in for what the chips (008) use of Android.Views.View: layout requests and the minimum size.
namespace Android.Views {
    public partial class View {
        public int LayoutRequestCount { get; private set; }
        public int MinimumWidth { get; private set; }
        public int MinimumHeight { get; private set; }
        public void RequestLayout() { LayoutRequestCount++; }
        public void SetMinimumWidth(int minWidth) { MinimumWidth = minWidth; }
        public void SetMinimumHeight(int minHeight) { MinimumHeight = minHeight; }
    }
}
