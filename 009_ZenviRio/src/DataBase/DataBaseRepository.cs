/*
 * Keeps a local SQLite store of goods, barcodes, prices, stock, objects, users and operations, and
 * mirrors many writes into the shared Settings.allInfo cache. The constructor must run first,
 * because it opens the one connection that all methods use and makes sure each table exists.
 * GetAll reads every table, joins stock rows to object names and price rows to price-group names,
 * then attaches those lists to each good by its ID. The save, insert and delete methods change the
 * database and the matching Settings.allInfo list together, so both stay in step while the app
 * runs.
 */
using System.Linq;
using ZenviRio.ItemsData;
using Microsoft.Maui.Controls;
using SQLite;

namespace ZenviRio.DataBase;

public class DataBaseRepository
{
    private SQLiteConnection database;


    public DataBaseRepository(string databasePath)
    {
        // CreateTable in sqlite-net creates a missing table and adds new columns to an existing
        // one, so it can run on every start without losing rows.
        database = new SQLiteConnection(databasePath);
        database.CreateTable<GoodsItems>();
        database.CreateTable<BarcodesItems>();
        database.CreateTable<PriceGroups>();
        database.CreateTable<Quantities>();
        database.CreateTable<PriceItems>();
        database.CreateTable<ObjectItems>();
        database.CreateTable<UsersItems>();
        database.CreateTable<Operations>();
        database.CreateTable<AttributesItems>();
        database.CreateTable<ExcisesItems>();
        database.CreateTable<BarcodeCollection>();
    }

    public IEnumerable<GoodsItems> GetGoodsItems()
    {
        // Returns bare rows: unlike GetAll, it does not fill each good's price and quantity lists.
        return database.Table<GoodsItems>().ToList();
    }

    public List<Operations> GetOperations()
    {
        return database.Table<Operations>().ToList();
    }

    public AllInfo GetAll()
    {
        AllInfo info = new AllInfo();
        info.GoodsItems = database.Table<GoodsItems>().ToList();
        info.BarcodesDict = database.Table<BarcodesItems>().ToList();
        info.PriceGroups = database.Table<PriceGroups>().ToList();
        info.Quantities = database.Table<Quantities>().ToList();
        info.PriceItems = database.Table<PriceItems>().ToList();
        info.ObjectDict = database.Table<ObjectItems>().ToList();
        info.UserDict = database.Table<UsersItems>().ToList();
        info.AllOperations = database.Table<Operations>().ToList();
        info.ExcisesDict = database.Table<ExcisesItems>().ToList();
        info.AttributesDict = database.Table<AttributesItems>().ToList();
        info.BarcodeCollection = database.Table<BarcodeCollection>().ToList();
        // GroupJoin keeps every stock row even when no object matches its ObjectID, and ObjectName
        // is then null. For example, a row for object 3 with no Objects row 3 gives ObjectName
        // null and Object 3.
        info.AllQuantities = info.Quantities.GroupJoin(
                info.ObjectDict,
                d=> d.ObjectID,
                s=>s.ID,
                (d,s)=> new QuantitiesItem()
                {
                    GoodID = d.GoodID,
                    ObjectName = s.FirstOrDefault()?.DisplayName,
                    Quantity = d.Quantity,
                    Object = d.ObjectID
                }
                ).ToList();
                
        // Prices follow the same pattern: a price row whose group is missing gets a null
        // PriceGroupName but keeps its group number and price.
        info.AllPrices = info.PriceItems.GroupJoin(
                info.PriceGroups,
                d=>d.PriceGroupID,
                s=>s.ID,
                (d,s)=>new PricesItem()
                {
                    GoodID = d.GoodID,
                    PriceGroupName = s.FirstOrDefault(x=>x.ID == d.PriceGroupID)?.Name,
                    PriceGroup = d.PriceGroupID,
                    Price = d.Price
                } ).ToList();

        // Goods IDs are the Goods primary key, so ToDictionary meets no duplicate keys. The
        // dictionary lets each price and quantity find its good without a scan.
        var goodsDictionary = 
            info.GoodsItems.ToDictionary(
                goods => goods.ID, 
                goods => goods
            );

         

         // The lists are emptied before filling because reading the PriceIn and PriceOut columns
         // on load runs their setters, which already add entries to PricesItem.
         foreach (var good in goodsDictionary.Values)
         {
             good.PricesItem.Clear();
             good.QuantitiesItem.Clear();
         }
         

         // Rows whose GoodID has no good are dropped. A good can receive several rows, one per
         // price group or object.
         foreach (var price in info.AllPrices)
         {
             if (goodsDictionary.TryGetValue(price.GoodID, out var good))
             {
                 good.PricesItem.Add(price);
             }
         }
         
         foreach (var quantity in info.AllQuantities)
         {
             if (goodsDictionary.TryGetValue(quantity.GoodID, out var good))
             {
                 good.QuantitiesItem.Add(quantity);
             }
         }


         
        // Only these seven tables count. When all of them are empty the method returns null, even
        // if operations, excises, attributes or the barcode collection hold rows.
        if (info.GoodsItems.Count +
            info.BarcodesDict.Count+
            info.PriceGroups.Count+
            info.Quantities.Count+
            info.PriceItems.Count+
            info.ObjectDict.Count+
            info.UserDict.Count + 
            0 == 0)
        {
            return null;
        }
        return info;
    }


