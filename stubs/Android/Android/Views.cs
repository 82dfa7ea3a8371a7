// Stand-in for Android.Views.View of the Android runtime: a native view that keeps its state as plain properties.
namespace Android.Views {
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public partial class View : Java.Lang.Object {
        public View(Android.Content.Context context) { Context = context; }
        public Android.Content.Context Context { get; }
        public virtual ViewStates Visibility { get; set; }
        public bool Enabled { get; set; } = true;
    }
}

namespace Android.Widget {
    public partial class FrameLayout : Android.Views.ViewGroup {
        public FrameLayout(Android.Content.Context context) : base(context) { }
    }
}
