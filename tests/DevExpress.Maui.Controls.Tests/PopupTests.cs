/*
 * Tests drive DXPopup through its handler's DXDropdownContainer: IsOpen opens and closes the
 * dropdown, and handlers of Opening and Closing can cancel the change. The static context built
 * here, with an inline dispatcher and UseDevExpress registration, is shared by the other test
 * classes in this assembly. Create logs the four popup events in the order they are raised.
 */
using System;
using System.Collections.Generic;
using DevExpress.Android.Editors.Dropdown;
using DevExpress.Maui;
using DevExpress.Maui.Controls;
using DevExpress.Maui.Controls.Internal;
using DevExpress.Maui.Core.Android.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Hosting;
using Microsoft.Maui.Platform;

namespace DevExpress.Maui.Controls.Tests;

public class PopupTests {
    /// <summary>
    /// Built once, on first use of PopupTests; CreateContext sets the dispatcher provider before it
    /// builds the app.
    /// </summary>
    internal static readonly IMauiContext context = CreateContext();

    static IMauiContext CreateContext() {
        DispatcherProvider.SetCurrent(new InlineDispatcherProvider());
        // UseDevExpress registers the handlers that ToHandler finds through the context's
        // services.
        var app = MauiApp.CreateBuilder().UseDevExpress().Build();
        return new MauiContext(app.Services);
    }

    static (DXPopup popup, DXDropdownContainer dropdown, List<string> events) Create() {
        var popup = new DXPopup { Content = new SimpleButton { Text = "OK" }, Placement = DevExpress.Maui.Core.Placement.Center };
        popup.ToHandler(context);
        var handler = (DXPopupHandler)popup.Handler;
        var events = new List<string>();
        popup.Opening += (s, e) => events.Add("Opening");
        popup.Opened += (s, e) => events.Add("Opened");
        popup.Closing += (s, e) => events.Add("Closing");
        popup.Closed += (s, e) => events.Add("Closed");
        return (popup, handler.DropDownContainer, events);
    }

    [Fact]
    public void IsOpenOpensAndClosesTheDropdownWithItsContent() {
        var (popup, dropdown, events) = Create();
        // With no styling set, Center placement maps to DXPlacement.Center, and the dropdown gets
        // a corner radius of 28 and this background color.
        Assert.Equal(DXPlacement.Center, dropdown.Placement);
        Assert.Equal(28f, dropdown.CornerRadius);
        Assert.Equal("#FFF3EDF7", dropdown.BackgroundColor.ToString());
        popup.IsOpen = true;
        // Opening puts the popup's content in a DXViewContainer as the dropdown's content view,
        // with the native button as its first child.
        Assert.True(dropdown.DropdownOpen);
        var content = (DXViewContainer)dropdown.ContentView;
        Assert.Same(popup.Content, content.Element);
        Assert.Equal("OK", ((DevExpress.Android.Editors.SimpleButton)content.GetChildAt(0)).Text);
        popup.IsOpen = false;
        Assert.False(dropdown.DropdownOpen);
        Assert.Equal(new[] { "Opening", "Opened", "Closing", "Closed" }, events);
    }

    [Fact]
    public void CancelledOpeningKeepsThePopupClosed() {
        var (popup, dropdown, events) = Create();
        popup.Opening += (s, e) => e.Cancel = true;
        popup.IsOpen = true;
        // Cancelling Opening sets IsOpen back to false, and Opened is never raised.
        Assert.False(popup.IsOpen);
        Assert.False(dropdown.DropdownOpen);
        Assert.Equal(new[] { "Opening" }, events);
    }

    [Fact]
    public void CancelledClosingKeepsThePopupOpen() {
        var (popup, dropdown, events) = Create();
        popup.Closing += (s, e) => e.Cancel = true;
        popup.IsOpen = true;
        popup.IsOpen = false;
        // Cancelling Closing keeps IsOpen true and the dropdown open, and Closed is never raised.
        Assert.True(popup.IsOpen);
        Assert.True(dropdown.DropdownOpen);
        Assert.Equal(new[] { "Opening", "Opened", "Closing" }, events);
    }

    /// <summary>
    /// This is the same inline dispatcher as in the collection view tests: actions run at once,
    /// delays are ignored and timers throw.
    /// </summary>
    sealed class InlineDispatcherProvider : IDispatcherProvider, IDispatcher {
        public IDispatcher GetForCurrentThread() => this;
        public bool IsDispatchRequired => false;
        public bool Dispatch(Action action) { action(); return true; }
        public bool DispatchDelayed(TimeSpan delay, Action action) { action(); return true; }
        public IDispatcherTimer CreateTimer() => throw new NotSupportedException();
    }
}