    public UsersItems GetUser(int id)
    {
        // FirstOrDefault also returns null when no row matches, so callers get null both for an
        // empty table and for an unknown ID.
        if (database.Table<UsersItems>().Count() == 0)
        {
            return null;
        }

        return database.Table<UsersItems>().FirstOrDefault(x => x.ID == id);
    }
    
    public ObjectItems GetObject(int id)
    {
        if (database.Table<ObjectItems>().Count() == 0)
        {
            return null;
        }

        return database.Table<ObjectItems>().FirstOrDefault(x => x.ID == id);
    }

    /// <summary>
    /// Matches the stored Password text exactly and returns the first user with that value.
    /// </summary>
    public UsersItems GetUser(string password)
    {
        if (database.Table<UsersItems>().Count() == 0)
        {
            return null;
        }

        return database.Table<UsersItems>().FirstOrDefault(x => x.Password == password);
    }

    /// <summary>
    /// Returns the highest DocNumber for one operation type at one object, or 0 when there is none.
    /// The Any check comes first because Max over an empty sequence throws.
    /// </summary>
    public int GetMaxDocNumber(int Opertype, int ObjectID)
    {
        if (!database.Table<Operations>().Any(x=>x.OperType == Opertype && x.ObjectID == ObjectID))
        {
            return 0;
        }
        return database.Table<Operations>().Where(x=>x.OperType == Opertype && x.ObjectID == ObjectID) .Max(x => x.DocNumber);
    }
    public long DeleteItemGood(long id)
    {
        // The good's prices go with it: a later new good given the same local ID must not inherit them.
        database.Table<PriceItems>().Where(x => x.GoodID == id).Delete();
        // Returns the number of Goods rows deleted: 1, or 0 if the ID is absent.
        return database.Delete<GoodsItems>(id);
    }
    public long DeleteItemPrice(long id)
    {
        return database.Delete<PriceItems>(id);
    }
    public long DeleteItemBarcode(long id)
    {
        return database.Delete<BarcodesItems>(id);
    }
    /// <summary>
    /// Deletes every line of one document, then reloads the whole AllOperations cache from the
    /// table so the removed lines vanish from it too.
    /// </summary>
    public int DeleteItemOperations(int docNumber,int objectID,int operType)
    {
        int result = 
            database.Table<Operations>().Where(x=>x.DocNumber==docNumber&&x.ObjectID==objectID&&x.OperType==operType).Delete();
        Settings.allInfo.AllOperations = database.Table<Operations>().ToList();
        return result;
    }
    /// <summary>
    /// Empties the reference tables but leaves Operations and BarcodeCollection; BarcodeCollection
    /// is emptied by ClearBarcodeCollection instead.
    /// </summary>
    public void ClearDataBase()
    {
        database.DeleteAll<GoodsItems>();
        database.DeleteAll<BarcodesItems>();
        database.DeleteAll<PriceGroups>();
        database.DeleteAll<Quantities>(); 
        database.DeleteAll<PriceItems>();
        database.DeleteAll<ObjectItems>();
        database.DeleteAll<UsersItems>();
        database.DeleteAll<AttributesItems>();
        database.DeleteAll<ExcisesItems>();
    }
    public void ClearBarcodeCollection()
    {
        database.DeleteAll<BarcodeCollection>();
    }
    /// <summary>
    /// Saves a mark's tick of FileViewPage; the table is made on first use.
    /// </summary>
    public int UpdateFileCintent(FilesContent content)
    {
        database.CreateTable<FilesContent>();
        return database.Update(content);
    }
    /// <summary>
    /// Each InsertAll call runs in its own transaction. A failure rolls back that table's batch and
    /// stops the later ones, while earlier tables keep their rows. Operations are not written here.
    /// </summary>
    public void WriteAll(AllInfo allInfo)
    {
        database.InsertAll(allInfo.GoodsItems, true);

        database.InsertAll(allInfo.BarcodesDict, true);
        database.InsertAll(allInfo.PriceGroups, true);
        database.InsertAll(allInfo.Quantities, true);
        database.InsertAll(allInfo.PriceItems, true);
        database.InsertAll(allInfo.ObjectDict, true);
        database.InsertAll(allInfo.UserDict, true);
        database.InsertAll(allInfo.ExcisesDict, true);
        database.InsertAll(allInfo.AttributesDict, true);
        database.InsertAll(allInfo.BarcodeCollection, true);

    }

