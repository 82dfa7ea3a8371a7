// Stand-in for what the calendar's cell and header views use of Android's TextView (typeface, text size and colour,
// text alignment) and for Android.Views.TextAlignment.
namespace Android.Views {
    public enum TextAlignment { Inherit = 0, Gravity = 1, TextStart = 2, TextEnd = 3, Center = 4, ViewStart = 5, ViewEnd = 6 }
}

namespace Android.Widget {
    public partial class TextView {
        public Android.Graphics.Typeface Typeface { get; set; } = Android.Graphics.Typeface.Default;
        public float TextSize { get; set; } = 14;
        public Android.Graphics.Color TextColor { get; private set; }
        public Android.Views.TextAlignment TextAlignment { get; set; }
        public void SetTextColor(Android.Graphics.Color color) { TextColor = color; }
    }
}
