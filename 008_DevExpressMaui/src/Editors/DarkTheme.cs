/*
 * Resource dictionary whose contents are loaded from Themes/DarkTheme.xaml when its constructor
 * runs InitializeComponent.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
namespace DevExpress.Maui.Editors {
    [XamlFilePath("Themes/DarkTheme.xaml")]
    public partial class DarkTheme : ResourceDictionary {
        public DarkTheme() {
            InitializeComponent();
        }
    }
}
