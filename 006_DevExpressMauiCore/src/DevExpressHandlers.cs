using System;
using System.Collections.Generic;
using Microsoft.Maui;
using Microsoft.Maui.Hosting;

namespace DevExpress.Maui {
    /// <summary>
    /// The controls' handlers. Each control registers its handler from its static constructor;
    /// UseDevExpress hands the app's handler collection over, and every registration made before
    /// or after that reaches it.
    /// </summary>
    public static class DevExpressHandlers {
        static readonly Dictionary<Type, Type> handlers = new();
        static IMauiHandlersCollection collection;

        public static void TryAddHandler<TView, THandler>() where TView : IElement where THandler : IElementHandler {
            lock(handlers) {
                if(!handlers.TryAdd(typeof(TView), typeof(THandler)))
                    return;
                collection?.TryAddHandler(typeof(TView), typeof(THandler));
            }
        }

        internal static void Attach(IMauiHandlersCollection handlersCollection) {
            lock(handlers) {
                collection = handlersCollection;
                foreach(var pair in handlers)
                    collection.TryAddHandler(pair.Key, pair.Value);
            }
        }
    }

    public static class AppHostBuilderExtensions {
        public static MauiAppBuilder UseDevExpress(this MauiAppBuilder builder, bool useLocalization = false) {
            return builder.ConfigureMauiHandlers(DevExpressHandlers.Attach);
        }
    }
}
