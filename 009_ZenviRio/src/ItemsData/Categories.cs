/*
 * Maps the SQLite tables that link scanned codes to goods: extra barcodes, excise marks and
 * attribute barcodes each carry a GoodID that GoodsItem follows to the good, and one table keeps
 * collected scan values.
 */
using System.Text.Json.Serialization;
using SQLite;

namespace ZenviRio.ItemsData
{
    [Table(@"GoodsBarcodes")]
    public class BarcodesItems
    {
        [PrimaryKey, Column("ID"), JsonIgnore]
        public long ID { get; set; }
        public long GoodID { get; set; }
        public string Barcode { get; set; }
        /// <summary>
        /// SaveBarcode clears this once the server has accepted the barcode.
        /// </summary>
        public bool isNewBarcode { get; set; }
    }
    [Table(@"EgaisExcise")]
    public class ExcisesItems
    {
        [PrimaryKey, Column("ID")]
        public int ID { get; set; }
        public int GoodID { get; set; }
        public string Excise { get; set; }
    }

    [Table(@"GoodsAttributes")]
    public class AttributesItems
    {
        [PrimaryKey, Column("ID")]
        public int ID { get; set; }
        public int GoodID { get; set; }
        public string? Barcode { get; set; }
    }

    [Table(@"BarcodeCollection")]
    public class BarcodeCollection
    {
        [PrimaryKey, Column("ID")]
        public int ID { get; set; }
        public string Value { get; set; }
    }
}
