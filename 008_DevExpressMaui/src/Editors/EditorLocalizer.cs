/*
 * Registers default English text for each editor string key in the static constructor, which runs
 * once before the type is first used, and looks strings up by key.
 */
using DevExpress.Maui.Core;
using Microsoft.Maui.Controls;
namespace DevExpress.Maui.Editors {
	public class EditorLocalizer : ViewLocalizerBase<EditorStringId> {
		/// <summary>
		/// Each AddString pairs one EditorStringId with its default text.
		/// </summary>
		static EditorLocalizer() {
			AddString(EditorStringId.DataForm_ValidationExceptionMessage, "Invalid input value");
			AddString(EditorStringId.ComboBox_NotFound, "Not found");
			AddString(EditorStringId.DateEdit_Picker_OK, "OK");
			AddString(EditorStringId.DateEdit_Picker_CANCEL, "CANCEL");
			AddString(EditorStringId.FormPickerItem_ApplyButtonText, "Apply");
			AddString(EditorStringId.FormPickerItem_SearchPlaceholderText, "Search");
			AddString(EditorStringId.FormPickerItem_CancelButtonText, "Cancel");
			AddString(EditorStringId.FormPickerItem_OkButtonText, "Ok");
			AddString(EditorStringId.FormPickerItem_ClearButtonText, "Clear");
			AddString(EditorStringId.DetailEditFormPage_Save, "Save");
			AddString(EditorStringId.DetailNewFormPage_Title, "Add new item");
			AddString(EditorStringId.DetailEditFormPage_Title, "Edit item values");
			AddString(EditorStringId.DetailFormPage_Title, "Item values");
			AddString(EditorStringId.FilteringUIForm_PageTitle, "Filters");
		}
		public static string GetString(EditorStringId key) {
			string str;
			// A key with no registered string yields an empty string rather than null or an
			// exception.
			return TryGetString(key, out str) ? str : string.Empty;
		}
	}
}
