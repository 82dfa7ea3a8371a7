using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;

namespace DevExpress.Maui.DataGrid.Internal {
    /// <summary>
    /// The grid's rows: the items of the source that pass the filter, in sort order. A row handle is
    /// a row's position in that order (0 for the first row); a source index is the item's position
    /// in the source. The rows are rebuilt whenever the source reports a change or the filter or
    /// sorting changes, and the selected row follows its item.
    /// </summary>
    class GridDataController {
        readonly IGridDataOwner owner;
        readonly CollectionWrapper source = new CollectionWrapper();
        List<int> rows = new List<int>();
        IList<DataColumnInfo> dataColumns;
        Type dataColumnsType;
        CriteriaOperator filter;
        bool isFilterActive;
        IList<GridColumn> sortColumns = Array.Empty<GridColumn>();
        int selectedRowHandle = DataGridView.InvalidRowHandle;
        object selectedItem;

        public GridDataController(IGridDataOwner owner) {
            this.owner = owner;
            source.CollectionChanged += OnSourceCollectionChanged;
        }

        /// <summary>Raised after the rows were rebuilt.</summary>
        public event EventHandler DataChanged;
        /// <summary>Raised when the selected row handle changes because the rows changed.</summary>
        public event EventHandler SelectionChanged;
        /// <summary>Raised when a new source brings items of another type.</summary>
        public event EventHandler DataColumnsChanged;

        public IEnumerable ItemsSource {
            get => source.Collection;
            set => source.Collection = value;
        }
        /// <summary>The public readable properties of the items' type.</summary>
        public IList<DataColumnInfo> DataColumns {
            get {
                var type = source.ItemType;
                if(dataColumns == null || dataColumnsType != type) {
                    dataColumnsType = type;
                    dataColumns = type == null || type == typeof(UndefinedItemType) ? new List<DataColumnInfo>()
                        : TypeDescriptor.GetProperties(type).Cast<PropertyDescriptor>().Select(p => new DataColumnInfo(p)).ToList();
                }
                return dataColumns;
            }
        }
        public int RowCount => rows.Count;
        public bool AutoExpandAllGroups { get; set; } = true;

        /// <summary>Group rows have negative handles; the rows are not grouped, so there are none.</summary>
        public bool IsGroupRow(int rowHandle) => false;
        public bool IsGroupCollapsed(int rowHandle) => false;
        public bool IsValidRowHandle(int rowHandle) => rowHandle >= 0 && rowHandle < rows.Count;

        public int GetSourceIndex(int rowHandle) => IsValidRowHandle(rowHandle) ? rows[rowHandle] : -1;
        public int GetRowHandle(int sourceIndex) {
            int rowHandle = rows.IndexOf(sourceIndex);
            return rowHandle < 0 ? DataGridView.InvalidRowHandle : rowHandle;
        }
        public object GetRow(int rowHandle) => IsValidRowHandle(rowHandle) ? source[rows[rowHandle]] : null;
        public object GetRowBySourceIndex(int sourceIndex) => sourceIndex >= 0 && sourceIndex < source.Count ? source[sourceIndex] : null;
        public object GetCellValue(int rowHandle, string fieldName) => IsValidRowHandle(rowHandle) ? GetValue(rows[rowHandle], fieldName) : null;

        /// <summary>The item's property of that name; a field the items do not have is unbound and asked of the grid.</summary>
        object GetValue(int sourceIndex, string fieldName) {
            if(fieldName == null) return null;
            if(ReflectionUtils.TryGetPropertyValue(source[sourceIndex], fieldName, out object value))
                return value;
            return owner.GetUnboundValue(fieldName, sourceIndex);
        }
        object GetValue(object row, string fieldName) {
            int sourceIndex = source.IndexOf(row);
            return sourceIndex < 0 ? ReflectionUtils.GetPropertyValue(row, fieldName) : GetValue(sourceIndex, fieldName);
        }

        /// <summary>
        /// Writes the value to the item's property, converted to the property's type (text by the
        /// current culture); throws (FormatException, ArgumentException, InvalidCastException) when it does not convert.
        /// </summary>
        public void SetCellValue(int rowHandle, string fieldName, object value) {
            int sourceIndex = GetSourceIndex(rowHandle);
            if(sourceIndex < 0) return;
            var item = source[sourceIndex];
            var property = TypeDescriptor.GetProperties(item)[fieldName];
            if(property == null) {
                owner.SetUnboundValue(fieldName, sourceIndex, value);
            } else {
                property.SetValue(item, ConvertValue(value, property.PropertyType));
            }
            Refresh();
        }
        static object ConvertValue(object value, Type type) {
            var target = Nullable.GetUnderlyingType(type) ?? type;
            if(value == null || value is string s && s.Length == 0 && target != typeof(string))
                return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            if(target.IsInstanceOfType(value)) return value;
            if(value is string text)
                return TypeDescriptor.GetConverter(target).ConvertFromString(null, CultureInfo.CurrentCulture, text);
            return Convert.ChangeType(value, target, CultureInfo.CurrentCulture);
        }

