// Stand-in for AndroidX.AppCompat.App (AppCompatActivity, AppCompatDelegate) of the AndroidX libraries: the activity base and the app-wide night mode, kept as state.
namespace AndroidX.AppCompat.App {
    public partial class AppCompatActivity : global::Android.App.Activity {
    }

    public static partial class AppCompatDelegate {
        public const int ModeNightFollowSystem = -1;
        public const int ModeNightUnspecified = -100;
        public const int ModeNightAuto = 0;
        public const int ModeNightAutoTime = 0;
        public const int ModeNightNo = 1;
        public const int ModeNightYes = 2;
        public const int ModeNightAutoBattery = 3;
        /// <summary>The night mode of every activity of the app.</summary>
        public static int DefaultNightMode { get; set; } = ModeNightFollowSystem;
    }
}
