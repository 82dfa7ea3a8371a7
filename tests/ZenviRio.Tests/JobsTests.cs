/*
 * Runs MethodExecute and Settings calls against the server fixture and checks both what the server
 * keeps and what the local database holds afterwards. Most tests begin with LoadAll, which copies
 * the server's catalogue into a fresh local store and rebuilds the static Settings.allInfo from
 * it. Settings is static and shared across the collection. Tests that point ipPort elsewhere
 * therefore restore the fixture's address in a finally block.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using ZenviRio.ItemsData;
using ZenviRio.Methods;
using ZenviRio.Properties;

namespace ZenviRio.Tests;

/// <summary>MethodExecute's calls as the app makes them, against the server stand-in, with a local store of their own.</summary>
[Collection("server")]
public class JobsTests(ServerFixture fx)
{
    /// <summary>The first load as the settings popup makes it: clear, download, write, read back.</summary>
    async Task<AllInfo> LoadAll()
    {
        fx.NewDatabase();
        // Order matters: the store is cleared before WriteAll, and GetAllData_v2 runs on what
        // GetAll reads back, not on the downloaded copy.
        App.Database.ClearDataBase();
        var server = await MethodExecute.GetListItems();
        App.Database.WriteAll(server);
        Settings.allInfo = App.Database.GetAll();
        Settings.allInfo.GetAllData_v2();
        // The downloaded copy is returned so that callers can compare it with the local read.
        return server;
    }

    [Fact]
    public void CheckSettingsReadsDatabaseName()
    {
        // Emptying the name first shows that reading IsSettings fills it in.
        Settings.DataBaseNameTmp = "";
        Assert.True(Settings.IsSettings);
        Assert.Equal("ZenviRioShop", Settings.DataBaseNameTmp);
    }

    [Fact]
    public void CheckSettingsFailsWithoutServer()
    {
        // Points the settings at an address where the test expects no server; the finally restores
        // it for the tests that follow.
        Settings.ipPort = "127.0.0.1:1";
        try { Assert.False(Settings.IsSettings); }
        finally { Settings.ipPort = fx.Address; }
    }

    [Fact]
    public async Task FirstLoadFillsLocalStore()
    {
        var server = await LoadAll();
        // The asserted prices and RealQuantity are the ones read while object 2 is current.
        Settings.CurrentObject = Settings.allInfo.ObjectItem(2);
        var milk = Settings.allInfo.GoodsItems.Single(x => x.ID == 1);
        Assert.Equal(server.GoodsItems.Count, Settings.allInfo.GoodsItems.Count);
        Assert.Equal((62.5m, 92m, 10m), (milk.PriceIn, milk.PriceOut, milk.RealQuantity));
    }

    /// <summary>A stock row of an object and a price of a group that the catalogue does not list still load, with no name.</summary>
    [Fact]
    public async Task FirstLoadKeepsRowsOfUnlistedObjectsAndPriceGroups()
    {
        fx.NewDatabase();
        var server = await MethodExecute.GetListItems();
        // Object 9 and price group 9 are added only to the downloaded copy, so nothing in the
        // catalogue names them; the rows must still load, with null names.
        server.Quantities.Add(new Quantities { GoodID = 1, ObjectID = 9, Quantity = 4 });
        server.PriceItems.Add(new PriceItems { ID = 900, GoodID = 1, PriceGroupID = 9, Price = 80 });
        App.Database.WriteAll(server);
        Settings.allInfo = App.Database.GetAll();
        Settings.allInfo.GetAllData_v2();
        var milk = Settings.allInfo.GoodsItems.Single(x => x.ID == 1);
        Assert.Contains(milk.QuantitiesItem, q => q.Object == 9 && q.ObjectName == null);
        Assert.Contains(milk.PricesItem, p => p.PriceGroup == 9 && p.PriceGroupName == null);
    }

    [Fact]
    public async Task UserByPasswordComesFromServerWhenNotKeptLocally()
    {
        fx.NewDatabase();
        // Password "2222" is found on the server; "0000" matches no user and leaves a CurrentUser
        // whose ID is 0.
        await Settings.GetUser("2222");
        Assert.Equal("Петров Сергей", Settings.CurrentUser.DisplayName);
        await Settings.GetUser("0000");
        Assert.Equal(0, Settings.CurrentUser.ID);
    }

    [Fact]
    public async Task UserByPasswordComesFromLocalStoreOffline()
    {
        await LoadAll();
        // After a full load the users are in the local store, so "admin" still resolves to user 3
        // with the server unreachable.
        Settings.ipPort = "127.0.0.1:1";
        try
        {
            await Settings.GetUser("admin");
            Assert.Equal(3, Settings.CurrentUser.ID);
        }
        finally { Settings.ipPort = fx.Address; }
    }

    [Fact]
    public async Task NewGoodIsSentWithPricesAndTakesServerId()
    {
        await LoadAll();
        Settings.CurrentObject = Settings.allInfo.ObjectItem(1);
        // The local ID and isNewGood mark the good as not yet on the server; SaveGood creates its
        // prices from PriceIn and PriceOut.
        var good = new GoodsItems { ID = 9999997, DisplayName = "Квас 1 л", Code = "7", Barcode = "4600000000091", isNewGood = true };
        good.PriceIn = 40;
        good.PriceOut = 65;
        App.Database.SaveGood(good);

        // As a document's send does: the good, then its prices under the server's ID.
        await MethodExecute.SaveGoodAsync(good);
        foreach (var p in good.PricesItem)
        {
            // SaveGoodAsync replaced good.ID with the server's, so each price is moved to that ID
            // before it is sent.
            p.GoodID = good.ID;
            await MethodExecute.SavePriceAsync(p.getPriceBD());
        }

        Assert.False(good.isNewGood);
        // Exactly one local good carries the barcode, under the server's ID, so the local copy was
        // renumbered rather than duplicated.
        Assert.Equal(new[] { good.ID }, App.Database.GetAll().GoodsItems.Where(x => x.Barcode == good.Barcode).Select(x => x.ID));
        var server = await MethodExecute.GetListItems();
        Assert.Equal(new[] { 40m, 65m }, server.PriceItems.Where(x => x.GoodID == good.ID).OrderBy(x => x.PriceGroupID).Select(x => x.Price));
    }

    [Fact]
    public async Task NewGoodPricesTakeLocalIdsAboveTheHighest()
    {
        await LoadAll();
        Settings.CurrentObject = Settings.allInfo.ObjectItem(2);
        // Local price IDs are "999999" followed by the highest price ID plus one; with a highest
        // ID of 40, the first is 99999941 and the next 99999942.
        var first = long.Parse($"999999{Settings.allInfo.PriceItems.Max(x => x.ID) + 1}");
        var good = new GoodsItems { ID = 9999998, DisplayName = "Морс" };
        good.PriceIn = 30;
        good.PriceOut = 50;
        App.Database.SaveGood(good);
        var prices = App.Database.GetAll().PriceItems.Where(x => x.GoodID == good.ID).OrderBy(x => x.ID);
        // The purchase price takes group 1 and the selling price group 3, numbered in that order.
        Assert.Equal(new[] { (first, 1), (first + 1, 3) }, prices.Select(x => (x.ID, x.PriceGroupID)));
    }

    [Fact]
    public async Task LinkedBarcodeIsSentAndTakesServerId()
    {
        await LoadAll();
        var goods = Settings.allInfo.GoodsItems.Count;
        // The new barcode takes the highest local barcode ID plus one and is linked to good 2.
        var brcd = new BarcodesItems { ID = Settings.allInfo.BarcodesDict.Max(x => x.ID) + 1, GoodID = 2, Barcode = "4600000000107", isNewBarcode = true };
        App.Database.InsertBarcodes(brcd);

        await MethodExecute.SaveBarcodeAsync(brcd);

        Assert.False(brcd.isNewBarcode);
        var local = App.Database.GetAll();
        // Linking a barcode must not add a good, so the count stays as before.
        Assert.Equal(goods, local.GoodsItems.Count);
        Assert.Equal(new[] { brcd.ID }, local.BarcodesDict.Where(x => x.Barcode == brcd.Barcode).Select(x => x.ID));
        Assert.Equal(2, (await MethodExecute.GetListBarcodes()).Single(x => x.Barcode == brcd.Barcode).GoodID);
    }

    /// <summary>The object and type of a document reach the server; PagesTests.Documents sends documents with their lines through the app.</summary>
    [Fact]
    public async Task DocumentIsSentForCurrentObjectAndType()
    {
        Settings.CurrentObject = new ObjectItems { ID = 2 };
        // Even an empty line list sends a document carrying the current object 2 and type 12.
        await MethodExecute.SaveOperationsAsync(new List<OperationsMobile>(), 12);
        var doc = fx.LastKept("Documents");
        Assert.Equal((2, 12), (doc.GetProperty("ObjectID").GetInt32(), doc.GetProperty("OperType").GetInt32()));
    }

    [Fact]
    public async Task BarcodeListIsSent()
    {
        Settings.allInfo = new AllInfo { BarcodeCollection = { new() { ID = 1, Value = "4601234567893" }, new() { ID = 2, Value = "123" } } };
        // The values reach the server in the order of the list, duplicates and short values
        // included.
        await MethodExecute.SendBarcodeCollectionAsync();
        var values = fx.LastKept("BarcodeLists").GetProperty("Values").EnumerateArray().Select(x => x.GetString());
        Assert.Equal(new[] { "4601234567893", "123" }, values);
    }

    [Fact]
    public void StringsFollowTheChosenLanguage()
    {
        // The same resource key yields Russian or English text, depending on the culture passed
        // in.
        Assert.Equal("Вход", Lang.ResourceManager.GetString(nameof(Lang.Вход), new CultureInfo("ru-RU")));
        Assert.Equal("Log in", Lang.ResourceManager.GetString(nameof(Lang.Вход), new CultureInfo("en-US")));
    }
}
