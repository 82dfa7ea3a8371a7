/*
 * Extension helpers on an Android Context: converting device-independent values to pixels with
 * MAUI's ToPixels, and finding the AppCompatActivity behind a context.
 */
using AndroidX.AppCompat.App;
using Microsoft.Maui.Platform;

namespace DevExpress.Maui.Controls.Android.Internal {
    static class ContextUtils {
        public static float DXToPixels(this global::Android.Content.Context context, double value) {
            return context.ToPixels(value);
        }
        public static AppCompatActivity GetActivity(this global::Android.Content.Context context) {
            if(context == null)
                return null;
            if(context is AppCompatActivity activity)
                return activity;
            // Wrapped contexts are unwound recursively through BaseContext until an
            // AppCompatActivity or a non-wrapper context is reached, which yields null.
            if(context is global::Android.Content.ContextWrapper contextWrapper) {
                return contextWrapper.BaseContext.GetActivity();
            }
            return null;
        }
    }
}
