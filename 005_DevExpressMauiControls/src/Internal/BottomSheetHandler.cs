/*
 * Connects a cross-platform bottom sheet element to an Android DXBottomSheetDialog that the
 * handler owns, while the layout gets only an invisible EmptyView. Property changes are sorted
 * into four update groups: content, appearance, behavior and layout. InitializeProperties applies
 * all four when the handler connects and again whenever the dialog is rebuilt. State moves both
 * ways. UpdateBottomSheetState pushes the element's State to the dialog, and the dialog reports
 * drags, cancels and dismissals back through the IDialogLifeCycleListener callbacks. Those
 * callbacks rewrite the element's State and complete any pending close request. DisconnectHandler
 * releases the dialog and drops both subscriptions.
 */
using System.Threading.Tasks;
using System;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;
using DevExpress.Android.Editors;
using DevExpress.Android.Navigation;
using DevExpress.Maui.Controls;
using DevExpress.Maui.Controls.Android.Internal;
using DevExpress.Maui.Controls.Internal;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Platform;
using Android.Graphics.Drawables;
using DevExpress.Android.Navigation.Tabs.Models;
using DevExpress.Android.Navigation.Tabs;
using DevExpress.Maui.Core.Android.Internal;
using BottomSheetBehavior = Google.Android.Material.BottomSheet.BottomSheetBehavior;

