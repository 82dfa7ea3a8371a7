/*
 * Tests map DXImage to an Android ImageView and check that its source and tint reach the native
 * view.
 */
using Android.Graphics;
using Android.Widget;
using DevExpress.Maui.Controls;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Hosting;
using Microsoft.Maui.Platform;

namespace DevExpress.Maui.Controls.Tests;

public class ImageTests {
    static ImageView Create(DXImage image) {
        // The Android layer's image mapping comes with its handlers, as the app's start registers them.
        AndroidHandlers.Register(MauiApp.CreateBuilder().Build().Services.GetRequiredService<IMauiHandlersFactory>());
        // The handler is created in the shared context from PopupTests, and the image view is its
        // platform view.
        image.ToHandler(PopupTests.context);
        return (ImageView)image.Handler.PlatformView;
    }

    [Fact]
    public void SourceAndTintReachTheImageView() {
        var image = new DXImage { Source = "box.png", TintColor = Microsoft.Maui.Graphics.Colors.Red };
        var view = Create(image);
        Assert.Equal("box.png", ((FileImageSource)((ImageSourceDrawable)view.Drawable).Source).File);
        // The tint is applied as an SrcIn color filter, shown here as ARGB hex, and it follows
        // later changes to TintColor.
        Assert.Equal("#FFFF0000", view.ColorFilterColor.ToString());
        Assert.Equal(PorterDuff.Mode.SrcIn, view.ColorFilterMode);
        image.TintColor = Microsoft.Maui.Graphics.Colors.Blue;
        Assert.Equal("#FF0000FF", view.ColorFilterColor.ToString());
    }

    [Fact]
    public void ClearedTintKeepsTheLastFilter() {
        var image = new DXImage { TintColor = Microsoft.Maui.Graphics.Colors.Red };
        var view = Create(image);
        // Setting the tint back to null leaves the red filter in place rather than removing it.
        image.TintColor = null;
        Assert.Equal("#FFFF0000", view.ColorFilterColor.ToString());
    }
}
