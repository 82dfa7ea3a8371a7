/*
 * Holds popup content and bindable settings for placement, alignment, shadow, scrim and animation,
 * while the element itself stays hidden and zero-sized in the host layout. Show picks a
 * MauiContext from the given parent or the main page, builds the platform view through the
 * registered handler, then sets IsOpen. The Raise methods let other code fire the lifecycle
 * events; RaiseOpening and RaiseClosing report whether a subscriber cancelled. The content's
 * inherited binding context follows the popup's own whenever content, binding context or parent
 * changes. Any parent change, and any unload of a visual parent, sets IsOpen to false.
 */
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Platform;
using DevExpress.Maui.Controls.Internal;
using MauiColor = Microsoft.Maui.Graphics.Color;
using System.ComponentModel;
using System;
using System.Collections.Generic;

namespace DevExpress.Maui.Controls {
    /// <summary>
    /// Child elements written inside the popup in XAML are assigned to Content.
    /// </summary>
    [ContentProperty(nameof(Content))]
    public class DXPopup : View, IDXViewController, IAppearanceOwner, IVisualTreeElement {
        internal static readonly BindableProperty IsLayoutFixedProperty;
        public static readonly BindableProperty IsOpenProperty;
        public static readonly BindableProperty ContentProperty;
        public static readonly BindableProperty PlacementTargetProperty;
        public static readonly BindableProperty PlacementProperty;
        public static readonly BindableProperty HorizontalAlignmentProperty;
        public static readonly BindableProperty VerticalAlignmentProperty;
        public static readonly BindableProperty PlacementVerticalThresholdProperty;
        public static readonly BindableProperty PlacementHorizontalThresholdProperty;
        public static readonly BindableProperty CornerRadiusProperty;
        public static readonly BindableProperty ShadowColorProperty;
        public static readonly BindableProperty ShadowRadiusProperty;
        public static readonly BindableProperty ShadowHorizontalOffsetProperty;
        public static readonly BindableProperty ShadowVerticalOffsetProperty;
        public static readonly BindableProperty ScrimColorProperty;
        public static readonly BindableProperty AnimationDurationProperty;
        public static readonly BindableProperty AllowAnimationProperty;
        public static readonly BindableProperty AllowShadowProperty;
        public static readonly BindableProperty AllowScrimProperty;
        public static readonly BindableProperty CloseOnScrimTapProperty;
        /// <summary>
        /// Builds every bindable property in the static constructor from a property-access lambda,
        /// so each property name comes from the CLR property it backs.
        /// </summary>
        static readonly BindableRegistrar<DXPopup> registrar = BindableRegistrar.New<DXPopup>();

        /// <summary>
        /// Cancelable: RaiseOpening returns false when a subscriber sets Cancel.
        /// </summary>
        public event CancelEventHandler Opening;
        public event EventHandler Opened;
        public event CancelEventHandler Closing;
        public event EventHandler Closed;
        public event EventHandler OpeningAnimationStarting;
        public event EventHandler OpeningAnimationCompleted;
        public event EventHandler ClosingAnimationStarting;
        public event EventHandler ClosingAnimationCompleted;

        //helpers
        internal static void Init() { }
        /// <summary>
        /// Tracks the current content as a child and supplies the visual children reported through
        /// IVisualTreeElement.
        /// </summary>
        HotReloadHelper hotReloadHelper;

        static DXPopup() {
            // Two-way by default, so a bound source sees IsOpen changes made from either side,
            // including the reset to false on parent change or unload.
            IsOpenProperty = registrar.Create<bool>(it => it.IsOpen).WithDefaultValue(false).WithDefaultBinding(BindingMode.TwoWay).AsProperty();
            ContentProperty = registrar.Create<View>(it => it.Content)
                .WhenChanged((it, oldValue, newValue) => it.OnContentChanged(oldValue, newValue)).AsProperty();
            PlacementTargetProperty = registrar.Create<View>(it => it.PlacementTarget).AsProperty();
            // Placement is Bottom unless set; the two alignments use their Default members.
            PlacementProperty = registrar.Create<Placement>(it => it.Placement).WithDefaultValue(DevExpress.Maui.Core.Placement.Bottom).AsProperty();
            HorizontalAlignmentProperty = registrar.Create<PopupHorizontalAlignment>(it => it.HorizontalAlignment).WithDefaultValue(PopupHorizontalAlignment.Default).AsProperty();
            VerticalAlignmentProperty = registrar.Create<PopupVerticalAlignment>(it => it.VerticalAlignment).WithDefaultValue(PopupVerticalAlignment.Default).AsProperty();
            PlacementVerticalThresholdProperty = registrar.Create<double>(it => it.PlacementVerticalThreshold).AsProperty();
            PlacementHorizontalThresholdProperty = registrar.Create<double>(it => it.PlacementHorizontalThreshold).AsProperty();
            CornerRadiusProperty = registrar.Create<CornerRadius>(it => it.CornerRadius).AsProperty();
            ShadowColorProperty = registrar.Create<MauiColor>(it => it.ShadowColor).AsProperty();
            ShadowRadiusProperty = registrar.Create<double>(it => it.ShadowRadius).AsProperty();
            ShadowHorizontalOffsetProperty = registrar.Create<double>(it => it.ShadowHorizontalOffset).AsProperty();
            ShadowVerticalOffsetProperty = registrar.Create<double>(it => it.ShadowVerticalOffset).AsProperty();
            ScrimColorProperty = registrar.Create<MauiColor>(it => it.ScrimColor).AsProperty();
            AnimationDurationProperty = registrar.Create<TimeSpan>(it => it.AnimationDuration).AsProperty();
            AllowAnimationProperty = registrar.Create<bool>(it => it.AllowAnimation).WithDefaultValue(true).AsProperty();
            AllowShadowProperty = registrar.Create<bool>(it => it.AllowShadow).WithDefaultValue(true).AsProperty();
            AllowScrimProperty = registrar.Create<bool>(it => it.AllowScrim).WithDefaultValue(false).AsProperty();
            CloseOnScrimTapProperty = registrar.Create<bool>(it => it.CloseOnScrimTap).WithDefaultValue(false).AsProperty();
            IsLayoutFixedProperty = registrar.Create<bool>(it => it.IsLayoutFixed).WithDefaultValue(false).AsProperty();
            // Runs once per type, before first use of DXPopup, which is why Initializer calls the
            // empty Init.
            DevExpressHandlers.TryAddHandler<DXPopup, Internal.DXPopupHandler>();
        }

