/*
 * Pairs a data item with its Chip for chip events; the generation variant adds no members of its
 * own.
 */
using System;
namespace DevExpress.Maui.Editors {
	public class ChipEventArgs : EventArgs {
		public object Item { get; }
		public Chip Chip { get; }
		public ChipEventArgs(object item, Chip chip) {
			Item = item;
			Chip = chip;
		}
	}
	public class ChipGenerationEventArgs : ChipEventArgs {
		public ChipGenerationEventArgs(object item, Chip chip) : base(item, chip) { }
	}
}
