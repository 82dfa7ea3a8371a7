// Stand-in for Android.Widget.ImageView and Android.Graphics.PorterDuff of the Android runtime: the view keeps the
// drawable it shows and the colour filter laid over it.
using Android.Content;
using Android.Graphics.Drawables;

namespace Android.Graphics {
    public partial class PorterDuff : Java.Lang.Object {
        public enum Mode { Clear, Src, Dst, SrcOver, DstOver, SrcIn, DstIn, SrcOut, DstOut, SrcAtop, DstAtop, Xor }
    }
}

namespace Android.Widget {
    public partial class ImageView : Android.Views.View {
        public ImageView(Context context) : base(context) { }
        public Drawable Drawable { get; private set; }
        /// <summary>The colour and mode of the filter laid over the image; null colour while none is set.</summary>
        public Android.Graphics.Color? ColorFilterColor { get; private set; }
        public Android.Graphics.PorterDuff.Mode ColorFilterMode { get; private set; }
        public void SetImageDrawable(Drawable drawable) { Drawable = drawable; }
        public void SetColorFilter(Android.Graphics.Color color, Android.Graphics.PorterDuff.Mode mode) { ColorFilterColor = color; ColorFilterMode = mode; }
    }
}
