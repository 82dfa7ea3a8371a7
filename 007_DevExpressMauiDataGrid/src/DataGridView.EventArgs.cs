/*
 * Event argument classes for the grid's callbacks: grouping, unbound columns, display text,
 * summaries, selection, gestures, row drag-and-drop, swipe items, cell validation and editor
 * showing. Most have an internal constructor and an internal Set that overwrites the fields a
 * handler reads, so one instance can be filled again for each raise. Clear then nulls the object
 * references. Set also gives writable result properties such as GroupsEqual, DisplayText,
 * ErrorContent and Cancel their starting value. SwipeItemTapEventArgs is the exception: it takes
 * its values only in a public constructor and has no setters.
 */
using System;
using System.ComponentModel;
using DevExpress.Maui.Core;
using DevExpress.Maui.Editors;
using DevExpress.Maui;
using View = Microsoft.Maui.Controls.View;
using D = DevExpress.Data;

namespace DevExpress.Maui.DataGrid {
    /// <summary>
    /// Carries two rows' values of one column for a grouping comparison; Column is fixed per
    /// instance while the pair changes with each Set.
    /// </summary>
    public class CustomGroupEventArgs : EventArgs {
        public GridColumn Column { get; }
        public object Value1 { get; private set; }
        public object Value2 { get; private set; }
        public int SourceIndex1 { get; private set; }
        public int SourceIndex2 { get; private set; }
        /// <summary>
        /// Null means the handler made no decision; Set resets it to null so an answer from an
        /// earlier comparison never carries into the next one.
        /// </summary>
        public bool? GroupsEqual { get; set; }
        internal CustomGroupEventArgs(GridColumn column) {
            Column = column;
        }
        internal void Set(int sourceIndex1, int sourceIndex2, object value1, object value2) {
            SourceIndex1 = sourceIndex1;
            SourceIndex2 = sourceIndex2;
            Value1 = value1;
            Value2 = value2;
            GroupsEqual = null;
        }
        /// <summary>
        /// Releases only the object values; the source indices are plain ints and stay as they are.
        /// </summary>
        internal void Clear() {
            Value1 = null;
            Value2 = null;
        }
    }


    public class CustomUnboundDataEventArgs : EventArgs {
        public GridColumn Column { get; }
        public int SourceIndex { get; private set; }
        public object Item { get; private set; }
        public bool IsGetData { get; private set; }
        /// <summary>
        /// Derived, so exactly one of IsGetData and IsSetData is true: Set with isGetData false
        /// makes IsSetData true.
        /// </summary>
        public bool IsSetData { get { return !IsGetData; } }
        /// <summary>
        /// Set seeds it with the caller's value and the handler may replace it, so this one
        /// property serves both directions signalled by IsGetData.
        /// </summary>
        public object Value { get; set; }
        internal CustomUnboundDataEventArgs(GridColumn column) {
            Column = column;
        }
        internal void Set(int sourceIndex, object item, object value, bool isGetData) {
            SourceIndex = sourceIndex;
            Item = item;
            Value = value;
            IsGetData = isGetData;
        }
        internal void Clear() {
            Item = null;
            Value = null;
        }
    }


    public class CustomGroupDisplayTextEventArgs : EventArgs {
        public GridColumn Column { get; }
        public int RowHandle { get; private set; }
        public object Value { get; private set; }
        /// <summary>
        /// Set seeds it with a default text; a handler that leaves it untouched keeps that text.
        /// </summary>
        public string DisplayText { get; set; }
        internal CustomGroupDisplayTextEventArgs(GridColumn column) {
            Column = column;
        }
        internal void Set(int rowHandle, object value, string displayText) {
            RowHandle = rowHandle;
            Value = value;
            DisplayText = displayText;
        }
        internal void Clear() {
            Value = null;
        }
    }

    /// <summary>
    /// Per-cell counterpart of the group display text args: Set seeds DisplayText with a default
    /// the handler may replace, and Clear drops only Value.
    /// </summary>
    public class CustomCellDisplayTextEventArgs : EventArgs {
        public GridColumn Column { get; }
        public int RowHandle { get; private set; }
        public object Value { get; private set; }
        public string DisplayText { get; set; }
        internal CustomCellDisplayTextEventArgs(GridColumn column) {
            Column = column;
        }
        internal void Set(int rowHandle, object value, string displayText) {
            RowHandle = rowHandle;
            Value = value;
            DisplayText = displayText;
        }
        internal void Clear() {
            Value = null;
        }
    }

