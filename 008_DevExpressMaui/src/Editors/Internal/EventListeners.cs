/*
 * Adapters that take callbacks from the native DevExpress Android editors and pass them to the
 * MAUI side. One turns box margin changes from device pixels into a MAUI Thickness on the editor.
 * The other sends icon clicks to a delegate.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using DevExpress.Android.Editors;
using DevExpress.Android.Editors.Layout;
using DevExpress.Maui.Controls;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Android.Internal;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Handlers;
using Font = Microsoft.Maui.Font;

namespace DevExpress.Maui.Editors.Internal {
    /// <summary>
    /// Holds the editor and context weakly. If either has been collected, OnChange does nothing.
    /// </summary>
    class BoxModeChangedListener : OnBoxMarginChangedListener {
        WeakReference<EditBase> weakEditor;
        WeakReference<Context> weakContext;

        public BoxModeChangedListener(WeakReference<EditBase> editor, WeakReference<Context> context) {
            weakEditor = editor;
            weakContext = context;
        }

        public override void OnChange(global::Android.Graphics.Rect margin) {
            if (weakEditor.TryGetTarget(out EditBase editor) && 
                weakContext.TryGetTarget(out Context context)) {
                // Each pixel edge is divided by the display density and then 0.5 is added. For
                // example, density 2.0 and Left 10 px give a left margin of 5.5.
                var density = context.Resources.DisplayMetrics.Density;
                editor.BoxMargin = new Microsoft.Maui.Thickness(
                    margin.Left / density + 0.5f,
                    margin.Top / density + 0.5f,
                    margin.Right / density + 0.5f,
                    margin.Bottom / density + 0.5f
                );
            }
        }
    }

    class IconClickedListener : OnClickHandledListener {
        Action action;
        Func<bool> handled;

        public IconClickedListener(Action action) {
            this.action = action;
        }

        public IconClickedListener(Func<bool> handled) {
            this.handled = handled;
        }

        /// <summary>
        /// A handled delegate takes precedence and its result is returned. Otherwise the action
        /// runs and the click is reported as not handled.
        /// </summary>
        public override bool OnHandledClick(global::Android.Views.View v) {
            if (handled != null)
                return handled();

            action?.Invoke();
            return false;
        }
    }
}
