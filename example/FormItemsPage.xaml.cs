using System.ComponentModel;

namespace Example;

/// <summary>A delivery in form items: the items' values make the summary line.</summary>
public partial class FormItemsPage : ContentPage {
    int shopTaps;

    public FormItemsPage() {
        InitializeComponent();
        BindingContext = this;
        foreach(var item in new BindableObject[] { fcGift, fsCall, flGood })
            item.PropertyChanged += (s, e) => Update();
        Update();
    }

    public IList<Good> Goods { get; } = Shop.Goods();
    public IList<string> Kinds => Shop.Kinds;

    void OnShopTap(object sender, HandledEventArgs e) {
        shopTaps++;
        Update();
    }

    void OnChanged(object sender, EventArgs e) => Update();

    void Update() {
        // The items tell of the values InitializeComponent gives them, before the label exists.
        if(lblSummary == null)
            return;
        lblSummary.Text = $"{(flGood.SelectedItem as Good)?.Name ?? "No good"} ({cbKind.SelectedItem ?? "any kind"}); gift wrap: {(fcGift.IsChecked == true ? "yes" : "no")}; "
            + $"call: {(fsCall.IsToggled ? "yes" : "no")}; shop tapped {shopTaps} times";
    }
}