        public DXPopup() {
            ActualAppearance = new DXPopupActualAppearance(this);
            // The popup element itself is never shown inline; only its handler presents the
            // content.
            IsVisible = false;
            hotReloadHelper = new HotReloadHelper(this);
        }

        public void Show(Element parent = null) {
            // With no parent this needs Application.Current.MainPage and its handler to exist
            // already.
            IMauiContext ctx = Application.Current.MainPage.Handler.MauiContext;
            if(parent != null) {
                // Setting Parent runs OnParentChanged, which sets IsOpen to false and subscribes
                // to the parent's Unloaded; IsOpen = true below must come after this reset.
                Parent = parent;
                ctx = parent.Handler.MauiContext;
            }
            // Creates the handler and platform view in the chosen context before IsOpen changes.
            this.ToPlatform(ctx);
            IsOpen = true;
        }

        void OnContentChanged(View oldView, View newView) {
            UpdateContentBindingContext();
            hotReloadHelper.OnChildChanged(oldView, newView);
        }
        /// <summary>
        /// Closes the popup when its visual parent leaves the visual tree.
        /// </summary>
        void OnParentUnloaded(object sender, EventArgs e) {
            IsOpen = false;
        }

        protected override void OnBindingContextChanged() {
            base.OnBindingContextChanged();
            UpdateContentBindingContext();
        }
        /// <summary>
        /// With no subscribers opening always proceeds. All subscribers share one CancelEventArgs,
        /// so each can read or overwrite Cancel; the value left after the last one decides, e.g.
        /// true then false gives a return of true.
        /// </summary>
        internal bool RaiseOpening() {
            if(Opening == null)
                return true;
            CancelEventArgs e = new CancelEventArgs();
            Opening(this, e);
            return !e.Cancel;
        }
        internal void RaiseOpened() {
            Opened?.Invoke(this, EventArgs.Empty);
        }
        /// <summary>
        /// Same shared-args rule as RaiseOpening, for closing.
        /// </summary>
        internal bool RaiseClosing() {
            if(Closing == null)
                return true;
            CancelEventArgs e = new CancelEventArgs();
            Closing(this, e);
            return !e.Cancel;
        }
        internal void RaiseClosed() {
            Closed?.Invoke(this, EventArgs.Empty);
        }
        internal void RaiseOpeningAnimationStarting() {
            OpeningAnimationStarting?.Invoke(this, EventArgs.Empty);
        }
        internal void RaiseOpeningAnimationCompleted() {
            OpeningAnimationCompleted?.Invoke(this, EventArgs.Empty);
        }
        internal void RaiseClosingAnimationStarting() {
            ClosingAnimationStarting?.Invoke(this, EventArgs.Empty);
        }
        internal void RaiseClosingAnimationCompleted() {
            ClosingAnimationCompleted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Always requests 0 by 0, so placing the popup in a layout takes no space there.
        /// </summary>
        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint) {
            return new SizeRequest(new Microsoft.Maui.Graphics.Size(0, 0));
        }

        /// <summary>
        /// Unsubscribes from the old parent so an unload of a former parent can no longer close
        /// this popup, and repeated reparenting does not stack handlers.
        /// </summary>
        protected override void OnParentChanging(ParentChangingEventArgs args) {
            base.OnParentChanging(args);
            if(args.OldParent is VisualElement visualElement)
                visualElement.Unloaded -= OnParentUnloaded;
        }

        protected override void OnParentChanged() {
            base.OnParentChanged();
            // Only VisualElement parents raise Unloaded; other parent types get no auto-close
            // hook.
            if(Parent is VisualElement visualElement)
                visualElement.Unloaded += OnParentUnloaded;
            // Any reparent, including the one done by Show, leaves the popup closed.
            IsOpen = false;
            UpdateContentBindingContext();
        }

