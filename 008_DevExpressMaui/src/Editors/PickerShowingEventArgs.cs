/*
 * Inherits Cancel from CancelEventArgs, false by default, so a handler can set it; the mode and
 * container are fixed at construction.
 */
using System.ComponentModel;
using DevExpress.Maui.Core;
namespace DevExpress.Maui.Editors {
	public class PickerShowingEventArgs : CancelEventArgs {
		public PickerShowingEventArgs(PickerShowMode pickerShowMode, object container) {
			PickerShowMode = pickerShowMode;
			Container = container;
		}
		public PickerShowMode PickerShowMode { get; }
		public object Container { get; }
	}
}
