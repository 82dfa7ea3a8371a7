/*
 * Adds a password icon color, defaulting through IconColor, to text-edit appearance, and gives
 * password edits their own clear-icon visibility resource.
 */
namespace DevExpress.Maui.Editors {
    using DevExpress.Maui.Core;
    using Microsoft.Maui.Graphics;

    public class PasswordEditActualAppearance : TextEditBaseActualAppearance {
        internal PasswordEditActualAppearance(PasswordEdit owner) : base(owner) { }
        public Color PasswordIconColor {
            get {
                return (Color)GetValue(PasswordEdit.PasswordIconColorProperty, () => IconColor);
            }
        }
        protected override PasswordEdit Element { get { return (PasswordEdit)base.Element; } }
        protected override object GetClearVisibilityDefaultValue() {
            return FindResource("DXPasswordEditClearIconVisibility");
        }
    }
}
