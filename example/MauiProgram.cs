using DevExpress.Maui;

namespace Example;

public static class MauiProgram {
    public static MauiApp CreateMauiApp() => MauiApp.CreateBuilder().UseMauiApp<App>().UseDevExpress().Build();
}

public class App : Application {
    protected override Window CreateWindow(IActivationState activationState) => new Window(new NavigationPage(new MainPage()));
}
