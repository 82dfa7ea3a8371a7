using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Editors.Internal;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;
using System.CodeDom.Compiler;
using Microsoft.Maui.Controls.Xaml;

namespace DevExpress.Maui.Editors.Internal {
    [XamlFilePath("Themes/LightTheme.xaml")]
    public class LightTheme : ResourceDictionary {
        public LightTheme() {
            InitializeComponent();
        }
        [GeneratedCode("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
        void InitializeComponent() {
            global::Microsoft.Maui.Controls.Xaml.Extensions.LoadFromXaml(this, typeof(LightTheme));
        }
    }
}
