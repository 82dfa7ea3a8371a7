/*
 * Raises the grid's events and keeps older public members working by forwarding them to their
 * current replacements. Most Raise methods fill a shared event-args instance, invoke the handlers,
 * read back what the handlers set (a cancel flag or a view model), and then clear the instance.
 * Each legacy event attaches a single adapter to its current event on its first subscription. The
 * adapter translates the arguments, calls the legacy handlers and copies their changes back.
 * Obsolete properties and methods delegate directly.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.DataGrid.Internal;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.DataGrid {
    public partial class DataGridView : View, IDataGrid, IAppearanceOwner, IGridDataProvider, ICellDataProvider, IFilteringUIFormOwner {
        /// <summary>
        /// Converts the visible index to a row handle and marks the cell as selected when that
        /// handle equals SelectedRowHandle. The row item is passed as a delegate, so GetRowItem
        /// runs only if that delegate is invoked.
        /// </summary>
        internal CustomCellAppearanceEventArgs RaiseCustomCellAppearance(int rowVisibleIndex, GridColumn column) {
            try {
                int rowHandle = GetRowHandleByVisibleIndex(rowVisibleIndex);
                CustomCellAppearanceEventArgs.Set(column.ActualAppearance, rowHandle, column, rowHandle == SelectedRowHandle, () => GetRowItem(rowHandle));
                customCellAppearance?.Invoke(this, CustomCellAppearanceEventArgs);
            } finally {
                // This runs even when a handler throws, so the shared args never keep this cell's
                // column, handle or item for the next call.
                CustomCellAppearanceEventArgs.Clear();
            }
            return CustomCellAppearanceEventArgs;
        }
        /// <summary>
        /// Unlike the other raisers, this creates a new args object on every call, so handlers may
        /// keep it. The caller reads the handlers' verdict from the returned object, and
        /// onForceUpdate is handed through for them to call.
        /// </summary>
        ValidateItemEventArgs RaiseValidateAndSave(object item, int sourceIndex, object context, DataChangeType dataChangeType, Action onForceUpdate) {
            var res = new ValidateItemEventArgs(item, sourceIndex, context, dataChangeType, onForceUpdate);
            ValidateAndSave?.Invoke(this, res);
            return res;
        }
        /// <summary>
        /// Returns null when nobody subscribes, so callers must handle a missing view model.
        /// </summary>
        DetailFormViewModelBase RaiseCreateDetailFormViewModel(object item, DetailFormType detailFormType) {
            if(CreateDetailFormViewModel == null) return null;
            CreateDetailFormViewModelEventArgs.Set(item, detailFormType);
            CreateDetailFormViewModel(this, CreateDetailFormViewModelEventArgs);
            // The result is read before Clear, because Clear resets the shared args that hold it.
            var result = CreateDetailFormViewModelEventArgs.Result;
            CreateDetailFormViewModelEventArgs.Clear();
            return result;
        }
        bool RaiseDetailFormShowing(object content, DetailFormViewModelBase viewModel, DetailFormType detailFormType) {
            // Showing is the default: with no subscriber, or with no handler setting Cancel, the
            // result is true.
            if(DetailFormShowing == null) return true;
            DetailFormShowingEventArgs.Set(content, viewModel, detailFormType);
            DetailFormShowing(this, DetailFormShowingEventArgs);
            var result = !DetailFormShowingEventArgs.Cancel;
            DetailFormShowingEventArgs.Clear();
            return result;
        }
        /// <summary>
        /// Same contract as RaiseDetailFormShowing, but the finally block clears the shared args
        /// even if a handler throws. The return value is computed before that block runs.
        /// </summary>
        bool RaiseFilteringUIFormShowing(FilteringUIFormViewModel viewModel) {
            if(FilteringUIFormShowing == null) return true;
            try {
                FilteringUIFormShowingEventArgs.Set(viewModel.Form, viewModel);
                FilteringUIFormShowing(this, FilteringUIFormShowingEventArgs);
                return !FilteringUIFormShowingEventArgs.Cancel;
            } finally {
                FilteringUIFormShowingEventArgs.Clear();
            }
        }
        internal void RaiseScrolled(double deltaX, double deltaY, double offsetX, double offsetY, int firstVisibleRowIndex, int lastVisibleRowIndex, double viewportWidth, double viewportHeight, double extentWidth, double extentHeight) {
            // Returning early with no subscribers also skips the two visible-index-to-handle
            // conversions.
            if(Scrolled == null) return;
            // Handlers receive row handles rather than visible indexes for the first and last
            // visible rows. These args are not cleared, so they keep the last scroll's values.
            ScrolledEventArgs.Set(deltaX, deltaY, offsetX, offsetY, GetRowHandleByVisibleIndex(firstVisibleRowIndex), GetRowHandleByVisibleIndex(lastVisibleRowIndex), 
                viewportWidth, viewportHeight, extentWidth, extentHeight);
            Scrolled(this, ScrolledEventArgs);
        }

        [Obsolete("This property is not used anymore. The view is now updated asynchronously through Dispatcher. So, you can safely remove this property from your code.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool IsUpdateLocked { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never), Obsolete("Use FixedColumnSeparatorThickness instead.")]
        public double FixedColumnSeparatorWidth { get { return (double)GetValue(FixedColumnSeparatorWidthProperty); } set { SetValue(FixedColumnSeparatorWidthProperty, value); } }
        /// <summary>
        /// Marking it obsolete as an error turns any compiled use into a build failure. The getter
        /// throws for access that bypasses the compiler.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Obsolete("Use VisibleRowCount instead.", true)]
        public int RowCount { get { throw new NotSupportedException(); } }

        /// <summary>
        /// The obsolete methods below only forward to their renamed counterparts with the same
        /// arguments, so their results match exactly.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Obsolete("Use FindRowHandle instead.")]
        public int FindRowByValue(string fieldName, object value) {
            return FindRowHandle(fieldName, value);
        }
        [EditorBrowsable(EditorBrowsableState.Never), Obsolete("Use FindRowHandle instead.")]
        public int FindRowByItem(object item) {
            return FindRowHandle(item);
        }
        [EditorBrowsable(EditorBrowsableState.Never), Obsolete("Use FindRowHandle instead.")]
        public int FindRow(Predicate<object> predicate) {
            return FindRowHandle(predicate);
        }
        [EditorBrowsable(EditorBrowsableState.Never), Obsolete("Use GetRowVisibleIndex instead.")]
        public int GetVisibleIndexByRowHandle(int rowHandle) {
            return GetRowVisibleIndex(rowHandle);
        }
        [EditorBrowsable(EditorBrowsableState.Never), Obsolete("Use GetGroupDisplayText instead.")]
        public string GetGroupDisplayValue(int groupRowHandle) {
            return GetGroupDisplayText(groupRowHandle);
        }
        [EditorBrowsable(EditorBrowsableState.Never), Obsolete("Use AutoExpandAllGroups instead.")]
        public bool GroupsInitiallyExpanded { 
            get { return AutoExpandAllGroups; } 
            set { AutoExpandAllGroups = value; }
        }
        [EditorBrowsable(EditorBrowsableState.Never), Obsolete("Use MoveRow instead.")]
        public void MoveItem(int fromRowHandle, int toRowHandle, Action completion = null) { MoveRow(fromRowHandle, toRowHandle, completion); }
        [EditorBrowsable(EditorBrowsableState.Never), Obsolete("Use GetRowItemBySourceIndex instead.")]
        public object GetItemBySourceIndex(int sourceItemIndex) { return GetRowItemBySourceIndex(sourceItemIndex); }
        [EditorBrowsable(EditorBrowsableState.Never), Obsolete("Use GetRowSourceIndex instead.")]
        public int GetSourceRowIndex(int rowHandle) { return GetRowSourceIndex(rowHandle); }
        [EditorBrowsable(EditorBrowsableState.Never), Obsolete("Use GetRowItem instead.")]
        public object GetItem(int itemHandle) { return GetRowItem(itemHandle); }
        [EditorBrowsable(EditorBrowsableState.Never), Obsolete("Use CustomUnboundData instead.")]
        public event EventHandler<GridColumnDataEventArgs> CustomUnboundColumnData {
            add {
                // The flag ensures only one adapter is attached to CustomUnboundData, however many
                // legacy handlers subscribe. Remove does not detach the adapter; once the last
                // handler is removed, the null-conditional call makes the adapter do nothing.
                if(!useCustomUnboundColumnData) {
                    useCustomUnboundColumnData = true;
                    CustomUnboundData += (s, e) => {
                        // The source index is turned into a row handle for the legacy args. Value
                        // is copied back afterwards, so a legacy handler that supplies data on a
                        // get request reaches the current event.
                        var args = new GridColumnDataEventArgs(e.Column, e.Item, GetRowHandle(e.SourceIndex), e.Value, e.IsGetData);
                        customUnboundColumnData?.Invoke(s, args);
                        e.Value = args.Value;
                    };
                }
                customUnboundColumnData += value;
            }
            remove => customUnboundColumnData -= value;
        }
        [EditorBrowsable(EditorBrowsableState.Never), Obsolete("Use CustomCellDisplayText instead.")]
        public event EventHandler<CustomizeCellDisplayTextEventArgs> CustomizeCellDisplayText {
            add {
                if(!useCustomizeCellDisplayText) {
                    useCustomizeCellDisplayText = true;
                    CustomCellDisplayText += (s, e) => {
                        // The legacy args identify the cell by a CellIndex built from the row
                        // handle and the column's field name. Only DisplayText is copied back to
                        // the current args.
                        var args = new CustomizeCellDisplayTextEventArgs() { DisplayText = e.DisplayText, Value = e.Value, Index = new CellIndex(e.RowHandle, e.Column.FieldName) };
                        customizeCellDisplayText?.Invoke(s, args);
                        e.DisplayText = args.DisplayText;
                    };
                }
                customizeCellDisplayText += value;
            }
            remove => customizeCellDisplayText -= value;
        }
        [EditorBrowsable(EditorBrowsableState.Never), Obsolete("Use CustomSummary instead.")]
        public event EventHandler<CustomSummaryEventArgs> CalculateCustomSummary {
            // A plain alias: both events use CustomSummaryEventArgs, so handlers are added to and
            // removed from CustomSummary directly.
            add => CustomSummary += value;
            remove => CustomSummary -= value;
        }
        [EditorBrowsable(EditorBrowsableState.Never), Obsolete("Use EditorShowing instead.")]
        public event EventHandler<ShowingEditorEventArgs> ShowingEditor {
            add {
                if(!useShowingEditor) {
                    useShowingEditor = true;
                    EditorShowing += (s, e) => {
                        var args = new ShowingEditorEventArgs(e.RowHandle, e.FieldName, e.Item);
                        showingEditor?.Invoke(s, args);
                        // Copying Cancel back lets a legacy handler stop the editor from opening
                        // through the current event.
                        e.Cancel = args.Cancel;
                    };
                }
                showingEditor += value;
            }
            remove => showingEditor -= value;
        }
    }
}
