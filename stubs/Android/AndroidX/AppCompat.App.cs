// Stand-in for AndroidX.AppCompat.App.AppCompatDelegate of AndroidX AppCompat: the app-wide night mode, kept as set.
namespace AndroidX.AppCompat.App {
    public partial class AppCompatDelegate {
        public const int ModeNightNo = 1;
        public const int ModeNightYes = 2;

        public static int DefaultNightMode { get; set; } = ModeNightNo;
    }
}
