// Stand-in for Android.Graphics.Drawables.GradientDrawable of the Android runtime: it keeps its fill colour and corner radii.
namespace Android.Graphics.Drawables {
    public partial class GradientDrawable : Drawable {
        public int Color { get; private set; }
        /// <summary>Pairs of x and y radii: top-left, top-right, bottom-right, bottom-left.</summary>
        public float[] CornerRadii { get; private set; }
        public void SetColor(int argb) { Color = argb; }
        public void SetCornerRadii(float[] radii) { CornerRadii = radii; }
    }
}
