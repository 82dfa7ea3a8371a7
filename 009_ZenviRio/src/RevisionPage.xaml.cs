/*
 * Edits one document of operation lines of a given type for the current object and writes each
 * change to App.Database straight away. A scanned or chosen good either adds a new line or raises
 * the quantity of its existing line. Goods that are not found can be created or joined to an
 * existing good through pushed pages, which report back through PageClosed and a
 * TaskCompletionSource. Quantities are edited in a popup whose Closed handler either saves the
 * edit or restores curQuantity, depending on isSaveQuantity. Finishing checks the connection, then
 * sends new goods, prices, barcodes and lines, and can delete the local lines.
 */
using System.Collections.ObjectModel;
using DevExpress.Maui.Controls;
using DevExpress.Maui.DataGrid;
using DevExpress.Maui.Editors;
using ZenviRio.Methods;
using ZenviRio.Properties;
using ZenviRio.Views;
using ZenviRio.ItemsData;

namespace ZenviRio;

public partial class RevisionPage : ContentPage
{
    /// <summary>
    /// Stays 0 when a passed collection is empty, and the title then shows no number.
    /// </summary>
    private int DocNumber = 0;
    private ObservableCollection<Operations> Operations { get; set; }
    public string BarcodeText { get; set; }
    /// <summary>
    /// Captured once at construction; the other methods read Settings.CurrentObject.ID directly.
    /// </summary>
    private int ObjectID = Settings.CurrentObject.ID;
    private int OperType = 4;
    /// <summary>
    /// Set just before the popup closes by Save or by pressing Completed, and cleared once the edit
    /// is saved.
    /// </summary>
    bool isSaveQuantity;
    /// <summary>
    /// Quantity before the popup edit, used to undo the +/- and typed changes when the popup closes
    /// without saving.
    /// </summary>
    decimal curQuantity;
    public RevisionPage(int OperType, ObservableCollection<Operations> Operations = null)
    {
        InitializeComponent();
        NavigationPage.SetHasBackButton(this, false);
        this.OperType = OperType;
        this.Operations = Operations;
        //Получаем номер документа
        if (this.Operations == null)
        {
            this.Operations = new ObservableCollection<Operations>();
            // A new document takes one past the highest stored number for this type and object,
            // e.g. max 7 gives 8.
            DocNumber = App.Database.GetMaxDocNumber(OperType, ObjectID) + 1;
        }
        else
        {
            // A continued document takes the number of its first line.
            DocNumber = Operations.Select(x => x.DocNumber).FirstOrDefault();
        }
        BindingContext = this.Operations;
        //Формирование заголовка
        string strCaption = string.Empty;
        // Only types 1, 4, 12 and 19 get a caption; any other leaves the title empty apart from
        // the number.
        switch (OperType)
        {
            case 1:
                strCaption = Lang.Приход;
                break;
            case 4:
                strCaption = Lang.Переучёт;
                break;
            case 12:
                strCaption = Lang.ЗаказПоставщику;
                break;
            case 19:
                strCaption = Lang.КлиентскийЗаказ;
                break;
        }
        if (DocNumber != 0)
            Title = $"{strCaption} №{DocNumber}";
        else
            Title = strCaption;
    }

    /// <summary>
    /// Returning true swallows the hardware back button, so the page is left only through the save
    /// button.
    /// </summary>
    protected override bool OnBackButtonPressed() => true;
    protected override void OnAppearing()
    {

    }
    private void LongVibration(int duration = 2000)
    {
        Vibration.Default.Vibrate(duration);
    }
    private async void tbBarcode_Completed(object sender, EventArgs e)
    {
        // An empty box opens manual selection instead of a lookup, and the chosen good is added
        // with attribute 0.
        if (string.IsNullOrWhiteSpace(tbBarcode.Text))
        {
            var selectGood = new SelectGood();
            selectGood.barcodeNew = tbBarcode.Text;
            var tcs = new TaskCompletionSource<GoodsItems>();
            selectGood.PageClosed += (i, p) => { tcs.SetResult(selectGood.good); };
            await Navigation.PushAsync(selectGood);
            GoodsItems g = await tcs.Task;
            SelectGood(g, 0);
            return;
        }
        BarcodeText = tbBarcode.Text;
        // The lookup resolves the barcode to a good and the attribute it belongs to for the
        // current object.
        GoodsItems good = Settings.allInfo.GoodsItem(BarcodeText, out int AttributeID, Settings.CurrentObject.ID, isAllData: false);
        SelectGood(good, AttributeID);
    }

