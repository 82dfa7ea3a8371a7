/*
 * Looks up a good by the barcode in tbBarcode and shows it by making it the page's binding
 * context, which also reveals the prices button. When nothing matches, the phone vibrates and an
 * action sheet offers to create a new good or to link the barcode to an existing one. The chosen
 * page is pushed, and a TaskCompletionSource completed by that page's PageClosed event hands back
 * the resulting good. A good returned that way is shown through the same SelectGood path, and the
 * camera icon opens a camera page modally.
 */
namespace ZenviRio.Views;

public partial class GoodSearchPage : ContentPage
{
	public GoodSearchPage()
	{
		InitializeComponent();

        // An empty good gives the bindings an object before any search has run.
        BindingContext = new ItemsData.GoodsItems();
    }

    private async void tbBarcode_EndIconClicked(object sender, EventArgs e)
    {
        await Dispatcher.DispatchAsync(async () =>
        {
            CameraPage camera = new CameraPage();

            await Navigation.PushModalAsync(camera);
        });
    }

    private async void tbBarcode_Completed(object sender, EventArgs e)
    {
        if (string.IsNullOrWhiteSpace(tbBarcode.Text))
        {   
            return;
        }

        var item = Settings.allInfo.GoodsItem(tbBarcode.Text, out int AttributeID);
        await SelectGood(item, AttributeID, tbBarcode.Text);
        // Cleared only after the lookup and any create or link flow has finished, so the barcode
        // stays available to CreateGood and AssociateGood.
        tbBarcode.Text = String.Empty;
    }

    public async Task SelectGood(ItemsData.GoodsItems good, int AttributeID, string barcode = "")
    {        
        if (good != null)
        {
            BindingContext = good;
            btnPrices.IsVisible = true;
        }
        else
        {
            btnPrices.IsVisible = false;
            // A barcode passed by the caller (the camera) is the one a created or linked good gets.
            if (!string.IsNullOrWhiteSpace(barcode))
                tbBarcode.Text = barcode;
            // If the sheet is dismissed or cancelled, action matches neither option, so good stays
            // null and nothing further happens.
            string action = string.Empty;
            await Dispatcher.DispatchAsync(async () =>
            {
                LongVibration();
                action = await DisplayActionSheet(Properties.Lang.ТоварНеНайден, Properties.Lang.Отмена, null, Properties.Lang.СоздатьТовар, Properties.Lang.ОбъединитьССуществующим);
            });
            if (action == Properties.Lang.СоздатьТовар)
            {
                good = await CreateGood(action);
            }
            if (action == Properties.Lang.ОбъединитьССуществующим)
            {
                good = await AssociateGood(action);
            }
            if (good != null)
            {
                // Since good is now non-null, this call takes the first branch and displays it.
                await SelectGood(good, AttributeID, tbBarcode.Text);
            }
        }
    }

    private async Task<ItemsData.GoodsItems> CreateGood(string action)
    {
        if (action != Properties.Lang.СоздатьТовар)
        {
            return null;
        }

        ItemsData.GoodsItems good = new ItemsData.GoodsItems();

        good.Barcode = tbBarcode.Text;
        good.isNewGood = true;
        // Only codes that parse as integers count, and the new code is one above the largest:
        // codes "5", "12" and "A7" give 13, and no numeric codes give 1.
        List<int> allNumericCodes = Settings.allInfo.GoodsItems
                .Where(item => int.TryParse(item.Code, out _))
                .Select(item => int.Parse(item.Code))
                .ToList();
        int newCode = allNumericCodes.Any() ? allNumericCodes.Max() + 1 : 1;
        good.Code = newCode.ToString();

        CreateGood CreateGoodPage = new CreateGood() { BindingContext = good };

        // The awaiting caller resumes only when the pushed page raises PageClosed, and it gets
        // whatever that page's good holds at that moment.
        TaskCompletionSource<ItemsData.GoodsItems> tcs = new TaskCompletionSource<ItemsData.GoodsItems>();
        CreateGoodPage.PageClosed += (sender, e) =>
        {
            tcs.SetResult(CreateGoodPage.good);
        };
        await Navigation.PushAsync(CreateGoodPage);
        return await tcs.Task;
    }

    private async Task<ItemsData.GoodsItems> AssociateGood(string action)
    {
        if (action != Properties.Lang.ОбъединитьССуществующим)
        {
            return null;
        }
        SelectGood selectGood = new SelectGood();
        selectGood.barcodeNew = tbBarcode.Text;
        TaskCompletionSource<ItemsData.GoodsItems> tcs = new TaskCompletionSource<ItemsData.GoodsItems>();
        selectGood.PageClosed += (sender, e) =>
        {
            tcs.SetResult(selectGood.good);
        };
        await Navigation.PushAsync(selectGood);
        return await tcs.Task;
    }

    private void LongVibration(int duration = 2000)
    {
        Vibration.Default.Vibrate(duration);
    }

    private void Button_Clicked(object sender, EventArgs e)
    {
        // Each click flips the quantities popup between open and closed.
        PopupQuantities.IsOpen = !PopupQuantities.IsOpen;
    }
}