    /// <summary>
    /// The good goes into the cache before the insert, and its ID must already be set because the
    /// Goods key is not AutoIncrement. Each nonzero price also becomes a GoodsPrices row: group 1
    /// for PriceIn, and the current object's group for PriceOut, or 2 when there is no current
    /// object.
    /// </summary>
    public int SaveGood(GoodsItems good)
    {

        
        Settings.allInfo.GoodsItems.Add(good);

        int result = database.Insert(good);
        if (good.PriceIn!=0)
        {
            // A new price ID is the largest cached ID plus 1, prefixed with 999999 unless it
            // already starts that way. For example, a largest ID of 5 gives 6, stored as 9999996.
            // The PriceOut row then sees 9999996 and adds 1 to get 9999997, which already starts
            // with 999999 and is kept as is.
            long ID = Settings.allInfo.PriceItems.Any() ? Settings.allInfo.PriceItems.Max(x=>x.ID):0;
            long ForID = 0;
            ID++;
            
            if (!ID.ToString().StartsWith("999999"))
            {
                long.TryParse("999999"+ ID, out ForID);
            }
            else
            {
                long.TryParse(ID.ToString(), out ForID);
            }
            
            PriceItems price = new PriceItems()
            {
                ID = ForID,
                GoodID = good.ID,
                Price = good.PriceIn,
                PriceGroupID = 1,
            };
            Settings.allInfo.PriceItems.Add(price);
            database.Insert(price);
        }
        if (good.PriceOut!=0)
        {
            long ID = Settings.allInfo.PriceItems.Any() ? Settings.allInfo.PriceItems.Max(x=>x.ID):0;
            long ForID = 0;
            ID++;
            
            if (!ID.ToString().StartsWith("999999"))
            {
                long.TryParse("999999"+ ID, out ForID);
            }
            else
            {
                long.TryParse(ID.ToString(), out ForID);
            }
            int priceGroupID = Settings.CurrentObject?.PriceGroupId??2;
            PriceItems price = new PriceItems()
            {
                ID = ForID,
                GoodID = good.ID,
                Price = good.PriceOut,
                PriceGroupID = priceGroupID,
            };
            Settings.allInfo.PriceItems.Add(price);
            database.Insert(price);
        }
        return result;
    }

    public int SavePrice(PriceItems price)
    {
        Settings.allInfo.PriceItems.Add(price);
        return database.Insert(price);
    }

    /// <summary>
    /// Writes the row first, then adds it to the cache; InsertBarcodesCollection follows the same
    /// order.
    /// </summary>
    public void InsertBarcodes(BarcodesItems barcodes)
    {
        database.Insert(barcodes);
        Settings.allInfo.BarcodesDict.Add(barcodes);
    }
    
    public void InsertBarcodesCollection(BarcodeCollection barcodes)
    {
        database.Insert(barcodes);
        Settings.allInfo.BarcodeCollection.Add(barcodes);
    }

    public void DeleteBarcode(BarcodesItems barcodes)
    {
        database.Delete(barcodes);
        Settings.allInfo.BarcodesDict.Remove(barcodes);
    }

    /// <summary>
    /// Removing first keeps a single entry for the same object and moves it to the end of the list.
    /// </summary>
    public int SaveOperation(Operations item)
    {
        Settings.allInfo.AllOperations.Remove(item);
        Settings.allInfo.AllOperations.Add(item);
        
        // An ID of 0 means the row was never stored. Insert on the AutoIncrement key writes the
        // new key back into item.ID, which is then returned.
        if (item.ID != 0)
        {
            database.Update(item);
            return item.ID;
        }
        else
        {
            database.Insert(item);
            return item.ID;
        }
        
    }
    public int DeleteOperation(Operations item)
    {
        Settings.allInfo.AllOperations.Remove(item);
        // Delete matches by primary key and returns the number of rows removed.
        return database.Delete(item);
    }

}


[Table("Friends")]
public class Friend
{
    /// <summary>
    /// SQLite assigns the key on insert and stores it in column _id. The constructor does not
    /// create this table.
    /// </summary>
    [PrimaryKey, AutoIncrement,Column("_id")]
    public int Id { get; set; }
    public string Name { get; set; }
    public string Email { get; set; }
    public string Phone { get; set; }
}
