/*
 * Light-theme resource dictionary; InitializeComponent loads its entries from the XAML.
 */
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.CollectionView.Internal {
    public partial class LightTheme : ResourceDictionary {
        public LightTheme() {
            InitializeComponent();
        }
    }
}