        public int FindRowHandle(Predicate<object> predicate) {
            for(int i = 0; i < rows.Count; i++)
                if(predicate(source[rows[i]]))
                    return i;
            return DataGridView.InvalidRowHandle;
        }

        /// <summary>Setting it keeps the row's item, so that the selection follows the item when rows change.</summary>
        public int SelectedRowHandle {
            get => selectedRowHandle;
            set {
                selectedRowHandle = value;
                selectedItem = GetRow(value);
            }
        }

        /// <summary>The field's value in each item of the source that fits the filter, in the source's order.</summary>
        public IList<object> GetFieldValues(string fieldName, CriteriaOperator filter) {
            var values = new List<object>();
            for(int i = 0; i < source.Count; i++) {
                if(Fits(i, filter))
                    values.Add(GetValue(i, fieldName));
            }
            return values;
        }
        /// <summary>Whether the item fits the filter (every item fits no filter); its fields are read as the grid reads them.</summary>
        bool Fits(int sourceIndex, CriteriaOperator filter)
            => filter is null || new ExpressionEvaluator((row, field) => GetValue(sourceIndex, field), filter).Fit(source[sourceIndex]);
        public void SetFilter(CriteriaOperator filter, bool isActive) {
            this.filter = filter;
            isFilterActive = isActive;
            Refresh();
        }
        /// <summary>Sorts by the columns in order, each by its SortOrder.</summary>
        public void SetSorting(IList<GridColumn> columns) {
            sortColumns = columns;
            Refresh();
        }

        void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            if(e.Action == NotifyCollectionChangedAction.Reset && dataColumnsType != null && dataColumnsType != source.ItemType)
                DataColumnsChanged?.Invoke(this, EventArgs.Empty);
            Refresh();
        }

        /// <summary>Reads the source again: filters, sorts, moves the selection to its item and raises DataChanged.</summary>
        public void Refresh() {
            var visible = new List<int>();
            for(int i = 0; i < source.Count; i++) {
                bool fit = !isFilterActive || Fits(i, filter);
                if(owner.HasCustomRowFilter)
                    fit = owner.RaiseCustomRowFilter(i, source[i], fit);
                if(fit)
                    visible.Add(i);
            }
            if(sortColumns.Count > 0)
                visible.Sort(CompareRows);
            rows = visible;
            UpdateSelection();
            DataChanged?.Invoke(this, EventArgs.Empty);
        }
        /// <summary>
        /// The selected item's new row; when the item is gone, the row now at the same place (the
        /// next one, or the last); the first row when nothing was selected.
        /// </summary>
        void UpdateSelection() {
            int oldHandle = selectedRowHandle;
            object oldItem = selectedItem;
            int sourceIndex = oldItem == null ? -1 : source.IndexOf(oldItem);
            int newHandle;
            if(sourceIndex >= 0)
                newHandle = GetRowHandle(sourceIndex);
            else if(rows.Count == 0)
                newHandle = DataGridView.InvalidRowHandle;
            else
                newHandle = oldHandle < 0 ? 0 : Math.Min(oldHandle, rows.Count - 1);
            SelectedRowHandle = newHandle;
            if(newHandle != oldHandle || !ReferenceEquals(oldItem, selectedItem))
                SelectionChanged?.Invoke(this, EventArgs.Empty);
        }
        int CompareRows(int sourceIndex1, int sourceIndex2) {
            foreach(var column in sortColumns) {
                object value1 = GetValue(sourceIndex1, column.FieldName), value2 = GetValue(sourceIndex2, column.FieldName);
                int result = owner.RaiseCustomSort(column, sourceIndex1, sourceIndex2, value1, value2) ?? CompareValues(value1, value2);
                if(column.SortOrder == DataSortOrder.Descending)
                    result = -result;
                if(result != 0)
                    return result;
            }
            return sourceIndex1.CompareTo(sourceIndex2);
        }
        /// <summary>Null first; numbers by value whatever their types; else by the values' own order or their texts.</summary>
        internal static int CompareValues(object value1, object value2) {
            if(value1 == null || value2 == null)
                return value1 == null ? (value2 == null ? 0 : -1) : 1;
            if(IsNumber(value1) && IsNumber(value2))
                return Convert.ToDouble(value1, CultureInfo.InvariantCulture).CompareTo(Convert.ToDouble(value2, CultureInfo.InvariantCulture));
            if(value1.GetType() == value2.GetType() && value1 is IComparable comparable)
                return comparable.CompareTo(value2);
            return string.Compare(value1.ToString(), value2.ToString(), StringComparison.CurrentCulture);
        }
        static bool IsNumber(object value) => value is sbyte or byte or short or ushort or int or uint or long or ulong or float or double or decimal;