        /// <summary>
        /// Pushes the popup's BindingContext to Content as an inherited context, so a context set
        /// directly on Content is not replaced; does nothing while Content is null.
        /// </summary>
        void UpdateContentBindingContext() {
            if(Content != null)
                MauiReflection.BindableObject.SetInheritedBindingContext(Content, BindingContext);
        }

        //Properties

        public DXPopupActualAppearance ActualAppearance { get; }
        public bool IsOpen {
            get => (bool)GetValue(IsOpenProperty);
            set => SetValue(IsOpenProperty, value);
        }
        public View Content {
            get => (View)GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }
        public View PlacementTarget {
            get => (View)GetValue(PlacementTargetProperty);
            set => SetValue(PlacementTargetProperty, value);
        }
        public Placement Placement {
            get => (Placement)GetValue(PlacementProperty);
            set => SetValue(PlacementProperty, value);
        }
        public PopupHorizontalAlignment HorizontalAlignment {
            get => (PopupHorizontalAlignment)GetValue(HorizontalAlignmentProperty);
            set => SetValue(HorizontalAlignmentProperty, value);
        }
        public PopupVerticalAlignment VerticalAlignment {
            get => (PopupVerticalAlignment)GetValue(VerticalAlignmentProperty);
            set => SetValue(VerticalAlignmentProperty, value);
        }
        /// <summary>
        /// No default is given in the static constructor for this or the horizontal threshold.
        /// </summary>
        public double PlacementVerticalThreshold {
            get => (double)GetValue(PlacementVerticalThresholdProperty);
            set => SetValue(PlacementVerticalThresholdProperty, value);
        }
        public double PlacementHorizontalThreshold {
            get => (double)GetValue(PlacementHorizontalThresholdProperty);
            set => SetValue(PlacementHorizontalThresholdProperty, value);
        }
        public CornerRadius CornerRadius {
            get => (CornerRadius)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }
        public MauiColor ShadowColor {
            get => (MauiColor)GetValue(ShadowColorProperty);
            set => SetValue(ShadowColorProperty, value);
        }
        public double ShadowRadius {
            get => (double)GetValue(ShadowRadiusProperty);
            set => SetValue(ShadowRadiusProperty, value);
        }
        public double ShadowHorizontalOffset {
            get => (double)GetValue(ShadowHorizontalOffsetProperty);
            set => SetValue(ShadowHorizontalOffsetProperty, value);
        }
        public double ShadowVerticalOffset {
            get => (double)GetValue(ShadowVerticalOffsetProperty);
            set => SetValue(ShadowVerticalOffsetProperty, value);
        }
        public MauiColor ScrimColor {
            get => (MauiColor)GetValue(ScrimColorProperty);
            set => SetValue(ScrimColorProperty, value);
        }
        public TimeSpan AnimationDuration {
            get => (TimeSpan)GetValue(AnimationDurationProperty);
            set => SetValue(AnimationDurationProperty, value);
        }
        public bool AllowAnimation {
            get => (bool)GetValue(AllowAnimationProperty);
            set => SetValue(AllowAnimationProperty, value);
        }
        public bool AllowShadow {
            get => (bool)GetValue(AllowShadowProperty);
            set => SetValue(AllowShadowProperty, value);
        }
        public bool AllowScrim {
            get => (bool)GetValue(AllowScrimProperty);
            set => SetValue(AllowScrimProperty, value);
        }
        public bool CloseOnScrimTap {
            get => (bool)GetValue(CloseOnScrimTapProperty);
            set => SetValue(CloseOnScrimTapProperty, value);
        }
        /// <summary>
        /// Internal only; its bindable property is registered with a default of false.
        /// </summary>
        internal bool IsLayoutFixed {
            get => (bool)GetValue(IsLayoutFixedProperty);
            set => SetValue(IsLayoutFixedProperty, value);
        }
        #region IDXViewController
        /// <summary>
        /// Private backing event for the explicitly implemented IDXViewController.InvalidateView.
        /// </summary>
        event EventHandler<DXViewInvalidateEventArgs> invalidateView;
        event EventHandler<DXViewInvalidateEventArgs> IDXViewController.InvalidateView {
            add { invalidateView += value; }
            remove { invalidateView -= value; }
        }
        /// <summary>
        /// Forwards appearance changes to InvalidateView subscribers, passing whether the change
        /// came from a theme switch.
        /// </summary>
        void IAppearanceOwner.OnAppearanceChanged(bool isThemeChanged) {
            invalidateView?.Invoke(this, new DXViewInvalidateEventArgs(isThemeChanged));
        }
        #endregion
        /// <summary>
        /// Visual-tree children come from the hot-reload helper, which follows Content changes.
        /// </summary>
        IReadOnlyList<IVisualTreeElement> IVisualTreeElement.GetVisualChildren() => hotReloadHelper.GetVisualChildren();
        /// <summary>
        /// Reports the VisualElement loaded state to the appearance system.
        /// </summary>
        bool IAppearanceOwner.IsLoaded => IsLoaded;
    }
}