    /// <summary>
    /// Adds the good to the document or raises its line, first offering create or merge when the
    /// good is null.
    /// </summary>
    public async Task SelectGood(GoodsItems good, int AttributeID, string barcode = "")
    {
        if (good == null) //Товар не найден
        {
            if (!string.IsNullOrWhiteSpace(barcode))
                BarcodeText = barcode;
            string action = string.Empty;
            // Vibration and the action sheet run through the dispatcher so they are shown on the
            // UI thread.
            await Dispatcher.DispatchAsync((async () =>
            {
                LongVibration(2000);
                action = await DisplayActionSheet(Lang.ТоварНеНайден, Lang.Отмена, null, Lang.СоздатьТовар, Lang.ОбъединитьССуществующим);
            }));
            // Cancel leaves good null, so the check below ends the method without touching the
            // document.
            if (action == Lang.СоздатьТовар)
            {
                good = await CreateGood(action);
            }
            if (action == Lang.ОбъединитьССуществующим)
            {
                good = await AssociateGood(action);
            }
        }
        if (good == null)
            return;
        //Ищем такой товар в операциях
        Operations curOp = Operations == null ? null : Operations.FirstOrDefault(x => x.GoodID == good.ID && x.AttributeID == AttributeID && x.ObjectID == Settings.CurrentObject.ID && x.DocNumber == DocNumber && x.OperType == OperType);
        //Если null, то товар не был в документе, добавляем
        if (curOp == null)
        {
            // PartnerID is 0 for type 4 and 1 for every other type; the quantities and prices are
            // copied from the good.
            Operations op = new Operations
            {
                DocNumber = DocNumber,
                OperType = OperType,
                GoodID = good.ID,
                PartnerID = (OperType == 4) ? 0 : 1,
                ObjectID = Settings.CurrentObject.ID,
                AttributeID = AttributeID,
                Code = good.Code,
                DisplayName = good.DisplayName,
                RealQuantity = good.RealQuantity,
                CurrentQuantity = good.CurrentQuantity,
                PriceIn = good.PriceIn,
                PriceOut = good.PriceOut,
                isNewGood = good.isNewGood
            };
            //Сохраняем строку
            int id = App.Database.SaveOperation(op);
            // The line is saved before it is added so that it carries its database ID in the
            // collection.
            op.ID = id;
            Operations.Add(op);
            // The index of the just-added item, converted to a grid row handle so the grid can
            // scroll to it.
            var i = Operations.IndexOf(op);
            await Microsoft.Maui.Dispatching.DispatcherExtensions.DispatchAsync(Microsoft.Maui.Controls.Application.Current.Dispatcher, () =>
            {
                int rowHandle = dgvOperations.GetRowHandle(i);
                dgvOperations.ScrollToRow(rowHandle);
            });
            dgvOperations.SelectedItem = op;
        }
        else
        {
            //Обновляем текущее количество увеличивая на 1
            Operations.FirstOrDefault(x => x.GoodID == good.ID && x.AttributeID == AttributeID && x.ObjectID == Settings.CurrentObject.ID && x.DocNumber == DocNumber && x.OperType == OperType).CurrentQuantity += good.CurrentQuantity;
            // The line above adds the good's CurrentQuantity to the existing line; the row is then
            // refreshed, saved and scrolled into view.
            var index = Operations.IndexOf(curOp);
            dgvOperations.SelectedItem = curOp;
            dgvOperations.RefreshRow(index);
            App.Database.SaveOperation(curOp);
            dgvOperations.ScrollToRow(index);
        }
        // Clearing the box readies it for the next scan.
        tbBarcode.Text = string.Empty;
    }

    /// <summary>
    /// Opens the create page prefilled with the unknown barcode and the next numeric code, and
    /// returns whatever good that page holds when it closes.
    /// </summary>
    private async Task<GoodsItems> CreateGood(string action)
    {
        if (action == Lang.СоздатьТовар)
        {
            GoodsItems good = new GoodsItems();
            good.Barcode = BarcodeText;
            good.isNewGood = true;
            // Non-numeric codes are skipped, e.g. "5", "12", "A1" give max 12 and code 13; with no
            // numeric code the result is 1.
            var Codes = Settings.allInfo.GoodsItems.Where(item => int.TryParse(item.Code, out _)).Select(item => int.Parse(item.Code)).ToList();
            int newCode = Codes.Any() ? (Codes.Max() + 1) : 1;
            good.Code = newCode.ToString();
            CreateGood CreateGoodPage = new CreateGood();
            CreateGoodPage.BindingContext = good;
            var tcs = new TaskCompletionSource<GoodsItems>();
            CreateGoodPage.PageClosed += (sender, e) => { tcs.SetResult(CreateGoodPage.good); };
            await Navigation.PushAsync(CreateGoodPage);
            return await tcs.Task;
        }
        return null;
    }
    private async Task<GoodsItems> AssociateGood(string action)
    {
        // The unknown barcode is handed to the selection page so the chosen existing good can take
        // it.
        if (action == Lang.ОбъединитьССуществующим)
        {
            var selectGood = new SelectGood();
            selectGood.barcodeNew = BarcodeText;
            var tcs = new TaskCompletionSource<GoodsItems>();
            selectGood.PageClosed += (sender, e) => { tcs.SetResult(selectGood.good); };
            await Navigation.PushAsync(selectGood);
            return await tcs.Task;
        }
        return null;
    }

