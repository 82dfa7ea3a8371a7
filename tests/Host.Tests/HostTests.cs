/*
 * Starts the ZenviRio application on the host's phone and checks the text it renders, first for
 * the main page and then for the settings popup after a tap. Start supplies a fresh in-memory
 * screen writer and a preferences file with a new random name in the temp folder, so no two runs
 * share settings.
 */
using System;
using System.IO;

namespace Host.Tests;

public class HostTests {
    static (Phone, StringWriter, string) Start(Type application) {
        var screen = new StringWriter();
        string preferences = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
        return (Phone.Start(application, screen, preferences), screen, preferences);
    }

    [Fact]
    public void ZenviRioShowsMainPageAndItsSettingsPopup() {
        // A first start: the app's database goes to a LocalApplicationData of its own.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory().FullName);
        // Clearing the static database field keeps this start from reusing one opened by an
        // earlier test.
        ZenviRio.App.database = null;
        var (phone, screen, _) = Start(typeof(ZenviRio.MainApplication));
        using(phone) {
            Assert.Equal(0, phone.ExitCode);
            // Carriage returns are removed so that the expectation, written with plain newlines,
            // holds on any line ending.
            Assert.Contains("toolbar: lblCountGood \"Товаров: 0\" | lblOnlineStatus \"OFFLINE\"\nmenu: btnSettings \"Настройки\"", screen.ToString().Replace("\r", ""));
            Assert.Contains("btnSearchGood [Быстрый поиск]", screen.ToString());
            Assert.Contains("btnPurchase [Приход]", screen.ToString());
            Assert.DoesNotContain("PopupSettings", screen.ToString());
            // The popup is absent until btnSettings is tapped; Do reports whether the action was
            // carried out.
            Assert.True(phone.Do("tap btnSettings"));
            Assert.Contains("PopupSettings (over the page):\n    \"Настройки\"\n    \"IP-адрес\"\n    tbIP <>\n    BtnTestConnect [Тест]", screen.ToString().Replace("\r", ""));
        }
    }
}
