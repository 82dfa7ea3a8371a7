/*
 * Base Android handler for MAUI views that implement IDXViewController: it creates the native
 * view, then keeps it in step with the virtual view. CreatePlatformView stores the element and the
 * native control, then calls Setup. While the handler is connected, the element's InvalidateView
 * event runs BeforeInvalidateView, UpdateAll and AfterInvalidateView in that order, and
 * IsUpdateOnThemeChanged tells overrides whether a theme change caused the update. Maximum width
 * and height requests become pixel limits on a DXNativeView.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using DevExpress.Android.Core;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Platform;

namespace DevExpress.Maui.Core.Android.Internal {
    public abstract partial class DXViewHandler<V, N> : ViewHandler<V, N> where V : Microsoft.Maui.Controls.View, IDXViewController where N : global::Android.Views.View {
        public V Element { get; private set; }
        public N Control { get; private set; }

        protected DXViewHandler() : base(DXViewMapper) { }
        protected DXViewHandler(IPropertyMapper mapper) : base(mapper) { }

        protected bool IsUpdateOnThemeChanged { get; private set; }
        protected Context Context => MauiContext.Context;

        protected virtual void Setup() {
        }

        protected abstract N CreateNativeView();

        protected static readonly PropertyMapper<IView, ViewHandler> DXViewMapper
            = new PropertyMapper<IView, ViewHandler>(ViewMapper);

        /// <summary>
        /// Element is assigned before CreateNativeView and Setup run, so overrides of both can read
        /// it, and Setup runs only after Control is set.
        /// </summary>
        protected override N CreatePlatformView() {
            Element = VirtualView;
            Control = CreateNativeView();
            Setup();
            return Control;
        }

        protected override void ConnectHandler(N nativeView) {
            // Paired with the removal in DisconnectHandler; without that removal the element would
            // keep calling this handler after it is disconnected.
            Element.InvalidateView += OnInvalidateView;
            base.ConnectHandler(nativeView);
        }

        protected override void DisconnectHandler(N nativeView) {
            Element.InvalidateView -= OnInvalidateView;
            base.DisconnectHandler(nativeView);
        }

        /// <summary>
        /// The two maximum-size properties are handled here rather than by the mapper, and every
        /// other property falls through to the base mapping.
        /// </summary>
        public override void UpdateValue(string property) {
            switch(property) {
                case nameof(Microsoft.Maui.Controls.VisualElement.MaximumWidthRequest):
                    UpdateMaximumWidth();
                    break;
                case nameof(Microsoft.Maui.Controls.VisualElement.MaximumHeightRequest):
                    UpdateMaximumHeight();
                    break;
                default:
                    base.UpdateValue(property);
                    break;

            }
        }

        protected virtual void UpdateAll() {
            UpdateMaximumWidth();
            UpdateMaximumHeight();
        }
        void UpdateMaximumWidth() {
            // Only a DXNativeView platform view takes the limit, and any other view ignores the
            // request. The value is converted to pixels by TypeExtensions.ToNative, which caps
            // huge values at int.MaxValue.
            if ((PlatformView as DXNativeView) != null) {
                (PlatformView as DXNativeView).MaximumWidth = VirtualView.MaximumWidthRequest.ToNative(Context);
            }
        }
        void UpdateMaximumHeight() {
            if ((PlatformView as DXNativeView) != null) {
                (PlatformView as DXNativeView).MaximumHeight = VirtualView.MaximumHeightRequest.ToNative(Context);
            }
        }
        protected virtual void AfterInvalidateView() { }
        protected virtual void BeforeInvalidateView() { }
        void OnInvalidateView(object sender, DXViewInvalidateEventArgs e) {
            // The finally block clears the flag even if an override throws, so a later update is
            // not mistaken for a theme change.
            try {
                IsUpdateOnThemeChanged = e.IsThemeChanged;
                BeforeInvalidateView();
                UpdateAll();
                AfterInvalidateView();
            } finally {
                IsUpdateOnThemeChanged = false;
            }
        }
    }
}
