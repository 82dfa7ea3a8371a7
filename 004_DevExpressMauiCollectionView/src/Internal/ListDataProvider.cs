/*
 * Builds the row model a collection view reads from an items source: a filtered, ordered list of
 * source indexes, runs of equal group values, and the visible sequence of group headers and data
 * rows. SetSource, SetRules and SetFilter each store their input and call Refresh, which rebuilds
 * rows and groups and then the visible rows; collapsing a group reruns only UpdateVisibleRows. A
 * source that raises CollectionChanged is observed, so its own changes also rebuild the rows and
 * raise Changed. Handles index into rows and groups, so a handle keeps its meaning only until the
 * next Refresh.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;

namespace DevExpress.Maui.CollectionView.Internal {
    /// <summary>
    /// The collection view's rows over its items source: the items that pass the filter, ordered by the group rule and
    /// then the sort rules (items with equal values keep their source order), and split into groups of equal group
    /// value. A data row's handle is its position in that order; group rows have handles -1, -2, ... in group order.
    /// A collapsed group shows its header only; collapsing is remembered by group value.
    /// </summary>
    class ListDataProvider : IDataGridDataProvider {
        /// <summary>
        /// Starts empty so Count and indexing work before SetSource is called.
        /// </summary>
        IList source = Array.Empty<object>();
        INotifyCollectionChanged observed;
        /// <summary>
        /// rows[handle] is the source index of the data row with that handle.
        /// </summary>
        List<int> rows = new List<int>();
        /// <summary>
        /// First is the handle of the group's first data row; groups[g] belongs to group row handle
        /// -(g + 1).
        /// </summary>
        readonly List<(object Value, int First, int Count)> groups = new List<(object, int, int)>();
        /// <summary>
        /// Handles in display order: each group handle, followed by its data handles unless that
        /// group is collapsed.
        /// </summary>
        readonly List<int> visibleRows = new List<int>();
        /// <summary>
        /// Keyed by group value, not position, so collapse state survives a Refresh; a null group
        /// value is stored as DBNull.Value.
        /// </summary>
        readonly HashSet<object> collapsedGroups = new HashSet<object>();
        IDataGrid.IColumn groupRule;
        IReadOnlyList<IDataGrid.IColumn> sortRules = Array.Empty<IDataGrid.IColumn>();
        Predicate<object> filter;
        /// <summary>
        /// Delegates to the non-generic Comparer.Default: null sorts before any value, and two
        /// values that implement neither IComparable make it throw ArgumentException.
        /// </summary>
        static readonly IComparer<object> ValueComparer = Comparer<object>.Create((x, y) => Comparer.Default.Compare(x, y));

        /// <summary>Raised after the items source's own collection changed and the rows were rebuilt.</summary>
        public event EventHandler Changed;

        public void SetSource(IEnumerable items) {
            // Unhooks the previous source first; otherwise it would keep rebuilding rows for a
            // source no longer shown.
            if(observed != null) observed.CollectionChanged -= OnSourceCollectionChanged;
            observed = items as INotifyCollectionChanged;
            if(observed != null) observed.CollectionChanged += OnSourceCollectionChanged;
            // An IList is used directly and read live; any other sequence is copied once, and null
            // becomes an empty source.
            source = items as IList ?? items?.Cast<object>().ToList() ?? (IList)Array.Empty<object>();
            Refresh();
        }
        public void SetRules(IDataGrid.IColumn group, IReadOnlyList<IDataGrid.IColumn> sorts) {
            // A group rule with no field name means no grouping.
            groupRule = string.IsNullOrEmpty(group?.FieldName) ? null : group;
            // Rules without a field or with SortOrder None are dropped, so IsSorted counts only
            // rules that order rows.
            sortRules = sorts.Where(s => !string.IsNullOrEmpty(s.FieldName) && s.SortOrder != DataSortOrder.None).ToList();
            Refresh();
        }
        public void SetFilter(Predicate<object> predicate) {
            filter = predicate;
            Refresh();
        }
        void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            // A source that is not an IList was copied in SetSource, so the copy is taken again.
            if(!(sender is IList)) source = ((IEnumerable)sender).Cast<object>().ToList();
            Refresh();
            Changed?.Invoke(this, EventArgs.Empty);
        }

        void Refresh() {
            // Source indexes that pass the filter; the filter runs lazily, when the ordering below
            // is enumerated.
            IEnumerable<int> order = Enumerable.Range(0, source.Count).Where(i => filter == null || filter(source[i]));
            var rules = new List<(Func<int, object> Key, bool Descending)>();
            // The group value is the first key, so equal groups end up adjacent, which the
            // grouping loop relies on.
            if(groupRule != null) rules.Add((i => GroupValue(source[i]), groupRule.SortOrder == DataSortOrder.Descending));
            foreach(var rule in sortRules) {
                string field = rule.FieldName;
                // The field name is copied into a local so each lambda keeps its own rule's field.
                rules.Add((i => GetFieldValue(source[i], field), rule.SortOrder == DataSortOrder.Descending));
            }
            IOrderedEnumerable<int> sorted = null;
            // The first rule starts the ordering and later rules break its ties; LINQ ordering is
            // stable, so rows equal on every key keep source order.
            foreach(var (key, descending) in rules)
                sorted = sorted == null ? (descending ? order.OrderByDescending(key, ValueComparer) : order.OrderBy(key, ValueComparer))
                    : (descending ? sorted.ThenByDescending(key, ValueComparer) : sorted.ThenBy(key, ValueComparer));
            // With no rules, the rows are the filtered items in source order.
            rows = (sorted ?? order).ToList();
            groups.Clear();
            // Example: sorted group values A, A, B give groups (A, 0, 2) and (B, 2, 1).
            for(int i = 0; groupRule != null && i < rows.Count; i++) {
                object value = GroupValue(source[rows[i]]);
                // Equals also matches two null values, so null-valued items form one group.
                if(groups.Count > 0 && Equals(groups[^1].Value, value))
                    groups[^1] = (value, groups[^1].First, groups[^1].Count + 1);
                else groups.Add((value, i, 1));
            }
            UpdateVisibleRows();
        }
        void UpdateVisibleRows() {
            visibleRows.Clear();
            if(groupRule == null) {
                // Without grouping, a row's visible index equals its handle.
                visibleRows.AddRange(Enumerable.Range(0, rows.Count));
                return;
            }
            for(int g = 0; g < groups.Count; g++) {
                // Example: group A (handles 0 and 1) collapsed and group B (handle 2) expanded
                // give visible rows -1, -2, 2.
                visibleRows.Add(-(g + 1));
                if(!collapsedGroups.Contains(groups[g].Value ?? DBNull.Value))
                    visibleRows.AddRange(Enumerable.Range(groups[g].First, groups[g].Count));
            }
        }
        /// <summary>The value an item is grouped by: its field value reduced by the group interval.</summary>
        object GroupValue(object item) {
            object value = GetFieldValue(item, groupRule.FieldName);
            switch(groupRule.GroupInterval) {
                // A date interval applies only to a DateTime value; any other value falls through
                // to default and is grouped as it is.
                case DataGroupInterval.Date when value is DateTime date: return date.Date;
                case DataGroupInterval.DateMonth when value is DateTime date: return new DateTime(date.Year, date.Month, 1);
                case DataGroupInterval.DateYear when value is DateTime date: return new DateTime(date.Year, 1, 1);
                case DataGroupInterval.Alphabetical:
                case DataGroupInterval.FirstCharacter:
                    string text = value?.ToString();
                    // Example: "apple" and "Avocado" both group under "A"; null and empty text
                    // group under string.Empty.
                    return string.IsNullOrEmpty(text) ? string.Empty : char.ToUpper(text[0]).ToString();
                case DataGroupInterval.DisplayText: return value?.ToString();
                default: return value;
            }
        }
        /// <summary>A field of an item by name, dotted paths included ("Customer.Name"); an empty name means the item itself.</summary>
        internal static object GetFieldValue(object item, string fieldName) {
            if(string.IsNullOrEmpty(fieldName)) return item;
            // Example: "Customer.Name" reads Customer, then Name on its value; a missing property
            // or a null along the path gives null.
            foreach(var name in fieldName.Split('.')) {
                if(item == null) return null;
                item = item.GetType().GetProperty(name)?.GetValue(item);
            }
            return item;
        }
        /// <summary>The type of a field, read from the items.</summary>
        public Type GetFieldType(string fieldName) {
            // Unlike GetFieldValue, the name is not split on dots, so only a direct property is
            // found.
            if(string.IsNullOrEmpty(fieldName)) return null;
            foreach(var item in source) {
                var property = item?.GetType().GetProperty(fieldName);
                // Takes the type from the first item that has the property; int? is reported as
                // int.
                if(property != null) return Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            }
            return null;
        }

        bool IsDataRow(int rowHandle) => rowHandle >= 0 && rowHandle < rows.Count;
        /// <summary>
        /// int.MinValue is the "no row" value, and negating it overflows back to a negative, so it
        /// is excluded explicitly.
        /// </summary>
        bool IsGroupRow(int rowHandle) => rowHandle < 0 && rowHandle != int.MinValue && -rowHandle <= groups.Count;
        /// <summary>
        /// Handle -1 is groups[0], -2 is groups[1], and so on.
        /// </summary>
        public object GetGroupValue(int groupRowHandle) => IsGroupRow(groupRowHandle) ? groups[-groupRowHandle - 1].Value : null;
        /// <summary>Returns whether the group's state changed.</summary>
        public bool SetGroupCollapsed(int groupRowHandle, bool collapsed) {
            if(!IsGroupRow(groupRowHandle)) return false;
            object key = GetGroupValue(groupRowHandle) ?? DBNull.Value;
            // Add and Remove return false when the set is unchanged, so the visible rows are only
            // rebuilt on a real change.
            if(!(collapsed ? collapsedGroups.Add(key) : collapsedGroups.Remove(key))) return false;
            UpdateVisibleRows();
            return true;
        }

        public int VisibleRowCount => visibleRows.Count;
        public bool IsSorted => sortRules.Count > 0;
        public bool IsGrouped => groupRule != null;
        /// <summary>
        /// Out of range gives int.MinValue, the "no row" value.
        /// </summary>
        public int GetRowHandleByVisibleIndex(int visibleIndex) => visibleIndex >= 0 && visibleIndex < visibleRows.Count ? visibleRows[visibleIndex] : int.MinValue;
        /// <summary>
        /// -1 when the handle is not visible, for example a data row inside a collapsed group; the
        /// search is linear.
        /// </summary>
        public int GetVisibleIndexByRowHandle(int rowHandle) => visibleRows.IndexOf(rowHandle);
        public object GetRow(int rowHandle) => IsDataRow(rowHandle) ? source[rows[rowHandle]] : null;
        public int FindRow(object row) => FindRow(item => Equals(item, row));
        public int FindRow(Predicate<object> predicate) {
            for(int handle = 0; handle < rows.Count; handle++)
                if(predicate(source[rows[handle]])) return handle;
            return int.MinValue;
        }
        /// <summary>
        /// -1 for a group row or an invalid handle.
        /// </summary>
        public int GetSourceRowIndex(int rowHandle) => IsDataRow(rowHandle) ? rows[rowHandle] : -1;
        public int GetRowHandle(int sourceRowIndex) {
            int handle = rows.IndexOf(sourceRowIndex);
            return handle < 0 ? int.MinValue : handle;
        }
        /// <summary>
        /// For a group row, fieldName is ignored and the group value is returned.
        /// </summary>
        public object GetCellValue(int rowHandle, string fieldName) => IsGroupRow(rowHandle) ? GetGroupValue(rowHandle) : GetFieldValue(GetRow(rowHandle), fieldName);
        public void SetCellValue(int rowHandle, string fieldName, object value) {
            object item = GetRow(rowHandle);
            // Takes a plain property name only, and does not refresh, so the row keeps its place
            // until the next Refresh.
            item?.GetType().GetProperty(fieldName)?.SetValue(item, value);
        }
        public bool IsGroupCollapsed(int groupRowHandle) => IsGroupRow(groupRowHandle) && collapsedGroups.Contains(GetGroupValue(groupRowHandle) ?? DBNull.Value);
        public int GetChildRowCount(int groupRowHandle) => IsGroupRow(groupRowHandle) ? groups[-groupRowHandle - 1].Count : 0;
        public int GetChildRowHandle(int groupRowHandle, int childIndex) => IsGroupRow(groupRowHandle) && childIndex >= 0 && childIndex < GetChildRowCount(groupRowHandle) ? groups[-groupRowHandle - 1].First + childIndex : int.MinValue;
        /// <summary>
        /// Gives the moved item the sort values (when given), then moves it in the items source to the place of the target
        /// row (a group header stands for its first item). A source that cannot change size keeps its order.
        /// </summary>
        public void MoveRow(int sourceRowHandle, int targetRowHandle, Dictionary<string, object> sortFieldValues) {
            object item = GetRow(sourceRowHandle);
            // A group row or an invalid handle has no item, so nothing changes.
            if(item == null) return;
            if(sortFieldValues != null)
                foreach(var pair in sortFieldValues) SetCellValue(sourceRowHandle, pair.Key, pair.Value);
            // Groups are never empty, so the first child always exists.
            if(IsGroupRow(targetRowHandle)) targetRowHandle = GetChildRowHandle(targetRowHandle, 0);
            // Moves work on source indexes, which differ from handles once rows are filtered or
            // sorted.
            int from = GetSourceRowIndex(sourceRowHandle), to = GetSourceRowIndex(targetRowHandle);
            // Example: source a, b, c, d, moving a onto c: after RemoveAt(0) and Insert(2) it is
            // b, c, a, d, so a takes c's former index.
            if(from >= 0 && to >= 0 && from != to && !source.IsFixedSize && !source.IsReadOnly) {
                // Unhooked so that the two edits do not each trigger Refresh and raise Changed.
                if(observed != null) observed.CollectionChanged -= OnSourceCollectionChanged;
                try {
                    source.RemoveAt(from);
                    source.Insert(to, item);
                } finally {
                    if(observed != null) observed.CollectionChanged += OnSourceCollectionChanged;
                }
            }
            // Runs even when no move happened, so new sort values still reorder the rows.
            Refresh();
        }
    }
}
