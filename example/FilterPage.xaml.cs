namespace Example;

/// <summary>The goods in a grid with filter items bound to its filtering context: what they pick becomes the grid's filter.</summary>
public partial class FilterPage : ContentPage {
    public FilterPage() {
        InitializeComponent();
        BindingContext = this;
    }

    public IList<Good> Goods { get; } = Shop.Goods();
}
