// Stand-in for the Android.Content, Android.Content.Res and Android.App types of the Android runtime that the editors use: resources, system services, an activity's window.
namespace Android.Content {
    public partial class Context {
        public const string InputMethodService = "input_method";
        Android.Views.InputMethods.InputMethodManager inputMethodManager;
        public Android.Content.Res.Resources Resources => new Android.Content.Res.Resources(this);
        /// <summary>The only service the stand-in offers is the soft keyboard.</summary>
        public Java.Lang.Object GetSystemService(string name) =>
            name == InputMethodService ? inputMethodManager ??= new Android.Views.InputMethods.InputMethodManager() : null;
    }

}

namespace Android.Content.Res {
    public partial class Resources : Java.Lang.Object {
        readonly Android.Content.Context context;
        public Resources(Android.Content.Context context) { this.context = context; }
        public Android.Util.DisplayMetrics DisplayMetrics => new Android.Util.DisplayMetrics { Density = context.Density, ScaledDensity = context.Density };
    }
}

namespace Android.App {
    public partial class Activity {
        public Android.Views.Window Window { get; } = new Android.Views.Window();
    }
}
