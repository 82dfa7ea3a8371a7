using System.Threading.Tasks;
using ZenviRio.Methods;

namespace ZenviRio.Tests;

/// <summary>AllInfo.GoodsItem, the lookup every scan goes through, on the server's seed catalogue.</summary>
[Collection("server")]
public class GoodsLookupTests
{
    [Theory]
    [InlineData("4601234567893", 1, 1, 0)]               // plain
    [InlineData("2800012012345", 3, 1.234, 0)]           // weight, format ww.www in Barcode
    [InlineData("2800034001505", 4, 1.5, 0)]             // weight, format www.ww in BarcodeWeight
    [InlineData("010460123456789321ABC123", 1, 1, 0)]    // GS1: (01) GTIN-14, then a serial
    [InlineData("01234567890123", 0, 0, 0)]              // 14 characters that begin as GS1 does, too short for its GTIN-14
    [InlineData("2000000000015", 2, 1, 0)]               // extra barcode
    [InlineData("4600000000084", 6, 1, 2)]               // attribute
    [InlineData("22N0000154356XQ9YS0D1K7G0310001003T3HXVR7H2E3DMBY8WVBQJXHPWYHB3TLPQ8", 5, 1, 0)] // excise mark
    [InlineData("4699999999999", 0, 0, 0)]               // unknown
    public async Task GoodIsFoundByBarcode(string barcode, long goodID, double quantity, int attributeID)
    {
        var info = await MethodExecute.GetListItems();
        var good = info.GoodsItem(barcode, out var attribute, 1, false);
        Assert.Equal((goodID, quantity, attributeID), (good?.ID ?? 0, (double)(good?.CurrentQuantity ?? 0), attribute));
    }

    [Fact]
    public async Task PlainScanAfterWeightScanCountsOne()
    {
        var info = await MethodExecute.GetListItems();
        info.GoodsItem("2800034001505", out _);
        Assert.Equal(1m, info.GoodsItem("4600000000046", out _).CurrentQuantity);
    }
}
