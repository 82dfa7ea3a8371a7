using DevExpress.Maui.Editors.Internal;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Editors {
    /// <summary>
    /// The editors' theme colours (the Themes/*.xaml of the editors are not in the sources); the
    /// sizes come from the shared Generic dictionary.
    /// </summary>
    public partial class LightTheme {
        void InitializeComponent() {
            MergedDictionaries.Add(new Generic());
            Add("Default_Foreground", Color.FromArgb("#1C1B1F"));
            Add("Alt_Foreground", Color.FromArgb("#49454F"));
            Add("PrimaryAccent", Color.FromArgb("#6750A4"));
            Add("Validation_Error", Color.FromArgb("#B3261E"));
            Add("EditorStroke", Color.FromArgb("#79747E"));
            Add("Disabled_Text", Color.FromArgb("#611C1B1F"));
            Add("Outlined_Disabled_Border", Color.FromArgb("#1F1C1B1F"));
            Add("Filled_Disabled_Background", Color.FromArgb("#0A1C1B1F"));
            Add("FilledBackground", Color.FromArgb("#E7E0EC"));
            Add("TransparentBrush", Colors.Transparent);
            // Form items and their pickers.
            Add("PrimaryAccent_Pressed", Color.FromArgb("#4F378B"));
            Add("Foreground_On_Accent", Color.FromArgb("#FFFFFF"));
            Add("FormItemSeparatorColor", Color.FromArgb("#CAC4D0"));
            Add("Item_Selection_Background", Color.FromArgb("#E8DEF8"));
            Add("PickerPopupBackgroundColor", Color.FromArgb("#ECE6F0"));
            Add("PickerPageBackgroundColor", Color.FromArgb("#FEF7FF"));
            Add("PickerBottomSheetBackgroundColor", Color.FromArgb("#F7F2FA"));
        }
    }

    public partial class DarkTheme {
        void InitializeComponent() {
            MergedDictionaries.Add(new Generic());
            Add("Default_Foreground", Color.FromArgb("#E6E1E5"));
            Add("Alt_Foreground", Color.FromArgb("#CAC4D0"));
            Add("PrimaryAccent", Color.FromArgb("#D0BCFF"));
            Add("Validation_Error", Color.FromArgb("#F2B8B5"));
            Add("EditorStroke", Color.FromArgb("#938F99"));
            Add("Disabled_Text", Color.FromArgb("#61E6E1E5"));
            Add("Outlined_Disabled_Border", Color.FromArgb("#1FE6E1E5"));
            Add("Filled_Disabled_Background", Color.FromArgb("#0AE6E1E5"));
            Add("FilledBackground", Color.FromArgb("#36343B"));
            Add("TransparentBrush", Colors.Transparent);
            // Form items and their pickers.
            Add("PrimaryAccent_Pressed", Color.FromArgb("#EADDFF"));
            Add("Foreground_On_Accent", Color.FromArgb("#381E72"));
            Add("FormItemSeparatorColor", Color.FromArgb("#49454F"));
            Add("Item_Selection_Background", Color.FromArgb("#4A4458"));
            Add("PickerPopupBackgroundColor", Color.FromArgb("#2B2930"));
            Add("PickerPageBackgroundColor", Color.FromArgb("#141218"));
            Add("PickerBottomSheetBackgroundColor", Color.FromArgb("#1D1B20"));
        }
    }
}
