// Not an Android type: the hook by which a native stand-in view (a part's vendor view stand-in) shows itself on the
// host's terminal screen and takes the person's typed actions (stubs/Host finds it as the handler's platform view).
using System.Collections.Generic;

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
    }
}
