using System;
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
    protected override MauiApp CreateMauiApp() => MauiApp.CreateBuilder().UseMauiApp<TestApp>().Build();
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
    async void OnNext(object sender, EventArgs e) => await Navigation.PushAsync(new ContentPage { Title = "Next" });
}
