using Android.Graphics;
using Android.Widget;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using Microsoft.Maui.Handlers;

namespace DevExpress.Maui.Controls.Internal {
    public class DXImageHandler : ImageHandler {
        protected override void ConnectHandler(ImageView nativeView) {
            base.ConnectHandler(nativeView);
            UpdateColorFilter();
        }
        public override void UpdateValue(string property) {
            if(property == nameof(DXImage.TintColor)) {
                UpdateColorFilter();
            }
            base.UpdateValue(property);
        }
        void UpdateColorFilter() {
            // Nothing is applied when TintColor is null, so a filter that was set earlier stays in
            // place after the tint is cleared.
            if(VirtualView is DXImage image && image.TintColor != null) {
                PlatformView.SetColorFilter(image.TintColor?.ToAndroid() ?? Color.Transparent, PorterDuff.Mode.SrcIn);
            }
        }
    }
}
