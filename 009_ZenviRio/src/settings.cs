/*
 * Keeps app-wide state in static properties shared by all pages, such as the server address,
 * signed-in user, selected object, date range, scanned barcodes and theme. User and object lookups
 * reset the current value to an empty item before filling it from App.Database or, for passwords,
 * from MethodExecute. IsSettings and apiUrl are recomputed from ipPort on each read.
 */
using ZenviRio.ItemsData;
using ZenviRio.Methods;
using System.Collections.Generic;
using Microsoft.Maui.Controls;

namespace ZenviRio;

public static class Settings
{

	public static bool StatusConnect { get; set; }
    public static UsersItems CurrentUser { get; set; } = new UsersItems();
	/// <summary>
	/// Reads as false for an empty or whitespace ipPort without calling CheckSettings; otherwise it
	/// runs the connection check on every read.
	/// </summary>
	public static bool IsSettings
	{
		get
		{
			if (string.IsNullOrWhiteSpace(ipPort))
				return false;

			return CheckSettings();
		}
		set { } }
	public static ObjectItems CurrentObject { get; set; } = new ObjectItems();
	public static int objectID { get; set; }
	public static bool SaveUser { get; set; } = false;
    public static List<ObjectItems> listObject { get; set; }
    public static DateTime StartDate { get; set; } = DateTime.Now;
    public static DateTime EndtDate { get; set; } = DateTime.Now;

    public static string apiUrl {
        get
        {
            if (!ipPort.StartsWith("http://"))
                return $"http://{ipPort}";
            else
                return ipPort;
        }
    }
    public static string ipPort { get; set; } = string.Empty;
    public static string DataBaseName { get; set; } = string.Empty;
    public static string DataBaseNameTmp { get; set; } = string.Empty;

    public static AllInfo allInfo { get; set; }

    public static List<string> barcodeCollection = new List<string>();

    public static int Theme { get; set; } = (int)Microsoft.Maui.ApplicationModel.AppTheme.Dark;


	#region Methods


	public static bool CheckSettings()
    {
        return MethodExecute.CheckConnection();
    }

    public static async Task GetListObjects()
    {
        listObject = new List<ObjectItems>();
        listObject = await MethodExecute.GetListObjects();
    }

    /// <summary>
    /// A null result from MethodExecute.GetUsers leaves an empty UsersItems in CurrentUser rather
    /// than null.
    /// </summary>
    public static async Task GetUserAsync(string password)
    {
        var user = await MethodExecute.GetUsers(password);

        if (user == null)
            CurrentUser = new UsersItems();
        else
            CurrentUser = user;
    }

    /// <summary>
    /// An id of 0 and a local database miss both leave CurrentUser as the fresh empty item assigned
    /// first.
    /// </summary>
    public static void GetUser(int id)
    {

        CurrentUser = new UsersItems();

        if(id == 0)
            return;

        var user = App.Database.GetUser(id);

        if(user == null)
            return;

        CurrentUser = user;
    }

    public static void GetObject(int id)
    {

        CurrentObject = new ObjectItems();

        if(id == 0)
            return;

        var object_user = App.Database.GetObject(id);

        if(object_user == null)
            return;

        CurrentObject = object_user;
    }
    /// <summary>
    /// PagePassword awaits this and then checks CurrentUser.ID; a blank password returns before any
    /// lookup, and a local miss defers to GetUserAsync.
    /// </summary>
    public static async Task GetUser(string password)
    {
        CurrentUser = new UsersItems();

        if(string.IsNullOrWhiteSpace(password))
            return;

        var user = App.Database.GetUser(password);

        if(user == null)
        {
            await GetUserAsync(password);
            return;
        }
        CurrentUser = user;
    }


    /// <summary>
    /// With isStart false it flips between light and dark and saves the new value under the Theme
    /// preference key; with isStart true it only applies the stored Theme, and for light or dark
    /// the returned label names the theme now applied.
    /// </summary>
    public static string ChangeTheme(bool isStart = false)
    {
        var theme = (Microsoft.Maui.ApplicationModel.AppTheme)Theme;

        if(theme == Microsoft.Maui.ApplicationModel.AppTheme.Light)
        {
            if(!isStart)
            {
                Theme = (int)Microsoft.Maui.ApplicationModel.AppTheme.Dark;
                Microsoft.Maui.Storage.Preferences.Set("Theme", Theme);
            }

            Microsoft.Maui.Controls.Application.Current.UserAppTheme = (Microsoft.Maui.ApplicationModel.AppTheme)Theme;
                
            return isStart ? "Тема: Светлая" : "Тема: Тёмная";
        }

        if(theme == Microsoft.Maui.ApplicationModel.AppTheme.Dark)
        {
            if(!isStart)
            {
                Theme = (int)Microsoft.Maui.ApplicationModel.AppTheme.Light;
                Microsoft.Maui.Storage.Preferences.Set("Theme", Theme);
            }

            Microsoft.Maui.Controls.Application.Current.UserAppTheme = (Microsoft.Maui.ApplicationModel.AppTheme)Theme;
            
            return isStart ? "Тема: Тёмная" : "Тема: Светлая";
        }

        // Any other stored value becomes dark when toggled.
        if(!isStart)
        {
            Theme = (int)Microsoft.Maui.ApplicationModel.AppTheme.Dark;
            Microsoft.Maui.Storage.Preferences.Set("Theme", Theme);
        }

        Microsoft.Maui.Controls.Application.Current.UserAppTheme = (Microsoft.Maui.ApplicationModel.AppTheme)Theme;
        
        return "Тема: Тёмная";
    }


    #endregion
}
