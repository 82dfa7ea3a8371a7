/*
 * Item view deriving from RotatableItemView, with its content defined in build-time compiled XAML.
 */
using Microsoft.Maui.Controls.Xaml;

namespace DevExpress.Maui.CollectionView.Internal {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DataItemView : RotatableItemView {
        public DataItemView() {
            // Builds the elements declared in the paired XAML; without this call the view stays
            // empty.
            InitializeComponent();            
        }
    }
}