    /// <summary>
    /// The local lines are deleted once SendDoc is done: its saves of the new goods' lines would
    /// otherwise bring them back as a saved document.
    /// </summary>
    private async Task SendAndDelete(string action)
    {
        if (action == Lang.ОтправитьИУдалитьСУстройства)
        {
            await SendDoc();
            App.Database.DeleteItemOperations(DocNumber, Settings.CurrentObject.ID, OperType);
        }
    }

    /// <summary>
    /// Order matters: new goods and their prices go first, their lines are then marked as no longer
    /// new, new barcodes follow, and finally the lines are sent.
    /// </summary>
    private async Task SendDoc()
    {
        List<OperationsMobile> listopm = new List<OperationsMobile>();
        foreach (var op in Operations.Where(x => x.isNewGood))
        {
            var good = Settings.allInfo.GoodsItems.FirstOrDefault(x => x.ID == op.GoodID && x.isNewGood);
            if (good != null)
            {
                // A new good is only sent when its PrintName is empty; its non-default prices are
                // sent either way.
                if (string.IsNullOrWhiteSpace(good.PrintName))
                    await MethodExecute.SaveGoodAsync(good);
                foreach (var p in good.PricesItem)
                {
                    if (p.Price != default)
                    {
                        p.GoodID = good.ID;
                        await MethodExecute.SavePriceAsync(p.getPriceBD());
                    }
                }
                // The line is re-pointed to good.ID after the save and flagged as not new, so the
                // last loop includes it.
                op.GoodID = good.ID;
                op.isNewGood = false;
                App.Database.SaveOperation(op);
            }
        }
        List<BarcodesItems> lbarcode = new List<BarcodesItems>(Settings.allInfo.BarcodesDict.Where(x => x.isNewBarcode == true));
        // ToArray iterates over a snapshot of the new barcodes while each one is sent.
        foreach (var barcode in lbarcode.ToArray())
        {
            await MethodExecute.SaveBarcodeAsync(barcode);
        }
        foreach (var o in Operations)
        {
            // A line whose good is still flagged new, because no matching new good was found, is
            // left out of the upload.
            if (!o.isNewGood)
            {
                var opm = new OperationsMobile(o);
                opm.UserID = Settings.CurrentUser.ID;
                listopm.Add(opm);
            }
        }
        // Each sent line is stamped with the current user's ID.
        await MethodExecute.SaveOperationsAsync(listopm, OperType);
    }
    private void SendNotDelete(string action)
    {
        // The local lines stay, so the document can be opened and sent again.
        if (action == Lang.ОтправитьИОставитьНаУстройстве)
        {
            SendDoc();
        }
    }
    private bool StaysOnPage(string action)
    {
        // Only Cancel keeps the page open; after any other choice the page is popped.
        if (action == Lang.Отмена)
            return true;
        return false;
    }
    private async void btnSaveOperation_Clicked(object sender, EventArgs e)
    {
        // An empty document just closes without asking anything.
        if (!Operations.Any())
        {
            await Navigation.PopAsync();
            return;
        }
        Settings.StatusConnect = await MethodExecute.CheckConnectionAsync();
        // Offline, the page closes and nothing is sent; the lines remain in the local database.
        if (!Settings.StatusConnect)
        {
            await DisplayAlert(Lang.Внимание, Lang.СтатусПодключенияНеПозволяетОтправитьДокументЭтоМожноБудетСделатьПозже, "ОК");
            await Navigation.PopAsync();
            return;
        }
        // The "just close" option matches neither send handler, so choosing it only closes the
        // page.
        string action = await DisplayActionSheet(Lang.ЗавершитьСозданиеДокументаИОтправитьЕгоВMiDaysUNO, Lang.Отмена, null, Lang.ОтправитьИУдалитьСУстройства, Lang.ОтправитьИОставитьНаУстройстве, Lang.НеОтправлятьПростоЗакрытьДокумент);
        await SendAndDelete(action);
        SendNotDelete(action);
        if (StaysOnPage(action))
            return;
        await Navigation.PopAsync();
    }
    private void dgvOperations_LongPress(object sender, DataGridGestureEventArgs e)
    {
        // A press on no row carries no item and is ignored.
        if (e.Item == null)
            return;
        Operations item = (Operations)e.Item;
        dgvOperations.SelectedItem = item;
        ShowPopupMenu(item);
    }
    async void ShowPopupMenu(Operations item)
    {
        string action = await DisplayActionSheet(Lang.ВыберитеДействие, Lang.Отмена, null, Lang.ИзменитьКоличество, Lang.Удалить);
        // Both handlers are called, and each acts only when the action is its own.
        ChangeQuantity(action, item);
        DeleteRow(action, item);
    }

