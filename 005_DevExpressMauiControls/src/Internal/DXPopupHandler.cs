/*
 * Connects a DXPopup element to a DXDropdownContainer; as with the bottom sheet, the layout
 * receives only an invisible EmptyView. ApplyPropertyChange turns each element property into a
 * container setting. AssignProperties runs every public property name through it on connect and in
 * UpdateAll. One listener object passes container events back to the element: opening and closing
 * questions, the open and closed notifications, animation stages and value coercion. It also
 * writes the container's real open state back into IsOpen. DisconnectHandler detaches the
 * listener, disposes the content wrapper and the container, then calls the base.
 */
using System;
using System.Reflection;
using Android.Content;
using Android.Views;
using DevExpress.Android.Editors.Dropdown;
using DevExpress.Android.Editors.Dropdown.Utils;
using DevExpress.Maui.Controls.Android.Internal;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Android.Internal;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Handlers;
using Android.Graphics;
using Microsoft.Maui.Platform;
using View = Android.Views.View;

namespace DevExpress.Maui.Controls.Internal {
    /// <summary>
    /// Derives from Java.Lang.Object so it can occupy the container's listener slots, and one
    /// instance serves all three listener interfaces.
    /// </summary>
    class DXPopupListenerImplementation : Java.Lang.Object,
    DXDropdownContainer.IDropdownListener,
    DXDropdownContainer.IDropdownAnimationListener,
    DXDropdownContainer.ICoerceValueListener {
        readonly DXPopupHandler handler;
        /// <summary>
        /// Element and Control are read through the handler on each call, never cached here.
        /// </summary>
        DXPopup Element { get { return handler.Element; } }
        DXDropdownContainer Control { get { return handler.DropDownContainer; } }
        public DXPopupListenerImplementation(DXPopupHandler handler) {
            this.handler = handler;
        }
        /// <summary>
        /// The bool from RaiseOpening is handed back to the container unchanged as its answer to
        /// the opening question.
        /// </summary>
        bool DXDropdownContainer.IDropdownListener.DropdownWillOpen() {
            return Element.RaiseOpening();
        }
        void DXDropdownContainer.IDropdownListener.DropdownOpened() {
            // Copies the container's actual open state into IsOpen, so the bindable property
            // matches the native state even when the container opened or closed on its own.
            MauiReflection.Element.SetValueFromRenderer(Element, DXPopup.IsOpenProperty, Control.DropdownOpen);
            Element.RaiseOpened();
        }
        bool DXDropdownContainer.IDropdownListener.DropdownWillClose() {
            return Element.RaiseClosing();
        }
        void DXDropdownContainer.IDropdownListener.DropdownClosed() {
            MauiReflection.Element.SetValueFromRenderer(Element, DXPopup.IsOpenProperty, Control.DropdownOpen);
            Element.RaiseClosed();
        }
        /// <summary>
        /// Resizes are not passed on to the element.
        /// </summary>
        void DXDropdownContainer.IDropdownListener.DropdownResized() {
        }
        void DXDropdownContainer.IDropdownAnimationListener.OpeningAnimationWillStart() {
            Element.RaiseOpeningAnimationStarting();
        }
        void DXDropdownContainer.IDropdownAnimationListener.OpeningAnimationComplete() {
            Element.RaiseOpeningAnimationCompleted();
        }
        void DXDropdownContainer.IDropdownAnimationListener.ClosingAnimationWillStart() {
            Element.RaiseClosingAnimationStarting();
        }
        void DXDropdownContainer.IDropdownAnimationListener.ClosingAnimationComplete() {
            Element.RaiseClosingAnimationCompleted();
        }
        /// <summary>
        /// On coercion the container's current DropdownOpen value is written back to IsOpen,
        /// overriding whatever value the element held.
        /// </summary>
        void DXDropdownContainer.ICoerceValueListener.CoerceIsDropdownOpen() { 
            MauiReflection.Element.SetValueFromRenderer(Element, DXPopup.IsOpenProperty, Control.DropdownOpen);
        }
    }

