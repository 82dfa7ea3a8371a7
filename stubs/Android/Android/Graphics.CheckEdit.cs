// Stand-in for Android.Graphics.PaintFlags, the paint flags the check editor's label is drawn with.
using System;

namespace Android.Graphics {
    [Flags]
    public enum PaintFlags { None = 0, AntiAlias = 1, UnderlineText = 8, StrikeThruText = 16 }
}
