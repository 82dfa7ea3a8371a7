/*
 * Gives combo-style editors a drop-down icon color that defaults to the general IconColor, and
 * hides the clear icon by default.
 */
using DevExpress.Maui.Core;

using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Editors {
	public class ComboBoxEditBaseActualAppearance : ItemsEditBaseActualAppearance {

		internal ComboBoxEditBaseActualAppearance(ComboBoxEditBase owner) : base(owner) {

		}

		public Color DropDownIconColor => (Color)GetValue(ComboBoxEditBase.DropDownIconColorProperty, () => IconColor);

		protected override object? GetClearVisibilityDefaultValue() => IconVisibility.Never;
	}
}
