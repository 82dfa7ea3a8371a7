// Stand-in for the store's server: its data (the shapes of the app's ItemsData classes) and the store that keeps it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Unicode;

namespace ZenviRio.Server;

public class ObjectItems
{
    public int ID { get; set; }
    public string DisplayName { get; set; } = "";
    public int PriceGroupId { get; set; }
}

public class PriceGroups
{
    public int ID { get; set; }
    public string Name { get; set; } = "";
}

public class UsersItems
{
    public int ID { get; set; }
    public string DisplayName { get; set; } = "";
    public string Password { get; set; } = "";
}

public class GoodsItems
{
    public long ID { get; set; }
    public string DisplayName { get; set; } = "";
    public decimal Margin { get; set; }
    public string PrintName { get; set; } = "";
    public string Code { get; set; } = "";
    public string Barcode { get; set; } = "";
    public string BarcodeWeight { get; set; } = "";
    public string MeasureMain { get; set; } = "шт";
    public string MeasureAdv { get; set; } = "шт";
    public string Description { get; set; } = "";
    public double Ratio { get; set; } = 1;
    public byte IsWeight { get; set; }
    public int VatGroupID { get; set; } = 1;
    public int GroupID { get; set; } = 1;
    public string GroupReference { get; set; } = "";
    public int TypeID { get; set; } = 1;
    public int Status { get; set; } = 1;
    public string Tags { get; set; } = "";
    public string Article { get; set; } = "";
    public bool isNewGood { get; set; }
}

public class BarcodesItems
{
    public long ID { get; set; }
    public long GoodID { get; set; }
    public string Barcode { get; set; } = "";
    public bool isNewBarcode { get; set; }
}

public class AttributesItems
{
    public int ID { get; set; }
    public int GoodID { get; set; }
    public string Barcode { get; set; }
}

public class ExcisesItems
{
    public int ID { get; set; }
    public int GoodID { get; set; }
    public string Excise { get; set; } = "";
}

public class Quantities
{
    public int ObjectID { get; set; }
    public decimal Quantity { get; set; }
    public long GoodID { get; set; }
    public int AttributeID { get; set; }
}

public class PriceItems
{
    public long ID { get; set; }
    public long GoodID { get; set; }
    public int PriceGroupID { get; set; }
    public decimal Price { get; set; }
    public long AttributeID { get; set; }
}

public class PricesItem
{
    public long GoodID { get; set; }
    public int PriceGroup { get; set; }
    public string PriceGroupName { get; set; }
    public decimal Price { get; set; }
}

public class QuantitiesItem
{
    public long GoodID { get; set; }
    public int Object { get; set; }
    public string ObjectName { get; set; }
    public decimal Quantity { get; set; }
}

public class BarcodeCollection
{
    public int ID { get; set; }
    public string Value { get; set; } = "";
}

/// <summary>A line of a document as the app posts it (its OperationsMobile).</summary>
public class OperationsMobile
{
    public string Note { get; set; }
    public string MachineName { get; set; }
    public int ObjectID { get; set; }
    public int OperType { get; set; }
    public decimal Quantity { get; set; }
    public decimal PriceOut { get; set; }
    public decimal Pricein { get; set; }
    public long GoodID { get; set; }
    public int AttributeID { get; set; }
    public int PartnerID { get; set; }
    public int DocNumber { get; set; }
    public int UserID { get; set; }
}

/// <summary>A document received by /api/saveoperation.</summary>
public class Document
{
    public int ID { get; set; }
    public int ObjectID { get; set; }
    public int OperType { get; set; }
    public DateTime Received { get; set; }
    public List<OperationsMobile> Lines { get; set; } = new();
}

/// <summary>A barcode list received by /api/collectbarcode.</summary>
public class BarcodeList
{
    public int ID { get; set; }
    public DateTime Received { get; set; }
    public List<string> Values { get; set; } = new();
}

