/*
 * Resource dictionary whose contents are loaded from Themes/LightTheme.xaml when its constructor
 * runs InitializeComponent.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
namespace DevExpress.Maui.Editors {
    [XamlFilePath("Themes/LightTheme.xaml")]
    public partial class LightTheme : ResourceDictionary {
        public LightTheme() {
            InitializeComponent();
        }
    }
}
