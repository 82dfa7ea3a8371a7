using ZenviRio.ItemsData;
using ZenviRio.Methods;
using Microsoft.Maui.Controls.Shapes;
using ZenviRio.Properties;

namespace ZenviRio;

public partial class MainPage : ContentPage
{
    public MainPage()
    {
        InitializeComponent();
    }

    private DataTemplate CreateOperationTemplate()
    {
        return new DataTemplate(() =>
        {
            var grid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition(GridLength.Star),
                    new RowDefinition(GridLength.Star)
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(new GridLength(4, GridUnitType.Star)),
                    new ColumnDefinition(new GridLength(50))
                }
            };

            var docNumberLabel = new Label
            {
                FontSize = 38,
                TextColor = Colors.White,
                Padding = new Thickness(10, 0, 0, 0)
            };
            docNumberLabel.SetBinding(Label.TextProperty, new Binding("DocNumber", stringFormat: "#{0}"));
            Grid.SetRow(docNumberLabel, 0);
            Grid.SetRowSpan(docNumberLabel, 2);
            grid.Children.Add(docNumberLabel);

            var goodCountLabel = new Label
            {
                FontFamily = "CenturyGothicRegular",
                TextColor = Colors.White,
                FontSize = 14,
                HorizontalTextAlignment = TextAlignment.End,
                Padding = new Thickness(0, 0, 10, 0)
            };
            goodCountLabel.SetBinding(Label.TextProperty, new Binding("GoodCountText"));
            Grid.SetRow(goodCountLabel, 0);
            Grid.SetColumn(goodCountLabel, 1);
            grid.Children.Add(goodCountLabel);

            var sumLabel = new Label
            {
                FontFamily = "CenturyGothicRegular",
                FontSize = 14,
                HorizontalTextAlignment = TextAlignment.End,
                TextColor = Colors.White,
                Padding = new Thickness(0, 0, 10, 0)
            };
            sumLabel.SetBinding(Label.TextProperty, new Binding("SumPriceOutText"));
            Grid.SetRow(sumLabel, 1);
            Grid.SetColumn(sumLabel, 1);
            grid.Children.Add(sumLabel);

            var btnDelete = new Button
            {
                StyleId = "btnDelete",
                Text = "X",
                BackgroundColor = Colors.Gray,
                FontAttributes = FontAttributes.Bold,
                FontSize = 18,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                TextColor = Colors.White
            };
            btnDelete.SetBinding(Button.CommandParameterProperty, new Binding("."));
            btnDelete.Clicked += btnDelete_Clicked;
            Grid.SetRow(btnDelete, 0);
            Grid.SetRowSpan(btnDelete, 2);
            Grid.SetColumn(btnDelete, 2);
            grid.Children.Add(btnDelete);

            return new ViewCell
            {
                Height = 300,
                View = grid
            };
        });
    }

#if false // Clashes with btnDelete_Clicked of MainPage.xaml.cs, the fuller copy, which the page keeps: it also takes the
          // row off the list and deletes the document's lines by number, object and type.
    private async void btnDelete_Clicked(object sender, EventArgs e)
    {
        try
        {
            Button? btn = sender as Button;
            if (btn == null) return;

            var boundObject = btn.BindingContext as InfoOperations;

            if (boundObject != null)
            {
                if (await DisplayAlert(Lang.Вниманиe, $"Документ #{boundObject.DocNumber}: \n{Lang.ВыЖелаетеУдалитьДокумент}?", Lang.ДАЙ, Lang.НЕТ))
                {
                    App.Database.DeleteOperation(boundObject.DocNumber);

                    await MethodExecute.OpenPage(new MainPage());
                }
            }
        }
        catch (Exception ex)
        {
            await DisplayAlert(Lang.ОшибкаinBtnDelete, ex.GetType() + ": " + ex.Message, "Ok");
        }

    }
#endif
}


public class InfoOperations
{
    public int DocNumber { get; set; }
    public int GoodCount { get; set; }
    public string GoodCountText
    {
        get
        {
            return $"{Lang.КоличествоСтрок}: {GoodCount:N2}";
        }
    }
    public decimal SumPriceOut { get; set; }
    public string SumPriceOutText
    {
        get
        {
            return $"{Lang.Сумма}: {SumPriceOut:N2}";
        }
    }
    public int OperType { get; set; }
    public int ObjectID { get; set; }
}
