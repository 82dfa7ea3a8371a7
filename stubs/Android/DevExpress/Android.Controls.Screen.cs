// The native stand-ins of the Controls and CollectionView parts on the host's terminal screen: the vendor's button
// (its text; a tap is a touch), shimmer view (loading or not, with the child it shows), list (its rows as their views
// show them, with the swipe items a row offers; a tap or a swipe item's tap goes to the handler's listeners as on the
// phone) and Android's ImageView (the DXImage's source and tint as its handler set them). Rows are numbered from 1.
// What has no x:Name (a picker's list and buttons) is acted on by the text it reads: "tap OK", "tap Bread".
using System;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Android.Editors {
    public partial class SimpleButton : global::Android.Stubs.IScreenView {
        IEnumerable<string> global::Android.Stubs.IScreenView.ScreenLines { get { yield return Enabled ? $"[{Text}]" : $"[{Text}] (disabled)"; } }
        bool global::Android.Stubs.IScreenView.ShowsContent => false;
        /// <summary>"tap": a touch on the button.</summary>
        bool global::Android.Stubs.IScreenView.Act(string action, string[] words) => action == "tap" && words.Length == 0 && global::Android.Stubs.ScreenElements.Touch(this);
        Func<bool> global::Android.Stubs.IScreenView.TextAction(string action, string text)
            => action == "tap" && Enabled && string.Equals(Text, text, StringComparison.OrdinalIgnoreCase) ? () => global::Android.Stubs.ScreenElements.Touch(this) : null;
    }

    public partial class DXShimmerView : global::Android.Stubs.IScreenView {
        IEnumerable<string> global::Android.Stubs.IScreenView.ScreenLines { get { yield return Loading ? "(shimmer: loading)" : "(shimmer)"; } }
        bool global::Android.Stubs.IScreenView.ShowsContent => true;
        IEnumerable<object> global::Android.Stubs.IScreenView.ScreenContent => global::Android.Stubs.ScreenElements.In(this);
        bool global::Android.Stubs.IScreenView.Act(string action, string[] words) => false;
    }
}

namespace DevExpress.Android.CollectionView {
    public partial class DXListViewNative : global::Android.Stubs.IScreenView {
        IEnumerable<string> global::Android.Stubs.IScreenView.ScreenLines {
            get {
                yield return "list:";
                for(int row = 0; row < shownViews.Count; row++) {
                    var swipes = SwipeCaptions(row, Swipes.DXSwipeGroup.Start).Concat(SwipeCaptions(row, Swipes.DXSwipeGroup.End)).Select(c => $"[{c}]").ToList();
                    yield return $"  #{row + 1}: {string.Join(" | ", global::Android.Stubs.ScreenElements.Texts(global::Android.Stubs.ScreenElements.Of(shownViews[row])))}"
                        + (swipes.Count > 0 ? "   swipe: " + string.Join(" ", swipes) : "");
                }
            }
        }
        bool global::Android.Stubs.IScreenView.ShowsContent => false;

        /// <summary>The captions of the row's swipe items on one side, when the row may be swiped to it.</summary>
        List<string> SwipeCaptions(int row, Swipes.DXSwipeGroup side) {
            if(SwipeItemsViewProvider?.IsSwipeAllowed(row, side)?.BooleanValue() != true)
                return new List<string>();
            return SwipeItemsViewProvider.GetSwipeViews(row, side).Select(v => string.Join(" ", global::Android.Stubs.ScreenElements.Texts(global::Android.Stubs.ScreenElements.Of(v)))).ToList();
        }

        /// <summary>The tap on the row that reads the text (or has the number, from 1); null when no row does.</summary>
        Func<bool> RowTap(string text) {
            int index = shownViews.Select(v => global::Android.Stubs.ScreenElements.Text(global::Android.Stubs.ScreenElements.Of(v))).ToList()
                .FindIndex(t => string.Equals(t, text, StringComparison.OrdinalIgnoreCase));
            if(index < 0 && int.TryParse(text, out int row))
                index = row - 1;
            if(index < 0 || index >= shownViews.Count)
                return null;
            return () => { TapItem(index); return true; };
        }
        Func<bool> global::Android.Stubs.IScreenView.TextAction(string action, string text)
            => action is "tap" or "pick" && Enabled ? RowTap(text) : null;

        /// <summary>"tap ROW" taps a row; "pick ITEM" the row that reads ITEM; "swipe ROW ITEM" swipes the row to the side that has the item and taps it.</summary>
        bool global::Android.Stubs.IScreenView.Act(string action, string[] words) {
            if(action == "pick")
                return Enabled && RowTap(string.Join(" ", words)) is Func<bool> tap && tap();
            if(words.Length == 0 || !int.TryParse(words[0], out int row) || row < 1 || row > shownViews.Count)
                return false;
            row--;
            if(action == "tap" && words.Length == 1) {
                TapItem(row);
                return true;
            }
            string item = string.Join(" ", words.Skip(1));
            if(action != "swipe" || item.Length == 0 || SwipeViewListener == null)
                return false;
            foreach(var side in new[] { Swipes.DXSwipeGroup.Start, Swipes.DXSwipeGroup.End }) {
                int index = SwipeCaptions(row, side).FindIndex(c => string.Equals(c, item, StringComparison.OrdinalIgnoreCase));
                if(index >= 0) {
                    SwipeViewListener.SwipeItemTap(row, index, side);
                    return true;
                }
            }
            return false;
        }
    }
}

namespace Android.Widget {
    public partial class ImageView : global::Android.Stubs.IScreenView {
        IEnumerable<string> global::Android.Stubs.IScreenView.ScreenLines {
            get {
                var source = (Drawable as Microsoft.Maui.Platform.ImageSourceDrawable)?.Source;
                string name = (source as Microsoft.Maui.IFileImageSource)?.File ?? source?.ToString() ?? "none";
                yield return ColorFilterColor is Android.Graphics.Color tint ? $"(image {name}, tint {tint})" : $"(image {name})";
            }
        }
        bool global::Android.Stubs.IScreenView.ShowsContent => false;
        bool global::Android.Stubs.IScreenView.Act(string action, string[] words) => false;
    }
}
