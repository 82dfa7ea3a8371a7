/*
 * Switch item appearance. It resolves thumb and on colors by passing FormSwitchItem properties
 * with the "Foreground_On_Accent" and "PrimaryAccent" theme keys to the base GetValue.
 */
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Editors {
    public class FormSwitchItemActualAppearance : FormItemBaseActualAppearance {
        public FormSwitchItemActualAppearance(IAppearanceOwner owner) : base(owner) { }
        public Color ThumbColor => (Color)GetValue(FormSwitchItem.ThumbColorProperty, "Foreground_On_Accent");
        public Color OnColor => (Color)GetValue(FormSwitchItem.OnColorProperty, "PrimaryAccent");
    }
}
