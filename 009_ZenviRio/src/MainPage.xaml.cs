/*
 * Main menu page: it checks the server connection, downloads and caches data, lets the user pick
 * the current object, and opens saved or new documents for each operation type.
 * BtnTestConnect_Clicked saves the address and may clear and reload the local database from the
 * server. It then always reads Settings.allInfo back from App.Database and fills the object
 * picker. The operation buttons set the shared operType field before calling OpenOperation.
 * OpenOperation groups Settings.allInfo.AllOperations by DocNumber for the current object. It then
 * either shows PopupSelectDoc or pushes a new RevisionPage. The isNoClosed flag is raised when a
 * popup opens and cleared by the buttons that close it.
 */
using DevExpress.Maui.Controls;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;
using System.Linq;
using ZenviRio.ItemsData;
using ZenviRio.Methods;
using ZenviRio.Properties;
using ZenviRio.Views;

namespace ZenviRio;

public partial class MainPage : ContentPage
{
    /// <summary>
    /// Every exit path hides slLoadData and the indicator, shows tlp and leaves PopupSettings
    /// visible, so the user can correct settings; only the full success path also refreshes the
    /// online status.
    /// </summary>
    private async void BtnTestConnect_Clicked(object sender, EventArgs e)
    {
        await ShowLoading(true);
        activityIndicator.HorizontalOptions = LayoutOptions.Center;
        activityIndicator.VerticalOptions = LayoutOptions.Center;

        Settings.ipPort = tbIP.Text;

        // When IsSettings is false, the method alerts and returns before touching the database, so
        // cached data stays as it was.
        if (!Settings.IsSettings)
        {
            await DisplayAlert(Lang.Внимание,Lang.ВозможноНетСвязиССервером,"ОK");
            slLoadData.IsVisible = false;
            tlp.IsVisible = true;
            activityIndicatorGetData.IsRunning = false;
            activityIndicatorGetData.IsVisible = false;
            PopupSettings.IsVisible = true;
            return;
        }
        // A full reload happens on first run, when DataBaseName is blank, or when the stored name
        // differs from DataBaseNameTmp. For example, stored "A" and temporary "B" triggers it.
        if (string.IsNullOrWhiteSpace(Settings.DataBaseName) || Settings.DataBaseName != Settings.DataBaseNameTmp)
        {
            string textInfo =(string.IsNullOrWhiteSpace(Settings.DataBaseName) ? Lang.БудетВыполненаПервоначальнаяЗагрузкаДанных : Lang.РанееЗапускаласьДругаяБазаДанныхНеобходимоПерезагрузитьВсеДанные);
            await DisplayAlert(Lang.Внимание, textInfo, "ОK");
            // The cache is cleared before downloading, so a null download leaves it empty.
            // DataBaseName is also left unchanged, so the next press enters this branch again.
            App.Database.ClearDataBase();

            Settings.allInfo = await MethodExecute.GetListItems();
            if (Settings.allInfo == null)
            {
                await DisplayAlert(Lang.Внимание, Lang.ВозниклаОшибкаПриЗагрузкеДанных, "ОK");
                slLoadData.IsVisible = false;
                tlp.IsVisible = true;
                activityIndicatorGetData.IsRunning = false;
                activityIndicatorGetData.IsVisible = false;
                PopupSettings.IsVisible = true;
                return;
            }
            App.Database.WriteAll(Settings.allInfo);

            lblCountGood.Text = $"{Lang.Товаров}: {Settings.allInfo.GoodsItems.Count}";
            // The name is recorded only after WriteAll, which makes later presses skip the reload.
            Settings.DataBaseName = Settings.DataBaseNameTmp;
        }
        Settings.allInfo = new AllInfo();
        // Whether or not a download happened, allInfo is replaced by what the local database
        // returns. A null result or a null ObjectDict stops here without checking the connection
        // status.
        Settings.allInfo = App.Database.GetAll();
        if (Settings.allInfo == null || Settings.allInfo.ObjectDict == null)
        {
            slLoadData.IsVisible = false;
            tlp.IsVisible = true;
            activityIndicatorGetData.IsRunning = false;
            activityIndicatorGetData.IsVisible = false;
            PopupSettings.IsVisible = true;
            return;
        }

        Settings.allInfo.GetAllData_v2();

        pickerObjectSett.IsEnabled = true;
        pickerObjectSett.ItemsSource = Settings.allInfo.ObjectDict;
        pickerObjectSett.ItemDisplayBinding = new Binding("DisplayName");
        // Preselects the object whose ID matches Settings.CurrentObject; if none matches,
        // SelectedItem becomes null.
        pickerObjectSett.SelectedItem = Settings.allInfo.ObjectDict.FirstOrDefault(x => x.ID == Settings.CurrentObject.ID);

        slLoadData.IsVisible = false;
        tlp.IsVisible = true;
        PopupSettings.IsVisible = true;
        activityIndicatorGetData.IsRunning = false;
        activityIndicatorGetData.IsVisible = false;

        // Passing false shows no alert and no loading panel.
        await GetConnectionStatus(false);
    }
    private async void btnSearchGood_Clicked(object sender, EventArgs e)
    {
        await Navigation.PushAsync(new GoodSearchPage());
    }