    class EmptyView : View {
        public EmptyView(Context context) : base(context) { }
        public override ViewStates Visibility { get { return ViewStates.Gone; } set { } }
        public override float Alpha { get { return 0f; } set { } }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) {
            SetMeasuredDimension(0, 0);
        }
        public override void SetBackgroundColor(Color color) {
        }
        protected override void OnLayout(bool changed, int left, int top, int right, int bottom) { }
    }
    public class DXPopupHandler : DXViewHandler<DXPopup, View> {
        /// <summary>
        /// Android view the popup is placed against, resolved from the PlacementTarget element's
        /// handler.
        /// </summary>
        View? placementTargetNativeView;
        /// <summary>
        /// Wrapper around the current content, owned by this handler and disposed on replacement
        /// and on disconnect.
        /// </summary>
        DXViewContainer? contentViewContainer;
        public DXDropdownContainer DropDownContainer { get; private set; }
        DXPopupActualAppearance ActualAppearance { get { return Element.ActualAppearance; } }

        #region mapping
        protected override View CreateNativeView() {
            DropDownContainer = new DXDropdownContainer(Context);
            // A single listener instance is assigned to all three slots, so every callback sees
            // the same handler.
            var listenerImplementation = new DXPopupListenerImplementation(this);
            DropDownContainer.OnActionlistener = listenerImplementation;
            DropDownContainer.AnimationListener = listenerImplementation;
            DropDownContainer.CoerceListener = listenerImplementation;
            return new EmptyView(Context);
        }
        protected override void ConnectHandler(View nativeView) {
            base.ConnectHandler(nativeView);
            AssignProperties();
        }
        /// <summary>
        /// Listeners are cleared first, so the container's teardown cannot call back into the
        /// element after disconnect begins.
        /// </summary>
        protected override void DisconnectHandler(View nativeView) {
            placementTargetNativeView = null;
            if(contentViewContainer != null) {
                contentViewContainer.Dispose();
                contentViewContainer = null;
            }
            if(DropDownContainer != null) {
                DropDownContainer.OnActionlistener = null;
                DropDownContainer.AnimationListener = null;
                DropDownContainer.CoerceListener = null;
                DropDownContainer.AllowAnimation = false;
                DropDownContainer.ContentView = null;
                DropDownContainer.ReleaseResources();
                DropDownContainer.Dispose();
                DropDownContainer = null;
            }
            base.DisconnectHandler(nativeView);
        }
        /// <summary>
        /// Base mapping runs first. Names the switch does not handle reach base.UpdateValue a
        /// second time through its default branch.
        /// </summary>
        public override void UpdateValue(string property) {
            base.UpdateValue(property);
            ApplyPropertyChange(property);
        }
        /// <summary>
        /// Overrides UpdateAll without calling the base, so a full refresh goes through
        /// AssignProperties only.
        /// </summary>
        protected override void UpdateAll() {
            AssignProperties();
        }
        void AssignProperties() {
            // Reflection yields every public instance property of DXPopup, inherited ones
            // included, and each name goes through the switch. GetProperties guarantees no order,
            // so no case may depend on another having run first.
            foreach(var propertyInfo in typeof(DXPopup).GetProperties(BindingFlags.Public | BindingFlags.Instance))
                ApplyPropertyChange(propertyInfo.Name);
        }
        void ApplyPropertyChange(string propertyName) {
            switch(propertyName) {
                case nameof(DXPopup.IsOpen):
                    // Assigning DropdownOpen is what opens or closes the native popup; the
                    // listener callbacks then report back.
                    DropDownContainer.DropdownOpen = Element.IsOpen;
                    break;
                case nameof(DXPopup.Content):
                    UpdateContentView();
                    break;
                case nameof(DXPopup.PlacementTarget):
                    UpdatePlacementTarget();
                    break;
                case nameof(DXPopup.CloseOnScrimTap):
                    DropDownContainer.CloseOnScrimTap = Element.CloseOnScrimTap;
                    break;
                case nameof(DXPopup.Placement):
                    DropDownContainer.Placement = Element.Placement.ToDXPlacement();
                    break;
                case nameof(DXPopup.HorizontalAlignment):
                    DropDownContainer.HorizontalAlignment = Element.HorizontalAlignment.ToDXDropdownHorizontalAlignment();
                    break;
                case nameof(DXPopup.VerticalAlignment):
                    DropDownContainer.VerticalAlignment = Element.VerticalAlignment.ToDXDropdownVerticalAlignment();
                    break;
                case nameof(DXPopup.PlacementVerticalThreshold):
                    // DXToPixels gives a float, and the int cast truncates it; for example, 10.7
                    // pixels becomes 10.
                    DropDownContainer.PlacementVerticalThreshold = (int)Context.DXToPixels(ActualAppearance.PlacementVerticalThreshold);
                    break;
                case nameof(DXPopup.PlacementHorizontalThreshold):
                    DropDownContainer.PlacementHorizontalThreshold = (int)Context.DXToPixels(Element.PlacementHorizontalThreshold);
                    break;
                case nameof(DXPopup.MinimumHeightRequest):
                    DropDownContainer.MinHeight = (int)Context.DXToPixels(Element.MinimumHeightRequest);
                    break;
                case nameof(DXPopup.MinimumWidthRequest):
                    DropDownContainer.MinWidth = (int)Context.DXToPixels(Element.MinimumWidthRequest);
                    break;
                case nameof(DXPopup.CornerRadius):
                    // Only the TopLeft component of the corner radius is read, and the container
                    // receives that one value.
                    DropDownContainer.CornerRadius = Context.DXToPixels(ActualAppearance.CornerRadius.TopLeft);
                    break;
                case nameof(DXPopup.ShadowColor):
                    DropDownContainer.ShadowColor = ActualAppearance.ShadowColor.ToAndroidColor();
                    break;
                case nameof(DXPopup.ShadowRadius):
                    DropDownContainer.ShadowRadius = (int)Context.DXToPixels(ActualAppearance.ShadowRadius);
                    break;
                // Both offset properties share one case because the container takes a single
                // Offset. A change to either one rebuilds it from both current values.
                case nameof(DXPopup.ShadowVerticalOffset):
                case nameof(DXPopup.ShadowHorizontalOffset):
                    DropDownContainer.ShadowOffset = new Offset((int)Context.DXToPixels(ActualAppearance.ShadowHorizontalOffset), (int)Context.DXToPixels(ActualAppearance.ShadowVerticalOffset));
                    break;
                case nameof(DXPopup.ScrimColor):
                    DropDownContainer.ScrimColor = ActualAppearance.ScrimColor.ToAndroidColor();
                    break;
                case nameof(DXPopup.AnimationDuration):
                    // The TimeSpan is cast to whole milliseconds, so 250.7 ms becomes 250.
                    DropDownContainer.AnimationDuration = (Int64)ActualAppearance.AnimationDuration.TotalMilliseconds;
                    break;
                case nameof(DXPopup.AllowAnimation):
                    DropDownContainer.AllowAnimation = Element.AllowAnimation;
                    break;
                case nameof(DXPopup.AllowShadow):
                    DropDownContainer.AllowShadow = Element.AllowShadow;
                    break;
                case nameof(DXPopup.AllowScrim):
                    DropDownContainer.AllowScrim = Element.AllowScrim;
                    break;
                case nameof(DXPopup.BackgroundColor):
                    DropDownContainer.BackgroundColor = ActualAppearance.BackgroundColor.ToAndroidColor();
                    break;
                case nameof(DXPopup.Margin):
                    DropDownContainer.Margin = Element.Margin.ToRect(Context);
                    break;
                case nameof(DXPopup.IsLayoutFixed):
                    DropDownContainer.LayoutFixed = Element.IsLayoutFixed;
                    break;
                default:
                    base.UpdateValue(propertyName);
                    break;
            }
        }
        /// <summary>
        /// The old wrapper is disposed before anything else, and a null Content leaves the
        /// container with no view.
        /// </summary>
        void UpdateContentView() {
            if(contentViewContainer != null) {
                contentViewContainer.Dispose();
                contentViewContainer = null;
            }
            if(Element.Content == null) {
                DropDownContainer.ContentView = null;
                return;
            }
            // Setting Parent places the content in the popup's element tree, so it inherits from
            // the popup, including its BindingContext.
            Element.Content.Parent = Element;
            contentViewContainer = new DXViewContainer(Context, Element.Content);
            DropDownContainer.ContentView = contentViewContainer;
        }
        /// <summary>
        /// The target must already have a ViewHandler to supply a native view. Without one, the
        /// container gets no placement target.
        /// </summary>
        void UpdatePlacementTarget() {
            if(Element.PlacementTarget == null) {
                DropDownContainer.PlacementTarget = null;
                placementTargetNativeView = null;
                return;
            }
            var handler = Element.PlacementTarget.Handler as ViewHandler;
            if(handler == null) {
                placementTargetNativeView = null;
                DropDownContainer.PlacementTarget = null;
                return;
            }
            placementTargetNativeView = handler.PlatformView as View;
            DropDownContainer.PlacementTarget = placementTargetNativeView;
        }
        #endregion mapping
    }
}