        /// <summary>
        /// The summary of the field over the rows: Count of rows; Sum, Average, Min and Max of the
        /// values that are set (Sum of no rows is 0, the others null); Custom from the grid's
        /// CustomSummary handler.
        /// </summary>
        public object GetTotalSummaryValue(GridColumnSummary summary) {
            var values = rows.Select(i => GetValue(i, summary.FieldName)).Where(v => v != null).ToList();
            switch(summary.Type) {
                case DataSummaryType.Count:
                    return rows.Count;
                case DataSummaryType.Sum:
                    return Sum(values);
                case DataSummaryType.Average:
                    var numbers = values.Where(IsNumber).ToList();
                    if(numbers.Count == 0) return null;
                    var sum = Sum(numbers);
                    return sum is double d ? d / numbers.Count : (decimal)sum / numbers.Count;
                case DataSummaryType.Min:
                    return values.OrderBy(v => v, Comparer<object>.Create(CompareValues)).FirstOrDefault();
                case DataSummaryType.Max:
                    return values.OrderBy(v => v, Comparer<object>.Create(CompareValues)).LastOrDefault();
                case DataSummaryType.Custom:
                    return GetCustomSummaryValue(summary);
                default:
                    return null;
            }
        }
        /// <summary>Decimal when every value is an exact number, double when any is float or double.</summary>
        static object Sum(IEnumerable<object> values) {
            var numbers = values.Where(IsNumber).ToList();
            if(numbers.Any(v => v is double or float))
                return numbers.Sum(v => Convert.ToDouble(v, CultureInfo.InvariantCulture));
            return numbers.Sum(v => Convert.ToDecimal(v, CultureInfo.InvariantCulture));
        }
        object GetCustomSummaryValue(GridColumnSummary summary) {
            var args = new DevExpress.Data.CustomSummaryEventArgs(summary, true, DataGridView.InvalidRowHandle, GetValue);
            args.SummaryProcess = CustomSummaryProcess.Start;
            owner.RaiseCustomSummary(args);
            args.SummaryProcess = CustomSummaryProcess.Calculate;
            for(int i = 0; i < rows.Count && !args.TotalValueReady; i++) {
                args.RowHandle = i;
                args.Row = source[rows[i]];
                args.FieldValue = GetValue(rows[i], summary.FieldName);
                owner.RaiseCustomSummary(args);
            }
            args.SummaryProcess = CustomSummaryProcess.Finalize;
            args.RowHandle = DataGridView.InvalidRowHandle;
            args.Row = null;
            args.FieldValue = null;
            owner.RaiseCustomSummary(args);
            return args.TotalValue;
        }

        /// <summary>Removes the row's item from the source list; false when the source cannot remove items.</summary>
        public bool DeleteRow(int rowHandle) {
            int sourceIndex = GetSourceIndex(rowHandle);
            if(sourceIndex < 0 || source.Collection is not IList list || list.IsReadOnly || list.IsFixedSize)
                return false;
            list.RemoveAt(sourceIndex);
            if(source.Collection is not INotifyCollectionChanged)
                Refresh();
            return true;
        }
        /// <summary>Moves the first row's item to the second row's place in the source list.</summary>
        public bool MoveRow(int fromRowHandle, int toRowHandle) {
            int from = GetSourceIndex(fromRowHandle), to = GetSourceIndex(toRowHandle);
            if(from < 0 || to < 0 || source.Collection is not IList list || list.IsReadOnly || list.IsFixedSize)
                return false;
            var item = list[from];
            list.RemoveAt(from);
            list.Insert(to, item);
            if(source.Collection is not INotifyCollectionChanged)
                Refresh();
            return true;
        }
    }
}
