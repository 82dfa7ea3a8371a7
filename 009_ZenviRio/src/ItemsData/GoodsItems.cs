/*
 * Holds a good's row for the Goods table plus two lists the ORM ignores, QuantitiesItem and
 * PricesItem, which GetAll fills from the Store and GoodsPrices tables. PriceIn, PriceOut and
 * RealQuantity are read and written through those lists. PriceIn uses price group 1, while
 * PriceOut and RealQuantity use Settings.CurrentObject, which must be set before they are read.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;
using SQLite;

namespace ZenviRio.ItemsData;

[SQLite.Table("Goods")]
public class GoodsItems
{
    /// <summary>
    /// JsonIgnore leaves the ID out of JSON. The key has no AutoIncrement, so it must be set before
    /// insert.
    /// </summary>
    [PrimaryKey, SQLite.Column("ID"), JsonIgnore]
    public long ID { get; set; }
    public string DisplayName { get; set; }
    public decimal Margin { get; set; }
    public string PrintName { get; set; } = string.Empty;
    public string Code { get; set; } = string.Empty;
    public string Barcode { get; set; } = string.Empty;
    public string BarcodeWeight { get; set; } = string.Empty;
    public string MeasureMain { get; set; } = "шт";
    public string MeasureAdv { get; set; } = "шт";
    public string Description { get; set; } = string.Empty;
    public double Ratio { get; set; } = 1;
    public byte IsWeight { get; set; } = 1;
    public int VatGroupID { get; set; } = 1;
    public int GroupID { get; set; } = 1;
    public string GroupReference { get; set; } = String.Empty;
    public int TypeID { get; set; } = 1;
    public int Status { get; set; } = 1;
    public string Tags { get; set; } = String.Empty;
    public string Article { get; set; } = string.Empty;
    public decimal CurrentQuantity { get; set; } = 1;
    public decimal RealQuantity
    {
        get
        {
            // Picks the stock row for the current object; with none, the quantity reads 0.
            QuantitiesItem? item =
                QuantitiesItem.FirstOrDefault(x => x.Object == Settings.CurrentObject.ID);
            
            return item == null
                ? 0
                : item.Quantity;
        }
        // Writes are ignored, so the value always comes from QuantitiesItem.
        set
        {
            
        }
    }

    public decimal PriceIn
    {
        get
        {
            PricesItem? item =
                PricesItem.FirstOrDefault(x => x.PriceGroup == 1);
            
            return item != null
                ? item.Price
                : 0;
        }
        set
        {
            // Updates the group-1 entry in place or adds one, so this setter never adds a second
            // group-1 entry.
            PricesItem? item =
                PricesItem.FirstOrDefault(x => x.PriceGroup == 1);
            if (item == null)
            {
                PricesItem.Add(new PricesItem(){Price = value, PriceGroup = 1});
            }
            else
            {
                item.Price = value;
            }
        }
    }
    public decimal PriceOut
    {
        get
        {
            // The group comes from the current object. For example, an object with PriceGroupId 4
            // reads the entry with PriceGroup 4, or 0 if the good has none.
            PricesItem? item =
                PricesItem.FirstOrDefault(x => x.PriceGroup == Settings.CurrentObject.PriceGroupId);
            
            return item != null
                ? item.Price
                : 0;
        }
        set
        {
            PricesItem? item =
                PricesItem.FirstOrDefault(x => x.PriceGroup == Settings.CurrentObject.PriceGroupId);

            if (item == null)
            {
                PricesItem.Add(new PricesItem(){Price = value, PriceGroup = Settings.CurrentObject.PriceGroupId});
            }
            else
            {
                item.Price = value;
            }

        }
    
}
    public bool isNewGood { get; set; }

    [NotMapped, Ignore] public List<QuantitiesItem> QuantitiesItem { get; set; } = new List<QuantitiesItem>();
    [NotMapped, Ignore] public List<PricesItem> PricesItem { get; set; } = new List<PricesItem>();
}

public class QuantitiesItem
{
    public long GoodID { get; set; }
    public int Object { get; set; }
    public string ObjectName { get; set; }
    public decimal Quantity { get; set; }
    
}
public class PricesItem
{
    public long GoodID { get; set; }
    public int PriceGroup { get; set; }
    public string PriceGroupName { get; set; }
    public decimal Price { get; set; }

    /// <summary>
    /// Copies the good, group and price into a GoodsPrices row; its ID and AttributeID stay 0 until
    /// the caller sets them.
    /// </summary>
    public PriceItems getPriceBD()
    {
        return new PriceItems()
        {
            GoodID = GoodID,
            PriceGroupID = PriceGroup,
            Price = Price
        };
    }
}
public class Items
{
    public string item { get; set; }
}
