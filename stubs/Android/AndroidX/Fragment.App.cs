// Stand-in for AndroidX Fragment (AndroidX.Fragment.App): the activity that has a fragment manager, and the manager.
namespace AndroidX.Fragment.App {
    public partial class FragmentManager : Java.Lang.Object { }

    public partial class FragmentActivity : Android.App.Activity {
        public FragmentManager SupportFragmentManager { get; } = new FragmentManager();
    }
}
