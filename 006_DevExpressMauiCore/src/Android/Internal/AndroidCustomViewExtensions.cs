/*
 * Converts a MAUI Font into an Android Typeface, handing it the font manager that
 * ViewHelper.GetFontManager returns for the given element.
 */
using Android.Content;
using Android.Graphics;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Platform;

namespace DevExpress.Maui.Core.Android.Internal {
    internal static class AndroidCustomViewExtensions {
        internal static Typeface ConvertToTypeface(this Microsoft.Maui.Font font, Element element) {
            return font.ToTypeface(ViewHelper.GetFontManager(element));
        }
    }
}
