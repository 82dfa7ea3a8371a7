// Stand-in for the Android activity chain of the Android runtime and AndroidX: ContextWrapper, Activity, AppCompatActivity.
namespace Android.Content {
    public partial class ContextWrapper : Context {
        public ContextWrapper(Context baseContext) { BaseContext = baseContext; }
        public Context BaseContext { get; }
    }
}

namespace Android.App {
    public partial class Activity : Android.Content.ContextWrapper {
        public Activity() : base(null) { }
    }
}

namespace AndroidX.AppCompat.App {
    public partial class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity { }
}
