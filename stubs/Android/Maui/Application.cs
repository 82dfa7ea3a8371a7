// Stand-in for MAUI's Android application layer (Microsoft.Maui.MauiApplication and MauiAppCompatActivity):
// the application builds the MauiApp and its IApplication when Android creates it; the activity creates the window.
using System;
using Android.OS;
using Android.Runtime;
using AndroidX.AppCompat.App;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Hosting;
using Microsoft.Maui.Platform;

namespace Microsoft.Maui {
    public abstract partial class MauiApplication : global::Android.App.Application, IPlatformApplication {
        protected MauiApplication(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership) { }

        protected abstract MauiApp CreateMauiApp();

        public static MauiApplication Current { get; private set; }
        public IServiceProvider Services { get; protected set; }
        public IApplication Application { get; protected set; }

        /// <summary>Builds the MauiApp, gives MAUI's own elements the Android layer's handlers and creates the IApplication.</summary>
        public override void OnCreate() {
            var mauiApp = CreateMauiApp();
            AndroidHandlers.Register(mauiApp.Services.GetRequiredService<IMauiHandlersFactory>());
            var rootContext = new MauiContext(mauiApp.Services);
            Services = rootContext.Services;
            Current = this;
            IPlatformApplication.Current = this;
            Application = Services.GetRequiredService<IApplication>();
            this.SetApplicationHandler(Application, rootContext);
            base.OnCreate();
        }
    }

    /// <summary>The activity that shows the app's window and passes its lifecycle and back key to it.</summary>
    public partial class MauiAppCompatActivity : AppCompatActivity {
        public IWindow Window { get; private set; }

        protected override void OnCreate(Bundle savedInstanceState) {
            base.OnCreate(savedInstanceState);
            var platformApplication = IPlatformApplication.Current;
            var mauiContext = new MauiContext(new ActivityServices(platformApplication.Services, this));
            Window = platformApplication.Application.CreateWindow(new ActivationState(mauiContext));
            this.SetWindowHandler(Window, mauiContext);
            Window.Created();
        }
        protected override void OnResume() {
            base.OnResume();
            Window.Resumed();
            Window.Activated();
        }
        protected override void OnPause() {
            Window.Deactivated();
            base.OnPause();
        }
        protected override void OnStop() {
            Window.Stopped();
            base.OnStop();
        }
        protected override void OnDestroy() {
            Window.Destroying();
            base.OnDestroy();
        }
        /// <summary>The window's pages take the back key first; when none does, the activity finishes.</summary>
        public override void OnBackPressed() {
            if(!Window.BackButtonClicked())
                base.OnBackPressed();
        }
    }
}
