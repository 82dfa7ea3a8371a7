using System.Collections.ObjectModel;
using DevExpress.Maui.Editors;

namespace Example;

/// <summary>The goods' kinds as chips, a calendar and a view that ripples on a tap; each tells what was chosen.</summary>
public partial class ChipsPage : ContentPage {
    readonly IList<Good> goods = Shop.Goods();
    int taps;

    public ChipsPage() {
        InitializeComponent();
        BindingContext = this;
        Labels.CollectionChanged += (s, e) => lblChips.Text = "Labels: " + string.Join(", ", Labels);
    }

    public string[] Kinds => Shop.Kinds;
    public string[] Payments { get; } = { "Cash", "Card" };
    public ObservableCollection<string> Labels { get; } = new() { "fresh" };

    void OnKindTap(object sender, ChipEventArgs e)
        => lblChips.Text = $"{e.Item}: {goods.Count(g => g.Kind == (string)e.Item)} goods";

    void OnPayment(object sender, EventArgs e) => lblChips.Text = $"Pay by {payment.SelectedItem}";

    void OnFilter(object sender, EventArgs e) {
        var kinds = filter.SelectedItems.Cast<string>().ToList();
        lblChips.Text = "Goods: " + string.Join(", ", goods.Where(g => kinds.Contains(g.Kind)));
    }

    void OnLabel(object sender, CompletedEventArgs e) {
        if(!string.IsNullOrWhiteSpace(labels.EditorText))
            Labels.Add(labels.EditorText.Trim());
    }

    void OnDay(object sender, EventArgs e) => lblDay.Text = $"{calendar.SelectedDate:dddd, d MMMM yyyy}";

    void OnRipple(object sender, EventArgs e) => lblTaps.Text = $"Taps: {++taps}";
}
