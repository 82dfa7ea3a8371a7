/*
 * Resolves a check item's checked color by passing CheckedColorProperty and the "PrimaryAccent"
 * theme key to the base GetValue.
 */
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Editors {
    public class FormCheckItemActualAppearance : FormItemBaseActualAppearance {
        public FormCheckItemActualAppearance(IAppearanceOwner owner) : base(owner) { }
        public Color EditorCheckedColor => (Color)GetValue(FormCheckItem.CheckedColorProperty, "PrimaryAccent");
    }
}
