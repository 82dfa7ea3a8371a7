/*
 * Older event argument types kept so existing code still compiles; each is hidden from editor
 * completion and marked obsolete with its replacement named. Those whose error flag is true
 * (RowAllowEventArgs, DataGridValidationEventArgs, SwipeItemEventArgs) make any use a compile
 * error, and the rest only warn. Two derive from their replacements and inherit Set and Clear.
 */
using System;
using System.ComponentModel;
using DevExpress.Maui.Editors;

namespace DevExpress.Maui.DataGrid {
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Obsolete("Use CustomUnboundData event with CustomUnboundDataEventArgs args.", false)]
    public class GridColumnDataEventArgs : EventArgs {
        /// <summary>
        /// Every value is fixed at construction except Value, which stays writable for the handler;
        /// IsSetData is the negation of isGetAction.
        /// </summary>
        protected internal GridColumnDataEventArgs(GridColumn column, object item, int rowHandle, object value, bool isGetAction) {
            Value = value;
            IsGetData = isGetAction;
            Column = column;
            Item = item;
            RowHandle = rowHandle;
        }
        public object Item { get; }
        public int RowHandle { get; }
        public object Value { get; set; }
        public bool IsGetData { get; }
        public bool IsSetData { get { return !IsGetData; } }
        public GridColumn Column { get; }
    }
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Obsolete("Use CustomCellDisplayText event with CustomCellDisplayTextEventArgs args.", false)]
    public class CustomizeCellDisplayTextEventArgs : EventArgs {
        /// <summary>
        /// Index and Value are set only within this assembly; DisplayText is the part a handler
        /// writes.
        /// </summary>
        public CellIndex Index { get; internal set; }
        public string DisplayText { get; set; }
        public object Value { get; internal set; }
    }
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Obsolete("Use CancelRowEventArgs instead.", true)]
    public class RowAllowEventArgs : EventArgs { }
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Obsolete("Use ValidateCellEventArgs instead.", true)]
    public class DataGridValidationEventArgs : ValidateCellEventArgs { }
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Obsolete("Use SwipeItemShowingEventArgs instead.", true)]
    public class SwipeItemEventArgs : SwipeItemShowingEventArgs { }
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Obsolete("Use EditorShowing event with EditorShowingEventArgs args.", false)]
    public class ShowingEditorEventArgs : CancelEventArgs {
        public int RowHandle { get; }
        public string FieldName { get; }
        public object Item { get; }
        internal ShowingEditorEventArgs(int rowHandle, string fieldName, object item) {
            this.RowHandle = rowHandle;
            this.FieldName = fieldName;
            this.Item = item;
        }
    }
}
