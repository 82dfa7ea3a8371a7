/*
 * Offers one static Init that calls the static Init of each editor, chip, calendar, data form,
 * filter and form item type listed below, one after another.
 */
using DevExpress.Maui.Core;
using DevExpress.Maui.Editors.Internal;
using DevExpress.Maui.Editors;
namespace DevExpress.Maui.Editors {
	public static class Initializer {
		/// <summary>
		/// Each call names its type directly from this method. The shown FormSwitchItem.Init body
		/// is empty, so for that type the call does nothing beyond reaching the type. Calling this
		/// Init more than once repeats every call.
		/// </summary>
		public static void Init() {
			AutoCompleteEdit.Init();
			AutoCompleteTokenEdit.Init();
			CheckEdit.Init();
			ComboBoxEdit.Init();
			DataForm.DataFormView.Init();
			DateEdit.Init();
			MultilineEdit.Init();
			NumericEdit.Init();
			PasswordEdit.Init();
			TextEdit.Init();
			TimeEdit.Init();
			TokenEdit.Init();
			Chip.Init();
			ChoiceChipGroup.Init();
			InputChipGroup.Init();
			FilterChipGroup.Init();
			DXCalendar.Init();
			CalendarHeaderAppearance.Init();
			DataForm.DataFormGroup.Init();
			DataForm.DataFormAutoCompleteItem.Init();
			DataForm.DataFormCheckBoxItem.Init();
			DataForm.DataFormComboBoxItem.Init();
			DataForm.DataFormCustomItem.Init();
			DataForm.DataFormDateItem.Init();
			DataForm.DataFormMaskedItem.Init();
			DataForm.DataFormMultilineItem.Init();
			DataForm.DataFormNumericItem.Init();
			DataForm.DataFormPasswordItem.Init();
			DataForm.DataFormSwitchItem.Init();
			DataForm.DataFormTextItem.Init();
			DataForm.DataFormTimeItem.Init();
			DropDownItemsAppearanceContext.Init();
			TokenAppearance.Init();
			FilterRadioListItem.Init();
			FilterCheckedChipGroupItem.Init();
			FilterCheckedListPickerItem.Init();
			FilterCheckItem.Init();
			FilterSwitchItem.Init();
			FilterChipGroupItem.Init();
			FilterNumericRangeItem.Init();
			FilterRadioListPickerItem.Init();
			FormPickerItemBaseCommands.Init();
			FormCheckItem.Init();
			FormGroupItem.Init();
			FormItem.Init();
			FormListPickerItem.Init();
			FormSwitchItem.Init();
			RippleEffectView.Init();
		}
	}
}
