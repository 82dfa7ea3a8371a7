namespace DevExpress.Maui.Editors {
    /// <summary>How an editor draws its box: a border all around, or a filled box with a bottom line.</summary>
    public enum BoxMode {
        Outlined,
        Filled,
    }
    public enum CharacterCasing {
        Normal,
        Upper,
        Lower,
    }
    /// <summary>What the editor does with text past MaxCharacterCount: nothing, or refuse the input.</summary>
    public enum OverflowMode {
        None,
        LimitInput,
    }
    /// <summary>The kind of data the system's autofill service may offer for a text editor.</summary>
    public enum AutofillContentType {
        None,
    }
    public enum PasswordAutofillContentType {
        None,
        Password,
    }
    /// <summary>The texts of the editors that EditorLocalizer holds.</summary>
    public enum EditorStringId {
        DataForm_ValidationExceptionMessage,
        ComboBox_NotFound,
        DateEdit_Picker_OK,
        DateEdit_Picker_CANCEL,
        FormPickerItem_ApplyButtonText,
        FormPickerItem_SearchPlaceholderText,
        FormPickerItem_CancelButtonText,
        FormPickerItem_OkButtonText,
        FormPickerItem_ClearButtonText,
        DetailEditFormPage_Save,
        DetailNewFormPage_Title,
        DetailEditFormPage_Title,
        DetailFormPage_Title,
        FilteringUIForm_PageTitle,
    }
    /// <summary>Where a CheckEdit's box stands beside its label.</summary>
    public enum CheckBoxPosition {
        Start,
        End,
        Top,
        Bottom,
    }
    /// <summary>Which of CheckEdit's three box images a property change came from.</summary>
    enum CheckEditIconType {
        Checked,
        Unchecked,
        Indeterminate,
    }
    /// <summary>Where a NumericEdit's up and down icons stand: both at the start, both at the end, or down at the start and up at the end.</summary>
    public enum UpDownIconAlignment {
        Start,
        End,
        Both,
    }
}
