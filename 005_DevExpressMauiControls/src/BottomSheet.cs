/*
 * Defines a bottom sheet view whose bindable properties describe its look and allowed positions,
 * while a registered BottomSheetHandler does the platform work. A new State, whether set directly,
 * through a two-way binding or by Show, is first coerced against AllowedState and then forwarded
 * to the handler. Close and CloseAsync also delegate to that handler. Content is parented to the
 * sheet and given its binding context whenever either one changes. Appearance changes go out as
 * InvalidateView events.
 */
using System;
using DevExpress.Maui.Controls.Internal;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Platform;

namespace DevExpress.Maui.Controls {
    [ContentProperty(nameof(Content))]
    public class BottomSheet : View, IDXViewController, IAppearanceOwner, Microsoft.Maui.IVisualTreeElement {
        public static readonly BindableProperty PaddingProperty;
        public static readonly BindableProperty CornerRadiusProperty;
        public static readonly BindableProperty AllowedStateProperty;
        public static readonly BindableProperty ShowGrabberProperty;
        public static readonly BindableProperty AllowDismissProperty;
        public static readonly BindableProperty IsModalProperty;
        public static readonly BindableProperty GrabberColorProperty;
        public static readonly BindableProperty HalfExpandedRatioProperty;
        public static readonly BindableProperty StateProperty;
        public static readonly BindableProperty ContentProperty;

        /// <summary>
        /// Records Content swaps in OnContentChanged and supplies the sheet's visual children for
        /// hot reload tooling.
        /// </summary>
        readonly HotReloadHelper hotReloadHelper;

        /// <summary>
        /// Has no body; a call to it still runs the static constructor first, which registers
        /// BottomSheetHandler.
        /// </summary>
        internal static void Init() { }

        public View Content { get => (View)GetValue(ContentProperty); set { SetValue(ContentProperty, value); } }
        public Thickness Padding { get => (Thickness)GetValue(PaddingProperty); set { SetValue(PaddingProperty, value); } }
        public double CornerRadius { get => (double)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
        public BottomSheetState State { get => (BottomSheetState)GetValue(StateProperty); set => SetValue(StateProperty, value); }
        public BottomSheetAllowedState AllowedState { get => (BottomSheetAllowedState)GetValue(AllowedStateProperty); set => SetValue(AllowedStateProperty, value); }
        public double HalfExpandedRatio { get => (double)GetValue(HalfExpandedRatioProperty); set => SetValue(HalfExpandedRatioProperty, value); }
        public bool ShowGrabber { get => (bool)GetValue(ShowGrabberProperty); set => SetValue(ShowGrabberProperty, value); }
        public bool AllowDismiss { get => (bool)GetValue(AllowDismissProperty); set => SetValue(AllowDismissProperty, value); }
        public bool IsModal { get => (bool)GetValue(IsModalProperty); set => SetValue(IsModalProperty, value); }
        public Color GrabberColor { get => (Color)GetValue(GrabberColorProperty); set => SetValue(GrabberColorProperty, value); }

        public BottomSheetActualAppearance ActualAppearance { get; }

        internal event EventHandler<DXViewInvalidateEventArgs> InvalidateView;
        /// <summary>
        /// The interface event adds and removes handlers on the internal InvalidateView event, so
        /// both share one handler list.
        /// </summary>
        event EventHandler<DXViewInvalidateEventArgs> IDXViewController.InvalidateView { add => InvalidateView += value; remove => InvalidateView -= value; }

        public event EventHandler<ValueChangedEventArgs<BottomSheetState>> StateChanged;

        static BottomSheet() {
            PaddingProperty =
               BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(BottomSheet), Thickness.Zero, BindingMode.OneWay);
            CornerRadiusProperty =
               BindableProperty.Create(nameof(CornerRadius), typeof(double), typeof(BottomSheet), 0d, BindingMode.OneWay);
            AllowedStateProperty =
               BindableProperty.Create(nameof(AllowedState), typeof(BottomSheetAllowedState), typeof(BottomSheet), BottomSheetAllowedState.All, BindingMode.OneWay);
            ShowGrabberProperty =
               BindableProperty.Create(nameof(ShowGrabber), typeof(bool), typeof(BottomSheet), true, BindingMode.OneWay);
            AllowDismissProperty =
               BindableProperty.Create(nameof(AllowDismiss), typeof(bool), typeof(BottomSheet), true, BindingMode.OneWay);
            IsModalProperty =
                BindableProperty.Create(nameof(IsModal), typeof(bool), typeof(BottomSheet), true, BindingMode.OneWay);
            GrabberColorProperty =
                BindableProperty.Create(nameof(GrabberColor), typeof(Color), typeof(BottomSheet), Colors.Black, BindingMode.OneWay);
            // Values at or above 0.98 become 0.98 and values at or below 0 become 0.01. For
            // example, 1.5 gives 0.98, -0.2 gives 0.01 and 0.5 is kept. Positive values below 0.01
            // pass unchanged.
            HalfExpandedRatioProperty =
               BindableProperty.Create(nameof(HalfExpandedRatio), typeof(double), typeof(BottomSheet), 0.5, BindingMode.OneWay, coerceValue: (s, value) => {
                   if ((double)value >= 0.98) {
                       value = 0.98;
                   }

                   if ((double)value <= 0) {
                       value = 0.01;
                   }
                   return value;
               });
            // Defaults to Hidden and is two-way, so a bound source receives state changes.
            // Coercion maps a forbidden request to the allowed one: HalfExpanded under
            // AllowedState FullExpanded becomes FullExpanded, and FullExpanded under HalfExpanded
            // becomes HalfExpanded. Hidden and other pairs pass unchanged. Because AllowedState
            // has no callback, this check runs only when State is set.
            StateProperty =
               BindableProperty.Create(nameof(State), typeof(BottomSheetState), typeof(BottomSheet), BottomSheetState.Hidden, BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) => (bindable as BottomSheet)?.OnStateChanged((BottomSheetState)oldValue, (BottomSheetState)newValue), coerceValue: (bindable, value) => {
                   if (!(bindable is BottomSheet bs)) {
                       return value;
                   }
                   if ((BottomSheetState)value == BottomSheetState.HalfExpanded && bs.AllowedState == BottomSheetAllowedState.FullExpanded) {
                       return BottomSheetState.FullExpanded;
                   }
                   if ((BottomSheetState)value == BottomSheetState.FullExpanded && bs.AllowedState == BottomSheetAllowedState.HalfExpanded) {
                       return BottomSheetState.HalfExpanded;
                   }
                   return value;
               });
            ContentProperty =
               BindableProperty.Create(nameof(Content), typeof(View), typeof(BottomSheet), propertyChanged: (bindable, oldValue, newValue) => (bindable as BottomSheet)?.OnContentChanged((View)oldValue, (View)newValue));
            // Runs last in the static constructor, after every property exists.
            DevExpressHandlers.TryAddHandler<BottomSheet, BottomSheetHandler>();
        }

