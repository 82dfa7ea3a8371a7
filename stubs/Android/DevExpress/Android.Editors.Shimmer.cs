// Stand-in for the vendor's native shimmer view (DevExpress.Android.Editors.DXShimmerView): it keeps its wave settings
// and the child it shows (the content or the loading view).
namespace DevExpress.Android.Editors {
    public partial class DXShimmerView : global::Android.Widget.FrameLayout {
        public DXShimmerView(global::Android.Content.Context context) : base(context) { }
        /// <summary>While loading, the wave runs over the child.</summary>
        public bool Loading { get; set; }
        public float WaveAngle { get; set; }
        public long WaveDuration { get; set; }
        public float WaveWidth { get; set; }
        public global::Android.Graphics.Color WaveOpacity { get; set; }
        public global::Android.Graphics.Color BackgroundWaveColor { get; set; }
    }
}
