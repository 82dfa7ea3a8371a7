/*
 * Maps a .NET bool onto the Java.Lang.Boolean True or False instance.
 */
using System;

namespace DevExpress.Maui.Core.Android.Internal {
    internal static class NativeConverter {
        internal static Java.Lang.Boolean ToNative(this bool value) {
            return value ? Java.Lang.Boolean.True : Java.Lang.Boolean.False;
        }
    }
}
