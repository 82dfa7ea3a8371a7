/*
 * Supplies the popup's effective placement threshold, corner radius, colors, shadow and animation
 * duration. Each is read from a DXPopup bindable property with a fallback: either a key string or
 * a lambda returning one of the defaults declared here.
 */
using System;
using DevExpress.Maui.Controls.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Controls
{
    public class DXPopupActualAppearance : ControlsActualAppearance {
        const double DefaultPlacementVerticalThreshold = 200d;
        const double DefaultShadowRadius = 4.5d;
        const double DefaultShadowVerticalOffset = 2d;
        const double DefaultShadowHorizontalOffset = 0d;
        /// <summary>
        /// TimeSpan and Color cannot be const, so these defaults are static readonly, and the
        /// lambdas return the same instance on every read.
        /// </summary>
        static readonly TimeSpan DefaultAnimationDuration = TimeSpan.FromMilliseconds(167);
        static readonly Color DefaultScrimColor = Color.FromArgb("#99000000");
        
        internal DXPopupActualAppearance(DXPopup owner) : base(owner) { }
        
        public double PlacementVerticalThreshold => (double) GetValue(DXPopup.PlacementVerticalThresholdProperty, () => DefaultPlacementVerticalThreshold);
        public CornerRadius CornerRadius => (CornerRadius)GetValue(DXPopup.CornerRadiusProperty, "DXPopupCornerRadius");
        public Color ShadowColor => (Color) GetValue(DXPopup.ShadowColorProperty, "DXPopupShadowColor");
        public Color ScrimColor => (Color) GetValue(DXPopup.ScrimColorProperty, () => DefaultScrimColor);
        public Color BackgroundColor => (Color)GetValue(DXPopup.BackgroundColorProperty, "Surface_Flyout_background");

        /// <summary>
        /// The shadow fallbacks are radius 4.5, horizontal offset 0 and vertical offset 2.
        /// </summary>
        public double ShadowRadius => (double)GetValue(DXPopup.ShadowRadiusProperty, () => DefaultShadowRadius);
        public double ShadowHorizontalOffset => (double)GetValue(DXPopup.ShadowHorizontalOffsetProperty, () => DefaultShadowHorizontalOffset);
        public double ShadowVerticalOffset => (double)GetValue(DXPopup.ShadowVerticalOffsetProperty, () => DefaultShadowVerticalOffset);

        public TimeSpan AnimationDuration => (TimeSpan) GetValue(DXPopup.AnimationDurationProperty, () => DefaultAnimationDuration);
    }
}
