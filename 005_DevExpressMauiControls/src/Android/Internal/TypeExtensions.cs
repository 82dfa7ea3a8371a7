/*
 * Converts shared layout types to the Android library's types. The enum mappings translate member
 * by member and, when the input matches no case, return a value cast from -1 instead of throwing.
 * The geometry helpers scale each value from device-independent units to pixels with the given
 * context and cast the result to int.
 */
using Android.Util;
using DevExpress.Android.Core;
using DevExpress.Android.Editors.Dropdown;
using DevExpress.Android.Editors.Dropdown.Utils;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui.Platform;

namespace DevExpress.Maui.Controls.Android.Internal {
    static class TypeExtensions {
        public static DXPlacement ToDXPlacement(this Placement value) {
            switch(value) {
                case Placement.Left:
                    return DXPlacement.Left;
                case Placement.Top:
                    return DXPlacement.Top;
                case Placement.Right:
                    return DXPlacement.Right;
                case Placement.Bottom:
                    return DXPlacement.Bottom;
                case Placement.Center:
                    return DXPlacement.Center;
            }
            // An unmatched Placement returns (DXPlacement)(-1), which need not be a named member,
            // and the caller receives it without any error.
            return (DXPlacement)(-1);
        }

        public static DXDropdownVerticalAlignment ToDXDropdownVerticalAlignment(this PopupVerticalAlignment value) {
            switch(value) {
                case PopupVerticalAlignment.Default:
                    return DXDropdownVerticalAlignment.Default;
                case PopupVerticalAlignment.Top:
                    return DXDropdownVerticalAlignment.Top;
                case PopupVerticalAlignment.Center:
                    return DXDropdownVerticalAlignment.Center;
                case PopupVerticalAlignment.Bottom:
                    return DXDropdownVerticalAlignment.Bottom;
            }
            // Unknown vertical alignments use the same -1 fallback as ToDXPlacement.
            return (DXDropdownVerticalAlignment)(-1);
        }

        public static DXDropdownHorizontalAlignment ToDXDropdownHorizontalAlignment(this PopupHorizontalAlignment value) {
            switch(value) {
                case PopupHorizontalAlignment.Default:
                    return DXDropdownHorizontalAlignment.Default;
                case PopupHorizontalAlignment.Left:
                    return DXDropdownHorizontalAlignment.Left;
                case PopupHorizontalAlignment.Center:
                    return DXDropdownHorizontalAlignment.Center;
                case PopupHorizontalAlignment.Right:
                    return DXDropdownHorizontalAlignment.Right;
                case PopupHorizontalAlignment.Stretch:
                    return DXDropdownHorizontalAlignment.Stretch;
            }
            // Unknown horizontal alignments fall back to -1 in the same way.
            return (DXDropdownHorizontalAlignment)(-1);
        }

        public static Rectangle ToDXRectangle(this Microsoft.Maui.Graphics.Rect value, global::Android.Content.Context context) {
            // Left, Top, Width and Height are each scaled separately and passed in that order; at
            // a density of 2, a Rect of (10, 5, 100, 50) yields (20, 10, 200, 100).
            return new Rectangle((int)context.ToPixels(value.Left), (int)context.ToPixels(value.Top), (int)context.ToPixels(value.Width), (int)context.ToPixels(value.Height));
        }

        public static global::Android.Graphics.Rect ToRect(this Microsoft.Maui.Thickness value, global::Android.Content.Context context) {
            // Each Thickness side is scaled on its own into the Android Rect's left, top, right
            // and bottom fields, so the values stay insets rather than coordinates; a uniform
            // thickness of 4 at density 3 gives 12 on every side.
            return new global::Android.Graphics.Rect((int)context.ToPixels(value.Left), (int)context.ToPixels(value.Top), (int)context.ToPixels(value.Right), (int)context.ToPixels(value.Bottom));
        }
    }
}