namespace DevExpress.Maui.Controls.Internal {
    /// <summary>
    /// Maps properties and methods of the BottomSheet element to the control members.
    /// </summary>
    public class BottomSheetHandler : DXViewHandler<BottomSheet, View>, IDialogLifeCycleListener {
        /// <summary>
        /// Created in CreateNativeView, replaced in OrientationChanged when the dialog is not
        /// showing, and set to null after DisconnectHandler, so other members must not run after
        /// disconnect.
        /// </summary>
        internal DXBottomSheetDialog BottomSheetDialog { get; private set; }
        protected override View CreateNativeView() {
            BottomSheetDialog = new DXBottomSheetDialog(Context, this);
            // The returned view is zero-sized and gone, so the element takes no room in the page
            // layout; everything visible lives in the dialog window.
            return new EmptyView(Context);
        }
        /// <summary>
        /// Subscription token from ON.OrientationChanged; it is disposed in DisconnectHandler so
        /// rotations stop reaching a disconnected handler.
        /// </summary>
        IDisposable ? orientationChangedHandler;
        protected override void ConnectHandler(View nativeView) {
            base.ConnectHandler(nativeView);
            // Properties are pushed before the event subscriptions, so the dialog is fully
            // configured before any invalidation or orientation callback can touch it.
            InitializeProperties();
            VirtualView.InvalidateView += OnInvalidateView;
            orientationChangedHandler = ON.OrientationChanged<BottomSheet>(VirtualView, OrientationChanged);
        }
        protected override void DisconnectHandler(View nativeView) {
            // The dialog is released before its reference is dropped, so no dialog stays alive
            // after the handler lets go of it.
            BottomSheetDialog.Release();
            BottomSheetDialog = null;
            VirtualView.InvalidateView -= OnInvalidateView;
            orientationChangedHandler.Dispose();
            base.DisconnectHandler(nativeView);
        }
        /// <summary>
        /// Each recognized property refreshes only its own group on the dialog before the base
        /// mapper runs. A content change also reapplies appearance. Unlisted properties go only to
        /// base.UpdateValue.
        /// </summary>
        public override void UpdateValue(string property) {
            switch(property) {
                case nameof(BottomSheet.Content):
                    UpdateDialogContent();
                    UpdateAppearance();
                    break;
                case nameof(BottomSheet.GrabberColor):
                case nameof(BottomSheet.CornerRadius):
                case nameof(BottomSheet.BackgroundColor):
                case nameof(BottomSheet.ShowGrabber):
                    UpdateAppearance();
                    break;
                case nameof(BottomSheet.IsModal):
                case nameof(BottomSheet.AllowDismiss):
                case nameof(BottomSheet.AllowedState):
                case nameof(BottomSheet.HalfExpandedRatio):
                    UpdateBehavior();
                    break;
                case nameof(BottomSheet.Padding):
                    UpdateLayout();
                    break;
            }
            base.UpdateValue(property);
        }
        /// <summary>
        /// Reapplies only the appearance values read from ActualAppearance; behavior and padding
        /// are not reread on invalidation.
        /// </summary>
        void OnInvalidateView(object sender, DXViewInvalidateEventArgs e) {
            UpdateAppearance();
        }
        void InitializeProperties() {
            UpdateDialogContent();
            UpdateAppearance();
            UpdateBehavior();
            UpdateLayout();
        }
        /// <summary>
        /// Each call wraps the content in a new DXViewContainer; a null Content clears the dialog's
        /// content instead.
        /// </summary>
        void UpdateDialogContent() {
            if(VirtualView.Content == null) {
                BottomSheetDialog.Content = null;
                return;
            }
            BottomSheetDialog.Content = new DXViewContainer(Context, VirtualView.Content);
        }
        void UpdateAppearance() {
            BottomSheetDialog.BackgroundColor = VirtualView.ActualAppearance.BackgroundColor.ToAndroidColor();
            BottomSheetDialog.GrabberColor = VirtualView.ActualAppearance.GrabberColor.ToAndroidColor();
            // Context.ToPixels turns the corner radius from device-independent units into pixels
            // before it reaches the dialog.
            BottomSheetDialog.CornerRadius = Context.ToPixels(VirtualView.ActualAppearance.CornerRadius);
            BottomSheetDialog.ShowGrabber = VirtualView.ShowGrabber;
        }
        /// <summary>
        /// The switch reads the element's current State, not newState. RaiseStateChanged fires only
        /// when SetDialogState returns true, so a rejected change raises no event. For example,
        /// State HalfExpanded maps to StateHalfExpanded.
        /// </summary>
        internal void UpdateBottomSheetState(BottomSheetState oldState, BottomSheetState newState) {
            switch(VirtualView.State) {
                case BottomSheetState.FullExpanded:
                    if(BottomSheetDialog.SetDialogState(BottomSheetBehavior.StateExpanded))
                        VirtualView.RaiseStateChanged(oldState, newState);
                    break;
                case BottomSheetState.HalfExpanded:
                    if(BottomSheetDialog.SetDialogState(BottomSheetBehavior.StateHalfExpanded))
                        VirtualView.RaiseStateChanged(oldState, newState);
                    break;
                case BottomSheetState.Hidden:
                    if(BottomSheetDialog.SetDialogState(BottomSheetBehavior.StateHidden))
                        VirtualView.RaiseStateChanged(oldState, newState);
                    break;
            }
        }
        /// <summary>
        /// Holds one pending close callback; a second Close before the dismissal overwrites the
        /// first.
        /// </summary>
        Action? bottomSheetDismissedHandler;
        /// <summary>
        /// Hiding happens through the State property, and the stored callback runs later, from
        /// OnDismiss, when the dialog reports its dismissal.
        /// </summary>
        internal void Close(Action? completionHandler = null) {
            bottomSheetDismissedHandler = completionHandler;
            VirtualView.State = BottomSheetState.Hidden;
        }
        TaskCompletionSource? bottomSheetDismissedCompletionSource;
        /// <summary>
        /// The returned task completes from OnDismiss, not when State is assigned.
        /// </summary>
        internal Task CloseAsync() {
            bottomSheetDismissedCompletionSource = new TaskCompletionSource();
            VirtualView.State = BottomSheetState.Hidden;
            return bottomSheetDismissedCompletionSource.Task;
        }
        void UpdateBehavior() {
            BottomSheetDialog.HalfExpandedRatio = (float)VirtualView.HalfExpandedRatio;
            BottomSheetDialog.AllowDismiss = VirtualView.AllowDismiss;
            BottomSheetDialog.IsModal = VirtualView.IsModal;
            BottomSheetDialog.AllowedState = VirtualView.AllowedState;
        }
        void UpdateLayout() {
            // Each side is read from ActualAppearance.Padding and converted to pixels on its own.
            BottomSheetDialog.Padding = new Padding() {
                Left = Context.ToPixels(VirtualView.ActualAppearance.Padding.Left),
                Right = Context.ToPixels(VirtualView.ActualAppearance.Padding.Right),
                Top = Context.ToPixels(VirtualView.ActualAppearance.Padding.Top),
                Bottom = Context.ToPixels(VirtualView.ActualAppearance.Padding.Bottom),
            };
        }
        /// <summary>
        /// A showing dialog only recomputes its peek height. A hidden one is released and replaced,
        /// and all four groups are reapplied because the new instance starts with none of the
        /// earlier settings.
        /// </summary>
        internal void OrientationChanged(BottomSheet sender) {
            if(BottomSheetDialog.IsShowing) {
                BottomSheetDialog.UpdatePeakHeight();
            } else {
                BottomSheetDialog.Release();
                BottomSheetDialog = new DXBottomSheetDialog(Context, this);
                InitializeProperties();
            }
        }
        /// <summary>
        /// These three callbacks need no handling here and are left empty.
        /// </summary>
        public void OnCreate() { }
        public void OnShow() { }
        public void OnSlide(float slideOffset) { }
        /// <summary>
        /// Maps Material BottomSheetBehavior states onto the element enum, with StateCollapsed
        /// counted as HalfExpanded. The inequality guard stops repeated native reports from raising
        /// duplicate events, and other native states are ignored. For example, dragging a
        /// half-expanded sheet fully open delivers StateExpanded, sets State to FullExpanded and
        /// raises (HalfExpanded, FullExpanded).
        /// </summary>
        public void OnStateChanged(int bottomSheetState) {
            switch(bottomSheetState) {
                case BottomSheetBehavior.StateExpanded:
                    if(VirtualView.State != BottomSheetState.FullExpanded) {
                        var oldState = VirtualView.State;
                        VirtualView.State = BottomSheetState.FullExpanded;
                        VirtualView.RaiseStateChanged(oldState, VirtualView.State);
                    }
                    break;
                case BottomSheetBehavior.StateHalfExpanded:
                case BottomSheetBehavior.StateCollapsed:
                    if(VirtualView.State != BottomSheetState.HalfExpanded) {
                        var oldState = VirtualView.State;
                        VirtualView.State = BottomSheetState.HalfExpanded;
                        VirtualView.RaiseStateChanged(oldState, VirtualView.State);
                    }
                    break;
                case BottomSheetBehavior.StateHidden:
                    if(VirtualView.State != BottomSheetState.Hidden) {
                        var oldState = VirtualView.State;
                        VirtualView.State = BottomSheetState.Hidden;
                        VirtualView.RaiseStateChanged(oldState, VirtualView.State);
                    }
                    break;
            }
        }
        /// <summary>
        /// A cancel only marks the element hidden; pending close requests are completed in
        /// OnDismiss.
        /// </summary>
        public void OnCancel() {
            VirtualView.State = BottomSheetState.Hidden;
        }
        /// <summary>
        /// The callback and the task source are cleared after use, so each fires at most once per
        /// close request. TrySetResult does not throw if the task was already completed.
        /// </summary>
        public void OnDismiss() {
            bottomSheetDismissedHandler?.Invoke();
            bottomSheetDismissedHandler = null;
            bottomSheetDismissedCompletionSource?.TrySetResult();
            bottomSheetDismissedCompletionSource = null;
        }
    }
    /// <summary>
    /// Callbacks the dialog uses to report its lifecycle. OnStateChanged receives an integer that
    /// the handler compares against the BottomSheetBehavior state constants.
    /// </summary>
    public interface IDialogLifeCycleListener {
        void OnCreate();
        void OnShow();
        void OnSlide(float slideOffset);
        void OnStateChanged(int bottomSheetState);
        void OnCancel();
        void OnDismiss();

    }
}