    private void btnSettings_Clicked(object sender, EventArgs e)
    {
        this.tbIP.Text = Settings.ipPort;
        this.chbSaveUser.IsChecked = Settings.SaveUser;
        // Falls back to "ru-RU" when no "culture" preference exists; if listLang has no matching
        // culture, the picker keeps its current selection.
        var lang = listLang.FirstOrDefault(x => x.Culture == Preferences.Get("culture", "ru-RU"));
        if (lang!= null)
        {
            pickerLangSett.SelectedItem = lang;
        }
        ButtonsIsVisible(false);
        PopupSettings.IsOpen = true;
        // While this flag is true, PopupPassword_Closing cancels closing; the close buttons reset
        // it to false first.
        isNoClosed = true;
    }

    private void btnChangeUser_Clicked(object sender, EventArgs e)
    {
        ButtonsIsVisible(false);
        PopupPassword.IsOpen = true;
        isNoClosed = true;
    }

    /// <summary>
    /// Reads the operType field set by the caller. Without a current object (null or ID 0), it
    /// opens the object popup instead of a document.
    /// </summary>
    private async void OpenOperation()
    {
        if(Settings.CurrentObject == null || Settings.CurrentObject.ID == 0)
        {
            await DisplayAlert(Lang.Внимание,Lang.НеобходимоВыбратьОбъектПродолжениеНевозможно,"ОK");
            pickerObject.ItemsSource = Settings.allInfo.ObjectDict;
            PopupObjects.IsOpen = true;
            isNoClosed = true;
            return;
        }
        listInfoOperations.Clear();
        // One entry is built per distinct DocNumber. For example, doc 5 with rows (qty 2, price
        // 10) and (qty 1, price 30) gives GoodCount 2 and SumPriceOut 2*10+1*30 = 50. The filter
        // runs again for every document.
        foreach (var doc in Settings.allInfo.AllOperations.Where(x=>x.OperType== operType && x.ObjectID == Settings.CurrentObject.ID).Select(x=>x.DocNumber).Distinct())
        {
            InfoOperations info = new InfoOperations()
            {
                DocNumber = doc,
                GoodCount = Settings.allInfo.AllOperations.Count(x => x.OperType == operType && x.DocNumber == doc && x.ObjectID == Settings.CurrentObject.ID),
                SumPriceOut = Settings.allInfo.AllOperations.Where(x => x.OperType == operType && x.DocNumber == doc && x.ObjectID == Settings.CurrentObject.ID).Sum(x=>x.CurrentQuantity * x.PriceOut),
                OperType = operType,
                ObjectID = Settings.CurrentObject.ID
            };
            listInfoOperations.Add(info);
        }


        InfoOperations needNewDoc = new InfoOperations();
        needNewDoc.DocNumber = 0;
        needNewDoc.GoodCount = 0;
        needNewDoc.SumPriceOut = 0;

        // If saved documents exist, the user chooses one or starts a new one in PopupSelectDoc.
        // Otherwise a new document opens directly.
        if (listInfoOperations.Any())
        {
            PopupSelectDoc.IsOpen = true;
            isNoClosed = true;
        }
        else
        {
            // A null operation list opens an empty document, unlike dgv_ItemSelected, which passes
            // the existing rows.
            RevisionPage page = new RevisionPage(operType, null);
            await Navigation.PushAsync(page);
        }
    }
    private void btnRevision_Clicked(object sender, EventArgs e)
    {
        operType = 4;
        OpenOperation();
    }
    private async void btnDelete_Clicked(object sender, EventArgs e)
    {
        // The button's CommandParameter must hold the row's InfoOperations; any other type makes
        // the cast throw.
        InfoOperations selectOp = (InfoOperations)((Button)sender).CommandParameter;

        bool confirmed = await DisplayAlert(Lang.ВыДействительноХотитеУдалитьДокумент, Lang.ВниманиеДействиеНеобратимо, "ОK", Lang.Отмена);
        if (confirmed)
        {
            // The row is removed from the bound list and re-bound. Then every stored row with the
            // same DocNumber, ObjectID and OperType is deleted from the database.
            listInfoOperations.Remove(selectOp);
            this.BindingContext = listInfoOperations;
            dgv.ItemsSource = listInfoOperations;
            App.Database.DeleteItemOperations(selectOp.DocNumber, selectOp.ObjectID, selectOp.OperType);
        }
    }

