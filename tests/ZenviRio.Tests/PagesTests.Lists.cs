/*
 * Drives the barcode list and goods search pages. It reads back the rendered screen, the local
 * database and the barcode list the server fixture kept last. Shows refreshes the phone until the
 * expected text appears and then asserts it, so unlike Until it fails when the text never shows.
 * Sent reads the Values array of the last kept BarcodeLists entry.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZenviRio.ItemsData;

namespace ZenviRio.Tests;

/// <summary>The barcode list and the goods search from the start, through the host's phone.</summary>
public partial class PagesTests
{
    /// <summary>Waits for the app's work off the main thread (a send, a page closing) to show the text.</summary>
    void Shows(string text)
    {
        // The first check runs at once; after that, each pass refreshes the phone and sleeps 100
        // ms before checking again, 50 tries at most.
        for (var i = 0; i < 50 && !Now.Contains(text); i++, Thread.Sleep(100))
            phone.Refresh();
        Assert.Contains(text, Now);
    }

    string[] Sent => fx.LastKept("BarcodeLists").GetProperty("Values").EnumerateArray().Select(x => x.GetString()).ToArray();

    [Fact]
    public async Task BarcodeListCollectsSendsAndClears()
    {
        await Loaded(user: "1");
        Start();
        // The same barcode scanned twice stays as two rows, in scan order.
        Do("tap btnBarcodeCollection", "type tbBarcode 4601234567893", "done tbBarcode", "type tbBarcode 4601234567893", "done tbBarcode",
            "type tbBarcode 2800012012345", "done tbBarcode");
        Assert.Contains("grid: Barcode\n    #1: 4601234567893\n    #2: 4601234567893\n    #3: 2800012012345\n", Now);
        Do("tap Сохранить", "answer Отправить и удалить с устройства");
        // Send and delete leaves the main page's button with no count label after it.
        Shows("btnBarcodeCollection [Сбор штрихкодов]\n");
        Assert.DoesNotContain("lblBarcodeCollectionCount", Now);
        Assert.Equal(["4601234567893", "4601234567893", "2800012012345"], Sent);
        Assert.Empty(App.Database.GetAll().BarcodeCollection);
    }

    /// <summary>A kept list is counted on the main page; a new barcode takes the highest ID + 1; "send and keep" keeps it.</summary>
    [Fact]
    public async Task BarcodeListCountedNumberedAndKeptAfterSend()
    {
        await Loaded(user: "1");
        Settings.allInfo = new AllInfo();
        // IDs 3 and 7 leave a gap, so the next barcode takes 7 + 1 = 8, not the count plus one.
        App.Database.InsertBarcodesCollection(new BarcodeCollection { ID = 3, Value = "111" });
        App.Database.InsertBarcodesCollection(new BarcodeCollection { ID = 7, Value = "222" });
        Start();
        Assert.Contains("lblBarcodeCollectionCount \"Считанных штрихкодов: 2\"", Now);
        Do("tap btnBarcodeCollection", "back", "type tbBarcode 333", "done tbBarcode", "tap Сохранить", "answer Отправить и оставить на устройстве");
        Shows("lblBarcodeCollectionCount \"Считанных штрихкодов: 3\"");
        // Send and keep sends the whole kept list, old entries first, and keeps all three locally.
        Assert.Equal(["111", "222", "333"], Sent);
        Assert.Equal([3, 7, 8], App.Database.GetAll().BarcodeCollection.Select(x => x.ID));
    }

    /// <summary>Offline, the list is neither sent nor cleared: an alert, and the page closes.</summary>
    [Fact]
    public async Task BarcodeListOfflineIsKept()
    {
        await Loaded(user: "1");
        // The preferences point at an address with no server, so Save shows the connection alert
        // and the barcode is kept.
        System.IO.File.WriteAllText(System.IO.Path.Combine(home, "ZenviRio.preferences.json"), Prefs.Replace(fx.Address, "127.0.0.1:1"));
        Start();
        Do("tap btnBarcodeCollection", "type tbBarcode 444", "done tbBarcode", "tap Сохранить");
        Shows("alert: Внимание - Статус подключения не позволяет отправить документ");
        Do("answer ОК");
        Shows("lblBarcodeCollectionCount \"Считанных штрихкодов: 1\"");
        // The shared server's data file has no trace of the barcode scanned offline.
        Assert.DoesNotContain("444", System.IO.File.ReadAllText(fx.DataFile));
    }

    [Fact]
    public async Task SearchFindsGoodWithQuantitiesAndPrices()
    {
        await Loaded(user: "1");
        Start();
        // The good is found by its extra barcode, but the page shows its own barcode
        // 4607001234562; btnPrices adds the prices to the quantities.
        Do("tap btnSearchGood", "type tbBarcode 2000000000015", "done tbBarcode", "tap btnPrices");
        Assert.Contains($"\"Хлеб Бородинский нарезка\"\n  \"Код\"\n  \"2\"\n  \"Штрихкод\"\n  \"4607001234562\"\n  btnPrices [Цены]", Now);
        // Expected numbers use the running culture's N3 and C2 formats, so the checks hold under
        // any locale.
        Assert.Contains($"#1: Магазин на Ленина | {15m:N3}\n    #2: Магазин на Садовой | {8m:N3}\n  PopupQuantities", Now);
        Assert.Contains($"#1: Закупочная | {38m:C2}\n      #2: Розничная | {55m:C2}\n      #3: Розничная Садовая | {57m:C2}", Now);
        // An unknown barcode offers creating or linking a good; cancelling leaves no prices
        // button.
        Do("type tbBarcode 4699999999999", "done tbBarcode");
        Shows("alert: Товар не найден\n  - Создать товар\n  - Объединить с существующим?\n  [Отмена]");
        Do("answer Отмена");
        Assert.DoesNotContain("btnPrices", Now);
    }
}
