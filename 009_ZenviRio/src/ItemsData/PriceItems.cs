/*
 * Stores one price per good and price group under a key the caller supplies, plus the price-group
 * names that GetAll joins in.
 */
using SQLite;
namespace ZenviRio.ItemsData;

[Table("GoodsPrices")]
public class PriceItems
{
    [PrimaryKey, Column("ID")] public long ID { get; set; }
    public long GoodID { get; set; }
    public int PriceGroupID { get; set; }
    public decimal Price {get;set;}
    public long AttributeID { get; set; }

}



[Table("PriceGroups")]
public class PriceGroups
{
    [PrimaryKey, Column("ID")]
    public int ID { get; set; }
    public string Name { get; set; }
}
