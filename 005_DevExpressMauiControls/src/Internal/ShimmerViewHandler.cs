/*
 * Shows either a loading view or the real content inside an Android DXShimmerView, switching on
 * IsLoading. ShimmerViewMapper sends each element property to a Map method. The content-related
 * Map methods rebuild the child view, and the wave methods copy one value each. Opacity values
 * become black colors with that alpha before they reach the native view. InvalidateView reapplies
 * the three values that come from ActualAppearance. The handler subscribes on connect and
 * unsubscribes on disconnect.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using DevExpress.Android.Editors;
using DevExpress.Maui.Controls;
using DevExpress.Maui.Controls.Android.Internal;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Android.Internal;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Controls.Internal {
    public class ShimmerViewHandler : DXViewHandler<ShimmerView, DXShimmerView>, IShimmerViewHandler {
        /// <summary>
        /// Extends DXViewMapper so the base view properties stay mapped. Each entry ignores the
        /// value passed in and rereads it from the element inside the called method.
        /// </summary>
        protected static readonly PropertyMapper<ShimmerView, IShimmerViewHandler> ShimmerViewMapper = new PropertyMapper<ShimmerView, IShimmerViewHandler>(DXViewMapper) {
            [nameof(IShimmerView.IsLoading)] = (handler, _) => handler.MapIsLoading(),
            [nameof(IShimmerView.Content)] = (handler, _) => handler.MapContent(),
            [nameof(IShimmerView.LoadingView)] = (handler, _) => handler.MapLoadingView(),
            [nameof(IShimmerView.WaveAngle)] = (handler, _) => handler.MapWaveAngle(),
            [nameof(IShimmerView.WaveDuration)] = (handler, _) => handler.MapWaveDuration(),
            [nameof(IShimmerView.WaveBackgroundOpacity)] = (handler, _) => handler.MapWaveBackgroundOpacity(),
            [nameof(IShimmerView.WaveOpacity)] = (handler, _) => handler.MapWaveOpacity(),
            [nameof(IShimmerView.WaveWidth)] = (handler, _) => handler.MapWaveWidth()
        };
        /// <summary>
        /// Opacity becomes the alpha of pure black; for example, 0.3 gives black at 30 percent
        /// alpha.
        /// </summary>
        static Color CreateColorFromOpacity(double opacity) => Color.FromRgba(0, 0, 0, opacity);

        protected override void ConnectHandler(DXShimmerView nativeView) {
            base.ConnectHandler(nativeView);
            VirtualView.InvalidateView += OnInvalidateView;
        }
        protected override void DisconnectHandler(DXShimmerView nativeView) {
            VirtualView.InvalidateView -= OnInvalidateView;
            base.DisconnectHandler(nativeView);
        }
        public ShimmerViewHandler() : base(ShimmerViewMapper) {
        }
        /// <summary>
        /// Reapplies only the values taken from ActualAppearance; angle, duration and the children
        /// are not touched.
        /// </summary>
        void OnInvalidateView(object sender, DXViewInvalidateEventArgs e) {
            MapWaveBackgroundOpacity();
            MapWaveOpacity();
            MapWaveWidth();
        }
        protected override DXShimmerView CreateNativeView() {
            return new DXShimmerView(Context);
        }
        /// <summary>
        /// All children are removed first, so the native view never holds both views. The chosen
        /// view is then wrapped in a new DXViewContainer. A null choice leaves the view empty.
        /// </summary>
        void ReplaceIfNeeded() {
            PlatformView.RemoveAllViews();
            var nativeContent = VirtualView.IsLoading ? VirtualView.GetLoadingView() : VirtualView.Content;
            if(nativeContent != null)
                PlatformView.AddView(new DXViewContainer(Context, nativeContent));
        }
        public void MapIsLoading() {
            // The native Loading flag is set before the children are swapped, so it matches the
            // view that is about to be shown.
            PlatformView.Loading = VirtualView.IsLoading;
            ReplaceIfNeeded();
        }
        public void MapContent() {
            ReplaceIfNeeded();
        }
        public void MapLoadingView() {
            ReplaceIfNeeded();
        }
        public void MapWaveAngle() {
            PlatformView.WaveAngle = (float)VirtualView.WaveAngle;
        }
        public void MapWaveDuration() {
            // The TimeSpan becomes whole milliseconds, truncating any fraction.
            PlatformView.WaveDuration = (long)VirtualView.WaveDuration.TotalMilliseconds;
        }
        public void MapWaveBackgroundOpacity() {
            PlatformView.BackgroundWaveColor = CreateColorFromOpacity(VirtualView.ActualAppearance.WaveBackgroundOpacity).ToAndroidColor();
        }
        public void MapWaveOpacity() {
            PlatformView.WaveOpacity = CreateColorFromOpacity(VirtualView.ActualAppearance.WaveOpacity).ToAndroidColor();
        }
        public void MapWaveWidth() {
            PlatformView.WaveWidth = (float)VirtualView.ActualAppearance.WaveWidth;
        }
    }
}
