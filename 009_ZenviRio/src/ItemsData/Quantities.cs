/*
 * One stock row per good, object and attribute; the table has no primary key.
 */
using SQLite;
namespace ZenviRio.ItemsData;

[Table("Store")]
public class Quantities
{
    public int ObjectID { get; set; }
    public decimal Quantity { get; set; }
    public long GoodID { get; set; }
    public int AttributeID{get;set;}


}
