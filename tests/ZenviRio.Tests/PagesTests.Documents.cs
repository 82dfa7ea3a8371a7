/*
 * Drives the app's document pages through the phone script (Do, Scan, Now). It checks document
 * lines both in the local database and in the JSON data file the server fixture writes. SentLines
 * flattens that file into one tuple per sent line, carrying its document's type. A test can
 * therefore wait with Until for a send that runs off the main thread, then assert on the result.
 * Each test calls Loaded and then Start before its first Do.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using ZenviRio.ItemsData;

namespace ZenviRio.Tests;

/// <summary>Documents from the start (stocktake, purchase, supplier and customer orders).</summary>
public partial class PagesTests
{
    /// <summary>The lines of the documents a server keeps: (document's type, good, quantity, attribute).</summary>
    static (int, long, decimal, int)[] SentLines(ServerFixture server)
    {
        // A server that has kept nothing may have no data file yet; that reads as no lines rather
        // than an error.
        if (!File.Exists(server.DataFile))
            return [];
        using var doc = JsonDocument.Parse(File.ReadAllText(server.DataFile));
        return doc.RootElement.GetProperty("Documents").EnumerateArray().SelectMany(d => d.GetProperty("Lines").EnumerateArray()
            .Select(l => (d.GetProperty("OperType").GetInt32(), l.GetProperty("GoodID").GetInt64(), l.GetProperty("Quantity").GetDecimal(), l.GetProperty("AttributeID").GetInt32()))).ToArray();
    }

    void Scan(params string[] barcodes)
    {
        // Each barcode is typed and then confirmed with done, so every one is looked up on its
        // own.
        foreach (var barcode in barcodes)
            Do($"type tbBarcode {barcode}", "done tbBarcode");
    }

    [Fact]
    public async Task DocumentLinesAreCountedChangedAndDeletedThenSentAndTheDocumentDeleted()
    {
        await Loaded(user: "1");
        Start();
        Do("tap btnZakazSupplier");
        Assert.StartsWith("== < Заказ поставщику №1 ==", Now);
        Scan("4601234567893", "4607001234562", "4601234567893");
        Do("swipe dgvOperations 1 Изменить количество", "tap btnPlus", "tap ButtonSave", "swipe dgvOperations 2 Удалить", "answer ОK");
        Assert.Contains("#1: 1. Молоко 3,2% 0,93 л\nКол-во по факту: 10 | 3.000 | 62.5 | 92", Now);
        Assert.DoesNotContain("Хлеб", Now);
        Do("tap btnSaveOperation", "answer Отправить и оставить на устройстве");
        Assert.Contains("lblZakazSupplierCount \"Сохраненных документов:: 1\"", Now);
        // The send runs off the main thread, so the test waits until a type 12 line for good 1 at
        // quantity 3 appears.
        Until(() => SentLines(fx).Contains((12, 1, 3m, 0)));
        Assert.Contains((12, 1L, 3m, 0), SentLines(fx));
        // Deleting the kept document empties the local operations and removes the main page's
        // count label.
        Do("tap btnZakazSupplier", "tap btnDelete 1", "answer ОK", "tap btnClose");
        Assert.DoesNotContain("lblZakazSupplierCount", Now);
        Assert.Empty(App.Database.GetOperations());
    }

    /// <summary>Each kind of barcode puts its good, quantity and attribute on the document's line; a repeat adds to its line.</summary>
    [Fact]
    public async Task ScansInADocumentGiveGoodQuantityAndAttribute()
    {
        await Loaded(user: "1");
        Start();
        Do("tap btnRevision");
        Scan("4601234567893", "2800012012345", "2800034001505", "010460123456789321ABC123", "2000000000015",
            "4600000000077", "4600000000084", "4600000000084", "22N0000154356XQ9YS0D1K7G0310001003T3HXVR7H2E3DMBY8WVBQJXHPWYHB3TLPQ8");
        var lines = App.Database.GetOperations().Select(x => (x.GoodID, x.CurrentQuantity, x.AttributeID, x.DocNumber, x.PartnerID));
        Assert.Equal(new (long, decimal, int, int, int)[] { (1, 2m, 0, 1, 0), (3, 1.234m, 0, 1, 0), (4, 1.5m, 0, 1, 0), (2, 1, 0, 1, 0), (6, 1, 1, 1, 0), (6, 2, 2, 1, 0), (5, 1, 0, 1, 0) }, lines);
    }

    /// <summary>A new document takes the next number of its type at its object; the main page counts documents, not lines.</summary>
    [Fact]
    public async Task NewDocumentNumberFollowsTypeAndObjectAndCountsAreDocuments()
    {
        await Loaded(user: "1");
        Settings.allInfo = App.Database.GetAll();
        // Lines are saved directly: document 7 of type 4 at object 2 has two lines, document 8 is
        // at the same object, document 12 is at object 3 and document 20 is of type 1.
        foreach (var (doc, type, objectID) in new[] { (7, 4, 2), (7, 4, 2), (8, 4, 2), (12, 4, 3), (20, 1, 2) })
            App.Database.SaveOperation(new Operations { DocNumber = doc, OperType = type, ObjectID = objectID, GoodID = 1 });
        Start();
        // Only documents 7 and 8 are counted for type 4, so the count is 2; the document at object
        // 3 is left out.
        Assert.Contains("lblRevisionCount \"Сохраненных документов:: 2\"", Now);
        Assert.Contains("lblPurchaseCount \"Сохраненных документов:: 1\"", Now);
        Do("tap btnRevision");
        Assert.Contains("#1: \"#7\" | \"Количество строк:: 2.00\"", Now);
        Do("tap btnNemDoc");
        // The next number is the highest at this object and type plus one: 8 + 1 = 9, not 13.
        Assert.StartsWith("== < Переучёт №9 ==", Now);
    }

    /// <summary>The save's choices, with a new good in the document: what reaches the server and what stays on the phone.</summary>
    [Theory]
    [InlineData("Отправить и удалить с устройства", true, false)]
    [InlineData("Отправить и оставить на устройстве", true, true)]
    [InlineData("Не отправлять, просто закрыть документ?", false, true)]
    public async Task SaveChoiceSendsAndKeepsLines(string choice, bool sent, bool kept)
    {
        using var own = await LoadedOwnServer();
        Start();
        Do("tap btnPurchase");
        Scan("4690000000019");
        Do("answer Создать товар", "type tbDisplayName Морс", "type tbPriceOut 50", "tap btnSave");
        Scan("4601234567893");
        Do("tap btnSaveOperation", $"answer {choice}");
        (int, long, decimal, int)[] lines = sent ? [(1, 7, 1m, 0), (1, 1, 1m, 0)] : [];
        // The send and the local delete both run off the main thread, so the wait covers the
        // server's lines and the kept count together.
        Until(() => SentLines(own).SequenceEqual(lines) && Settings.allInfo.AllOperations.Count == (kept ? 2 : 0));
        Assert.Equal(lines, SentLines(own));
        Assert.Equal(kept ? 2 : 0, Settings.allInfo.AllOperations.Count);
        Assert.Equal(kept ? 2 : 0, App.Database.GetOperations().Count);
        Do("tap btnPurchase");
        // Opening purchases again offers a document picker only when the document was kept.
        Assert.Equal(kept, Now.Contains("PopupSelectDoc"));
    }
}