    private void ChangeQuantity(string action, Operations item)
    {
        if (action == Lang.ИзменитьКоличество)
        {
            PopupChangeQuantity.BindingContext = item;
            // The original value is kept so that closing the popup without saving can restore it.
            curQuantity = item.CurrentQuantity;
            PopupChangeQuantity.IsOpen = true;
            // F3 shows three decimals, e.g. 2 becomes "2.000".
            tbCurrentQuantity.Text = curQuantity.ToString("F3");
        }
    }
    private async void DeleteRow(string action, Operations item)
    {
        if (action == Lang.Удалить)
        {
            if (await DisplayAlert(Lang.ВниманиеДействиеНеобратимо, $"{Lang.Удалить}?", "ОK", Lang.Отмена))
            {
                App.Database.DeleteOperation(item);
                Operations.Remove(item);
                dgvOperations.RefreshData();
            }
        }
    }
    private void btnPlus_Clicked(object sender, EventArgs e)
    {
        Operations op = (Operations)PopupChangeQuantity.BindingContext;
        // The bound line itself changes, so an unsaved close restores it from curQuantity.
        op.CurrentQuantity++;
        tbCurrentQuantity.Text = ((Operations)PopupChangeQuantity.BindingContext).CurrentQuantity.ToString("F3");
    }
    private void btnMinus_Clicked(object sender, EventArgs e)
    {
        Operations op = (Operations)PopupChangeQuantity.BindingContext;
        op.CurrentQuantity--;
        tbCurrentQuantity.Text = ((Operations)PopupChangeQuantity.BindingContext).CurrentQuantity.ToString("F3");
    }
    private void ButtonSave_Clicked(object sender, EventArgs e)
    {
        isSaveQuantity = true;
        PopupChangeQuantity.IsOpen = false;
    }

    private void tbCurrentQuantity_TextChanged(object sender, TextChangedEventArgs e)
    {
        decimal value = 0;
        // Text that does not parse as a decimal, or is negative, is replaced by the previous text.
        if (!decimal.TryParse(e.NewTextValue, out value))
        {
            tbCurrentQuantity.Text = e.OldTextValue;
        }
        if (value < 0)
        {
            tbCurrentQuantity.Text = e.OldTextValue;
        }
    }

    private void PopupChangeQuantity_Closed(object sender, EventArgs e)
    {
        // Saving refreshes the grid and stores the line; any other close puts back the quantity
        // held before editing.
        if (isSaveQuantity)
        {
            dgvOperations.RefreshData();
            App.Database.SaveOperation((Operations)PopupChangeQuantity.BindingContext);
            isSaveQuantity = false;
        }
        else
        {
            ((Operations)PopupChangeQuantity.BindingContext).CurrentQuantity = curQuantity;
        }
    }
    private async void SwipeItem_Tap(object sender, SwipeItemTapEventArgs e)
    {
        Operations op = e.Item as Operations;
        // After confirmation, the row is removed from the grid and then from the database.
        if (await DisplayAlert($"{Lang.Удалить}?", Lang.ВниманиеДействиеНеобратимо, "ОK", Lang.Отмена))
        {
            dgvOperations.DeleteRow(e.RowHandle);
            App.Database.DeleteOperation(op);
        }
    }
    private void StartSwipeItems_Tap(object sender, SwipeItemTapEventArgs e)
    {
        // Swiping from the start opens the same quantity popup as the long-press menu.
        Operations op = e.Item as Operations;
        ChangeQuantity(Lang.ИзменитьКоличество, op);
    }

    private async void tbBarcode_EndIconClicked(object sender, EventArgs e)
    {
        await Dispatcher.DispatchAsync((async () =>
        {
            // The camera page is shown modally on the UI thread.
            CameraPage cameraPage = new CameraPage();
            await Navigation.PushModalAsync(cameraPage);
        }));
    }

    private void ContentPage_Appearing(object sender, EventArgs e)
    {
        // Focusing the barcode box lets scans go straight into it whenever the page appears.
        tbBarcode.Focus();
    }

    private void tbCurrentQuantity_Completed(object sender, EventArgs e)
    {
        // Pressing Completed in the quantity box saves the same way as the Save button.
        isSaveQuantity = true;
        PopupChangeQuantity.IsOpen = false;
    }
}
