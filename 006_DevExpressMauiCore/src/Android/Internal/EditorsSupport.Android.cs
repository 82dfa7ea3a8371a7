using Android.Views;
using Android.Views.InputMethods;
using Microsoft.Maui;
using LayoutAlignment = Microsoft.Maui.Controls.LayoutAlignment;
using TextAlignment = Microsoft.Maui.TextAlignment;

namespace DevExpress.Maui.Core.Android.Internal {
    public abstract partial class DXViewHandler<V, N> {
        /// <summary>The native view under its earlier MAUI name; already during Setup, before MAUI holds it as PlatformView.</summary>
        public N NativeView => Control ?? PlatformView;
    }

    public static class KeyboardManager {
        /// <summary>Closes the soft keyboard of the view's window.</summary>
        public static bool HideKeyboard(View view) {
            var keyboard = view.Context.GetSystemService(global::Android.Content.Context.InputMethodService) as InputMethodManager;
            return keyboard != null && keyboard.HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.None);
        }
    }

    /// <summary>MAUI alignments as Android gravity flags.</summary>
    public static class AlignmentHelper {
        public static GravityFlags ToGravity(LayoutAlignment alignment) {
            return alignment switch {
                LayoutAlignment.Center => GravityFlags.CenterVertical,
                LayoutAlignment.End => GravityFlags.Bottom,
                LayoutAlignment.Fill => GravityFlags.FillVertical,
                _ => GravityFlags.Top,
            };
        }
        public static GravityFlags ToHorizontalGravityFlag(TextAlignment alignment) {
            return alignment switch {
                TextAlignment.Center => GravityFlags.CenterHorizontal,
                TextAlignment.End => GravityFlags.End,
                _ => GravityFlags.Start,
            };
        }
        public static GravityFlags ToVerticalGravityFlag(TextAlignment alignment) {
            return alignment switch {
                TextAlignment.Center => GravityFlags.CenterVertical,
                TextAlignment.End => GravityFlags.Bottom,
                _ => GravityFlags.Top,
            };
        }
    }

    /// <summary>Drawable state sets: the checked state (android.R.attr.state_checked) and the default one that matches any state.</summary>
    public static class Constants {
        public static readonly int[] CheckedState = { 16842912 };
        /// <summary>android.R.attr.state_activated: a row picked in a list.</summary>
        public static readonly int[] ActivatedState = { 16843518 };
        public static readonly int[] DefaultState = { };
    }
}
