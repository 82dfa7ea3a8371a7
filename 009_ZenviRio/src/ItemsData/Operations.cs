/*
 * Operations is one stored line of a document, identified by DocNumber, OperType and ObjectID,
 * with its quantities and prices. Name and the two sums are derived from its fields.
 * OperationsMobile copies one line into a flat object with a fixed note and the device name.
 */
using SQLite;
namespace ZenviRio.ItemsData;

using Microsoft.Maui.Devices;
[Table("Operations")]
public class Operations
{
    [PrimaryKey, AutoIncrement, Column("ID")]
    public int ID { get; set; }
    public int DocNumber { get; set; }
    public int OperType { get; set; }
    public long GoodID { get; set; }
    public int AttributeID { get; set; }
    public int PartnerID { get; set; }
    public int ObjectID {get;set;}
    public string Code{get;set;}
    public string DisplayName{get;set;}
    public bool isNewGood { get; set; }
    public string Name
    {
        get
        {
            // Shows the code, the name and the counted quantity on two lines; assignments are
            // ignored.
            return $"{Code}. {DisplayName}\nКол-во по факту: {RealQuantity}";
        }
        set
        {
        }
    }
    public decimal RealQuantity{get;set;}
    public decimal CurrentQuantity{get;set;}
    public decimal PriceIn{get;set;}
    public decimal PriceOut{get;set;}
    /// <summary>
    /// For example, a PriceOut of 12.5 and a CurrentQuantity of 4 give 50.0.
    /// </summary>
    public decimal PriceOutSum{get{return PriceOut*CurrentQuantity;}}
    public decimal PriceInSum{get{return PriceIn*CurrentQuantity;}}
}

public class OperationsMobile
{
    public string Note { get; set; } =
        "Операция создана из мобильного приложения TeltaRex U-Scan";
    public string MachineName{ get; set; } = DeviceInfo.Name;
    
    public OperationsMobile(Operations op)
    {
        ObjectID = op.ObjectID;
        OperType = op.OperType;
        // Adding 0.00000m keeps the value but raises the decimal scale to five places. For
        // example, 2m becomes 2.00000m, which shows when the value is printed or serialized.
        Quantity = op.CurrentQuantity + 0.00000m;
        PriceOut = op.PriceOut + 0.00000m;
        Pricein = op.PriceIn + 0.00000m;
        GoodID = op.GoodID;
        DocNumber = op.DocNumber;
        AttributeID = op.AttributeID;
        PartnerID= op.PartnerID;
    }

    public int ObjectID{get;set;}
    public int OperType{get;set;}
    public decimal Quantity {get;set;}
    public decimal PriceOut { get; set; }
    public decimal Pricein { get; set; }
    public long GoodID { get; set; }
    public int AttributeID{get;set;}
    public int PartnerID{get;set;}
    public int DocNumber{get;set;}
    /// <summary>
    /// The constructor does not set this, so it stays 0 unless assigned.
    /// </summary>
    public int UserID{get;set;}
}
