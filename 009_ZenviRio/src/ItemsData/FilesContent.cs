/*
 * Stores a piece of text linked to a file id as a row in the SQLite table FilesContent, with a
 * check flag that raises PropertyChanged so bound views can refresh.
 */
using System.ComponentModel;
using SQLite;

namespace ZenviRio.ItemsData
{

    [Table("FilesContent")]
    public class FilesContent : INotifyPropertyChanged
    {
        private bool _isCheck;

        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public int FileID { get; set; }

        public string Content { get; set; }

        public bool isCheck
        {
            get => _isCheck;
            set
            {
                // Raises the event only when the flag actually changes, so setting the same value
                // twice notifies nobody.
                if (_isCheck != value)
                {
                    _isCheck = value;
                    OnPropertyChanged(nameof(isCheck));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // With no subscribers attached, the null-conditional call does nothing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
