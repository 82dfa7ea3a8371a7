/*
 * Finds the IMauiContext for an element. It starts at the element's own handler and walks up
 * RealParent until some handler supplies a context, then falls back to the current application's
 * context. Callers use that context to build platform handlers or resolve the font manager.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Platform;

namespace DevExpress.Maui.Core.Internal {
    static class ViewHelper {
        internal static IPlatformViewHandler ToHandler(this VisualElement view) { return view.ToHandler(GetMauiContext(view)); }
        internal static IFontManager GetFontManager(Element element) {
            var context = GetMauiContext(element);
            // This is null when no context is found, and GetRequiredService throws if no
            // IFontManager is registered.
            return context?.Services.GetRequiredService<IFontManager>();
        }

        internal static IMauiContext GetMauiContext(this Element element) {
            var context = GetElementContextCore(element);
            if(context != null)
                return context;
            var parentElement = element;
            // The walk stops below an IApplication parent; the application's context comes from
            // Application.Current instead.
            while(parentElement.RealParent != null && !(parentElement.RealParent is IApplication)) {
                parentElement = parentElement.RealParent;
                context = GetElementContextCore(parentElement);
                if(context != null)
                    return context;
            }
            // Returns null when there is no current application or the application has no handler
            // yet.
            return Application.Current?.Handler?.MauiContext;
        }
        private static IMauiContext GetElementContextCore(Element element) {
            return element.Handler?.MauiContext;
        }
    }
}
