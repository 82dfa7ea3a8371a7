/*
 * Builds a new goods item from the object bound to the page. On save it trims the name, asks for
 * confirmation when the sale price is zero, and assigns a generated ID. It then attaches purchase
 * and sale prices read from the price boxes, stores the item through App.Database and pops the
 * page. Cancel asks before discarding a typed name. Each disappearance of the page raises
 * PageClosed.
 */
using ZenviRio.ItemsData;
using ZenviRio.Properties;
using System.Linq;

namespace ZenviRio.Views;
public partial class CreateGood : ContentPage
{
    public GoodsItems good;
    public event EventHandler PageClosed;

    public CreateGood()
	{
		InitializeComponent();
		// Raised on save, cancel or back navigation alike.
		Disappearing += CreateGoodPage_Disappearing;
        good = (GoodsItems)BindingContext;
	}

	private void CreateGoodPage_Disappearing(object sender, EventArgs e)
	{
		PageClosed?.Invoke(this, EventArgs.Empty);
	}

	async void SaveGood(object sender, EventArgs e)
	{
		if (string.IsNullOrWhiteSpace(good.DisplayName))
		{
			return;
		}

		good.DisplayName = good.DisplayName.Trim();

        if (good.PriceOut == 0)
        {
            var answer = await DisplayAlert(Lang.Внимание, Lang.УказанаНулеваяЦенаТовараХотитеПродолжить, "ОK", Lang.Отмена);
            if (!answer)
            {
                return;
            }
        }

        if (!string.IsNullOrWhiteSpace(good.DisplayName))
        {
            //найти максимум
            long maxID = 0;
            if (Settings.allInfo.GoodsItems.Any())
            {
                maxID = Settings.allInfo.GoodsItems.Max(x => x.ID);
                maxID++;
            }


            // Prepends 999999 to the next ID, e.g. max 41 gives 99999942, and an empty list gives
            // 9999990; when the text overflows long, TryParse yields 0 and the plain maxID is
            // used.
            long.TryParse($"999999{maxID}", out long newID);
            if (newID == 0)
            {
                newID = maxID;
            }

            good.ID = newID;
            good.isNewGood = true;
            good.PricesItem = new();

            // An empty or unparseable purchase price parses to 0 and adds no price; otherwise it
            // goes in group 1.
            decimal.TryParse(tbPriceIn.Text, out decimal price);
            if (price != 0) 
            { 
                PricesItem pi = new() { GoodID = good.ID, Price = price, PriceGroup = 1 };
                good.PricesItem.Add(pi);
            }

            decimal.TryParse(tbPriceOut.Text, out price);
            if (price != 0) 
            {
                // The sale price uses the current object's group, or 2 when there is none.
                PricesItem pi = new() { GoodID = good.ID, Price = price, PriceGroup = Settings.CurrentObject?.PriceGroupId ?? 2 };
                good.PricesItem.Add(pi);

            }

            //save good
            App.Database.SaveGood(good);

        }
   
        _ = Navigation.PopAsync();
	}

	async void Cancel(object sender, EventArgs e) 
	{
		if (!string.IsNullOrWhiteSpace(good.DisplayName))
		{
			var answer = await DisplayAlert("Внимание", "Ввведено имя товара. Отменить изменения?", "Да", "Отмена");
			if (!answer)
			{
				return;
			}
		}
		good = null;
		await Navigation.PopAsync();
    }

	private void ContentPage_Loaded(object sender, EventArgs e)
	{
      // Reads the context again once loaded, picking up one assigned after construction.
      good = (GoodsItems)BindingContext;
	}
}