    /// <summary>
    /// Thin wrapper that stores no values of its own and forwards every property to the args passed
    /// to Set, so reading any property before Set or after Clear throws NullReferenceException.
    /// </summary>
    public class CustomSummaryEventArgs : EventArgs {
        D.CustomSummaryEventArgs dataArgs;
        public bool IsGroupSummary { get { return dataArgs.IsGroupSummary; } }
        public bool IsTotalSummary { get { return dataArgs.IsTotalSummary; } }
        /// <summary>
        /// Casts the wrapped item, so an item of another type throws InvalidCastException;
        /// FieldName depends on this cast.
        /// </summary>
        public GridColumnSummary SummaryItem { get { return (GridColumnSummary)dataArgs.Item; } }
        public string FieldName { get { return SummaryItem.FieldName; } }
        public object Value { get { return dataArgs.FieldValue; } }
        public object Item { get { return dataArgs.Row; } }
        public int RowHandle { get { return dataArgs.RowHandle; } }
        public int GroupRowHandle { get { return dataArgs.GroupRowHandle; } }
        public DataSummaryProcess SummaryProcess { get { return (DataSummaryProcess)dataArgs.SummaryProcess; } }
        /// <summary>
        /// Writes go straight through to the wrapped args, so the handler's running total and ready
        /// flag are kept there, not in this wrapper.
        /// </summary>
        public object TotalValue { get { return dataArgs.TotalValue; } set { dataArgs.TotalValue = value; } }
        public bool TotalValueReady { get { return dataArgs.TotalValueReady; } set { dataArgs.TotalValueReady = value; } }
        internal CustomSummaryEventArgs() { }
        internal void Set(D.CustomSummaryEventArgs dataArgs) {
            this.dataArgs = dataArgs;
        }
        internal void Clear() {
            dataArgs = null;
        }
        /// <summary>
        /// Kept for old callers: hidden from editor completion, warns on use because the error flag
        /// is false, and forwards to Value.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [Obsolete("Use Value instead.", false)]
        public object FieldValue { get { return Value; } }
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [Obsolete("Use Item instead.", false)]
        public object GetValue(string fieldName) { return dataArgs.GetValue(fieldName); }
    }

    public class SelectionChangedEventArgs : EventArgs {
        public object Item { get; private set; }
        public int RowHandle { get; private set; }
        internal SelectionChangedEventArgs() { }
        internal void Set(int rowHandle, object item) {
            Item = item;
            RowHandle = rowHandle;
        }
        internal void Clear() {
            Item = null;
        }
    }

    /// <summary>
    /// Unlike most args here it has a public constructor; Set takes the grid only to look up Item
    /// for the row handle, so Item is the row as it was at Set time.
    /// </summary>
    public class DataGridGestureEventArgs : EventArgs {
        public string FieldName { get; private set; }
        public int RowHandle { get; private set; }
        public object Item { get; private set; }
        public DataGridElement Element { get; private set; }
        internal void Set(DataGridView grid, int rowHandle, string fieldName, DataGridElement element) {
            RowHandle = rowHandle;
            FieldName = fieldName;
            Element = element;
            Item = grid.GetRowItem(rowHandle);
        }
        internal void Clear() {
            Item = null;
        }
        public DataGridGestureEventArgs() {
        }
    }

    public class RowEventArgs : EventArgs {
        public int RowHandle { get; private set; }
        internal RowEventArgs() { }
        internal void Set(int rowHandle) {
            RowHandle = rowHandle;
        }
    }

    /// <summary>
    /// Set resets Cancel to false, so a cancel from a previous raise never carries over and a
    /// handler must cancel again each time.
    /// </summary>
    public class CancelRowEventArgs : CancelEventArgs {
        public int RowHandle { get; private set; }
        internal CancelRowEventArgs() { }
        internal void Set(int rowHandle) {
            RowHandle = rowHandle;
            Cancel = false;
        }
        /// <summary>
        /// Inverse view of Cancel for old code: setting Allow to true stores Cancel as false, and
        /// Cancel true reads back as Allow false.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Use Cancel instead.")]
        public bool Allow { get { return !Cancel; } set { Cancel = !value; } }
    }

    public class DragRowEventArgs : CancelRowEventArgs {
        public object DragItem { get; private set; }
        internal DragRowEventArgs() { }
        /// <summary>
        /// Hides the base single-argument Set with an empty body, steering callers to the grid
        /// overload that also fills DragItem; the Obsolete mark makes a call through this type
        /// warn.
        /// </summary>
        [Obsolete]
        internal new void Set(int rowHandle) { }
        /// <summary>
        /// Calls base.Set first so RowHandle and Cancel are reset before DragItem is looked up from
        /// the grid.
        /// </summary>
        internal void Set(DataGridView grid, int rowHandle) {
            base.Set(rowHandle);
            DragItem = grid.GetRowItem(rowHandle);
        }
        internal void Clear() {
            DragItem = null;
        }
    }

