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
        }
    }
}
