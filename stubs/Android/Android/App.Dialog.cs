// Stand-in for Android.App.Dialog of the Android runtime, its Android.Content.IDialogInterface listeners and the window
// flags and view ids it uses: the dialog's window is on the screen only while it shows; showing creates it on first use
// and tells the show listener, dismissing tells the dismiss listener, cancelling tells the cancel listener and dismisses.
// As on Android, the listeners hear it in a message posted to the main thread (its SynchronizationContext), not at once.
// While it shows it is a window over the page on the host's screen, showing its content.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.Content;
using Android.Views;

namespace Android.Content {
    public interface IDialogInterface {
        void Cancel();
        void Dismiss();
    }
    public interface IDialogInterfaceOnShowListener { void OnShow(IDialogInterface dialog); }
    public interface IDialogInterfaceOnCancelListener { void OnCancel(IDialogInterface dialog); }
    public interface IDialogInterfaceOnDismissListener { void OnDismiss(IDialogInterface dialog); }
}

namespace Android.Views {
    [System.Flags]
    public enum WindowManagerFlags { DimBehind = 2 }

    public partial class WindowManagerLayoutParams {
        public WindowManagerFlags Flags { get; set; }
    }

    public partial class Window {
        public void AddFlags(WindowManagerFlags flags) { Attributes.Flags |= flags; }
        public void ClearFlags(WindowManagerFlags flags) { Attributes.Flags &= ~flags; }
    }

    public partial class View {
        public int Id { get; set; }
        /// <summary>The height the last layout gave the view; 0 until it is laid out.</summary>
        public int Height { get; internal set; }
        /// <summary>This view or the first of its descendants with the id.</summary>
        public View FindViewById(int id) {
            if(Id == id)
                return this;
            return this is ViewGroup group ? Enumerable.Range(0, group.ChildCount).Select(i => group.GetChildAt(i).FindViewById(id)).FirstOrDefault(v => v != null) : null;
        }
    }
}

namespace Android.App {
    public partial class Dialog : Java.Lang.Object, IDialogInterface, Android.Stubs.IScreenView {
        readonly Android.Widget.FrameLayout decor;
        IDialogInterfaceOnShowListener showListener;
        IDialogInterfaceOnCancelListener cancelListener;
        IDialogInterfaceOnDismissListener dismissListener;
        bool created;

        public Dialog(Context context) {
            Context = context;
            decor = new Android.Widget.FrameLayout(context) { Visibility = ViewStates.Gone };
        }
        public Context Context { get; }
        public Window Window { get; } = new Window();
        public bool IsShowing { get; private set; }
        /// <summary>Whether the back key and a tap outside cancel the dialog.</summary>
        public bool Cancelable { get; private set; } = true;

        public void SetOnShowListener(IDialogInterfaceOnShowListener listener) { showListener = listener; }
        public void SetOnCancelListener(IDialogInterfaceOnCancelListener listener) { cancelListener = listener; }
        public void SetOnDismissListener(IDialogInterfaceOnDismissListener listener) { dismissListener = listener; }
        public virtual void SetCancelable(bool flag) { Cancelable = flag; }
        public virtual void SetContentView(View view) {
            decor.RemoveAllViews();
            if(view != null)
                decor.AddView(view);
        }
        public View FindViewById(int id) => decor.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => FindViewById(id) as T;

        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnStop() { }

        public void Show() {
            if(IsShowing)
                return;
            if(!created) {
                created = true;
                OnCreate(null);
            }
            OnStart();
            IsShowing = true;
            decor.Visibility = ViewStates.Visible;
            Android.Stubs.ScreenWindows.Opened(this);
            Post(() => showListener?.OnShow(this));
        }
        public void Dismiss() {
            if(!IsShowing)
                return;
            IsShowing = false;
            decor.Visibility = ViewStates.Gone;
            Android.Stubs.ScreenWindows.Closed(this);
            OnStop();
            Post(() => dismissListener?.OnDismiss(this));
        }
        public void Cancel() {
            Post(() => cancelListener?.OnCancel(this));
            Dismiss();
        }
        static void Post(Action message) {
            if(SynchronizationContext.Current is SynchronizationContext mainThread)
                mainThread.Post(_ => message(), null);
            else
                message();
        }
        /// <summary>What the window is called on the host's screen.</summary>
        protected virtual string ScreenName => "dialog";
        IEnumerable<string> Android.Stubs.IScreenView.ScreenLines { get { yield return $"({ScreenName}):"; } }
        bool Android.Stubs.IScreenView.ShowsContent => IsShowing;
        IEnumerable<object> Android.Stubs.IScreenView.ScreenContent => Android.Stubs.ScreenElements.In(decor);
        bool Android.Stubs.IScreenView.Act(string action, string[] words) => false;
        /// <summary>The back key while the dialog shows.</summary>
        public virtual void OnBackPressed() {
            if(Cancelable)
                Cancel();
        }
    }
}
