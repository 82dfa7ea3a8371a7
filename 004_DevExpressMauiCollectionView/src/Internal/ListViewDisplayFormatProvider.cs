/*
 * Single shared access point for the collection view's group display formats: each format string
 * is looked up through CollectionViewLocalizer on every read, and text formatting is handed to the
 * core DisplayTextHelper.
 */
using System;
namespace DevExpress.Maui.CollectionView.Internal {
    public class ListViewDisplayFormatProvider {
        static ListViewDisplayFormatProvider instance;
        /// <summary>
        /// Created on first access and reused afterwards; the private constructor keeps this the
        /// only instance.
        /// </summary>
        public static ListViewDisplayFormatProvider Instance { get { return instance ?? (instance = new ListViewDisplayFormatProvider()); } }
        ListViewDisplayFormatProvider() {
        }
        public string GroupIntervalMonthDisplayFormat {
            get {
                return CollectionViewLocalizer.GetString(CollectionViewStringId.GroupIntervalMonthDisplayFormat);
            }
        }
        public string GroupIntervalYearDisplayFormat {
            get {
                return CollectionViewLocalizer.GetString(CollectionViewStringId.GroupIntervalYearDisplayFormat);
            }
        }
        public string GroupCaptionDisplayFormat {
            get {
                return CollectionViewLocalizer.GetString(CollectionViewStringId.GroupCaptionDisplayFormat);
            }
        }
        public string OutlookIntervals {
            get {
                return CollectionViewLocalizer.GetString(CollectionViewStringId.OutlookIntervals);
            }
        }
        public string GetDisplayText(string displayFormat, object value) {
            return Core.Internal.DisplayTextHelper.Instance.GetDisplayText(displayFormat, value);
        }
        public object Format(object value, string displayFormat) {
            return Core.Internal.DisplayTextHelper.Instance.Format(value, displayFormat);
        }
        /// <summary>
        /// Turns a bare format into a composite one: null or empty gives "{0}", a string containing
        /// "{0" whose first "}" comes after it is kept as is, and anything else is wrapped, so "d"
        /// becomes "{0:d}".
        /// </summary>
        string CreateFormatString(string displayFormat) {
            if (string.IsNullOrEmpty(displayFormat))
                return "{0}";
            int start = displayFormat.IndexOf("{0");
            if (start >= 0 && displayFormat.IndexOf("}") > start)
                return displayFormat;
            return "{0:" + displayFormat + "}";
        }
    }
}
