/*
 * Dark-theme resource dictionary; InitializeComponent loads its entries from the XAML.
 */
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.CollectionView.Internal {
    public partial class DarkTheme : ResourceDictionary {
        public DarkTheme() {
            InitializeComponent();
        }
    }
}
