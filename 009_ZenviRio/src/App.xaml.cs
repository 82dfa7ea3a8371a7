/*
 * Configures startup: applies a stored UI culture, forces dark theme and shows MainPage inside a
 * NavigationPage; Database lazily opens one shared repository file in local application data.
 */
using System;
using System.Threading;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
using System.Globalization;
using ZenviRio.DataBase;
using ZenviRio.Views;
using Microsoft.Maui.ApplicationModel;
using AndroidX.AppCompat.App;

namespace ZenviRio
{
    public partial class App : Application
    {
        public const string DATABASE_NAME = "ZenviRio.db";

        public static DataBaseRepository database;
        public static DataBaseRepository Database
        {
            get
            {
                // Created on first access only; later reads return the same instance.
                if (database == null)
                {
                    var pathToDB = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), DATABASE_NAME);
                    database = new DataBaseRepository(pathToDB);
                }
                return database;
            }
        }
        protected override void OnStart() {}
        public App()
        {
            InitializeComponent();

            // Falls back to ru-RU when no culture preference is stored; a stored empty string
            // leaves the culture unchanged.
            string culture = Preferences.Get("culture", "ru-RU");
            if (!string.IsNullOrEmpty(culture))
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);

            Application.Current.UserAppTheme = AppTheme.Dark;
            // Also forces night mode on the AndroidX side, matching the MAUI theme above.
            AppCompatDelegate.DefaultNightMode = AppCompatDelegate.ModeNightYes;

            MainPage = new NavigationPage(new MainPage());
        }
    }
}
