// Stand-in for the data library's column descriptor and custom summary arguments (DevExpress.Data) that the grid uses.
using System;
using System.ComponentModel;

namespace DevExpress.Data {
    public enum CustomSummaryProcess { Start, Calculate, Finalize }

    /// <summary>One field of the rows' type, as the data controller sees it.</summary>
    public partial class DataColumnInfo {
        public DataColumnInfo(PropertyDescriptor descriptor) {
            PropertyDescriptor = descriptor;
        }
        public PropertyDescriptor PropertyDescriptor { get; }
        public string Name => PropertyDescriptor.Name;
        /// <summary>The display name attribute's text, else the field name.</summary>
        public string Caption => PropertyDescriptor.DisplayName;
        /// <summary>The field's type without Nullable: int? gives int.</summary>
        public Type GetDataType() => Nullable.GetUnderlyingType(PropertyDescriptor.PropertyType) ?? PropertyDescriptor.PropertyType;
    }

    /// <summary>
    /// One step of a custom summary: Start once, Calculate for each row, Finalize once. The handler
    /// keeps its running value in TotalValue.
    /// </summary>
    public partial class CustomSummaryEventArgs : EventArgs {
        readonly Func<object, string, object> getRowValue;

        public CustomSummaryEventArgs(object item, bool isTotalSummary, int groupRowHandle, Func<object, string, object> getRowValue) {
            Item = item;
            IsTotalSummary = isTotalSummary;
            GroupRowHandle = groupRowHandle;
            this.getRowValue = getRowValue;
        }
        public object Item { get; }
        public bool IsTotalSummary { get; }
        public bool IsGroupSummary => !IsTotalSummary;
        public int GroupRowHandle { get; }
        public CustomSummaryProcess SummaryProcess { get; set; }
        public int RowHandle { get; set; }
        public object Row { get; set; }
        public object FieldValue { get; set; }
        public object TotalValue { get; set; }
        public bool TotalValueReady { get; set; }
        /// <summary>The value of another field of the current row.</summary>
        public object GetValue(string fieldName) => getRowValue(Row, fieldName);
    }
}
