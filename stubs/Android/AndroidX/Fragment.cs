// Stand-in for AndroidX Fragment: FragmentActivity and its support FragmentManager, through which native views show
// their dialog fragments (the vendor's date and time pickers).
namespace AndroidX.Fragment.App {
    public partial class FragmentManager : Java.Lang.Object { }

    public partial class FragmentActivity : Android.App.Activity {
        public FragmentManager SupportFragmentManager { get; } = new FragmentManager();
    }
}
