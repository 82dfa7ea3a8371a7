/*
 * Calls each control's static Init so their static constructors, such as DXPopup's handler
 * registration, run.
 */
namespace DevExpress.Maui.Controls {
    public static class Initializer {
        public static void Init() {
            DXImage.Init();
            BottomSheet.Init();
            SimpleButton.Init();
            DXPopup.Init();
            TabViewItem.Init();
            TabView.Init();
            ShimmerView.Init();
        }
    }
}
