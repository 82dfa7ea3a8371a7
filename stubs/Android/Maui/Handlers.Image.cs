// Stand-in for the Android side of MAUI's ImageHandler and for MAUI's Android compatibility colour extension: the
// image source is loaded into the handler's Android ImageView as a drawable, as the Android image source service does.
using Microsoft.Maui.Handlers;

namespace Microsoft.Maui.Platform {
    public static partial class AndroidHandlers {
        /// <summary>The image's source goes into its Android ImageView (none when the source is cleared).</summary>
        public static void MapImageSource(IImageHandler handler, IImage image) {
            if(handler.PlatformView is global::Android.Widget.ImageView view)
                view.SetImageDrawable(image.Source == null ? null : new ImageSourceDrawable(image.Source));
        }
    }

    /// <summary>The drawable the Android image source service loads from an image source.</summary>
    public partial class ImageSourceDrawable : global::Android.Graphics.Drawables.Drawable {
        public ImageSourceDrawable(IImageSource source) { Source = source; }
        public IImageSource Source { get; }
    }
}

namespace Microsoft.Maui.Controls.Compatibility.Platform.Android {
    public static partial class ColorExtensions {
        public static global::Android.Graphics.Color ToAndroid(this Graphics.Color color) => Microsoft.Maui.Platform.AndroidPlatformExtensions.ToPlatform(color);
    }
}
