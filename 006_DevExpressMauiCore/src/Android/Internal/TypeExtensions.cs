/*
 * Converts a device-independent size to whole Android pixels.
 */
using Android.Content;
using Android.Graphics;
using Android.Widget;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Platform;

namespace DevExpress.Maui.Core.Android.Internal {
    public static class TypeExtensions {
        public static int ToNative(this double value, Context context) {
            // Values above what int.MaxValue pixels represent return int.MaxValue, so a very large
            // or infinite request cannot overflow the int cast.
            if (value > context.FromPixels(int.MaxValue))
                return int.MaxValue;
            return (int)context.ToPixels(value);
        }
    }
}
