/*
 * Checks the Android side of RippleEffectView. Each test builds the MAUI view and turns it into
 * its native view group through Connect. It then drives that native view with layouts and touch
 * events. Finally it reads back the view's children, background, ripple drawable state and the
 * number of Tap events raised. Content, PressedColor and AllowTap are set only on the MAUI view
 * and read only on the native view, so every case goes through the handler's mapping.
 */
using DevExpress.Maui.Editors.Internal;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui;
using Microsoft.Maui.Platform;
using Android.Views;
using NativeRipple = DevExpress.Maui.Editors.Android.Internal.DXRippleEffectViewGroup;

namespace DevExpress.Maui.Editors.Tests;

public class RippleEffectViewTests {
    /// <summary>
    /// Creating the handler with the host's context builds the native view; the cast throws if the
    /// handler's platform view is of another type.
    /// </summary>
    static NativeRipple Connect(RippleEffectView view) => (NativeRipple)view.ToHandler(Host.Context).PlatformView;

    [Fact]
    public void RippleViewShowsItsContentInsideTheNativeView() {
        var label = new Label { Text = "Milk" };
        var ripple = new RippleEffectView { Content = label, BackgroundColor = Colors.White };
        var native = Connect(ripple);
        // The native group must hold exactly one child, the label's own platform view; the tuple
        // makes the count and the identity fail together.
        Assert.Equal((1, label.Handler.PlatformView), (native.ChildCount, (object)native.GetChildAt(0)));
        // The background is the white set above as opaque ARGB, all bits set, which as an int
        // needs unchecked to compile.
        Assert.Equal(unchecked((int)0xFFFFFFFF), ((global::Android.Graphics.Drawables.ColorDrawable)native.Background).Color.ToArgb);

        var button = new Button { Text = "Bread" };
        // Replacing Content swaps the single native child rather than adding a second one, so the
        // count stays 1.
        ripple.Content = button;
        Assert.Equal((1, button.Handler.PlatformView), (native.ChildCount, (object)native.GetChildAt(0)));
    }

    [Fact]
    public void TouchShowsThePressedColourRippleAndTapsOnRelease() {
        var ripple = new RippleEffectView { Content = new Label(), PressedColor = Colors.Red, AllowTap = true };
        var native = Connect(ripple);
        int taps = 0;
        ripple.Tap += (s, e) => taps++;
        // Layout sizes the ripple drawable to the whole view, so its bounds end at 200 by 100.
        native.Layout(0, 0, 200, 100);
        Assert.Equal((200, 100), (native.RippleDrawable.Bounds.Right, native.RippleDrawable.Bounds.Bottom));

        // A Down at (30, 40) starts the ripple at that hotspot in the pressed colour, but no Tap
        // is raised until the Up.
        native.DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Down, 30, 40, 0));
        Assert.True(native.RippleDrawable.IsRippleShowing);
        Assert.Equal((unchecked((int)0xFFFF0000), 30f, 40f), (native.RippleDrawable.RippleColor.ToArgb, native.RippleDrawable.HotspotX, native.RippleDrawable.HotspotY));
        Assert.Equal(0, taps);
        native.DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Up, 30, 40, 0));
        Assert.Equal((false, 1), (native.RippleDrawable.IsRippleShowing, taps));
    }

    [Fact]
    public void WithoutAllowTapATouchNeitherRipplesNorTaps() {
        var ripple = new RippleEffectView { Content = new Label(), PressedColor = Colors.Red };
        var native = Connect(ripple);
        int taps = 0;
        ripple.Tap += (s, e) => taps++;
        native.DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Down, 1, 1, 0));
        Assert.False(native.RippleDrawable.IsRippleShowing);
        ripple.AllowTap = true;
        // Turning AllowTap on after the handler exists must reach the live native view:
        // SimulateTouch then reports true and one Tap is raised.
        Assert.True(native.SimulateTouch());
        Assert.Equal(1, taps);
    }
}
