/*
 * UI tests that drive the app through the host's Phone, which prints every screen to one shared
 * writer that the assertions read. Each test instance gets its own temporary home folder, exported
 * as XDG_DATA_HOME before the app starts. Start resets the app's static state and launches a fresh
 * phone. Loaded seeds the local store from the server and writes preferences, so it must run
 * before Start. Dispose closes the phone, restores the server address in Settings and deletes the
 * folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Host;
using ZenviRio.Methods;

namespace ZenviRio.Tests;

/// <summary>First start, login and object choice from the start, through the host's phone: typed actions and the screen's text.</summary>
[Collection("server")]
public partial class PagesTests(ServerFixture fx) : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance per test, so each test gets its own folder.
    /// </summary>
    readonly string home = Directory.CreateTempSubdirectory("zenvirio-home-").FullName;
    /// <summary>
    /// Every Start reuses this writer, so output from earlier runs stays in Screen.
    /// </summary>
    readonly StringWriter screen = new();
    Phone phone;

    string Screen => screen.ToString().Replace("\r", "");
    /// <summary>The screen as last printed, with its alert.</summary>
    string Now => Screen[(Screen.LastIndexOf("\n== ") + 1)..];
    /// <summary>
    /// Throws if the preferences file has not been written yet.
    /// </summary>
    string Prefs => File.ReadAllText(Path.Combine(home, "ZenviRio.preferences.json"));

    /// <summary>A new app process: this test's LocalApplicationData holds its database and preferences.</summary>
    void Start()
    {
        // Closing the previous phone first makes a second call act like an app restart.
        phone?.Dispose();
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", home);
        // These are static, so without the reset the previous test's store, user and object would
        // carry over.
        App.database = null;
        Settings.CurrentUser = new();
        Settings.CurrentObject = new();
        phone = Phone.Start(typeof(MainApplication), screen, Path.Combine(home, "ZenviRio.preferences.json"));
    }

    void Do(params string[] commands)
    {
        // Passing Screen as the message puts the full printed output in any failure.
        foreach (var command in commands)
            Assert.True(phone.Do(command), Screen);
    }

    /// <summary>A phone that has made its first load, with these settings kept.</summary>
    async Task Loaded(string database = "ZenviRioShop", string user = "0")
    {
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", home);
        App.database = null;
        // Filling the store from the server before the app starts means the later Start finds the
        // catalogue already loaded.
        App.Database.WriteAll(await MethodExecute.GetListItems());
        // Three dollars make single and double braces literal JSON; only the triple braces
        // interpolate.
        File.WriteAllText(Path.Combine(home, "ZenviRio.preferences.json"),
            $$$"""{"":{"ipPort":"{{{fx.Address}}}","DataBaseName":"{{{database}}}","objectID":"2","SaveUser":"True","userID":"{{{user}}}"}}""");
    }

    public void Dispose()
    {
        phone?.Dispose();
        Settings.ipPort = fx.Address;
        Directory.Delete(home, true);
    }

    [Fact]
    public void FirstStartLoadsCatalogueAndSavesSettings()
    {
        Start();
        Do("tap btnSettings", $"type tbIP {fx.Address}", "tap BtnTestConnect");
        Assert.Contains("alert: Внимание - Будет выполнена первоначальная загрузка данных", Screen);
        Do("answer ОK", "pick pickerObjectSett Магазин на Садовой", "pick pickerLangSett English", "tap chbSaveUser", "tap ButtonSave");
        Assert.Contains("alert: Внимание - Для изменения настроек необходимо перезапустить приложение", Screen);
        Do("answer ОK");
        Assert.Contains("6\" | lblOnlineStatus", Now);
        Assert.EndsWith("PopupPassword (over the page):\n    \"Авторизация\"\n    tbPassword \"Введите пароль\" <> [show password]\n    btnEnterPassword [Вход]", Now.TrimEnd());
        Assert.Equal(6, App.Database.GetGoodsItems().Count());
        // The culture en-US comes from picking English above.
        Assert.Contains($$"""{"ipPort":"{{fx.Address}}","DataBaseName":"ZenviRioShop","objectID":"2","SaveUser":"True","userID":"0","culture":"en-US"}""", Prefs);
    }

    [Fact]
    public async Task LogsInByPasswordRemembersAndChangesUser()
    {
        await Loaded();
        Start();
        Do("type tbPassword 9999", "done tbPassword");
        Assert.Contains("alert: Внимание - Возможно, пароль введен неверно", Screen);
        Do("answer ОK", "type tbPassword 2222", "done tbPassword");
        Assert.Contains("== Петров Сергей ==", Screen);
        Assert.Contains("btnRevision [Переучёт]\n", Now);
        // With SaveUser kept, the restart opens straight on the remembered user's page.
        Start();
        Assert.StartsWith("== Петров Сергей ==", Now);
        Do("tap btnChangeUser", "type tbPassword admin", "tap btnEnterPassword");
        Assert.Contains("== Администратор ==", Screen);
        Assert.Contains("\"userID\":\"3\"", Prefs);
    }

    [Fact]
    public async Task ChangesObjectAndChecksStatus()
    {
        await Loaded(user: "1");
        Start();
        Do("tap btnChangeObject", "pick pickerObject Склад", "tap ButtonSaveObject");
        Assert.Contains("btnChangeObject \"Склад \n(Изменить)\"", Screen);
        Assert.Contains("\"objectID\":\"3\"", Prefs);
        Do("tap lblOnlineStatus");
        Assert.Contains("lblOnlineStatus \"ONLINE\"", Screen);
        Assert.Contains("alert: Внимание - Подключение прошло успешно", Screen);
        // The tests expect no server at this address, so the status check reports no connection.
        Do("answer ОK", "tap btnSettings", "type tbIP 127.0.0.1:1", "tap ButtonSave", "tap lblOnlineStatus");
        Assert.Contains("alert: Внимание - Возможно, нет связи с сервером", Screen);
        Do("answer ОK");
        Assert.Contains("lblOnlineStatus \"OFFLINE\"", Now);
    }

    /// <summary>The connection test reloads the catalogue only when the server's database is not the one last loaded.</summary>
    [Theory]
    [InlineData("ZenviRioShop", 5)]
    [InlineData("OtherShop", 6)]
    public async Task TestConnectionReloadsOnlyAnotherDatabase(string lastLoaded, int goods)
    {
        await Loaded(lastLoaded, "1");
        // One good is removed, leaving 5 of the 6. If the last-loaded name matches the server's
        // database, nothing reloads and 5 remain. For "OtherShop", the prompt appears, and
        // answering it reloads all 6.
        App.Database.DeleteItemGood(1);
        Start();
        Do("tap btnSettings", "tap BtnTestConnect");
        if (goods == 6)
            Do("answer ОK");
        Assert.Contains("pickerObjectSett <Магазин на Садовой>", Screen);
        Assert.Equal(goods == 6, Screen.Contains("Ранее запускалась другая база данных"));
        Assert.Equal(goods, App.Database.GetGoodsItems().Count());
        Do("tap ButtonSave");
        Assert.Contains("\"DataBaseName\":\"ZenviRioShop\"", Prefs);
    }
}
