/*
 * Maps MAUI colors to Android colors, passing EmptyColor (white with zero alpha) as the fallback
 * to ToPlatform.
 */
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Platform;

namespace DevExpress.Maui.Core.Android.Internal {
    static class DXColorExtensions {
        internal static readonly Color EmptyColor = new Color(1f, 1f, 1f, 0f);

        public static global::Android.Graphics.Color ToAndroidIconColorDX(this Color xfColor) {
            // DXColor.Transparent is matched with object.Equals and mapped to Android's own
            // Transparent, without going through ToPlatform.
            if (object.Equals(xfColor, DXColor.Transparent))
                return global::Android.Graphics.Color.Transparent;
            return xfColor.ToPlatform(EmptyColor);
        }
        public static global::Android.Graphics.Color ToAndroidColor(this Color color) {
            return color.ToPlatform(EmptyColor);
        }
    }
}
