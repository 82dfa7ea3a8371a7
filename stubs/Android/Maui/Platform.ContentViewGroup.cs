// Stand-in for MAUI's Android ContentViewGroup (Microsoft.Maui.Platform), the Android view of a ContentView, and for
// the Android side of ContentViewHandler's Content mapping: the content's Android view goes inside the group.
// How the host acts as the person at the phone (on the handler's PlatformView):
//   SimulateTouch()   a finger put down at the middle of the view and lifted: Down, then Up, through DispatchTouchEvent.
// On the host's screen: "tap NAME"; the content shows inside.
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Microsoft.Maui.Handlers;

namespace Microsoft.Maui.Platform {
    public partial class ContentViewGroup : ViewGroup, global::Android.Stubs.IScreenView {
        static ContentViewGroup() {
            // net10.0's own ContentViewHandler maps Content to nothing; the Android layer puts the content in the group.
            ContentViewHandler.Mapper.AppendToMapping(nameof(IContentView.Content), MapContent);
        }

        public ContentViewGroup(Context context) : base(context) { }

        static void MapContent(IContentViewHandler handler, IContentView view) {
            if(handler.PlatformView is not ContentViewGroup group || handler.MauiContext == null)
                return;
            group.RemoveAllViews();
            if(view.PresentedContent?.ToPlatform(handler.MauiContext) is global::Android.Views.View content)
                group.AddView(content);
        }

        /// <summary>A finger put down at the middle of the view and lifted; false when the view took neither touch.</summary>
        public bool SimulateTouch() {
            float x = Width / 2f, y = Height / 2f;
            bool down = DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Down, x, y, 0));
            bool up = DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Up, x, y, 0));
            return down || up;
        }

        IEnumerable<string> global::Android.Stubs.IScreenView.ScreenLines { get { yield return Enabled ? "(touch area):" : "(touch area, disabled):"; } }
        bool global::Android.Stubs.IScreenView.ShowsContent => true;
        /// <summary>"tap": a touch on the view.</summary>
        bool global::Android.Stubs.IScreenView.Act(string action, string[] words) => action == "tap" && words.Length == 0 && SimulateTouch();
    }
}
