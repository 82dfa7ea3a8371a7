/*
 * Group item view extending RotatableItemView, with its layout defined in XAML.
 */
namespace DevExpress.Maui.CollectionView.Internal;

public partial class GroupItemView : RotatableItemView {
    public GroupItemView() {
        // Builds the child elements declared in the paired XAML file.
        InitializeComponent();
    }
}
