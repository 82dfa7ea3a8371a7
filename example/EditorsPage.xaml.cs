using System.Collections;
using DevExpress.Maui.Editors;

namespace Example;

/// <summary>An order of a good: the editors' values make the order's sum, its lists and its note line.</summary>
public partial class EditorsPage : ContentPage {
    public EditorsPage() {
        InitializeComponent();
        BindingContext = this;
        deDate.Date = new DateTime(2024, 5, 17);
        teTime.Time = new DateTime(2024, 5, 17, 9, 0, 0);
    }

    public IList<Good> Goods { get; } = Shop.Goods();
    public IList<string> Tags => Shop.Tags;
    public Command Changed => new(Update);

    void OnFound(object sender, EventArgs e) => cbGood.SelectedItem = acFind.SelectedItem;

    void OnChanged(object sender, EventArgs e) => Update();

    void Update() {
        // The editors tell of the values InitializeComponent gives them, before the labels exist.
        if(lblNote == null)
            return;
        var good = cbGood.SelectedItem as Good;
        decimal sum = (good?.Price ?? 0) * (neCount.Value ?? 0) + (ceDelivery.IsChecked == true ? 2 : 0);
        lblOrder.Text = good == null ? "Choose a good" : $"{neCount.Value} x {good.Name}{(ceDelivery.IsChecked == true ? " + delivery" : "")} = {sum:0.00} on {deDate.Date:yyyy-MM-dd} at {teTime.Time:HH:mm}";
        lblLists.Text = $"Favourites: {Join(tkFavourites.SelectedItems)}; tags: {Join(actTags.SelectedItems)}";
        lblNote.Text = $"Note: {meNote.Text?.Length ?? 0} characters";
    }

    static string Join(IList items) => items == null || items.Count == 0 ? "none" : string.Join(", ", items.Cast<object>());
}
