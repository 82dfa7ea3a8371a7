// Stand-in for AndroidX.AppCompat.App.AppCompatActivity of the AndroidX libraries.
namespace AndroidX.AppCompat.App {
    public partial class AppCompatActivity : Android.App.Activity { }
}
