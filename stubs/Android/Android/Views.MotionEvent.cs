// Stand-in for Android.Views.MotionEvent of the Android runtime: a touch at a point.
namespace Android.Views {
    public partial class MotionEvent : Java.Lang.Object {
        public MotionEvent(float x, float y) { X = x; Y = y; }
        public float X { get; }
        public float Y { get; }
        public float GetX() => X;
        public float GetY() => Y;
    }
}