/// <summary>Everything the server keeps; seed.json and the data file have this shape.</summary>
public class StoreData
{
    public string Database { get; set; } = "";
    public List<ObjectItems> ObjectDict { get; set; } = new();
    public List<PriceGroups> PriceGroups { get; set; } = new();
    public List<UsersItems> UserDict { get; set; } = new();
    public List<GoodsItems> GoodsItems { get; set; } = new();
    public List<BarcodesItems> BarcodesDict { get; set; } = new();
    public List<AttributesItems> AttributesDict { get; set; } = new();
    public List<ExcisesItems> ExcisesDict { get; set; } = new();
    public List<Quantities> Quantities { get; set; } = new();
    public List<PriceItems> PriceItems { get; set; } = new();
    public List<Document> Documents { get; set; } = new();
    public List<BarcodeList> BarcodeLists { get; set; } = new();
}

/// <summary>The server's answer to a bad request: its status code and message.</summary>
public class StoreException(int status, string message) : Exception(message)
{
    public int Status { get; } = status;
}

public class Store
{
    public static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web)
    {
        PropertyNamingPolicy = null,
        ReadCommentHandling = JsonCommentHandling.Skip,
        Encoder = JavaScriptEncoder.Create(UnicodeRanges.All),
        WriteIndented = true
    };

    private readonly object gate = new();
    private readonly StoreData data;
    private readonly string dataFile;

    /// <summary>Loads the data file when it exists, else the seed; changes are written to the data file if one is given.</summary>
    public Store(string seedFile, string dataFile)
    {
        this.dataFile = dataFile;
        var from = dataFile != null && File.Exists(dataFile) ? dataFile : seedFile;
        data = JsonSerializer.Deserialize<StoreData>(File.ReadAllText(from), Json);
    }

    public string Database => data.Database;

    public List<ObjectItems> Objects()
    {
        lock (gate)
            return data.ObjectDict.OrderBy(x => x.ID).ToList();
    }

    public List<BarcodesItems> Barcodes()
    {
        lock (gate)
            return data.BarcodesDict.OrderBy(x => x.ID).ToList();
    }

    public UsersItems User(string password)
    {
        lock (gate)
            return data.UserDict.FirstOrDefault(x => x.Password == password);
    }

    /// <summary>The answer to /api/all: the app's AllInfo with every list it writes to its local store.</summary>
    public object All()
    {
        lock (gate)
        {
            return new
            {
                PriceItems = data.PriceItems.OrderBy(x => x.ID).ToList(),
                PriceGroups = data.PriceGroups.ToList(),
                GoodsItems = data.GoodsItems.OrderBy(x => x.ID).ToList(),
                BarcodesDict = data.BarcodesDict.OrderBy(x => x.ID).ToList(),
                AttributesDict = data.AttributesDict.ToList(),
                ExcisesDict = data.ExcisesDict.ToList(),
                Quantities = data.Quantities.ToList(),
                ObjectDict = data.ObjectDict.ToList(),
                UserDict = data.UserDict.ToList(),
                AllPrices = data.PriceItems.Select(p => new PricesItem
                {
                    GoodID = p.GoodID,
                    PriceGroup = p.PriceGroupID,
                    PriceGroupName = data.PriceGroups.FirstOrDefault(g => g.ID == p.PriceGroupID)?.Name,
                    Price = p.Price
                }).ToList(),
                AllQuantities = data.Quantities.Select(q => new QuantitiesItem
                {
                    GoodID = q.GoodID,
                    Object = q.ObjectID,
                    ObjectName = data.ObjectDict.FirstOrDefault(o => o.ID == q.ObjectID)?.DisplayName,
                    Quantity = q.Quantity
                }).ToList(),
                // The app's own unsent documents and barcode list: the server has none of them.
                AllOperations = new List<object>(),
                BarcodeCollection = new List<BarcodeCollection>()
            };
        }
    }

    public GoodsItems SaveGood(GoodsItems good)
    {
        if (good == null || string.IsNullOrWhiteSpace(good.DisplayName))
            throw new StoreException(400, "A good needs a DisplayName.");

        lock (gate)
        {
            good.ID = data.GoodsItems.Select(x => x.ID).DefaultIfEmpty().Max() + 1;
            good.DisplayName = good.DisplayName.Trim();
            good.Barcode ??= "";
            good.BarcodeWeight ??= "";
            good.isNewGood = false;
            data.GoodsItems.Add(good);
            Save();
            return good;
        }
    }

    /// <summary>A good has one price per price group and attribute: a new price replaces the old one.</summary>
    public PriceItems SavePrice(PriceItems price)
    {
        if (price == null)
            throw new StoreException(400, "No price.");

        lock (gate)
        {
            if (!data.GoodsItems.Any(x => x.ID == price.GoodID))
                throw new StoreException(400, $"No good {price.GoodID}.");
            if (!data.PriceGroups.Any(x => x.ID == price.PriceGroupID))
                throw new StoreException(400, $"No price group {price.PriceGroupID}.");

            price.ID = data.PriceItems.Select(x => x.ID).DefaultIfEmpty().Max() + 1;
            data.PriceItems.RemoveAll(x => x.GoodID == price.GoodID && x.PriceGroupID == price.PriceGroupID && x.AttributeID == price.AttributeID);
            data.PriceItems.Add(price);
            Save();
            return price;
        }
    }

    /// <summary>Links a barcode to a good; the same link again answers the one kept.</summary>
    public BarcodesItems SaveBarcode(BarcodesItems barcode)
    {
        if (barcode == null || string.IsNullOrWhiteSpace(barcode.Barcode))
            throw new StoreException(400, "No barcode.");

        lock (gate)
        {
            if (!data.GoodsItems.Any(x => x.ID == barcode.GoodID))
                throw new StoreException(400, $"No good {barcode.GoodID}.");

            barcode.Barcode = barcode.Barcode.Trim();
            var kept = data.BarcodesDict.FirstOrDefault(x => x.Barcode == barcode.Barcode);
            if (kept != null && kept.GoodID == barcode.GoodID)
                return kept;
            var owner = kept?.GoodID ?? data.GoodsItems.FirstOrDefault(x => x.Barcode == barcode.Barcode)?.ID;
            if (owner != null && owner != barcode.GoodID)
                throw new StoreException(409, $"Barcode {barcode.Barcode} belongs to good {owner}.");

            barcode.ID = data.BarcodesDict.Select(x => x.ID).DefaultIfEmpty().Max() + 1;
            barcode.isNewBarcode = false;
            data.BarcodesDict.Add(barcode);
            Save();
            return barcode;
        }
    }

    public Document SaveOperation(int objectId, int operType, List<OperationsMobile> lines)
    {
        if (lines == null)
            throw new StoreException(400, "No lines.");

        lock (gate)
        {
            if (!data.ObjectDict.Any(x => x.ID == objectId))
                throw new StoreException(400, $"No object {objectId}.");

            var doc = new Document
            {
                ID = data.Documents.Select(x => x.ID).DefaultIfEmpty().Max() + 1,
                ObjectID = objectId,
                OperType = operType,
                Received = DateTime.Now,
                Lines = lines
            };
            data.Documents.Add(doc);
            Save();
            return doc;
        }
    }

    public BarcodeList CollectBarcodes(List<string> values)
    {
        if (values == null)
            throw new StoreException(400, "No barcodes.");

        lock (gate)
        {
            var list = new BarcodeList
            {
                ID = data.BarcodeLists.Select(x => x.ID).DefaultIfEmpty().Max() + 1,
                Received = DateTime.Now,
                Values = values
            };
            data.BarcodeLists.Add(list);
            Save();
            return list;
        }
    }

    private void Save()
    {
        if (dataFile == null)
            return;

        var tmp = dataFile + ".tmp";
        File.WriteAllText(tmp, JsonSerializer.Serialize(data, Json));
        File.Move(tmp, dataFile, true);
    }
}
