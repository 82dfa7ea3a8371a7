using Android.Content;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Platform;

namespace DevExpress.Maui.Core.Android.Internal {
    /// <summary>
    /// Native container of a MAUI view: it gives the view a handler with the MauiContext of the
    /// view or its nearest ancestor that has one (else the application's) and holds the view's
    /// native view as its child.
    /// Disposing it disconnects the handler it created.
    /// </summary>
    public class DXViewContainer : global::Android.Widget.FrameLayout {
        bool ownsHandler;

        public DXViewContainer(Context context, VisualElement element) : this(context, element, null, null) { }
        /// <summary>
        /// The root element wraps the element (as a swipe container wraps an item view) and is the
        /// binding root; the element is the view that gets the handler. Without a root the element is
        /// the root. The template is the one the element was made from, if any.
        /// </summary>
        public DXViewContainer(Context context, VisualElement element, DataTemplate template, Element rootElement) : base(context) {
            Element = element;
            Template = template;
            RootElement = rootElement ?? element;
            IMauiContext mauiContext = ViewHelper.GetMauiContext(RootElement);
            if(mauiContext == null)
                return;
            ownsHandler = Element.Handler == null;
            PlatformView = Element.ToHandler(mauiContext).PlatformView;
            if(PlatformView != null)
                AddView(PlatformView);
        }

        public VisualElement Element { get; private set; }
        public Element RootElement { get; private set; }
        public DataTemplate Template { get; }
        public global::Android.Views.View PlatformView { get; private set; }

        protected override void Dispose(bool disposing) {
            if(disposing && Element != null) {
                if(ownsHandler)
                    Element.Handler?.DisconnectHandler();
                RemoveAllViews();
                Element = null;
                RootElement = null;
                PlatformView = null;
            }
            base.Dispose(disposing);
        }
    }
}
