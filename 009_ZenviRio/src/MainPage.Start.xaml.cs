using System.Collections.ObjectModel;
using DevExpress.Maui.Editors;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Storage;
using ZenviRio.Properties;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Authenticators;
using System.Net.NetworkInformation;
using System.Timers;
using Timer = System.Timers.Timer;

namespace ZenviRio
{
    public partial class MainPage : ContentPage
    {
        /// <summary>
        /// The lblCountGood toolbar item's Clicked attribute names this handler, so the XAML will
        /// not build without it. Tapping the item does nothing.
        /// </summary>
        void CountGood_Clicked(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// While true, the popups refuse to close (PopupPassword_Closing): only their own buttons clear it.
        /// </summary>
        private bool isNoClosed;

        /// <summary>
        /// The operation type of the document being opened: 1 purchase, 4 stocktake, 12 supplier order, 19 customer order.
        /// </summary>
        private int operType;

        /// <summary>
        /// The saved documents of the opened operation type, listed in PopupSelectDoc.
        /// </summary>
        private readonly ObservableCollection<InfoOperations> listInfoOperations = new();

        /// <summary>
        /// The languages of the settings popup: Lang.resx holds Russian, Lang.en.resx English.
        /// </summary>
        private readonly List<Language> listLang = new()
        {
            new Language { Culture = "ru-RU", Lang = "Русский" },
            new Language { Culture = "en-US", Lang = "English" }
        };

        /// <summary>
        /// Start: restores the saved settings, then asks for the password unless the user is remembered; on a first
        /// start (no address or no local data) the person opens the settings from the menu.
        /// </summary>
        private async void ContentPage_Loaded(object sender, EventArgs e)
        {
            BindingContext = listInfoOperations;
            dgv.ItemTemplate = CreateOperationTemplate();
            pickerLangSett.ItemsSource = listLang;
            pickerLangSett.ItemDisplayBinding = new Binding(nameof(Language.Lang));
            await ShowLoading(false);

            Settings.ipPort = Preferences.Get("ipPort", string.Empty);
            Settings.DataBaseName = Preferences.Get("DataBaseName", string.Empty);
            Settings.SaveUser = Preferences.Get("SaveUser", false);
            Settings.objectID = Preferences.Get("objectID", 0);
            Settings.Theme = Preferences.Get("Theme", Settings.Theme);
            Settings.ChangeTheme(true);

            Settings.allInfo = App.Database.GetAll();
            // A first start (no address or no local data) shows the main page; the settings come from its menu.
            if (Settings.allInfo == null || string.IsNullOrWhiteSpace(Settings.ipPort))
                return;
            Settings.allInfo.GetAllData_v2();
            Settings.GetObject(Settings.objectID);
            if (Settings.CurrentObject.ID != 0)
                btnChangeObject.Text = Settings.CurrentObject.DisplayName + " \n(" + Lang.Изменить + ")";
            lblCountGood.Text = $"{Lang.Товаров}: {Settings.allInfo.GoodsItems.Count}";
            foreach (var type in new[] { 1, 4, 12, 19, 0 })
                GetCountOperations(type);

            if (Settings.SaveUser && Settings.CurrentUser.ID == 0)
                Settings.GetUser(Preferences.Get("userID", 0));
            if (Settings.CurrentUser.ID == 0)
            {
                btnChangeUser_Clicked(sender, e);
            }
            else
            {
                Title = Settings.CurrentUser.DisplayName;
                ButtonsIsVisible(true);
            }

            await GetConnectionStatus(false);
        }

        /// <summary>
        /// The settings popup's save: keeps the address, the loaded database's name, the object, the language and
        /// whether the user is remembered; then asks for the password if nobody is logged in. A new language
        /// takes effect at the next start.
        /// </summary>
        private async void ButtonSave_Clicked(object sender, EventArgs e)
        {
            Settings.ipPort = tbIP.Text ?? string.Empty;
            Preferences.Set("ipPort", Settings.ipPort);
            Preferences.Set("DataBaseName", Settings.DataBaseName);
            if (pickerObjectSett.SelectedItem is ItemsData.ObjectItems objectItem)
            {
                Settings.objectID = objectItem.ID;
                Preferences.Set("objectID", Settings.objectID);
                Settings.GetObject(Settings.objectID);
                btnChangeObject.Text = Settings.CurrentObject.DisplayName + " \n(" + Lang.Изменить + ")";
            }
            Settings.SaveUser = chbSaveUser.IsChecked;
            Preferences.Set("SaveUser", Settings.SaveUser);
            Preferences.Set("userID", Settings.SaveUser ? Settings.CurrentUser.ID : 0);

            isNoClosed = false;
            PopupSettings.IsOpen = false;
            foreach (var type in new[] { 1, 4, 12, 19, 0 })
                GetCountOperations(type);

            if (pickerLangSett.SelectedItem is Language language && language.Culture != Preferences.Get("culture", "ru-RU"))
            {
                Preferences.Set("culture", language.Culture);
                await DisplayAlert(Lang.Внимание, Lang.ДляИзмененияНастроекЯзыкаНеобходимоПерезапуститьПриложение, "ОK");
            }

            if (Settings.CurrentUser.ID == 0)
                btnChangeUser_Clicked(sender, e);
            else
                ButtonsIsVisible(true);
        }

        /// <summary>
        /// The password popup's login (its button and the editor's done key): the local store first, else the server.
        /// </summary>
        private async void Button_Clicked(object sender, EventArgs e)
        {
            await Settings.GetUser(tbPassword.Text);
            if (Settings.CurrentUser.ID == 0)
            {
                await DisplayAlert(Lang.Внимание, Lang.ВозможноПарольВведенНеверно, "ОK");
                return;
            }
            if (Settings.SaveUser)
                Preferences.Set("userID", Settings.CurrentUser.ID);

            tbPassword.Text = string.Empty;
            Title = Settings.CurrentUser.DisplayName;
            isNoClosed = false;
            PopupPassword.IsOpen = false;
            ButtonsIsVisible(true);
        }

        /// <summary>
        /// Shows or hides the main page's buttons while a popup is open; the stocktake and barcode list buttons,
        /// disabled in XAML until the start is done, are enabled with the others.
        /// </summary>
        private void ButtonsIsVisible(bool isVisible)
        {
            btnSearchGood.IsVisible = isVisible;
            foreach (var frame in new[] { frameRevision, framePurchase, frameZakazClient, frameZakazSupplier, frameBarcodeCollection })
            {
                frame.IsVisible = isVisible;
                frame.Content.IsEnabled = isVisible;
            }
        }

        /// <summary>
        /// Shows the loading indicator in place of the settings fields (true), or the fields again (false); the
        /// error paths of the connection test undo it the same way. Yields so the screen is drawn before the test.
        /// </summary>
        private async Task ShowLoading(bool isLoading)
        {
            slLoadData.IsVisible = isLoading;
            tlp.IsVisible = !isLoading;
            activityIndicatorGetData.IsRunning = isLoading;
            activityIndicatorGetData.IsVisible = isLoading;
            await Task.Yield();
        }
    }

}
