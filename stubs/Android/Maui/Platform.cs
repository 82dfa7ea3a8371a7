// Stand-in for the Android-typed members of MAUI's platform layer (Microsoft.Maui.Platform on Android).
using System;
using System.Threading.Tasks;
using Android.Content;
using Microsoft.Maui.Controls;

namespace Microsoft.Maui {
    /// <summary>A handler whose platform view is an Android view.</summary>
    public interface IPlatformViewHandler : IViewHandler {
        new global::Android.Views.View PlatformView { get; }
        global::Android.Views.View ContainerView { get; }
    }
}

namespace Microsoft.Maui.Platform {
    public static partial class AndroidPlatformExtensions {
        extension(IMauiContext mauiContext) {
            /// <summary>The Android context: the activity for a window's views, else the application.</summary>
            public Context Context => mauiContext.Services?.GetService(typeof(Context)) as Context ?? MauiApplication.Current ?? global::Android.App.Application.Context;
        }

        public static global::Android.Graphics.Color ToPlatform(this Graphics.Color color, Graphics.Color defaultColor) {
            var c = color ?? defaultColor;
            c.ToRgba(out byte r, out byte g, out byte b, out byte a);
            return new global::Android.Graphics.Color(r, g, b, a);
        }
        public static global::Android.Graphics.Color ToPlatform(this Graphics.Color color) => color.ToPlatform(Graphics.Colors.Transparent);

        public static float ToPixels(this Context context, double dp) => (float)(dp * context.Density);
        public static double FromPixels(this Context context, double pixels) => pixels / context.Density;

        /// <summary>The handler of the view, created on first use as the Android layer does.</summary>
        public static IPlatformViewHandler ToHandler(this VisualElement view, IMauiContext context) {
            var handler = (IViewHandler)ElementExtensions.ToHandler(view, context);
            // A handler that is not itself an IPlatformViewHandler is wrapped in an adapter that
            // forwards every member to it. MAUI's Android handlers implement that interface
            // themselves.
            return handler as IPlatformViewHandler ?? new PlatformViewHandlerAdapter(handler);
        }

        sealed class PlatformViewHandlerAdapter : IPlatformViewHandler {
            readonly IViewHandler handler;
            public PlatformViewHandlerAdapter(IViewHandler handler) { this.handler = handler; }
            public global::Android.Views.View PlatformView => handler.PlatformView as global::Android.Views.View;
            public global::Android.Views.View ContainerView => (handler.ContainerView ?? handler.PlatformView) as global::Android.Views.View;
            object IElementHandler.PlatformView => handler.PlatformView;
            object IViewHandler.ContainerView => handler.ContainerView;
            public bool HasContainer { get => handler.HasContainer; set => handler.HasContainer = value; }
            public IView VirtualView => handler.VirtualView;
            IElement IElementHandler.VirtualView => handler.VirtualView;
            public IMauiContext MauiContext => handler.MauiContext;
            public Graphics.Size GetDesiredSize(double widthConstraint, double heightConstraint) => handler.GetDesiredSize(widthConstraint, heightConstraint);
            public void PlatformArrange(Graphics.Rect frame) => handler.PlatformArrange(frame);
            public void SetMauiContext(IMauiContext mauiContext) => handler.SetMauiContext(mauiContext);
            public void SetVirtualView(IElement view) => handler.SetVirtualView(view);
            public void UpdateValue(string property) => handler.UpdateValue(property);
            public void Invoke(string command, object args = null) => handler.Invoke(command, args);
            public void DisconnectHandler() => handler.DisconnectHandler();
        }
    }
}

namespace Microsoft.Maui.Controls.Platform {
    public static partial class FontExtensions {
        /// <summary>
        /// The font manager argument is ignored in this stub, unlike MAUI, which gets the typeface
        /// from the font manager; here the family name and a bold or italic style alone pick the
        /// Android typeface.
        /// </summary>
        public static global::Android.Graphics.Typeface ToTypeface(this Font font, IFontManager fontManager) {
            var style = (font.Weight >= FontWeight.Bold ? global::Android.Graphics.TypefaceStyle.Bold : 0)
                | (font.Slant != FontSlant.Default ? global::Android.Graphics.TypefaceStyle.Italic : 0);
            return global::Android.Graphics.Typeface.Create(font.Family, style);
        }
    }
}
