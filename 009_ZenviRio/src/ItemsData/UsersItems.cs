/*
 * One user row, which GetUser finds by ID or by exact password.
 */
using SQLite;
namespace ZenviRio.ItemsData;

[Table("Users")]
public class UsersItems
{
    [PrimaryKey,Column("ID")]
    public int ID { get; set; }
    public string DisplayName { get; set; }
    public string Password{get;set;}
}
