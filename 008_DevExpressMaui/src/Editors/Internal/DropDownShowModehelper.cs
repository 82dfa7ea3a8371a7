/*
 * Maps the Page, Popup and BottomSheet values of DropDownShowMode to the PickerShowMode values of
 * the same names; any other value gives null.
 */
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Editors.Internal {
	static class DropDownShowModeHelper {
		public static Core.PickerShowMode? ToPickerShowMode(this DropDownShowMode mode) {
			switch(mode) {
				case DropDownShowMode.Page:
					return Core.PickerShowMode.Page;
				case DropDownShowMode.Popup:
					return Core.PickerShowMode.Popup;
				case DropDownShowMode.BottomSheet:
					return Core.PickerShowMode.BottomSheet;
			}
			return null;
		}
	}
}
