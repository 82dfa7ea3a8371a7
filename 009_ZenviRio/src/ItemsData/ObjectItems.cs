/*
 * One object with a display name and the price group that PriceOut reads.
 */
using SQLite;
namespace ZenviRio.ItemsData;


[Table("Objects")]
public class ObjectItems
{
    [PrimaryKey, Column("ID")]
    public int ID { get; set; }
    public string DisplayName { get; set; }
    public int PriceGroupId { get; set; }
}
