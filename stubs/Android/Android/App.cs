// Stand-in for the Android.App, Android.OS and Android.Content.PM types of the Android runtime (Mono.Android) that the app's start uses:
// the application and activity classes with their manifest attributes, and the lifecycle calls Android makes on them.
using System;
using Android.Runtime;

namespace Android.Content {
    public partial class Context {
        public Context() { }
        protected Context(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}

namespace Android.App {
    public partial class Application {
        public Application() { }
        protected Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        /// <summary>Called once when the process starts, before any activity.</summary>
        public virtual void OnCreate() { }
    }

    /// <summary>A screen of the app. Android calls its lifecycle methods; the host does it here through the Perform methods.</summary>
    public partial class Activity {
        public bool IsFinishing { get; private set; }
        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        /// <summary>The back key: without an override the activity finishes.</summary>
        public virtual void OnBackPressed() { Finish(); }
        public void Finish() {
            if(IsFinishing)
                return;
            IsFinishing = true;
            OnPause();
            OnStop();
            OnDestroy();
        }
        public void PerformCreate(Android.OS.Bundle savedInstanceState) { OnCreate(savedInstanceState); OnStart(); OnResume(); }
    }

    /// <summary>Marks the application class in the manifest.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class ApplicationAttribute : Attribute {
        public string Label { get; set; }
        public string Theme { get; set; }
    }

    /// <summary>Marks an activity in the manifest; MainLauncher makes it the one the launcher starts.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class ActivityAttribute : Attribute {
        public string Label { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }
}

namespace Android.OS {
    /// <summary>The saved state handed to an activity; a plain key-value map here.</summary>
    public partial class Bundle : Java.Lang.Object {
        public System.Collections.Generic.Dictionary<string, object> Values { get; } = new();
    }
}

namespace Android.Content.PM {
    /// <summary>Configuration changes an activity handles itself (android:configChanges).</summary>
    [Flags]
    public enum ConfigChanges {
        Mcc = 1, Mnc = 2, Locale = 4, Touchscreen = 8, Keyboard = 16, KeyboardHidden = 32, Navigation = 64, Orientation = 128,
        ScreenLayout = 256, UiMode = 512, ScreenSize = 1024, SmallestScreenSize = 2048, LayoutDirection = 8192, FontScale = 1073741824,
        Density = 4096
    }
}
