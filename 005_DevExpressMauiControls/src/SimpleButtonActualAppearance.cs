/*
 * Resolves a SimpleButton's effective look in its normal, pressed and disabled states. Each value
 * pairs a SimpleButton or VisualElement bindable property with either a key string or a lambda
 * default.
 */
using DevExpress.Maui.Controls.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Controls {
    public class SimpleButtonActualAppearance : ControlsActualAppearance {
        internal SimpleButtonActualAppearance(SimpleButton owner) : base(owner) { }

        /// <summary>
        /// Narrows the owner to SimpleButton; the internal constructor accepts only a SimpleButton.
        /// </summary>
        protected override SimpleButton Element => (SimpleButton)base.Element;

        /// <summary>
        /// Several values share keys. Background and border use PrimaryAccent; text, pressed text
        /// and icon color use Foreground_On_Accent; the disabled background and disabled border use
        /// Filled_Disabled_Background. Each group therefore falls back to the same key.
        /// </summary>
        public Color BackgroundColor => (Color)GetValue(VisualElement.BackgroundColorProperty, "PrimaryAccent");
        public Color DisabledBackgroundColor => (Color)GetValue(SimpleButton.DisabledBackgroundColorProperty, "Filled_Disabled_Background");
        public Color TextColor => (Color)GetValue(SimpleButton.TextColorProperty, "Foreground_On_Accent");
        public Color PressedTextColor => (Color)GetValue(SimpleButton.PressedTextColorProperty, "Foreground_On_Accent");
        public Color DisabledTextColor => (Color)GetValue(SimpleButton.DisabledTextColorProperty, "Filled_Disabled_Text");
        public Color BorderColor => (Color)GetValue(SimpleButton.BorderColorProperty, "PrimaryAccent");
        public Color PressedBorderColor => (Color)GetValue(SimpleButton.PressedBorderColorProperty, "PrimaryAccent_Pressed");
        public Color DisabledBorderColor => (Color)GetValue(SimpleButton.DisabledBorderColorProperty, "Filled_Disabled_Background");
        public CornerRadius CornerRadius => (CornerRadius)GetValue(SimpleButton.CornerRadiusProperty, "DXButtonCornerRadius");
        public double BorderThickness => (double)GetValue(SimpleButton.BorderThicknessProperty, "DXButtonBorderThickness");
        public Thickness Padding => (Thickness)GetValue(SimpleButton.PaddingProperty, "DXButtonPadding");
        public double IconIndent => (double)GetValue(SimpleButton.IconIndentProperty, "DXButtonIconIndent");
        public Color IconColor => (Color)GetValue(SimpleButton.IconColorProperty, "Foreground_On_Accent");
        /// <summary>
        /// Only FontFamily and FontAttributes use lambda fallbacks, giving null and Bold, while
        /// every other value here falls back to a key string.
        /// </summary>
        public string FontFamily => (string)GetValue(SimpleButton.FontFamilyProperty, () => null);
        public FontAttributes FontAttributes => (FontAttributes)GetValue(SimpleButton.FontAttributesProperty, () => FontAttributes.Bold);
        public double FontSize => (double)GetValue(SimpleButton.FontSizeProperty, "DXButtonFontSize");
        public bool ShowShadow => (bool)GetValue(SimpleButton.ShowShadowProperty, "DXButtonShowShadow");
    }
}
