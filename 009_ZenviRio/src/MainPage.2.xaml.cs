using CommunityToolkit.Maui.Converters;
using DevExpress.Maui.Editors;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Storage;
using ZenviRio.Classes;
using ZenviRio.Properties;
using Newtonsoft.Json;
using Org.Json;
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
    }

}
