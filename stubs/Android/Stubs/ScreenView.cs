// Not an Android type: the hook by which a native stand-in view (a part's vendor view stand-in) shows itself on the
// host's terminal screen and takes the person's typed actions (stubs/Host finds it as the handler's platform view),
// and the windows that show over the page (dialogs, popups) while they are open.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Stubs {
    public interface IScreenView {
        /// <summary>Lines for what the native view draws itself: an editor's label, text and error, a popup's open state, a grid's rows.</summary>
        IEnumerable<string> ScreenLines { get; }
        /// <summary>Whether the MAUI content inside the view is on the screen now (false for a closed dropdown or popup).</summary>
        bool ShowsContent { get; }
        /// <summary>The MAUI elements shown inside the view, when they are not its visual children (e.g. a popup's content); null for its visual children.</summary>
        IEnumerable<object> ScreenContent => null;
        /// <summary>
        /// Carries out a typed action on the native view as the person's finger would, raising the native callbacks the
        /// handler listens to: "tap" (words: maybe a row), "type" (the text), "done" (the editor's done key), "pick" (an item),
        /// "swipe" (a row and a swipe item). False when the view has no such action.
        /// </summary>
        bool Act(string action, string[] words);
        /// <summary>
        /// For what has no x:Name: the action ("tap", "pick") on the part of the view that reads TEXT (a list's row, a
        /// button's caption, a calendar's date), to be carried out by calling it; null when no part of the view reads TEXT.
        /// </summary>
        Func<bool> TextAction(string action, string text) => null;
    }

    /// <summary>The windows open over the page, the top one last: a window shows itself while open (a dialog, a popup).</summary>
    public static class ScreenWindows {
        static readonly List<IScreenView> open = new List<IScreenView>();
        public static IReadOnlyList<IScreenView> Open => open;
        public static void Opened(IScreenView window) {
            open.Remove(window);
            open.Add(window);
        }
        public static void Closed(IScreenView window) => open.Remove(window);
        /// <summary>A new start of the app begins with no window open.</summary>
        public static void CloseAll() => open.Clear();
    }

    /// <summary>The MAUI elements native views show, what they read, and a touch on a native view.</summary>
    public static class ScreenElements {
        /// <summary>The MAUI element a native view shows (the view a part's container holds as Element), or null.</summary>
        public static object Of(Android.Views.View view) => view?.GetType().GetProperty("Element")?.GetValue(view);
        /// <summary>The MAUI elements shown in a native view: the first views down its tree that hold one.</summary>
        public static IEnumerable<object> In(Android.Views.View view) {
            if(Of(view) is object element)
                return new[] { element };
            return view is Android.Views.ViewGroup group
                ? Enumerable.Range(0, group.ChildCount).SelectMany(i => In(group.GetChildAt(i)))
                : Enumerable.Empty<object>();
        }
        /// <summary>The texts of the labels inside a MAUI element, in order.</summary>
        public static IEnumerable<string> Texts(object element) => element switch {
            Microsoft.Maui.Controls.Label label => new[] { label.Text },
            Microsoft.Maui.IVisualTreeElement tree => tree.GetVisualChildren().SelectMany(Texts),
            _ => Enumerable.Empty<string>(),
        };
        /// <summary>The text a shown row reads: its first label's.</summary>
        public static string Text(object element) => Texts(element).FirstOrDefault(t => t != null);

        /// <summary>A finger put down and lifted; false when the view took neither touch.</summary>
        public static bool Touch(Android.Views.View view)
            => view.DispatchTouchEvent(Android.Views.MotionEvent.Obtain(0, 0, Android.Views.MotionEventActions.Down, 0, 0, 0))
                | view.DispatchTouchEvent(Android.Views.MotionEvent.Obtain(0, 0, Android.Views.MotionEventActions.Up, 0, 0, 0));
    }
}
