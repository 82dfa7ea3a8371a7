// Stand-in for the members of Android.Views.View that the controls part (005) uses: alpha, background, measure and layout.
namespace Android.Views {
    public partial class View {
        public virtual float Alpha { get; set; } = 1f;
        public Android.Graphics.Drawables.Drawable Background { get; set; }
        public int MeasuredWidth { get; private set; }
        public int MeasuredHeight { get; private set; }

        public virtual void SetBackgroundColor(Android.Graphics.Color color) { Background = new Android.Graphics.Drawables.ColorDrawable(color); }
        /// <summary>By default a view takes the size the spec offers (the low 30 bits hold the size).</summary>
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) {
            SetMeasuredDimension(widthMeasureSpec & 0x3FFFFFFF, heightMeasureSpec & 0x3FFFFFFF);
        }
        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight) {
            MeasuredWidth = measuredWidth;
            MeasuredHeight = measuredHeight;
        }
        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom) { }
    }
}
