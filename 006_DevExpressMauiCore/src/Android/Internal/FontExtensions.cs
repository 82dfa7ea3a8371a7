/*
 * Returns a Font's double Size narrowed to float.
 */
using Microsoft.Maui;

namespace DevExpress.Maui.Core.Android.Internal {
    public static class FontExtensions {
        public static float GetSize(this Font font) {
            return (float)font.Size;
        }
    }
}