    private void btnClose_Clicked(object sender, EventArgs e)
    {
        isNoClosed = false;
        PopupSelectDoc.IsOpen= false;
        // All five counters are recomputed after the popup closes, so the labels reflect any
        // deletions.
        GetCountOperations(1);
        GetCountOperations(4);
        GetCountOperations(12);
        GetCountOperations(19);
        GetCountOperations(0);
    }
    /// <summary>
    /// Operation types with no mapped label return silently. Type 0 counts BarcodeCollection
    /// entries. Other types count distinct DocNumbers for the current object. For example, type 1
    /// rows in docs 5, 5 and 7 show 2. A count of zero hides the label.
    /// </summary>
    private void GetCountOperations(int operType)
    {
        if (Settings.allInfo == null)
            return;
        if (Settings.allInfo.AllOperations == null)
            return;
        var label = operType switch
        {
            1 => lblPurchaseCount,
            4 => lblRevisionCount,
            12 => lblZakazSupplierCount,
            19 => lblZakazClientCount,
            0 => lblBarcodeCollectionCount,
            _ => null
        };
        if (label == null)
            return;
        if (operType == 0)
        {
            var count = Settings.allInfo.BarcodeCollection.Count();
            label.IsVisible = (count > 0);
            if (label.IsVisible)
            {
                label.Text = $"{Lang.СчитанныхШтрихкодов}: {count}";
            }
        }
        else
        {
            label.IsVisible = Settings.allInfo.AllOperations.Any(x => x.OperType == operType && x.ObjectID == Settings.CurrentObject.ID);
            if (label.IsVisible)
            {
                int countDistinct = Settings.allInfo.AllOperations.Where(x => x.OperType == operType && x.ObjectID == Settings.CurrentObject.ID).Select(x => x.DocNumber).Distinct().Count();
                label.Text = $"{Lang.СохраненныхДокументов}: {countDistinct}";
            }
        }
    }

    private async void btnNemDoc_Clicked(object sender, EventArgs e)
    {
        isNoClosed = false;
        PopupSelectDoc.IsOpen = false;
        RevisionPage page = new RevisionPage(operType, null);
        await Navigation.PushAsync(page);
    }

    /// <summary>
    /// Counters refresh whenever the page reappears, for example after returning from RevisionPage
    /// or BarcodeCollectionPage.
    /// </summary>
    protected override void OnAppearing()
    {
        base.OnAppearing();
        GetCountOperations(1);
        GetCountOperations(4);
        GetCountOperations(12);
        GetCountOperations(19);
        GetCountOperations(0);
        if (Settings.allInfo != null && Settings.allInfo.GoodsItems != null)
        {
            lblCountGood.Text = $"{Lang.Товаров}: {Settings.allInfo.GoodsItems.Count}";
        }
    }

    private async void dgv_ItemSelected(object sender, SelectedItemChangedEventArgs e)
    {
        // The selection can become null, for example when it is cleared, so the handler returns
        // without navigating.
        InfoOperations selectOp = (InfoOperations)dgv.SelectedItem;
        if (selectOp == null)
            return;
        IEnumerable<Operations> operations = Settings.allInfo.AllOperations.Where(x => x.DocNumber == selectOp.DocNumber && x.ObjectID == selectOp.ObjectID && x.OperType == selectOp.OperType);
        operType = selectOp.OperType;
        // The matching operations are copied into a new ObservableCollection and handed to
        // RevisionPage for editing.
        ObservableCollection<Operations> operationsNow = new ObservableCollection<Operations>(operations);
        isNoClosed = false;
        PopupSelectDoc.IsOpen = false;
        RevisionPage page = new RevisionPage(selectOp.OperType, operationsNow);
        await Navigation.PushAsync(page);
    }

