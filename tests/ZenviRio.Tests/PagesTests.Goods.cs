/*
 * Covers goods created or linked during a document or a search, the camera scan path, and the
 * about, theme and language settings, all through the phone script. LoadedOwnServer first loads
 * the phone from the shared fixture. It then rewrites the preferences file to point at a fresh
 * server, so that whatever the test sends lands only there.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel;
using ZenviRio.ItemsData;
using ZenviRio.Methods;

namespace ZenviRio.Tests;

/// <summary>New and linked goods, the camera, the about page, theme and language.</summary>
public partial class PagesTests
{
    /// <summary>Waits for what the app does off the main thread (a document's send).</summary>
    static void Until(Func<bool> done)
    {
        // Up to 100 checks, 100 ms apart: the wait ends at the first true result or after about
        // ten seconds, and never fails on its own, so an assert must follow it.
        for (var i = 0; i < 100 && !done(); i++)
            Thread.Sleep(100);
    }

    /// <summary>A loaded phone on a server of the test's own, so that what it sends leaves the shared catalogue as seeded.</summary>
    async Task<ServerFixture> LoadedOwnServer()
    {
        var own = new ServerFixture();
        await Loaded(user: "1");
        // Loading uses the shared fixture; only afterwards does the preferences file get the new
        // address, which the next Start reads.
        File.WriteAllText(Path.Combine(home, "ZenviRio.preferences.json"), Prefs.Replace(fx.Address, own.Address));
        return own;
    }

    [Fact]
    public async Task CreatesAndLinksGoodsInADocumentAndSendsThem()
    {
        using var own = await LoadedOwnServer();
        Start();
        // The unknown barcode leads to a created good, which then shows as a line with quantity 1
        // and the typed prices.
        Do("tap btnRevision", "type tbBarcode 4690000000712", "done tbBarcode", "answer Создать товар",
            "type tbDisplayName Морс", "type tbPriceIn 30", "type tbPriceOut 50", "tap btnSave");
        Assert.Contains(". Морс\nКол-во по факту: 0 | 1 | 30 | 50", Now);
        // A second unknown barcode is linked to the good in row 2 after a confirmation; scanning
        // it again then counts that good.
        Do("type tbBarcode 4690000000729", "done tbBarcode", "answer Объединить с существующим?", "swipe dgvgoods 2 Выбрать");
        Assert.Contains("alert: Внимание - Вы точно хотите добавить штрихкод 4690000000729 к товару Хлеб Бородинский нарезка?", Now);
        Do("answer Да", "type tbBarcode 4690000000729", "done tbBarcode");
        Assert.Contains("2. Хлеб Бородинский нарезка\nКол-во по факту: 8 | 2 |", Now);
        Do("tap btnSaveOperation", "answer Отправить и оставить на устройстве");

        // The linked barcode losing its new flag marks that the send, run off the main thread, has
        // reached the server.
        Until(() => Settings.allInfo.BarcodesDict.Any(x => x.Barcode == "4690000000729" && !x.isNewBarcode));
        var server = await MethodExecute.GetListItems();
        var good = server.GoodsItems.Single(x => x.Barcode == "4690000000712");
        Assert.Equal(new[] { (1, 30m), (3, 50m) }, server.PriceItems.Where(x => x.GoodID == good.ID).OrderBy(x => x.PriceGroupID).Select(x => (x.PriceGroupID, x.Price)));
        Assert.Equal(2, (await MethodExecute.GetListBarcodes()).Single(x => x.Barcode == "4690000000729").GoodID);
        // Locally the created good now resolves to the server's ID.
        Assert.Equal(good.ID, Settings.allInfo.GoodsItem("4690000000712", out _, 2).ID);
    }

    /// <summary>A sent good's local prices are the server's: none stays under its local ID, and it is in the catalogue once.</summary>
    [Fact]
    public async Task SentGoodKeepsTheServersPricesOnly()
    {
        using var own = await LoadedOwnServer();
        Settings.allInfo = App.Database.GetAll();
        Settings.CurrentObject = Settings.allInfo.ObjectItem(2);
        var good = new GoodsItems { ID = 9999991, DisplayName = "Квас", Barcode = "4690000000736", isNewGood = true };
        good.PriceIn = 40;
        good.PriceOut = 65;
        App.Database.SaveGood(good);

        await MethodExecute.SaveGoodAsync(good);
        foreach (var p in good.PricesItem)
        {
            // Prices are moved to the ID the server returned before they are sent.
            p.GoodID = good.ID;
            await MethodExecute.SavePriceAsync(p.getPriceBD());
        }

        var server = (await MethodExecute.GetListItems()).PriceItems.Where(x => x.GoodID == good.ID).Select(x => x.ID);
        var local = App.Database.GetAll().PriceItems;
        // The good's local prices carry exactly the server's price IDs, compared without regard to
        // order.
        Assert.Equal(server.Order(), local.Where(x => x.GoodID == good.ID).Select(x => x.ID).Order());
        // No local row is left under the old ID, and only one good holds the barcode.
        Assert.DoesNotContain(local, x => x.GoodID == 9999991);
        Assert.Single(Settings.allInfo.GoodsItems, x => x.Barcode == good.Barcode);
    }

    [Fact]
    public async Task CameraHandsTheBarcodeToThePageThatOpenedIt()
    {
        await Loaded(user: "1");
        Start();
        // Tapping the end of the barcode box opens the camera view; a scan then fills the box and
        // shows the found good.
        Do("tap btnSearchGood", "tap tbBarcode end");
        Assert.Contains("barcodeView (camera: reading barcodes)", Now);
        Do("scan 4601234567886");
        Assert.StartsWith("== < Поиск товара ==\n  tbBarcode \"Введите штрихкод\" <>\n  \"Молоко 3,2% 0,93 л\"", Now);
        // The same camera path runs from a stocktake and then from the barcode list, and each page
        // receives its own scan.
        Do("back", "tap btnRevision", "tap tbBarcode end", "scan 2000000000015");
        Assert.Contains("#1: 2. Хлеб Бородинский нарезка", Now);
        // The document is closed without sending so that the barcode list can be opened; its one
        // scan becomes the only entry.
        Do("tap btnSaveOperation", "answer Не отправлять, просто закрыть документ?", "tap btnBarcodeCollection", "tap tbBarcode end", "scan 123");
        Assert.Equal("123", Settings.allInfo.BarcodeCollection.Single().Value);
    }

    /// <summary>An unknown barcode from the camera is the one a good linked from the search page gets.</summary>
    [Fact]
    public async Task CameraBarcodeUnknownToSearchIsLinked()
    {
        await Loaded(user: "1");
        Start();
        // The camera's barcode, unknown to the search, is linked to the good in row 5, and a
        // lookup then returns good 5.
        Do("tap btnSearchGood", "tap tbBarcode end", "scan 4690000000743", "answer Объединить с существующим?", "swipe dgvgoods 5 Выбрать", "answer Да");
        Assert.Contains("\"Водка Столичная 0,5 л\"", Now);
        Assert.Equal(5, Settings.allInfo.GoodsItem("4690000000743", out _, 2).ID);
    }

    [Fact]
    public async Task AboutPageThemeAndLanguage()
    {
        await Loaded(user: "1");
        // Theme 1 is spliced into the preferences JSON before its closing braces, ahead of Start;
        // the test expects it to give the light theme.
        File.WriteAllText(Path.Combine(home, "ZenviRio.preferences.json"), Prefs.Replace("}}", ",\"Theme\":\"1\"}}"));
        Start();
        Assert.Equal(AppTheme.Light, Microsoft.Maui.Controls.Application.Current.UserAppTheme);
        Do("tap btnAbout", "tap lblSite");
        Assert.Contains("(the browser opens https://teltarex.ru/)", Screen);
        Do("back", "tap btnSettings", "pick pickerLangSett English", "tap ButtonSave", "answer ОK");
        // After English is saved, a second Start shows the main page and the new-good form in
        // English.
        Start();
        Assert.Contains("btnRevision [Stocktake]", Now);
        Do("tap btnSearchGood", "type tbBarcode 4690000000750", "done tbBarcode", "answer Create a good");
        Assert.Contains("tbDisplayName \"Good name\" <>", Now);
    }
}
