// Stand-in for the vendor's native dropdown container (DevExpress.Android.Editors.Dropdown): it keeps its settings and
// open state, and asks and tells its listeners as the native container does when it is told to open or close.
// While open it is a window over the page on the host's screen, showing its content.
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using DevExpress.Android.Editors.Dropdown.Utils;

namespace DevExpress.Android.Editors.Dropdown {
    public enum DXPlacement { Left, Top, Right, Bottom, Center }
    public enum DXDropdownHorizontalAlignment { Default, Left, Center, Right, Stretch }
    public enum DXDropdownVerticalAlignment { Default, Top, Center, Bottom }

    /// <summary>
    /// Shows its content view over the screen while open. Opening asks DropdownWillOpen, closing asks
    /// DropdownWillClose; a refused request leaves the state as it was and reports it to the coerce listener.
    /// Animations run at once here (no frames to draw), between the request and the Opened/Closed call.
    /// </summary>
    public partial class DXDropdownContainer : Java.Lang.Object, global::Android.Stubs.IScreenView {
        public interface IDropdownListener {
            bool DropdownWillOpen();
            void DropdownOpened();
            bool DropdownWillClose();
            void DropdownClosed();
            void DropdownResized();
        }
        public interface IDropdownAnimationListener {
            void OpeningAnimationWillStart();
            void OpeningAnimationComplete();
            void ClosingAnimationWillStart();
            void ClosingAnimationComplete();
        }
        public interface ICoerceValueListener {
            void CoerceIsDropdownOpen();
        }

        bool dropdownOpen;
        global::Android.Views.View contentView;

        public DXDropdownContainer(Context context) { Context = context; }
        public Context Context { get; }

        public IDropdownListener OnActionlistener { get; set; }
        public IDropdownAnimationListener AnimationListener { get; set; }
        public ICoerceValueListener CoerceListener { get; set; }

        public bool DropdownOpen {
            get => dropdownOpen;
            set {
                if(value == dropdownOpen)
                    return;
                if(value) Open(); else Close();
            }
        }
        /// <summary>The view shown while the dropdown is open; it is hidden while closed.</summary>
        public global::Android.Views.View ContentView {
            get => contentView;
            set {
                contentView = value;
                UpdateContentVisibility();
            }
        }
        public global::Android.Views.View PlacementTarget { get; set; }
        public DXPlacement Placement { get; set; } = DXPlacement.Bottom;
        public DXDropdownHorizontalAlignment HorizontalAlignment { get; set; }
        public DXDropdownVerticalAlignment VerticalAlignment { get; set; }
        public int PlacementVerticalThreshold { get; set; }
        public int PlacementHorizontalThreshold { get; set; }
        public int MinHeight { get; set; }
        public int MinWidth { get; set; }
        public float CornerRadius { get; set; }
        public global::Android.Graphics.Color ShadowColor { get; set; }
        public int ShadowRadius { get; set; }
        public Offset ShadowOffset { get; set; }
        public global::Android.Graphics.Color ScrimColor { get; set; }
        public global::Android.Graphics.Color BackgroundColor { get; set; }
        public global::Android.Graphics.Rect Margin { get; set; } = new global::Android.Graphics.Rect();
        public long AnimationDuration { get; set; }
        public bool AllowAnimation { get; set; } = true;
        public bool AllowShadow { get; set; } = true;
        public bool AllowScrim { get; set; }
        public bool CloseOnScrimTap { get; set; }
        public bool LayoutFixed { get; set; }

        void Open() {
            if(OnActionlistener != null && !OnActionlistener.DropdownWillOpen()) {
                CoerceListener?.CoerceIsDropdownOpen();
                return;
            }
            dropdownOpen = true;
            UpdateContentVisibility();
            global::Android.Stubs.ScreenWindows.Opened(this);
            if(AllowAnimation) {
                AnimationListener?.OpeningAnimationWillStart();
                AnimationListener?.OpeningAnimationComplete();
            }
            OnActionlistener?.DropdownOpened();
        }
        void Close() {
            if(OnActionlistener != null && !OnActionlistener.DropdownWillClose()) {
                CoerceListener?.CoerceIsDropdownOpen();
                return;
            }
            if(AllowAnimation) {
                AnimationListener?.ClosingAnimationWillStart();
                AnimationListener?.ClosingAnimationComplete();
            }
            dropdownOpen = false;
            UpdateContentVisibility();
            global::Android.Stubs.ScreenWindows.Closed(this);
            OnActionlistener?.DropdownClosed();
        }
        void UpdateContentVisibility() {
            if(contentView != null)
                contentView.Visibility = dropdownOpen ? global::Android.Views.ViewStates.Visible : global::Android.Views.ViewStates.Gone;
        }

        /// <summary>Drops the window without asking or telling anyone, as when the owner goes away.</summary>
        public void ReleaseResources() {
            dropdownOpen = false;
            contentView = null;
            PlacementTarget = null;
            global::Android.Stubs.ScreenWindows.Closed(this);
        }

        IEnumerable<string> global::Android.Stubs.IScreenView.ScreenLines { get { yield return "(popup):"; } }
        bool global::Android.Stubs.IScreenView.ShowsContent => dropdownOpen;
        IEnumerable<object> global::Android.Stubs.IScreenView.ScreenContent => global::Android.Stubs.ScreenElements.In(contentView);
        bool global::Android.Stubs.IScreenView.Act(string action, string[] words) => false;
    }
}

namespace DevExpress.Android.Editors.Dropdown.Utils {
    /// <summary>A shift in pixels.</summary>
    public partial struct Offset {
        public Offset(int x, int y) { X = x; Y = y; }
        public int X { get; }
        public int Y { get; }
    }
    /// <summary>A rectangle in pixels: position and size.</summary>
    public partial struct Rectangle {
        public Rectangle(int x, int y, int width, int height) { X = x; Y = y; Width = width; Height = height; }
        public int X { get; }
        public int Y { get; }
        public int Width { get; }
        public int Height { get; }
    }
}