        public BottomSheet() {
            ActualAppearance = new BottomSheetActualAppearance(this);
            this.hotReloadHelper = new HotReloadHelper(this);
        }
        #region IVisualTreeElement
        System.Collections.Generic.IReadOnlyList<Microsoft.Maui.IVisualTreeElement> Microsoft.Maui.IVisualTreeElement.GetVisualChildren() {
            return hotReloadHelper.GetVisualChildren();
        }
        #endregion

        protected override void OnBindingContextChanged() {
            base.OnBindingContextChanged();
            UpdateContentBindingContext();
        }

        /// <summary>
        /// Parents the new Content to the sheet, hands it the current binding context and lets the
        /// hot reload helper record the swap. A null new view skips the first two steps.
        /// </summary>
        void OnContentChanged(View oldView, View newView) {
            if (Content != null)
                Content.Parent = this;

            UpdateContentBindingContext();
            hotReloadHelper.OnChildChanged(oldView, newView);
        }

        void UpdateContentBindingContext() {
            if (Content != null) {
                MauiReflection.BindableObject.SetInheritedBindingContext(Content, BindingContext);
            }
        }

        /// <summary>
        /// Forwards each State change to the handler. Before Show or ToPlatform creates a
        /// BottomSheetHandler, Handler is null and nothing is forwarded.
        /// </summary>
        void OnStateChanged(BottomSheetState oldState, BottomSheetState newState) {
            (Handler as BottomSheetHandler)?.UpdateBottomSheetState(oldState, newState);
        }
        internal void RaiseStateChanged(BottomSheetState oldState, BottomSheetState newState) {
            StateChanged?.Invoke(this, new ValueChangedEventArgs<BottomSheetState>(oldState, newState));
        }

        /// <summary>
        /// Builds the platform view with the main page's MauiContext, or with the given parent's
        /// context after parenting the sheet to it. Only then does it set State, so OnStateChanged
        /// finds the handler that ToPlatform created. The main page's handler is read even when
        /// parent is given.
        /// </summary>
        public void Show(BottomSheetState state = BottomSheetState.HalfExpanded, Element parent = null) {
            IMauiContext ctx = Application.Current.MainPage.Handler.MauiContext;
            if (parent != null) {
                Parent = parent;
                ctx = parent.Handler.MauiContext;
            }
            this.ToPlatform(ctx);
            State = state;
        }
        /// <summary>
        /// With no BottomSheetHandler attached, this does nothing and completionHandler is not
        /// invoked.
        /// </summary>
        public void Close(Action completionHandler = null) {
            (Handler as BottomSheetHandler)?.Close(completionHandler);
        }
        /// <summary>
        /// Without a BottomSheetHandler, an already completed task is returned, so awaiting it
        /// returns at once.
        /// </summary>
        public System.Threading.Tasks.Task CloseAsync() {
            if (Handler is BottomSheetHandler bottomSheetHandler) {
                return bottomSheetHandler.CloseAsync();
            }
            return System.Threading.Tasks.Task.CompletedTask;
        }

        /// <summary>
        /// Passes on whether the appearance change came from a theme switch.
        /// </summary>
        void IAppearanceOwner.OnAppearanceChanged(bool isThemeChanged) {
            InvalidateView?.Invoke(this, new DXViewInvalidateEventArgs(isThemeChanged));
        }

        bool IAppearanceOwner.IsLoaded { get => IsLoaded; }
    }
}
