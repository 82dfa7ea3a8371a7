/*
 * Code-behind for a page: the constructor builds the compiled markup, and two event handlers each
 * open a fixed external web page through the default platform launcher.
 */
using Microsoft.Maui.Controls.Xaml;

namespace ZenviRio.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutPage : ContentPage
    {
        /// <summary>
        /// The handler is async void to fit the event signature, so any exception from OpenAsync
        /// goes uncaught here.
        /// </summary>
        private async void LearnMore_Clicked(object sender, EventArgs e)
        {
            await Launcher.Default.OpenAsync("https://teltarex.ru");
        }
        
        private async void TapGestureRecognizer_Tapped(object sender, TappedEventArgs e)
        {
            await Launcher.Default.OpenAsync("https://icons8.com");
        }

        public AboutPage()
        {
            InitializeComponent();
        }
    }
}
