/*
 * FilesCollection builds Name and Date from an underscore-separated FullName and holds a list of
 * content strings. Files is the SQLite row kept in the "Files" table with an auto-incremented Id.
 */
using Newtonsoft.Json;
using SQLite;
using System;
using System.Collections.Generic;

namespace ZenviRio.ItemsData
{
    public class FilesCollection
    {
        public string FullName { get; set; }
        /// <summary>
        /// Name is the text before the first underscore: "abc_def" gives "abc", and a FullName
        /// without an underscore is returned whole.
        /// </summary>
        public string Name
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(FullName))
                    return FullName.Split('_')[0];
                else
                    return string.Empty;
            }
        }
        /// <summary>
        /// Only the second part is used, so "abc_def_ghi" gives "def" and the rest is dropped.
        /// </summary>
        public string Date
        {
            get
            {
                // The second part is taken as the date; a FullName without an
                // underscore gives an empty string.
                if (!string.IsNullOrWhiteSpace(FullName) && FullName.Contains("_"))
                    return FullName.Split('_')[1];
                else
                    return string.Empty;
            }
        }

        public List<string> Content { get; set; }
    }

    /// <summary>
    /// Here Name and Date are stored columns, set independently of FullName, not values computed
    /// from it as in FilesCollection.
    /// </summary>
    [Table("Files")]
    public class Files
    {
        [PrimaryKey]
        [AutoIncrement]
        public int Id { get; set; }
        public string FullName { get; set; }
        public string Name { get; set; }
        public string Date { get; set; }
    }
}
