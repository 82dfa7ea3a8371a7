/*
 * Extends Image with a bindable TintColor that is one-way and defaults to DXColor.Default. It
 * registers DXImageHandler in the static constructor, which the empty Init call forces to run.
 */
using DevExpress.Maui.Controls.Internal;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Controls {
    public class DXImage : Image {
        public static readonly BindableProperty TintColorProperty;

        internal static void Init() { }
        static DXImage() {
            TintColorProperty = BindingUtils.Instance.CreateBindableProperty<DXImage, Color>(o => o.TintColor, DXColor.Default, BindingMode.OneWay);
            DevExpressHandlers.TryAddHandler<DXImage, DXImageHandler>();
        }

        public Color TintColor { get => (Color)GetValue(TintColorProperty); set => SetValue(TintColorProperty, value); }
    }
}
