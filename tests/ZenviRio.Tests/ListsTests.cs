using System.Linq;
using System.Threading.Tasks;
using ZenviRio.Methods;

namespace ZenviRio.Tests;

/// <summary>What the goods search shows of a found good, from the local store as the app reads it.</summary>
[Collection("server")]
public class ListsTests(ServerFixture fx)
{
    /// <summary>Each object's quantity and each price group's price of the good, named from the objects and price groups.</summary>
    [Theory]
    [InlineData("4601234567893", "Магазин на Ленина 24, Магазин на Садовой 10, Склад 60", "Закупочная 62.5, Розничная 89.9, Розничная Садовая 92")]
    [InlineData("2800034001505", "Магазин на Ленина 3.2, Склад 8", "Закупочная 410, Розничная 599")]
    public async Task SearchShowsQuantitiesPerObjectAndPrices(string barcode, string quantities, string prices)
    {
        fx.NewDatabase();
        App.Database.WriteAll(await MethodExecute.GetListItems());
        Settings.allInfo = App.Database.GetAll();
        Settings.allInfo.GetAllData_v2();
        var good = Settings.allInfo.GoodsItem(barcode, out _);
        Assert.Equal(quantities, string.Join(", ", good.QuantitiesItem.Select(x => $"{x.ObjectName} {x.Quantity:0.##}")));
        Assert.Equal(prices, string.Join(", ", good.PricesItem.Select(x => $"{x.PriceGroupName} {x.Price:0.##}")));
    }
}
