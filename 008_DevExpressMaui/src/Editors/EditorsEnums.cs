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
}
