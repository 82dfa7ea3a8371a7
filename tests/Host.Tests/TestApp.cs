using System;
using System.Collections.Generic;
using Android.Stubs;
using DevExpress.Maui;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Platform;
using Android.App;
using Android.Runtime;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Hosting;
using Microsoft.Maui.Hosting;
using Microsoft.Maui.Storage;

namespace Host.Tests;

/// <summary>A tiny app started as the host starts ZenviRio's MainApplication.</summary>
[Application]
public class TestApplication : MauiApplication {
    public TestApplication(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership) { }
    protected override MauiApp CreateMauiApp()
        => MauiApp.CreateBuilder().UseMauiApp<TestApp>().UseDevExpress().ConfigureMauiHandlers(h => h.AddHandler<Counter, CounterHandler>()).Build();
}

[Activity(MainLauncher = true)]
public class TestActivity : MauiAppCompatActivity { }

public class TestApp : Microsoft.Maui.Controls.Application {
    public TestApp() { MainPage = new NavigationPage(new TestPage()); }
}

public partial class TestPage : ContentPage {
    int taps;
    public TestPage() { InitializeComponent(); }
    void OnTap(object sender, EventArgs e) {
        lblCount.Text = $"{++taps} taps";
        Preferences.Set("taps", taps);
    }
    async void OnAsk(object sender, EventArgs e) => lblCount.Text = await DisplayAlert("Sure?", "Go on", "Yes", "No") ? "yes" : "no";
    void OnOpen(object sender, EventArgs e) => PopupInfo.IsOpen = true;
    void OnClose(object sender, EventArgs e) => PopupInfo.IsOpen = false;
    void OnCounted(object sender, EventArgs e) => lblCount.Text = "counted";
    async void OnNext(object sender, EventArgs e) => await Navigation.PushAsync(new ContentPage { Title = "Next" });
}

/// <summary>A control of a part, whose native stand-in view shows and acts for itself on the host's screen.</summary>
public class Counter : View {
    public event EventHandler Tapped;
    internal void SendTapped() => Tapped?.Invoke(this, EventArgs.Empty);
}

class CounterHandler : ViewHandler<Counter, NativeCounter> {
    public CounterHandler() : base(new PropertyMapper<Counter, CounterHandler>()) { }
    protected override NativeCounter CreatePlatformView() => new NativeCounter(MauiContext.Context) { Clicked = VirtualView.SendTapped };
}

class NativeCounter : Android.Views.View, IScreenView {
    public NativeCounter(Android.Content.Context context) : base(context) { }
    public Action Clicked;
    public IEnumerable<string> ScreenLines => new[] { $"(counter on {Context.GetType().Name})" };
    public bool ShowsContent => true;
    public bool Act(string action, string[] words) {
        if(action == "tap")
            Clicked();
        return action == "tap";
    }
}
