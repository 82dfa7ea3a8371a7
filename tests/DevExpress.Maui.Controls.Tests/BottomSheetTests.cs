/*
 * Tests drive BottomSheet through the DXBottomSheetDialog its Android handler builds, checking how
 * State, swipes, the back key and close calls move both the dialog and the sheet. The dialog's
 * show, cancel and dismiss listeners are reached through messages posted to the
 * SynchronizationContext. So each test installs MessageQueue and calls RunAll wherever those
 * messages must be delivered. StateChanged is logged as "old>new", letting each test check the
 * full order of state changes.
 */
using System.Collections.Generic;
using System.Threading;
using DevExpress.Maui.Controls.Internal;
using DevExpress.Maui.Core.Android.Internal;
using Google.Android.Material.BottomSheet;
using Microsoft.Maui.Platform;

namespace DevExpress.Maui.Controls.Tests;

public class BottomSheetTests {
    // The main thread's message queue: the dialog's listeners hear of show, cancel and dismiss through it.
    readonly MessageQueue messages = new();

    (BottomSheet sheet, DXBottomSheetDialog dialog, List<string> events) Create() {
        // Installed before the handler is built, so that whatever the sheet and dialog post lands
        // in this test's queue.
        SynchronizationContext.SetSynchronizationContext(messages);
        var sheet = new BottomSheet { Content = new SimpleButton { Text = "OK" } };
        sheet.ToHandler(PopupTests.context);
        var events = new List<string>();
        sheet.StateChanged += (s, e) => events.Add($"{e.OldValue}>{e.NewValue}");
        // The dialog is read from the handler right after ToHandler, and later state changes act
        // on this same instance.
        return (sheet, ((BottomSheetHandler)sheet.Handler).BottomSheetDialog, events);
    }

    [Fact]
    public void StateShowsAndHidesTheDialogWithItsContent() {
        var (sheet, dialog, events) = Create();
        Assert.False(dialog.IsShowing);
        // Setting State shows the dialog at once, without RunAll; the content's container is the
        // first child of the grabber layout.
        sheet.State = BottomSheetState.HalfExpanded;
        Assert.True(dialog.IsShowing);
        var content = (DXViewContainer)dialog.grabberLayout.GetChildAt(0);
        Assert.Same(sheet.Content, content.Element);
        Assert.True(content.IsShownOnScreen);
        sheet.State = BottomSheetState.FullExpanded;
        Assert.Equal(BottomSheetBehavior.StateExpanded, dialog.Behavior.State);
        // The returned task completes only after the queued dismiss message runs, which is why
        // RunAll comes before the checks.
        var closed = sheet.CloseAsync();
        messages.RunAll();
        Assert.True(closed.IsCompleted);
        Assert.False(dialog.IsShowing);
        Assert.False(content.IsShownOnScreen);
        Assert.Equal(new[] { "Hidden>HalfExpanded", "HalfExpanded>FullExpanded", "FullExpanded>Hidden" }, events);
    }

    [Fact]
    public void SwipeDownWritesHiddenBack() {
        var (sheet, dialog, events) = Create();
        sheet.State = BottomSheetState.FullExpanded;
        messages.RunAll();
        // Setting the behavior's state as a swipe-down would writes Hidden back to the sheet and
        // closes the dialog, without RunAll.
        dialog.Behavior.State = BottomSheetBehavior.StateHidden;
        Assert.Equal(BottomSheetState.Hidden, sheet.State);
        Assert.False(dialog.IsShowing);
        Assert.Equal(new[] { "Hidden>FullExpanded", "FullExpanded>Hidden" }, events);
    }

    [Fact]
    public void WithoutAllowDismissOnlyStateHides() {
        var (sheet, dialog, events) = Create();
        // With AllowDismiss false, neither the back key nor the behavior going hidden closes the
        // dialog or logs a change; only setting State does.
        sheet.AllowDismiss = false;
        sheet.State = BottomSheetState.HalfExpanded;
        messages.RunAll();
        dialog.OnBackPressed();
        dialog.Behavior.State = BottomSheetBehavior.StateHidden;
        Assert.True(dialog.IsShowing);
        sheet.State = BottomSheetState.Hidden;
        Assert.False(dialog.IsShowing);
        Assert.Equal(new[] { "Hidden>HalfExpanded", "HalfExpanded>Hidden" }, events);
    }

    [Fact]
    public void BackKeyCancelsAndCompletesClose() {
        var (sheet, dialog, events) = Create();
        // AllowedState FullExpanded turns a HalfExpanded request into FullExpanded, as the first
        // logged change shows.
        sheet.AllowedState = BottomSheetAllowedState.FullExpanded;
        sheet.State = BottomSheetState.HalfExpanded;
        Assert.Equal(BottomSheetState.FullExpanded, sheet.State);
        bool closed = false;
        // Close runs its callback only once the dismiss message has been delivered.
        sheet.Close(() => closed = true);
        messages.RunAll();
        Assert.True(closed);
        sheet.State = BottomSheetState.FullExpanded;
        messages.RunAll();
        // The back key cancels the dialog; after RunAll the sheet is Hidden and the log ends with
        // a second FullExpanded>Hidden.
        dialog.OnBackPressed();
        messages.RunAll();
        Assert.Equal(BottomSheetState.Hidden, sheet.State);
        Assert.False(dialog.IsShowing);
        Assert.Equal(new[] { "Hidden>FullExpanded", "FullExpanded>Hidden", "Hidden>FullExpanded", "FullExpanded>Hidden" }, events);
    }

    /// <summary>
    /// Post only enqueues, while Send is not overridden, so the base class runs it at once. RunAll
    /// loops until the queue is empty, so messages posted while it runs are delivered in the same
    /// call.
    /// </summary>
    sealed class MessageQueue : SynchronizationContext {
        readonly Queue<(SendOrPostCallback, object)> queue = new();
        public override void Post(SendOrPostCallback d, object state) => queue.Enqueue((d, state));
        public void RunAll() {
            while(queue.TryDequeue(out var message))
                message.Item1(message.Item2);
        }
    }
}
