/*
 * Builds the grid's on-screen column list, routes touch input from the native view into grid
 * actions, and keeps the filter in step across its three forms. Columns come from Columns,
 * optionally filled from the data source's columns, and are ordered into VisibleColumns by
 * UpdateVisibleColumns; layout, grouping and auto-generation changes all end there. Taps, double
 * taps and long presses arrive as visible row and column indexes. They are turned into row handles
 * and then into sorting, group toggling, selection, commands, events and in-place editor opening
 * or closing. FilterString, FilterExpression and the GridFilter object are synchronized through
 * change handlers, with updateRowHandleFromFilter marking selection changes caused by filtering.
 * Every call into the native GridView is null-conditional, so these handlers can run before a
 * native view exists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.DataGrid.FilteringUI;
using DevExpress.Maui.DataGrid.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using static DevExpress.Maui.DataGrid.Internal.SwipeItemController;

namespace DevExpress.Maui.DataGrid {
    public partial class DataGridView : View, IDataGrid, IAppearanceOwner, IGridDataProvider, ICellDataProvider, IFilteringUIFormOwner {
        /// <summary>
        /// Orders the visible columns as start-fixed columns, then unfixed ones, then end-fixed
        /// ones, each group in Columns order. For example, A(Start), B, C(End), D gives [A, B, D,
        /// C]. It does nothing before initialization.
        /// </summary>
        internal void UpdateVisibleColumns() {
            if (!IsInitialized)
                return;
            // An open editor is closed before the column set can change under it.
            ForceCloseEditor();
            TryAutoGenerateColumns();
            var visibleColumns = new List<GridColumn>();
            var fixedLeftColumns = new List<GridColumn>();
            var fixedRightColumns = new List<GridColumn>();
            // The column count is read once into i before the loop starts.
            for (int i = Columns.Count, j = 0; j < i; j++) {
                var column = Columns[j];
                // Every flag is cleared first, so only the two boundary columns set below end up
                // with a separator.
                column.HasFixedSeparator = false;
                if (column.IsVisible && IsColumnVisibleInHeaders(column) && IsColumnVisibleInAdvancedLayout(column)) {
                    if (column.FixedStyle == FixedStyle.Start) {
                        fixedLeftColumns.Add(column);
                    }
                    else if (column.FixedStyle == FixedStyle.End) {
                        fixedRightColumns.Add(column);
                    }
                    else {
                        visibleColumns.Add(column);
                    }
                }
            }
            // The separator goes on the last start-fixed column and the first end-fixed column,
            // which are the columns next to the scrolling area.
            if (fixedLeftColumns.Count > 0)
                fixedLeftColumns[fixedLeftColumns.Count - 1].HasFixedSeparator = true;
            if (fixedRightColumns.Count > 0)
                fixedRightColumns[0].HasFixedSeparator = true;
            visibleColumns.InsertRange(0, fixedLeftColumns);
            visibleColumns.AddRange(fixedRightColumns);
            // When every column is filtered out but columns exist, the first one is shown anyway,
            // so the grid never has zero visible columns.
            if (!visibleColumns.Any() && Columns.Any()) {
                visibleColumns.Add(Columns.First());
            }
            // The native view is rebuilt only when the new list differs from the current one.
            if (!ListHelper.AreEqual(VisibleColumns, visibleColumns)) {
                VisibleColumns = visibleColumns;
                GridView?.Rebuild();
            }
        }
        /// <summary>
        /// When the save-and-close call returns false, the editor is closed again with its changes
        /// discarded.
        /// </summary>
        void ForceCloseEditor() {
            if (!CloseEditor(saveChanges: true))
                CloseEditor(saveChanges: false);
        }
        /// <summary>
        /// A column must sit inside the advanced layout's grid. A negative Row or Column, or one at
        /// or past the definition count, hides it. With no layout, every column passes.
        /// </summary>
        bool IsColumnVisibleInAdvancedLayout(GridColumn column) {
            if (AdvancedColumnLayout == null)
                return true;
            if (column.Row < 0 || column.Row >= AdvancedColumnLayout.RowDefinitions.Count)
                return false;
            if (column.Column < 0 || column.Column >= AdvancedColumnLayout.ColumnDefinitions.Count)
                return false;
            return true;
        }
        void TryAutoGenerateColumns() {
            if (AutoGenerateColumnsMode == AutoGenerateColumnsMode.None)
                return;
            if (autoGeneratedColumns != null)
                return;
            // The flag is held for the whole batch of edits and cleared in finally, so an
            // exception cannot leave it set. OnColumnsCollectionChanged is then called once for
            // the batch.
            lockOnColumnsCollectionChanged = true;
            try {
                if (AutoGenerateColumnsMode == AutoGenerateColumnsMode.Bind) {
                    if (Columns.Count > 0)
                        autoGeneratedColumns = new List<GridColumn>();
                    else
                        AppendAutoGeneratedColumns();
                }
                else if (AutoGenerateColumnsMode == AutoGenerateColumnsMode.Add)
                    AppendAutoGeneratedColumns();
                else if (AutoGenerateColumnsMode == AutoGenerateColumnsMode.Replace) {
                    Columns.Clear();
                    AppendAutoGeneratedColumns();
                }
            }
            finally {
                lockOnColumnsCollectionChanged = false;
            }
            OnColumnsCollectionChanged();
            GridView?.Rebuild();
        }
        /// <summary>
        /// Clears the generation marker so the next TryAutoGenerateColumns runs again, and removes
        /// only the columns flagged IsAutoGenerated. It walks backwards so RemoveAt does not shift
        /// the indexes still to be visited.
        /// </summary>
        void ResetAutoGeneratedColumns() {
            lockOnColumnsCollectionChanged = true;
            try {
                autoGeneratedColumns = null;
                for (int i = Columns.Count - 1; i >= 0; i--) {
                    if (Columns[i].IsAutoGenerated)
                        Columns.RemoveAt(i);
                }
            }
            finally {
                lockOnColumnsCollectionChanged = false;
            }
        }
        void AppendAutoGeneratedColumns() {
            if (autoGeneratedColumns != null)
                return;
            autoGeneratedColumns = GenerateColumns();
            // A null result is stored as an empty list, so the generation marker is still set.
            if (autoGeneratedColumns == null) {
                autoGeneratedColumns = new List<GridColumn>();
                return;
            }
            for (int i = autoGeneratedColumns.Count, j = 0; j < i; j++) {
                var column = autoGeneratedColumns[j];
                if (Columns[column.FieldName] == null && RaiseAutoGeneratingColumn(column))
                    Columns.Add(column);
            }
        }
        /// <summary>
        /// Produces one column per data column, built from its data type, name and caption.
        /// </summary>
        IList<GridColumn> GenerateColumns() {
            return data.DataColumns.Select(x => GridColumnAutoGenerator.TryCreateColumnByValueType(x.GetDataType(), x.Name, MasterDetailHelper.GetCaption(x))).ToList();
        }
        /// <summary>
        /// Re-syncs the generated columns after the data source's columns change. Bind mode is
        /// skipped when the counts differ, which is the case when Bind kept user-defined columns
        /// and recorded an empty list. Replace regenerates everything; other modes merge by
        /// FieldName.
        /// </summary>
        void OnDataColumnsChanged() {
            if (AutoGenerateColumnsMode == AutoGenerateColumnsMode.None)
                return;
            if (AutoGenerateColumnsMode == AutoGenerateColumnsMode.Bind && autoGeneratedColumns.Count != Columns.Count)
                return;
            // BeginUpdate and EndUpdate bracket all column edits and the regrouping below.
            BeginUpdate();
            IList<GridColumn> generatedColumns = GenerateColumns();
            if (AutoGenerateColumnsMode == AutoGenerateColumnsMode.Replace) {
                autoGeneratedColumns = generatedColumns;
                Columns.Clear();
                foreach (var column in generatedColumns) {
                    if (RaiseAutoGeneratingColumn(column))
                        Columns.Add(column);
                }
            }
            else {
                // Merge example: old {Id, Name}, new {Id, Price}. Id is found and kept, Price is
                // added, and Name is left in the dictionary and removed. Field names must be
                // unique here, because ToDictionary throws on a repeated key.
                var columnsDict = autoGeneratedColumns.ToDictionary(c => c.FieldName);
                foreach (var column in generatedColumns) {
                    // A successful Remove means the name already existed, so the existing column
                    // instance stays in place.
                    if (!columnsDict.Remove(column.FieldName)) {
                        autoGeneratedColumns.Add(column);
                        if (RaiseAutoGeneratingColumn(column))
                            Columns.Add(column);
                    }
                }
                // Entries still left are names the data no longer provides.
                foreach (var column in columnsDict.Values) {
                    autoGeneratedColumns.Remove(column);
                    Columns.Remove(column);
                }
            }
            // The sorting manager is pointed at the changed Columns, and the data is regrouped and
            // resorted before EndUpdate.
            SortingColumnManager.SetColumnsCollection(Columns, IsInitialized);
            SortingColumnManager.GroupAndSortData();
            EndUpdate();
        }
        void OnItemAppearanceChanged(DataGridItemAppearanceBase oldValue, DataGridItemAppearanceBase newValue) {
            (oldValue as IAppearanceElement)?.Detach();
            (newValue as IAppearanceElement)?.Attach(this);
        }
        /// <summary>
        /// A new sorting manager is created for each mode change rather than the current one being
        /// reconfigured.
        /// </summary>
        void OnSortModeChanged(GridSortMode oldValue, GridSortMode newValue) {
            SortingColumnManager = SortingColumnManager.Create(Columns, data, newValue, IsInitialized);
        }
        void OnIsReadOnlyChanged(bool oldValue, bool newValue) {
            // The grid's read-only state is copied into each column's IsParentReadOnly.
            Columns?.ForEach((x) => x.IsParentReadOnly = newValue, false);
        }
        void OnAutoExpandAllGroupsChanged(bool oldValue, bool newValue) {
            data.AutoExpandAllGroups = newValue;
        }
        /// <summary>
        /// Detaches the old layout from its event and binding context, recomputes the columns, then
        /// subscribes the new layout and shares the grid's BindingContext with it.
        /// </summary>
        void OnAdvancedColumnLayoutChanged(AdvancedColumnLayout oldColumnLayout) {
            if (oldColumnLayout != null) {
                oldColumnLayout.LayoutChanged -= OnAdvancedColumnLayoutChanged;
                oldColumnLayout.BindingContext = null;
            }
            OnLayoutChangedCore();
            if (AdvancedColumnLayout != null) {
                AdvancedColumnLayout.BindingContext = BindingContext;
                AdvancedColumnLayout.LayoutChanged += OnAdvancedColumnLayoutChanged;
            }
        }
        /// <summary>
        /// Changes inside the current layout trigger the same recompute as swapping the layout.
        /// </summary>
        void OnAdvancedColumnLayoutChanged(object sender, EventArgs e) {
            OnLayoutChangedCore();
        }
        /// <summary>
        /// The visible list is recomputed before the native column layout is updated.
        /// </summary>
        void OnLayoutChangedCore() {
            UpdateVisibleColumns();
            GridView?.UpdateColumnLayout();
        }
        void OnAllowCascadeUpdateChanged() {
            GridView?.UpdateAllowCascadeUpdate();
        }
        void OnAllowVirtualHorizontalScrollingChanged() {
            GridView?.UpdateAllowVirtualHorizontalScrolling();
        }
        void OnScrollBarVisibilityChanged() {
            GridView?.UpdateAppearance();
        }
        void OnReduceHeightToContentChanged() {
            GridView?.UpdateReduceHeightToContent();
            // Switching the option off also requests a new measure pass.
            if (!ReduceHeightToContent) {
                InvalidateMeasure();
            }
        }
        void OnRowHeightChanged(double oldValue, double newValue) {
            GridView?.UpdateRowSettings();
        }
        void UpdateColumnHeaderSettings() {
            GridView?.UpdateHeaderSettings();
        }
        void OnShowGroupedColumnsChanged() {
            UpdateVisibleColumns();
        }
        void OnIsPullToRefreshEnabledChanged() {
            UpdatePullToRefreshInNative();
        }
        void OnIsLoadMoreEnabledChanged() {
            UpdateLoadMoreInNative();
        }
        /// <summary>
        /// Only the end of a refresh is forwarded; the start comes from StartPullToRefresh or
        /// StartLoadMore.
        /// </summary>
        void OnIsRefreshingChanged() {
            if(!IsRefreshing) {
                GridView?.EndRefreshing();
            }
        }
        /// <summary>
        /// Moves the CanExecuteChanged subscription from the old command to the new one, so the
        /// native pull-to-refresh state follows the current command.
        /// </summary>
        void OnPullToRefreshCommandChanged(ICommand oldValue, ICommand newValue) {
            if (oldValue != null)
                oldValue.CanExecuteChanged -= PullToRefreshCommandCanExecuteChanged;
            if (newValue != null)
                newValue.CanExecuteChanged += PullToRefreshCommandCanExecuteChanged;
        }
        void OnLoadMoreCommandChanged(ICommand oldValue, ICommand newValue) {
            if (oldValue != null)
                oldValue.CanExecuteChanged -= LoadMoreCommandCanExecuteChanged;
            if (newValue != null)
                newValue.CanExecuteChanged += LoadMoreCommandCanExecuteChanged;
        }
        /// <summary>
        /// IsRefreshing is set before the command and event run, so they see a refresh in progress.
        /// Setting it back to false reaches GridView.EndRefreshing through OnIsRefreshingChanged.
        /// </summary>
        internal void StartPullToRefresh() {
            IsRefreshing = true;
            PullToRefreshCommand?.Execute(null);
            RaisePullToRefresh();
        }
        /// <summary>
        /// Load-more shares the same IsRefreshing flag as pull-to-refresh.
        /// </summary>
        internal void StartLoadMore() {
            IsRefreshing = true;
            LoadMoreCommand?.Execute(null);
            RaiseLoadMore();
        }
        /// <summary>
        /// When the feature is enabled and no command is set, the gesture is allowed. With a
        /// command, the command's CanExecute(null) decides. When disabled, the result is always
        /// false.
        /// </summary>
        internal bool CanPullToRefreshExecute() {
            if (IsPullToRefreshEnabled && PullToRefreshCommand == null)
                return true;
            return IsPullToRefreshEnabled && PullToRefreshCommand != null && PullToRefreshCommand.CanExecute(null); ;
        }
        internal bool CanLoadMoreExecute() {
            if (IsLoadMoreEnabled && LoadMoreCommand == null)
                return true;
            return IsLoadMoreEnabled && LoadMoreCommand != null && LoadMoreCommand.CanExecute(null); ;
        }
        void UpdateLoadMoreInNative() {
            GridView?.UpdateLoadMore();
        }
        void PullToRefreshCommandCanExecuteChanged(object sender, EventArgs e) {
            UpdatePullToRefreshInNative();
        }
        void LoadMoreCommandCanExecuteChanged(object sender, EventArgs e) {
            UpdateLoadMoreInNative();
        }
        void UpdatePullToRefreshInNative() {
            GridView?.UpdatePullToRefresh();
        }
        void OnGroupRowTemplateChanged() {
            GridView?.UpdateRows();
        }
        void OnColumnHeaderContentTemplateChanged() {
            GridView?.UpdateHeaderSettings();
        }
        void OnTotalSummaryTemplateChanged() {
            UpdateTotalSummaryPanel();
        }
        void OnGroupCaptionTemplateChanged() {
            GridView?.UpdateRows();
        }
        /// <summary>
        /// Sorting is changed only if no editor remains open after the save attempt.
        /// </summary>
        internal void TapInHeader(GridColumn column) {
            CloseEditor(saveChanges: true);
            if (!IsEditing)
                ChangeColumnSorting(column);
        }
        /// <summary>
        /// Toggles the group between expanded and collapsed. It stops when collapsing is not
        /// allowed or when the editor cannot be saved and closed.
        /// </summary>
        internal void TapInGroupRow(int visibleIndex) {
            if (!AllowGroupCollapse) return;
            if (!CloseEditor(saveChanges: true)) return;
            int rowHandle = GetRowHandleByVisibleIndex(visibleIndex);
            if (data.IsGroupCollapsed(rowHandle))
                ExpandGroupRow(rowHandle, true);
            else
                CollapseGroupRow(rowHandle, true);
        }
        /// <summary>
        /// Cycles the sort order None → Ascending → Descending → None; any other value becomes
        /// None.
        /// </summary>
        internal void ChangeColumnSorting(GridColumn column) {
            if (column == null) return;
            if (!GetActualColumnAllowSort(column)) return;
            if (column.SortOrder == DataSortOrder.None)
                column.SortOrder = DataSortOrder.Ascending;
            else if (column.SortOrder == DataSortOrder.Ascending)
                column.SortOrder = DataSortOrder.Descending;
            else column.SortOrder = DataSortOrder.None;
        }
        /// <summary>
        /// A column's own AllowSort overrides the grid's setting, and a null value inherits it.
        /// </summary>
        bool GetActualColumnAllowSort(GridColumn column) {
            var allowSort = column.AllowSort;
            if (allowSort.HasValue)
                return allowSort.GetValueOrDefault();
            return AllowSort;
        }
        /// <summary>
        /// Fills a reused CellData when one is passed, otherwise a new one. For the auto filter
        /// row, the value is the column's AutoFilterValue, looked up among VisibleColumns only, and
        /// is null when that column is hidden.
        /// </summary>
        internal CellData UpdateOrCreateCellData(int visibleIndex, string fieldName, object reuseCellData) {
            CellData data = reuseCellData as CellData;
            if (data == null) data = new CellData();
            int rowHandle = GetRowHandleByVisibleIndex(visibleIndex);
            object value;
            GridColumn column;
            if (rowHandle != AutoFilterRowHandle) {
                value = this.data.GetCellValue(rowHandle, fieldName);
                column = Columns[fieldName];
            }
            else {
                column = VisibleColumns.FirstOrDefault((GridColumn it) => it.FieldName == fieldName);
                value = column?.AutoFilterValue;
            }
            data.Index = new CellIndex(rowHandle, fieldName);
            data.Item = GetRowItem(rowHandle);
            data.Value = value;
            // Reused objects may carry an earlier changed flag, so it is reset here.
            data.IsValueChanged = false;
            data.IsSelected = this.SelectedRowHandle == rowHandle;
            data.DisplayText = GetCellDisplayText(value, rowHandle, column);
            return data;
        }
        /// <summary>
        /// Header taps sort and group-row taps toggle. Taps outside any row close the editor unless
        /// EditorShowMode is Default. Row taps close an editor opened elsewhere, select the row,
        /// run RowTapCommand, raise Tap, and may then open an editor.
        /// </summary>
        internal void ElementTap(int rowVisibleIndex, int columnIndex, DataGridElement element) {
            GridColumn column = GetColumnByVisibleIndex(columnIndex);
            int rowHandle = GetRowHandleByVisibleIndex(rowVisibleIndex);
            string fieldName = column?.FieldName;
            if (element == DataGridElement.Header) {
                TapInHeader(column);
                RaiseTap(rowHandle, fieldName, element);
                return;
            }
            if (element == DataGridElement.GroupRow) {
                TapInGroupRow(rowVisibleIndex);
                RaiseTap(rowHandle, fieldName, element);
                return;
            }
            if (rowHandle == InvalidRowHandle) {
                if (EditorShowMode != EditorShowMode.Default)
                    CloseEditor(saveChanges: true);
                RaiseTap(rowHandle, fieldName, element);
                return;
            }
            // Captured before selection changes, so TapSelectedRow compares against the row that
            // was selected before this tap.
            int previousRowHandle = this.SelectedRowHandle;
            CloseEditorByTapOutsideCell(rowHandle, columnIndex);
            var cellIndex = new CellIndex(rowHandle, fieldName) { ColumnIndex = columnIndex };
            // Selection is left alone while an editor is still open.
            if (!IsEditing)
                selectionStrategy.SetSelectedRowHandle(rowHandle);
            if (RowTapCommand != null) {
                var rowItem = GetRowItem(rowHandle);
                if (RowTapCommand.CanExecute(rowItem))
                    RowTapCommand.Execute(rowItem);
            }
            RaiseTap(rowHandle, fieldName, element);
            // No new editor opens while one is still open, for example in the tapped cell or after
            // a failed save.
            if (IsEditing)
                return;

            // An editor opens on every tap in Tap mode, on a second tap of the same row in
            // TapSelectedRow mode, and on the auto filter row in Default mode.
            if (
                EditorShowMode == EditorShowMode.Tap ||
                EditorShowMode == EditorShowMode.TapSelectedRow && previousRowHandle == rowHandle ||
                (EditorShowMode == EditorShowMode.Default && rowHandle == AutoFilterRowHandle)
                ) OpenInplaceEditor(cellIndex);
        }
        /// <summary>
        /// A confirmed tap only runs RowTapConfirmedCommand and raises the event; it does not touch
        /// selection or editing.
        /// </summary>
        internal void ElementTapConfirmed(int rowVisibleIndex, int columnIndex, DataGridElement element) {
            string fieldName = GetColumnByVisibleIndex(columnIndex)?.FieldName;
            int rowHandle = GetRowHandleByVisibleIndex(rowVisibleIndex);
            if (RowTapConfirmedCommand != null) {
                var rowItem = GetRowItem(rowHandle);
                if (RowTapConfirmedCommand.CanExecute(rowItem))
                    RowTapConfirmedCommand.Execute(rowItem);
            }
            RaiseTapConfirmed(rowHandle, fieldName, element);
        }
        internal void ElementDoubleTap(int rowVisibleIndex, int columnIndex, DataGridElement element) {
            string fieldName = GetColumnByVisibleIndex(columnIndex)?.FieldName;
            int rowHandle = GetRowHandleByVisibleIndex(rowVisibleIndex);
            var cellIndex = new CellIndex(rowHandle, fieldName) { ColumnIndex = columnIndex };
            // Out-of-range taps only raise the event with the original element. A negative visible
            // index is allowed only for the auto filter row.
            if ((rowVisibleIndex < 0 && rowHandle != AutoFilterRowHandle) || columnIndex < 0 || VisibleColumns.Count <= columnIndex) {
                RaiseDoubleTap(rowHandle, fieldName, element);
                return;
            }
            CloseEditorByTapOutsideCell(rowHandle, columnIndex);
            if (cellIndex.Equals(CellIndex.InvalidIndex))
                return;
            if (RowDoubleTapCommand != null) {
                var rowItem = GetRowItem(rowHandle);
                if (RowDoubleTapCommand.CanExecute(rowItem))
                    RowDoubleTapCommand.Execute(rowItem);
            }
            // In-range double taps are reported with the Row element, whatever element was hit.
            RaiseDoubleTap(rowHandle, fieldName, DataGridElement.Row);
            if (IsEditing)
                return;

            // An editor opens in DoubleTap mode, or on the auto filter row in any mode.
            if ((EditorShowMode == EditorShowMode.DoubleTap) ||
                (rowHandle == AutoFilterRowHandle)) {
                OpenInplaceEditor(cellIndex);
            }
        }
        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint) {
            SizeRequest sizeRequest = base.OnMeasure(widthConstraint, heightConstraint);
            // With an unbounded height, the requested height may be corrected to 0 and the minimum
            // height becomes 0.
            Size request = new Size(sizeRequest.Request.Width, CorrectHeightRequest(heightConstraint, sizeRequest.Request.Height));
            Size minimum = new Size(sizeRequest.Minimum.Width, double.IsInfinity(heightConstraint) ? 0 : sizeRequest.Minimum.Height);
            return new SizeRequest(request, minimum);
        }
        /// <summary>
        /// Walks up the ancestors and lets the nearest decisive one win. A vertical StackLayout or
        /// an Auto-height Grid row keeps the measured height; a vertical or two-way ScrollView
        /// gives 0. For example, a grid directly in a vertical ScrollView requests 0, but inside an
        /// Auto row of a Grid within that ScrollView it keeps its height.
        /// </summary>
        double CorrectHeightRequest(double heightConstraint, double heightRequest) {
            if (!double.IsInfinity(heightConstraint))
                return heightRequest;
            Element element, parent;
            element = this;
            while (element != null) {
                parent = element.Parent;
                if (parent is StackLayout stackLayout && stackLayout.Orientation == StackOrientation.Vertical)
                    return heightRequest;
                if (parent is Grid grid) {
                    // The row is read from the element whose parent is this Grid, which is not
                    // necessarily the data grid itself.
                    int rowIndex = Grid.GetRow(element);
                    if (rowIndex >= 0 && rowIndex < grid.RowDefinitions.Count)
                        if (grid.RowDefinitions[rowIndex].Height.IsAuto)
                            return heightRequest;
                }
                if (parent is ScrollView scrollView) {
                    if (scrollView.Orientation == ScrollOrientation.Vertical || scrollView.Orientation == ScrollOrientation.Both)
                        return 0;
                }
                element = parent;
            }
            return heightRequest;
        }
        internal void ElementLongPress(int rowVisibleIndex, int columnIndex, DataGridElement element) {
            string fieldName = GetColumnByVisibleIndex(columnIndex)?.FieldName;
            int rowHandle = GetRowHandleByVisibleIndex(rowVisibleIndex);
            // Unlike a double tap, a long press makes no exception for the auto filter row.
            if (rowVisibleIndex < 0 || columnIndex < 0 || VisibleColumns.Count <= columnIndex) {
                RaiseLongPress(rowHandle, fieldName, element);
                return;
            }
            CloseEditorByTapOutsideCell(rowHandle, columnIndex);
            if (RowLongPressCommand != null) {
                var rowItem = GetRowItem(rowHandle);
                if (RowLongPressCommand.CanExecute(rowItem))
                    RowLongPressCommand.Execute(rowItem);
            }
            RaiseLongPress(rowHandle, fieldName, DataGridElement.Row);
        }
        /// <summary>
        /// Returns true and leaves the editor open in Default mode, except when the auto filter row
        /// is being edited, and also when the press hits the edited cell. Otherwise it returns the
        /// result of saving and closing. When nothing is being edited, it returns true.
        /// </summary>
        bool CloseEditorByTapOutsideCell(int rowHandle, int columnIndex) {
            if (IsEditing) {
                if (EditorShowMode == EditorShowMode.Default && currentEditRowViewModel.CellIndex.RowHandle != AutoFilterRowHandle)
                    return true;
                if (currentEditRowViewModel.CellIndex.ColumnIndex == columnIndex && currentEditRowViewModel.CellIndex.RowHandle == rowHandle)
                    return true;
                return CloseEditor(saveChanges: true);
            }
            return true;
        }
        /// <summary>
        /// Returns null for an invalid row handle or a row with no item.
        /// </summary>
        internal SwipeItemData GetSwipeItemModel(int visibleIndex, SwipeItem swipeItem) {
            var rowHandle = GetRowHandleByVisibleIndex(visibleIndex);
            if (rowHandle == InvalidRowHandle)
                return null;
            var item = GetRowItem(rowHandle);
            if (item == null)
                return null;
            return new SwipeItemData(swipeItem, item);
        }
        /// <summary>
        /// Returns null for any index outside VisibleColumns.
        /// </summary>
        GridColumn GetColumnByVisibleIndex(int cellVisibleIndex) {
            if (VisibleColumns.Count <= cellVisibleIndex || cellVisibleIndex < 0)
                return null;
            return VisibleColumns[cellVisibleIndex];
        }
        GridColumn GetColumnByCellIndex(CellIndex cellIndex) {
            // When the column index is out of range, the column is looked up by field name
            // instead.
            var column = GetColumnByVisibleIndex(cellIndex.ColumnIndex);
            if (column == null)
                column = Columns[cellIndex.FieldName];
            return column;
        }
        internal void UpdateNativeSwipeItemsAppearance() {
            GridView?.UpdateSwipeItemsAppearance();
        }
        void OnAppearancePropertyChanged() {
            GridView?.UpdateGridStyle();
            ((IAppearanceOwner)this).OnAppearanceChanged(false);
        }
        /// <summary>
        /// Selection priority: an explicitly set row handle, then an explicitly set item, then a
        /// reset when an ItemsSource exists.
        /// </summary>
        internal void SetInitialSelection() {
            if (IsSet(SelectedRowHandleProperty)) {
                selectionStrategy.OnSelectedRowHandleChanged(SelectedRowHandle);
            }
            else if (IsSet(SelectedItemProperty)) {
                selectionStrategy.OnSelectedItemChanged(SelectedItem);
            }
            else if (ItemsSource != null) {
                selectionStrategy.ResetSelection();
            }
        }
        void UpdateFocusedRowIndex() {
            GridView?.SetFocusedRowIndex(GetRowVisibleIndex(SelectedRowHandle));
        }
        internal void OnDataControllerSelectionChanged() {
            if (!IsInitialized)
                return;
            // When initial selection is not allowed and nothing was explicitly selected,
            // data-controller changes are ignored.
            if (!AllowInitiallySelectedRow && (SelectedRowHandle == InvalidRowHandle || !IsSet(SelectedRowHandleProperty)))
                return;
            // During a filter update, the auto filter row's handle is pushed back into the data
            // controller so the selection stays on that row.
            if (updateRowHandleFromFilter && SelectedRowHandle == AutoFilterRowHandle) {
                data.SelectedRowHandle = SelectedRowHandle;
                return;
            }
            var newHandle = data.SelectedRowHandle;
            // Assigning an equal value to a bindable property raises no change notification, so
            // the strategy is notified directly.
            if (SelectedRowHandle == newHandle) {
                selectionStrategy.OnSelectedRowHandleChanged(SelectedRowHandle);
                return;
            }
            SelectedRowHandle = newHandle;
        }
        /// <summary>
        /// Maps SelectionMode.None and SelectionMode.Single to their strategy objects.
        /// </summary>
        void UpdateSelectionStrategy() {
            switch (SelectionMode) {
                case SelectionMode.None: {
                        selectionStrategy = new SelectionStrategyNone(this);
                        break;
                    }
                case SelectionMode.Single: {
                        selectionStrategy = new SelectionStrategySingle(this);
                        break;
                    }
            }
        }
        void UpdateSelectedItem() {
            SelectedItem = GetRowItem(SelectedRowHandle);
        }
        internal event EventHandler<CustomUniqueValuesEventArgs> CustomUniqueValues;
        internal GridFilter Filter { get; private set; }
        internal bool HasUserFilter { get { return CustomFilter != null; } }
        /// <summary>
        /// Builds the filter over Columns and subscribes to it once.
        /// </summary>
        void InitFiltering() {
            Filter = new GridFilter(Columns);
            Filter.PropertyChanged += OnFilterPropertyChanged;
        }
        void UpdateFilter(CriteriaOperator actualFilterExpression, bool isActive) {
            // The filtering context is updated before the data-level filter is applied.
            FilteringContext.SetFilter();
            data.SetFilter(actualFilterExpression, isActive);
        }
        /// <summary>
        /// Loop guard: when the expression's text already equals FilterString, or both are empty,
        /// nothing is reparsed. Setting FilterExpression writes FilterString, and this handler then
        /// returns.
        /// </summary>
        void OnFilterStringChanged(string oldValue, string newValue) {
            if (FilterExpression == null) {
                if (FilterString == string.Empty)
                    return;
            }
            else if (FilterExpression.ToString() == FilterString)
                return;
            FilterExpression = CriteriaOperator.TryParse(FilterString);
        }
        void OnFilterExpressionChanged() {
            FilterString = FilterExpression != null ? FilterExpression.ToString() : string.Empty;
            Filter.FilterExpression = FilterExpression;
        }
        void OnFilterPropertyChanged(object sender, PropertyChangedEventArgs e) {
            CriteriaOperator filterExpression = Filter.ActualFilterExpression;
            // Toggling only IsActive leaves the expression's text unchanged, so ActualFilterString
            // is not rewritten.
            if (e.PropertyName != nameof(GridFilter.IsActive))
                ActualFilterString = filterExpression != null ? filterExpression.ToString() : string.Empty;
            // The flag is raised only around UpdateFilter, so OnDataControllerSelectionChanged can
            // tell that the selection change came from filtering.
            updateRowHandleFromFilter = true;
            UpdateFilter(filterExpression, Filter.IsActive);
            updateRowHandleFromFilter = false;
            GridView?.UpdateRow(AutoFilterRowHandle);
            FilteringContext.NotifyFilterChanged();
        }
        void OnShowFilterIconChanged() {
            GridView?.UpdateShowFilterIcon();
        }
        void OnShowAutoFilterRowChanged() {
            // Hiding the auto filter row discards any edit in it and clears the filter.
            if (!ShowAutoFilterRow) {
                if(IsEditing)
                    if (currentEditRowViewModel.CellIndex.RowHandle == AutoFilterRowHandle) {
                        CloseEditor(saveChanges: false);
                    }
                ClearFilter();
            }
            GridView?.UpdateShowFilterRow();
        }
        void OnAutoFilterRowHeightChanged(double oldValue, double newValue) {
            GridView?.UpdateFilterRowHeight();
        }
        /// <summary>
        /// In DisplayText filter mode, the formatted display text is produced without row context;
        /// otherwise ToString is used, with an empty string for null.
        /// </summary>
        string GetDisplayOrValueText(object value, int rowHandle, GridColumn column) {
            if(column != null && column.FilterMode == DataFilterMode.DisplayText)
                return GetCellDisplayText(value, InvalidRowHandle, column);

            if (value != null)
                return value.ToString();
            return string.Empty;
        }
        /// <summary>
        /// Connects the filtering UI to the grid: it reads and writes FilterExpression, creates a
        /// filtering column per property, queries field values from the data, and dispatches work
        /// through the Dispatcher.
        /// </summary>
        FilteringUIContextClient CreateFilteringUIContextClient() {
            return new FilteringUIContextClient(
                () => FilterExpression,
                (x) => FilterExpression = x,
                (propertyName) => CreateFilteringColumn(propertyName, () => Columns[propertyName]),
                (fieldName, filter) => data.GetFieldValues(fieldName, filter),
                (x) => Dispatcher.Dispatch(x)
                );
        }
    }
}
