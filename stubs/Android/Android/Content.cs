// Stand-in for Android.Content.Context of the Android runtime: one screen density for the whole app.
namespace Android.Content {
    public partial class Context : Java.Lang.Object {
        /// <summary>Pixels per device-independent unit, as a phone of 160 dpi would have.</summary>
        public float Density { get; set; } = 1f;
    }
}

namespace Android.App {
    public partial class Application : Android.Content.Context {
        public static Android.Content.Context Context { get; } = new Application();
    }
}
