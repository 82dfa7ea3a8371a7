/*
 * Lets the user enter a server address and leave the settings page. Saving stores that text in
 * Settings.ipPort and then either shows a password page modally or replaces the root page with the
 * main page, depending on the current user's ID. CheckIP validates a four-part dotted address and
 * adds a default port.
 */
using ZenviRio.Properties;
using System.Text.Json;
using Application = Microsoft.Maui.Controls.Application;
using Button = Microsoft.Maui.Controls.Button;

namespace ZenviRio.Views;

public partial class PageSettings : ContentPage
{
    public PageSettings()
    {
        InitializeComponent();
    }


    async void ButtonSave_Clicked(object sender, EventArgs e)
    {
        this.Title = "Проверка связи...";
        Settings.ipPort = tbIP.Text;
        // An ID of 0 leads to the password page, shown modally over this one. Any other ID
        // replaces the whole navigation stack.
        if (Settings.CurrentUser.ID == 0)
        {
            await Navigation.PushModalAsync(new PagePassword());
        }
        else
        {
            // The root page is replaced by the main page, as at the start.
            Application.Current.MainPage = new NavigationPage(new MainPage());
        }     
    }

    private async void BtnTestConnect_Clicked(object sender, EventArgs e)
    {

    }

    bool CheckIP()
    {
        string ipPort = tbIP.Text;
        if (string.IsNullOrEmpty(ipPort)) return false;
        if (ipPort.Split(':').Length == 1) ipPort += ":5002";
        string[] addr = ipPort.Split(':')[0].Split('.');
        if (addr.Length != 4)
        {
            DisplayAlert("Ой, ошибка!", "Введите реальный IP адрес!", "ОK");
            return false;
        }
        foreach (var addr_part in addr)
        {
            // Each part must be at most three characters and parse as an int.
            if (addr_part.Length > 3)
            {
                DisplayAlert("Ой, ошибка!", "Введите реальный IP адрес!", "ОK");
                return false;
            }
            if (!int.TryParse(addr_part, out int se))
            {
                DisplayAlert("Ой, ошибка!", "Введите реальный IP адрес!", "ОK");
                return false;
            }
        }
        // Writes the address with its port back to the box, so the box shows the checked value.
        tbIP.Text = ipPort;
        return true;
    }

    private void ContentPage_Loaded(object sender, EventArgs e)
    {
        
    }
}
