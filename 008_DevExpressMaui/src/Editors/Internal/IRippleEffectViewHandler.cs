using DevExpress.Maui.Editors.Android.Internal;
using Microsoft.Maui.Handlers;

namespace DevExpress.Maui.Editors.Internal {
    /// <summary>
    /// The ripple view's handler as its property mapper sees it: the ripple view and its native view group.
    /// </summary>
    public interface IRippleEffectViewHandler : IContentViewHandler {
        new RippleEffectView VirtualView { get; }
        new DXRippleEffectViewGroup PlatformView { get; }
    }
}
