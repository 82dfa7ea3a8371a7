/*
 * Android handler that backs a RippleEffectView with a DXRippleEffectViewGroup. Its mapper pushes
 * PressedColor, BackgroundColor and AllowTap from the virtual view to the native view when those
 * properties change. ConnectHandler subscribes to the native Tap event and DisconnectHandler
 * unsubscribes, so taps reach OnTap only while the handler is connected. OnTap then forwards a tap
 * to the virtual view's SendTap when AllowTap is true.
 */
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using DevExpress.Maui.Core.Android.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Platform;

namespace DevExpress.Maui.Editors.Internal {
    public class RippleEffectViewHandler : ContentViewHandler, IRippleEffectViewHandler {
        /// <summary>
        /// Built on the base Mapper, so the usual content view mappings still apply and these three
        /// entries are added to them.
        /// </summary>
        internal static readonly IPropertyMapper<IContentView, IRippleEffectViewHandler> RippleMapper = new PropertyMapper<IContentView, IRippleEffectViewHandler>(Mapper) {
            [nameof(RippleEffectView.PressedColor)] = MapPressedColor,
            [nameof(RippleEffectView.BackgroundColor)] = MapBackgroundColor,
            [nameof(RippleEffectView.AllowTap)] = MapAllowTap
        };
        static void MapAllowTap(IRippleEffectViewHandler handler, IContentView view){
            handler.PlatformView.AllowTap = handler.VirtualView.AllowTap;
        }
        public RippleEffectViewHandler() : base(RippleMapper, CommandMapper) { }
        static void MapPressedColor(IRippleEffectViewHandler handler, IContentView view) {
            handler.PlatformView.PressedColor = DXColorExtensions.ToAndroidColor(handler.VirtualView.PressedColor);
        }
        static void MapBackgroundColor(IRippleEffectViewHandler handler, IContentView view){
            handler.PlatformView.SetBackgroundColor(DXColorExtensions.ToAndroidColor(handler.VirtualView.BackgroundColor));
        }

        /// <summary>
        /// Both properties hide the base members with typed casts, which throw if the view has a
        /// different type.
        /// </summary>
        new public RippleEffectView VirtualView => (RippleEffectView)base.VirtualView;
        new public DevExpress.Maui.Editors.Android.Internal.DXRippleEffectViewGroup PlatformView => (DevExpress.Maui.Editors.Android.Internal.DXRippleEffectViewGroup)base.PlatformView;

        protected override void ConnectHandler(object platformView) {
            base.ConnectHandler(platformView);
            PlatformView.Tap += OnTap;
        }
        protected override void DisconnectHandler(object platformView) {
            // The type pattern skips unsubscribing when the platform view is null or of another
            // type.
            if (platformView is DevExpress.Maui.Editors.Android.Internal.DXRippleEffectViewGroup renderer) {
                renderer.Tap -= OnTap;
            }
            base.DisconnectHandler(platformView);
        }
        protected override DevExpress.Maui.Editors.Android.Internal.DXRippleEffectViewGroup CreatePlatformView(){
            return new DevExpress.Maui.Editors.Android.Internal.DXRippleEffectViewGroup(MauiContext.Context);
        }
        void OnTap(object sender, EventArgs e){
            // AllowTap is checked here at tap time, in addition to being mapped onto the native
            // view.
            if(VirtualView.AllowTap)
                VirtualView.SendTap();
        }
    }
}
