using Android.Content;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Platform;

namespace DevExpress.Maui.Core.Android.Internal {
    /// <summary>
    /// Native container of a MAUI view: it gives the view a handler with the MauiContext of the
    /// nearest ancestor that has one (else the application's) and holds the view's native view.
    /// Disposing it disconnects the handler it created.
    /// </summary>
    public class DXViewContainer : global::Android.Widget.FrameLayout {
        bool ownsHandler;

        public DXViewContainer(Context context, View element) : base(context) {
            Element = element;
            IMauiContext mauiContext = FindMauiContext(element);
            if(mauiContext == null)
                return;
            ownsHandler = element.Handler == null;
            PlatformView = element.ToHandler(mauiContext).PlatformView;
        }

        public View Element { get; private set; }
        public global::Android.Views.View PlatformView { get; private set; }

        static IMauiContext FindMauiContext(Element element) {
            for(Element current = element.Parent; current != null; current = current.Parent) {
                if(current.Handler?.MauiContext != null)
                    return current.Handler.MauiContext;
            }
            return Application.Current?.Handler?.MauiContext;
        }

        protected override void Dispose(bool disposing) {
            if(disposing && Element != null) {
                if(ownsHandler)
                    Element.Handler?.DisconnectHandler();
                Element = null;
                PlatformView = null;
            }
            base.Dispose(disposing);
        }
    }
}
