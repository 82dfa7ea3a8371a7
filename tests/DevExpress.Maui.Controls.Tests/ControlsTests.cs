/*
 * Tests map SimpleButton and ShimmerView to their native Android views through the shared context
 * in PopupTests, act on the native side and check the MAUI side.
 */
using System.Collections.Generic;
using Android.Views;
using DevExpress.Android.Editors;
using DevExpress.Maui.Core.Android.Internal;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Platform;
using NativeButton = DevExpress.Android.Editors.SimpleButton;

namespace DevExpress.Maui.Controls.Tests;

public class ControlsTests {
    [Fact]
    public void ButtonTapPressesReleasesAndClicks() {
        var button = new SimpleButton { Text = "Save", FontSize = 20 };
        var native = (NativeButton)button.ToHandler(PopupTests.context).PlatformView;
        var events = new List<string>();
        button.Pressed += (s, e) => events.Add("Pressed");
        button.Released += (s, e) => events.Add("Released");
        button.Clicked += (s, e) => events.Add("Clicked");
        Assert.Equal("Save", native.Text);
        Assert.Equal(20f, native.TextSize);
        // Obtain takes down time, event time, action, x, y and meta state. A Down sets IsPressed,
        // and the following Up raises Released before Clicked.
        native.DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Down, 0, 0, 0));
        Assert.True(button.IsPressed);
        native.DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Up, 0, 0, 0));
        Assert.Equal(new[] { "Pressed", "Released", "Clicked" }, events);

        // A disabled button ignores the Down, so it never becomes pressed.
        button.IsEnabled = false;
        native.DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Down, 0, 0, 0));
        Assert.False(button.IsPressed);
    }

    [Fact]
    public void ShimmerShowsLoadingViewUntilLoaded() {
        var content = new SimpleButton();
        var shimmer = new ShimmerView { Content = content, LoadingView = new SimpleButton() };
        var native = (DXShimmerView)shimmer.ToHandler(PopupTests.context).PlatformView;
        // Loading starts true, with the loading view as the only child; clearing IsLoading
        // replaces it with the content, still leaving one child.
        Assert.True(native.Loading);
        Assert.Same(shimmer.LoadingView, ((DXViewContainer)native.GetChildAt(0)).Element);
        shimmer.IsLoading = false;
        Assert.Equal(1, native.ChildCount);
        Assert.Same(content, ((DXViewContainer)native.GetChildAt(0)).Element);
    }
}
