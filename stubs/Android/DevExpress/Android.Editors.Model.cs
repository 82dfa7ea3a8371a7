// Stand-in for the vendor's native editors model (com.devexpress.editors.model): the padding type 002's bindings name.
namespace DevExpress.Android.Editors.Model {
    public partial class Thickness : Java.Lang.Object {
        public Thickness(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public int Left { get; }
        public int Top { get; }
        public int Right { get; }
        public int Bottom { get; }
    }
}
