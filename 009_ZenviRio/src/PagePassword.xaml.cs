/*
 * Password sign-in page whose button resolves the user through Settings and opens the main page on
 * success.
 */
using DevExpress.Maui.Editors;

namespace ZenviRio;

public partial class PagePassword : ContentPage
{
    public PagePassword()
    {
        InitializeComponent();
    }

    private async void Button_Clicked(object sender, EventArgs e)
    {
        await Settings.GetUser(tbPassword.Text);

        // A nonzero user ID counts as a successful sign-in; any other result shows an alert.
        if (Settings.CurrentUser.ID != 0)
        {
            Application.Current.MainPage = new MainPage();
            return;
        }

        await DisplayAlert("Внимание", "Возможно, пароль введен неверно", "ОK");

    }
}
