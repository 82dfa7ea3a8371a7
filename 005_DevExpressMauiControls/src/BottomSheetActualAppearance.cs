/*
 * Resolves the bottom sheet's effective background and grabber colors, corner radius and padding.
 * Each is read by pairing a BottomSheet or VisualElement bindable property with a key string.
 */
using DevExpress.Maui.Controls.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Controls {
    public class BottomSheetActualAppearance : ControlsActualAppearance {
        internal BottomSheetActualAppearance(BottomSheet owner) : base(owner) { }

        /// <summary>
        /// Narrows the owner to BottomSheet; the internal constructor accepts only a BottomSheet.
        /// </summary>
        protected override BottomSheet Element => (BottomSheet)base.Element;

        public Color BackgroundColor => (Color)GetValue(VisualElement.BackgroundColorProperty, "BottomSheetBackgroundColor");

        public Color GrabberColor => (Color)GetValue(BottomSheet.GrabberColorProperty, "BottomSheetGrabberColor");
        public double CornerRadius => (double)GetValue(BottomSheet.CornerRadiusProperty, "BottomSheetCornerRadius");
        public Thickness Padding => (Thickness)GetValue(BottomSheet.PaddingProperty, "BottomSheetPadding");
    }
}
