using ZenviRio.Properties;
using ZenviRio.ItemsData;
using ZenviRio.Methods;

namespace ZenviRio;

public partial class BarcodeCollectionPage : ContentPage
{
    public BarcodeCollectionPage()
    {
        InitializeComponent();
        // The grid binds straight to the shared collection, so items added or cleared elsewhere
        // show up here without a refresh.
        BindingContext = Settings.allInfo.BarcodeCollection;
    }

    private async void tbBarcode_EndIconClicked(object sender, EventArgs e)
    {
        await Dispatcher.DispatchAsync(async () =>
        {
            var newPage = new Views.CameraPage();
            await Navigation.PushModalAsync(newPage);
        });
    }

    private async void tbBarcode_Completed(object sender, EventArgs e)
    {
        if (string.IsNullOrWhiteSpace(tbBarcode.Text))
        {
            return;
        }
        // This call is not awaited, so the field is cleared at once while the insert and scroll
        // carry on.
        AddBarcode(tbBarcode.Text);
        tbBarcode.Text = string.Empty;
    }

    /// <summary>
    /// Добавляет штрих-код в коллекцию.
    /// Вызывается, когда пользователь вводит штрих-код или сканирует его.
    /// </summary>
    /// <param name="barcode">Штрих-код для добавления в коллекцию.</param>
    public async Task AddBarcode(string barcode)
    {
        // The new ID is one more than the highest existing ID, or 1 for an empty list. For
        // example, IDs 3 and 7 give 8, and gaps are never reused.
        int newID = Settings.allInfo.BarcodeCollection.Any() ? Settings.allInfo.BarcodeCollection.Max(x => x.ID) : 0;
        newID++;
        var newBarcodeCollection = new BarcodeCollection()
        {
            ID = newID,
            Value = barcode,
        };

        App.database.InsertBarcodesCollection(newBarcodeCollection);
        // The shared collection is a plain list that tells the grid nothing: the grid reads it again.
        dgvOperations.RefreshData();
        // The index is found by this same instance, so it is only valid if
        // InsertBarcodesCollection put this object into the bound collection.
        int index = Settings.allInfo.BarcodeCollection.IndexOf(newBarcodeCollection);
        await Application.Current.Dispatcher.DispatchAsync(() =>
        {
            int rowHandle = dgvOperations.GetRowHandle(index);
            dgvOperations.ScrollToRow(rowHandle);
        });
    }

    /// <summary>
    /// Обработчик события нажатия на кнопку сохранить.
    /// Вызывается, когда пользователь хочет завершить создание коллекции штрих-кодов.
    /// </summary>

    private async void btnSaveCollection_Clicked(object sender, EventArgs e)
    {
        // An empty list closes the page without a connection check or a prompt.
        if (!Settings.allInfo.BarcodeCollection.Any())
        {
            await Navigation.PopAsync();
            return;
        }

        // The result is stored in the shared settings, so other code sees the latest status.
        Settings.StatusConnect = await MethodExecute.CheckConnectionAsync();

        if (!Settings.StatusConnect)
        {
            await DisplayAlert(Lang.Внимание, Lang.СтатусПодключенияНеПозволяетОтправитьДокументЭтоМожноБудетСделатьПозже, "ОК");

            await Navigation.PopAsync();
            return;
        }

        string action = await DisplayActionSheet(Lang.ЗавершитьСозданиеДокументаИОтправитьЕгоВObtaRiaNO, Lang.Отмена, null, Lang.ОтправитьИУдалитьСУстройства, Lang.ОтправитьИОставитьНаУстройстве, Lang.НеОтправлятьПростоЗакрытьДокумент);

        bool isexit = false;
        // Only one of the three handlers matches the chosen action; isexit stops the later ones
        // from running.
        if (await SendAndDelete(action))
        {
            isexit = true;
        }
        if (!isexit && await SendNotDelete(action))
        {
            isexit = true;
        }
        // Reached only when neither send option was chosen. Any answer except Cancel closes the
        // page, including "just close".
        if (!isexit && LeaveWinow(action))
        {
            isexit = true;
        }

        if (isexit)
        {
            await Navigation.PopAsync();
            return;
        }
    }

    /// <summary>
    /// Проверяет, нужно ли отправить документ и удалить его из коллекции.
    /// </summary>
    /// <param name="action">Действие пользователя.</param>
    /// <returns>True, если документ нужно отправить и удалить, иначе False.</returns>

    private async Task<bool> SendAndDelete(string action)
    {
        if (action != Lang.ОтправитьИУдалитьСУстройства)
        {
            return false;
        }

        await SendDoc();

        // Memory and the database are both cleared so they stay in step. This runs only after the
        // send returns without throwing.
        Settings.allInfo.BarcodeCollection.Clear();
        App.Database.ClearBarcodeCollection();

        return true;
    }

    /// <summary>
    /// Переопределенный метод для обработки события нажатия кнопки "Назад" на устройстве.
    /// </summary>
    /// <returns>Возвращает true, чтобы отменить действие и предотвратить закрытие страницы.</returns>
    protected override bool OnBackButtonPressed()
    {
        // The hardware Back button is blocked, so the page leaves only through Save.
        return true;
    }

    /// <summary>
    /// Отправляет штрих-коды на сервер.
    /// </summary>

    private async Task SendDoc()
    {
        await MethodExecute.SendBarcodeCollectionAsync();
    }

    /// <summary>
    /// Проверяет, нужно ли отправить документ, но не удалять, и выполняет отправку документа, если это необходимо.
    /// </summary>
    /// <param name="action">Действие пользователя.</param>
    /// <returns>True, если документ нужно отправить, иначе False.</returns>
    private async Task<bool> SendNotDelete(string action)
    {
        if (action != Lang.ОтправитьИОставитьНаУстройстве)
        {
            return false;
        }

        await SendDoc();

        return true;
    }

    /// <summary>
    /// Проверяет, нужно ли оставить открытым текущее окно или закрыть его.
    /// </summary>
    /// <param name="action">Действие пользователя.</param>
    /// <returns>True, если окно нужно закрыть, иначе False.</returns>
    private bool LeaveWinow(string action)
    {
        if (action == Lang.Отмена)
        {
            return false;
        }

        return true;
    }
}
