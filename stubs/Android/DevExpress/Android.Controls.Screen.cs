// The native stand-ins of the Controls and CollectionView parts on the host's terminal screen: the vendor's button (its
// text; a tap is a touch) and list (its rows as their views show them; a tap on a row goes to the list's listener as on
// the phone). What has no x:Name (a picker's list and buttons) is acted on by the text it reads: "tap OK", "tap Bread".
using System;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Android.Editors {
    public partial class SimpleButton : global::Android.Stubs.IScreenView {
        /// <summary>A finger put down on the button and lifted: the touch listener, then a click.</summary>
        bool Touch() => DispatchTouchEvent(global::Android.Views.MotionEvent.Obtain(0, 0, global::Android.Views.MotionEventActions.Down, 0, 0, 0))
            | DispatchTouchEvent(global::Android.Views.MotionEvent.Obtain(0, 0, global::Android.Views.MotionEventActions.Up, 0, 0, 0));
        IEnumerable<string> global::Android.Stubs.IScreenView.ScreenLines { get { yield return Enabled ? $"[{Text}]" : $"[{Text}] (disabled)"; } }
        bool global::Android.Stubs.IScreenView.ShowsContent => false;
        /// <summary>"tap": a touch on the button.</summary>
        bool global::Android.Stubs.IScreenView.Act(string action, string[] words) => action == "tap" && words.Length == 0 && Enabled && Touch();
        Func<bool> global::Android.Stubs.IScreenView.TextAction(string action, string text)
            => action == "tap" && Enabled && string.Equals(Text, text, StringComparison.OrdinalIgnoreCase) ? Touch : null;
    }
}

namespace DevExpress.Android.CollectionView {
    public partial class DXListViewNative : global::Android.Stubs.IScreenView {
        IEnumerable<object> Rows => shownViews.Select(global::Android.Stubs.ScreenElements.Of).Where(e => e != null);
        /// <summary>The tap on the row that reads the text (or has the number, from 1); null when no row does.</summary>
        Func<bool> RowTap(string text) {
            int index = Rows.Select(global::Android.Stubs.ScreenElements.Text).ToList().FindIndex(t => string.Equals(t, text, StringComparison.OrdinalIgnoreCase));
            if(index < 0 && int.TryParse(text, out int row))
                index = row - 1;
            if(index < 0 || index >= shownViews.Count)
                return null;
            return () => { TapItem(index); return true; };
        }
        IEnumerable<string> global::Android.Stubs.IScreenView.ScreenLines { get { yield return "(list):"; } }
        bool global::Android.Stubs.IScreenView.ShowsContent => true;
        IEnumerable<object> global::Android.Stubs.IScreenView.ScreenContent => Rows;
        /// <summary>"pick ITEM" or "tap ROW": a tap on the row that reads ITEM or has the number ROW (from 1).</summary>
        bool global::Android.Stubs.IScreenView.Act(string action, string[] words)
            => action is "tap" or "pick" && Enabled && RowTap(string.Join(" ", words)) is Func<bool> tap && tap();
        Func<bool> global::Android.Stubs.IScreenView.TextAction(string action, string text)
            => action is "tap" or "pick" && Enabled ? RowTap(text) : null;
    }
}
