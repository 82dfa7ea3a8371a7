using System.Collections.ObjectModel;
using DevExpress.Maui.CollectionView;
using DevExpress.Maui.Controls;

namespace Example;

/// <summary>The goods in a grouped list with swipe items, a photo behind a shimmer, and the chosen good's details in a bottom sheet.</summary>
public partial class ListsPage : ContentPage {
    public ListsPage() {
        InitializeComponent();
        BindingContext = this;
    }

    public ObservableCollection<Good> Goods { get; } = Shop.Goods();

    Good Selected => goods.SelectedItem as Good;

    void OnSelectionChanged(object sender, CollectionViewSelectionChangedEventArgs e)
        => lblSelected.Text = Selected == null ? "Tap a good" : $"{Selected.Name}: {Selected.Price:0.00}";

    void OnCheaper(object sender, SwipeItemTapEventArgs e) {
        var good = (Good)e.Item;
        good.Price = Math.Round(good.Price * 0.9m, 2);
        lblSelected.Text = $"{good.Name} now costs {good.Price:0.00}";
    }

    void OnDelete(object sender, SwipeItemTapEventArgs e) {
        Goods.Remove((Good)e.Item);
        lblSelected.Text = $"{Goods.Count} goods left";
    }

    void OnLoad(object sender, EventArgs e) => shimmer.IsLoading = !shimmer.IsLoading;

    void OnDetails(object sender, EventArgs e) {
        lblDetails.Text = Selected == null ? "No good chosen" : $"{Selected.Name}, {Selected.Kind}, {Selected.Price:0.00}; {Goods.Count(g => g.Kind == Selected.Kind)} of its kind";
        sheet.State = BottomSheetState.HalfExpanded;
    }

    void OnClose(object sender, EventArgs e) => sheet.State = BottomSheetState.Hidden;
}