    /// <summary>
    /// The source row comes from the drag base through RowHandle and DragItem; the target row is
    /// added as DropRowHandle and DropItem.
    /// </summary>
    public class DropRowEventArgs : DragRowEventArgs {
        public int DropRowHandle { get; private set; }
        public object DropItem { get; private set; }
        internal DropRowEventArgs() { }
        /// <summary>
        /// Same hiding as in the drag args: the two-argument Set does nothing here, steering
        /// callers to the overload that also fills the target row.
        /// </summary>
        [Obsolete]
        internal new void Set(DataGridView grid, int rowHandle) { }
        /// <summary>
        /// For a drag from row 3 to row 7, base.Set fills RowHandle 3 and DragItem from row 3, then
        /// DropRowHandle becomes 7 and DropItem comes from row 7.
        /// </summary>
        internal void Set(DataGridView grid, int fromRowHandle, int toRowHandle) {
            base.Set(grid, fromRowHandle);
            DropRowHandle = toRowHandle;
            DropItem = grid.GetRowItem(toRowHandle);
        }
        /// <summary>
        /// Declared new, not as an override, so it runs only when called through a DropRowEventArgs
        /// reference; it chains to base.Clear so both items are released.
        /// </summary>
        internal new void Clear() {
            base.Clear();
            DropItem = null;
        }
    }

    public class SwipeItemShowingEventArgs : CancelEventArgs {
        public SwipeItem SwipeItem { get; private set; }
        public int RowHandle { get; private set; }
        public object Item { get; private set; }
        public bool IsStartSwipeItem { get; private set; }
        internal SwipeItemShowingEventArgs() { }
        /// <summary>
        /// Cancel is reset as in the other cancelable args; the item is passed in rather than
        /// looked up from a grid.
        /// </summary>
        internal void Set(SwipeItem swipeItem, int rowHandle, object item, bool isStartSwipeItem) {
            this.SwipeItem = swipeItem;
            RowHandle = rowHandle;
            Item = item;
            IsStartSwipeItem = isStartSwipeItem;
            Cancel = false;
        }
        internal void Clear() {
            this.SwipeItem = null;
            Item = null;
        }
    }

    public class ValidateCellEventArgs : EventArgs {
        public object NewValue { get; private set; }
        public object OldValue { get; private set; }
        public object Item { get; private set; }
        public int RowHandle { get; private set; }
        public string FieldName { get; private set; }
        public string ErrorContent { get; set; }
        internal ValidateCellEventArgs() { }
        /// <summary>
        /// ErrorContent is cleared to null so only an error set during this validation remains.
        /// </summary>
        internal void Set(object newValue, object oldValue, object item, string fieldName, int rowHandle) {
            NewValue = newValue;
            OldValue = oldValue;
            Item = item;
            FieldName = fieldName;
            RowHandle = rowHandle;
            ErrorContent = null;
        }
        /// <summary>
        /// Releases the values and the item; FieldName and RowHandle remain.
        /// </summary>
        internal void Clear() {
            OldValue = null;
            NewValue = null;
            Item = null;
        }
    }

    public class ValidationErrorEventArgs : EventArgs {
        public string ErrorContent { get; private set; }
        internal ValidationErrorEventArgs() { }
        internal void Set(string errorContent) {
            ErrorContent = errorContent;
        }
    }

    public class EditorShowingEventArgs : CancelEventArgs {
        public int RowHandle { get; private set; }
        public string FieldName { get; private set; }
        public object Item { get; private set; }
        internal EditorShowingEventArgs() { }
        /// <summary>
        /// Set resets Cancel, so a handler sets Cancel to true on each raise it wants to block.
        /// </summary>
        internal void Set(int rowHandle, string fieldName, object item) {
            RowHandle = rowHandle;
            FieldName = fieldName;
            Item = item;
            Cancel = false;
        }
        internal void Clear() {
            Item = null;
        }
    }

    /// <summary>
    /// Immutable: values come only through the public constructor, so each tap needs a new
    /// instance.
    /// </summary>
    public class SwipeItemTapEventArgs : EventArgs {
        public int RowHandle { get; }
        public object Item { get; }
        public SwipeItemTapEventArgs(int rowHandle, object item) {
            RowHandle = rowHandle;
            Item = item;
        }
    }
}
