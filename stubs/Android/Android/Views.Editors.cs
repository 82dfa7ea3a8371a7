// Stand-in for the Android.Views and Android.Views.InputMethods types of the Android runtime that the editors use: view parents, layout
// params, keys, autofill, focus search, gravity, window, soft keyboard.
using System;
using System.Collections.Generic;

namespace Android.Views {
    public partial class View {
        /// <summary>
        /// Kept on the root of a tree and made on first read, so a view outside any window still
        /// has a token, unlike Android, where WindowToken is null until the view is attached.
        /// </summary>
        Android.OS.Binder windowToken;

        public sealed class KeyEventArgs : EventArgs {
            public KeyEventArgs(bool handled, Keycode keyCode, KeyEvent e) { Handled = handled; KeyCode = keyCode; Event = e; }
            public bool Handled { get; set; }
            public Keycode KeyCode { get; }
            public KeyEvent Event { get; }
        }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public ImportantForAutofill ImportantForAutofill { get; set; }
        public string[] AutofillHints { get; private set; }
        public event EventHandler<KeyEventArgs> KeyPress;
        /// <summary>One token per window (the top of the view's tree).</summary>
        public Android.OS.IBinder WindowToken => Root.windowToken ??= new Android.OS.Binder();

        public void SetAutofillHints(params string[] autofillHints) { AutofillHints = autofillHints; }

        /// <summary>Delivers a key to the view's KeyPress subscribers; true when one of them handled it.</summary>
        public bool DispatchKeyEvent(KeyEvent e) {
            // Only KeyPress subscribers see the key, unlike Android, where the focused child and
            // the view's own key handling also get it.
            var args = new KeyEventArgs(false, e.KeyCode, e);
            KeyPress?.Invoke(this, args);
            return args.Handled;
        }
    }

    public partial class ViewGroup {
        public partial class LayoutParams : Java.Lang.Object {
            public const int MatchParent = -1;
            public const int WrapContent = -2;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public int Width { get; set; }
            public int Height { get; set; }
        }
    }

    public enum FocusSearchDirection { Backward = 1, Forward = 2, Up = 33, Down = 130, Left = 17, Right = 66 }

    /// <summary>Finds the next focusable view after the focused one in the tree's order.</summary>
    public partial class FocusFinder : Java.Lang.Object {
        public static FocusFinder Instance { get; } = new FocusFinder();
        public View FindNextFocus(ViewGroup root, View focused, FocusSearchDirection direction) {
            var order = new List<View>();
            Collect(root, order);
            // Only Backward changes the order; the other directions search forward in tree order,
            // unlike Android, which picks by screen position.
            if(direction == FocusSearchDirection.Backward)
                order.Reverse();
            int start = order.IndexOf(focused);
            for(int i = start + 1; i < order.Count; i++)
                if(order[i].Focusable && order[i].Enabled && order[i].Visibility == ViewStates.Visible)
                    return order[i];
            return null;
        }
        static void Collect(View view, List<View> order) {
            order.Add(view);
            if(view is ViewGroup group)
                for(int i = 0; i < group.ChildCount; i++)
                    Collect(group.GetChildAt(i), order);
        }
    }

    public enum KeyEventActions { Down = 0, Up = 1, Multiple = 2 }
    public enum Keycode { Enter = 66, Del = 67 }

    public partial class KeyEvent : Java.Lang.Object {
        public KeyEvent(KeyEventActions action, Keycode code) { Action = action; KeyCode = code; }
        public KeyEventActions Action { get; }
        public Keycode KeyCode { get; }
    }

    [Flags]
    public enum GravityFlags {
        NoGravity = 0, CenterHorizontal = 1, Left = 3, Right = 5, CenterVertical = 16, Center = 17,
        Top = 48, Bottom = 80, FillVertical = 112, Fill = 119, Start = 8388611, End = 8388613,
    }

    public enum ImportantForAutofill { Auto = 0, Yes = 1, No = 2, YesExcludeDescendants = 4, NoExcludeDescendants = 8 }

    [Flags]
    public enum SoftInput { StateUnspecified = 0, AdjustUnspecified = 0, AdjustResize = 16, AdjustPan = 32, AdjustNothing = 48 }

    public partial class WindowManagerLayoutParams : ViewGroup.LayoutParams {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent) { }
        public SoftInput SoftInputMode { get; set; }
    }

    public partial class Window : Java.Lang.Object {
        public WindowManagerLayoutParams Attributes { get; } = new WindowManagerLayoutParams();
        public void SetSoftInputMode(SoftInput mode) { Attributes.SoftInputMode = mode; }
    }
}

namespace Android.Views.InputMethods {
    public enum ImeAction { Unspecified = 0, None = 1, Go = 2, Search = 3, Send = 4, Next = 5, Done = 6, Previous = 7 }
    [Flags]
    public enum ShowFlags { Implicit = 1, Forced = 2 }
    [Flags]
    public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }

    /// <summary>The soft keyboard: it remembers the view it types into while it is shown.</summary>
    public partial class InputMethodManager : Java.Lang.Object {
        public View ServedView { get; private set; }
        public bool IsAcceptingText => ServedView != null;
        public bool ShowSoftInput(View view, ShowFlags flags) {
            if(!view.IsFocused || !view.OnCheckIsTextEditor())
                return false;
            ServedView = view;
            return true;
        }
        public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, HideSoftInputFlags flags) {
            if(ServedView == null || ServedView.WindowToken != windowToken)
                return false;
            ServedView = null;
            return true;
        }
    }
}
