/*
 * Adjusts the selectable chip group appearance for choice chips: they default to a single line and
 * use an outlined-selection resource for selected outlined chips.
 */
using Microsoft.Maui.Graphics;

#nullable enable

namespace DevExpress.Maui.Editors {
	public class ChoiceChipGroupActualAppearance : SelectableChipGroupActualAppearance {

		internal ChoiceChipGroupActualAppearance(ChoiceChipGroup owner)
			: base(owner) {
		}

		protected override ChoiceChipGroup Element => (ChoiceChipGroup)base.Element;

		protected override bool GetIsMultiLine() => false;
		protected override object GetOutlinedChipSelectedBackgroundColor() => FindResource("OutlinedSelection");
	}
}