    private void ButtonSaveObject_Clicked(object sender, EventArgs e)
    {
        // The object is saved only when the picker has a source and a selection. The popup still
        // closes, and the button text is still rebuilt from the current object.
        if (pickerObject.ItemsSource != null && pickerObject.SelectedItem != null)
        {
            Settings.objectID = ((ObjectItems)pickerObject.SelectedItem).ID;
            // The ID is persisted under "objectID" before GetObject is called with it.
            Preferences.Set("objectID", Settings.objectID);
            Settings.GetObject(Settings.objectID);
        }
        isNoClosed = false;
        PopupObjects.IsOpen = false;
        btnChangeObject.Text =Settings.CurrentObject.DisplayName +" \n("+Lang.Изменить+")";
        // Data is re-read from the database before the counters are recomputed for the newly
        // chosen object.
        Settings.allInfo = App.Database.GetAll();

        GetCountOperations(1);
        GetCountOperations(4);
        GetCountOperations(12);
        GetCountOperations(19);
        GetCountOperations(0);
    }

    private void btnChangeObject_Clicked(object sender, EventArgs e)
    {
        pickerObject.ItemsSource = Settings.allInfo.ObjectDict;
        if (Settings.allInfo.ObjectDict != null)
            pickerObject.SelectedItem = Settings.allInfo.ObjectDict.FirstOrDefault(x => x.ID ==Settings.CurrentObject.ID);

        PopupObjects.IsOpen = true;
        isNoClosed = true;
    }

    private void btnPurchase_Clicked(object sender, EventArgs e)
    {
        operType = 1;
        OpenOperation();
    }

    private void btnZakazClient_Clicked(object sender, EventArgs e)
    {
        operType = 19;
        OpenOperation();
    }

    private async void btnBarcodeCollection_Clicked(object sender, EventArgs e)
    {
        BarcodeCollectionPage page = new BarcodeCollectionPage();
        await Navigation.PushAsync(page);
    }

    private void btnZakazSupplier_Clicked(object sender, EventArgs e)
    {
        operType = 12;
        OpenOperation();
    }

    private async void lblOnlineStatus_Clicked(object sender, EventArgs e)
    {
        await GetConnectionStatus(true);
    }
    /// <summary>
    /// With true (a tap on the status label), it shows the loading panel, sets the "ONLINE" text
    /// and alerts the user. With false, success only updates the icon and StatusConnect, while
    /// failure still sets the "OFFLINE" text.
    /// </summary>
    private async Task GetConnectionStatus(bool isShowLoad)
    {
        if (isShowLoad)
        {
            ActivityIndicatorGetDataShow(true);
        }
        if (await MethodExecute.CheckConnectionAsync())
        {
            if (isShowLoad)
            {
                lblOnlineStatus.Text = "ONLINE";
            }
            lblOnlineStatus.IconImageSource = "online";
            Settings.StatusConnect = true;
            if (isShowLoad)
            {
                await DisplayAlert(Lang.Внимание,Lang.ПодключениеПрошлоУспешно,"ОK");
            }
        }
        else
        {
            lblOnlineStatus.Text = "OFFLINE";
            lblOnlineStatus.IconImageSource = "offline";
            Settings.StatusConnect = false;
            if (isShowLoad)
            {
                await DisplayAlert(Lang.Внимание,Lang.ВозможноНетСвязиССервером,"ОK");
            }
        }
        if (!isShowLoad)
        {
            return;
        }
        // The panel is hidden only in the case where this method showed it.
        ActivityIndicatorGetDataShow(false);
    }

    /// <summary>
    /// The loading panel and indicator are toggled together, and the menu buttons are set to the
    /// opposite state.
    /// </summary>
    private void ActivityIndicatorGetDataShow(bool isShow)
    {
        slLoadData.IsVisible = isShow;
        activityIndicatorGetData.IsRunning = isShow;
        activityIndicatorGetData.IsVisible = isShow;
        ButtonsIsVisible(!isShow);
    }

    private void PopupPassword_Closing(object sender, CancelEventArgs e)
    {
        e.Cancel = isNoClosed;
    }

    private void pickerObjectSett_Focused(object sender, FocusEventArgs e)
    {
        // An empty picker drops focus immediately, so no empty list opens.
        if(pickerObjectSett.Items.Count == 0)
        {
            pickerObjectSett.Unfocus();
        }
    }

    private void ButtonCancelObject_Clicked(object sender, EventArgs e)
    {
        isNoClosed = false;
        PopupObjects.IsOpen = false;
    }

    private void PopupSettings_Opening(object sender, CancelEventArgs e)
    {
        // The picker is only disabled here; BtnTestConnect_Clicked enables it again after data
        // loads.
        if (pickerObjectSett.ItemsSource == null || (!Settings.allInfo.ObjectDict.Any()))
        {
            pickerObjectSett.IsEnabled = false;
        }
    }

    private async void btnAbout_Clicked(object sender, EventArgs e)
    {
        await Navigation.PushAsync(new AboutPage());
    }
}
