/*
 * Shows DXImage elements on Android in a plain ImageView and tints the picture with TintColor. The
 * tint is applied when the handler connects and again whenever TintColor changes.
 */
using Android.Graphics;
using Android.Widget;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Platform;

namespace DevExpress.Maui.Controls.Internal {
    public class DXImageHandler : ImageHandler {
        protected override object CreatePlatformView() => new ImageView(MauiContext.Context);
        protected override void ConnectHandler(object nativeView) {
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
            // SrcIn keeps the image's alpha and swaps in the tint color. A null tint or a
            // different element type leaves the existing filter unchanged.
            if(VirtualView is DXImage image && image.TintColor != null) {
                ((ImageView)PlatformView).SetColorFilter(image.TintColor?.ToAndroid() ?? Color.Transparent, PorterDuff.Mode.SrcIn);
            }
        }
    }
}
