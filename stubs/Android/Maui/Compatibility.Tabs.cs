// Stand-in for MAUI's Android compatibility renderer interface (Microsoft.Maui.Controls.Compatibility.Platform.Android),
// which the tab view names as the renderer type of its templated views.
namespace Microsoft.Maui.Controls.Compatibility.Platform.Android {
    public interface IVisualElementRenderer { }
}
