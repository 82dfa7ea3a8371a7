using System;
using System.IO;

namespace Host.Tests;

public class HostTests {
    static (Phone, StringWriter, string) Start(Type application = null) {
        var screen = new StringWriter();
        string preferences = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
        return (Phone.Start(application ?? typeof(TestApplication), screen, preferences), screen, preferences);
    }

    [Fact]
    public void ZenviRioShowsMainPageAndItsSettingsPopup() {
        // A first start: the app's database goes to a LocalApplicationData of its own.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory().FullName);
        ZenviRio.App.database = null;
        var (phone, screen, _) = Start(typeof(ZenviRio.MainApplication));
        using(phone) {
            Assert.Equal(0, phone.ExitCode);
            Assert.Contains("toolbar: lblCountGood \"Товаров: 0\" | lblOnlineStatus \"OFFLINE\"\nmenu: btnSettings \"Настройки\"", screen.ToString().Replace("\r", ""));
            Assert.Contains("btnSearchGood [Быстрый поиск]", screen.ToString());
            Assert.Contains("btnPurchase [Приход]", screen.ToString());
            Assert.DoesNotContain("PopupSettings", screen.ToString());
            Assert.True(phone.Do("tap btnSettings"));
            Assert.Contains("PopupSettings (over the page):\n    \"Настройки\"\n    \"IP-адрес\"\n    tbIP <>\n    BtnTestConnect [Тест]", screen.ToString().Replace("\r", ""));
        }
    }

    [Fact]
    public void StartShowsTheFirstPageAndATapRunsTheButtonsHandler() {
        var (phone, screen, preferences) = Start();
        using(phone) {
            Assert.Contains("== Start ==", screen.ToString());
            Assert.Contains("toolbar: btnNext \"Next\"", screen.ToString());
            Assert.Contains("btnTap [Tap]", screen.ToString());
            Assert.True(phone.Do("tap btnTap"));
            Assert.Contains("lblCount \"1 taps\"", screen.ToString());
            Assert.Contains("\"taps\":\"1\"", File.ReadAllText(preferences));
        }
    }

    [Fact]
    public void AlertIsAnsweredFromTheTerminalAndBackLeavesPageThenApp() {
        var (phone, screen, _) = Start();
        using(phone) {
            phone.Do("tap btnAsk");
            Assert.Contains("alert: Sure? - Go on", screen.ToString());
            phone.Do("answer yes");
            Assert.Contains("lblCount \"yes\"", screen.ToString());
            phone.Do("tap btnNext");
            Assert.Contains("== < Next ==", screen.ToString());
            Assert.True(phone.Do("back"));
            Assert.EndsWith("== Start ==", screen.ToString().Split("toolbar")[^2].Trim());
            Assert.False(phone.Do("back"));
            Assert.Contains("(the app is closed)", screen.ToString());
        }
    }

    [Fact]
    public void NativeStandInShowsAndActsForItself() {
        var (phone, screen, _) = Start();
        using(phone) {
            Assert.Contains("cnt (counter on TestActivity)", screen.ToString());
            phone.Do("tap cnt");
            Assert.Contains("lblCount \"counted\"", screen.ToString());
            phone.Do("swipe cnt 1 Delete");
            Assert.Contains("! cnt has no 'swipe' with '1 Delete'", screen.ToString());
        }
    }

    [Fact]
    public void PopupContentShowsOverThePageWhileOpen() {
        var (phone, screen, _) = Start();
        using(phone) {
            Assert.DoesNotContain("Inside", screen.ToString());
            phone.Do("tap btnOpen");
            Assert.Contains("PopupInfo (over the page):\n    \"Inside\"\n    btnClose [Close]", screen.ToString().Replace("\r", ""));
            phone.Do("tap btnClose");
            Assert.EndsWith("btnOpen [Open]", screen.ToString().TrimEnd());
        }
    }
}
