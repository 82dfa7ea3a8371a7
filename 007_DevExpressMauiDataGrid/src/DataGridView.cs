/*
 * Part of the DataGridView partial class: it declares the grid's bindable CLR properties, its
 * public and internal events, and the private Raise helpers that fire those events. Most helpers
 * return the default outcome at once when no handler is attached. Otherwise they fill a reusable
 * event-args object, call the handlers, read back what a handler may have changed (Cancel,
 * Visible, Result, DisplayText, ErrorContent) and, in most cases, clear the args in a finally
 * block. Event-args objects are either created lazily once per grid, taken from the column
 * involved, or created fresh per raise, so callers get a plain bool, string, object or nullable
 * result instead of handling args themselves.
 */
using System;
using System.Windows.Input;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using DevExpress.Data.Filtering;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.DataGrid.Internal;
namespace DevExpress.Maui.DataGrid {
    public partial class DataGridView : View, IDataGrid, IAppearanceOwner, IGridDataProvider, ICellDataProvider, IFilteringUIFormOwner {
        /// <summary>
        /// Each wrapper property in this group only casts the result of GetValue on its bindable
        /// property or passes the value to SetValue; change handling, validation and defaults
        /// belong to the bindable property definitions, not to these accessors.
        /// </summary>
        public ICommand RowDoubleTapCommand {
            get { return (ICommand)GetValue(RowDoubleTapCommandProperty); }
            set { SetValue(RowDoubleTapCommandProperty, value); }
        }
        public ICommand RowLongPressCommand {
            get { return (ICommand)GetValue(RowLongPressCommandProperty); }
            set { SetValue(RowLongPressCommandProperty, value); }
        }

        /// <summary>
        /// Read-only bindable property: the private setter writes through IsEditingPropertyKey, so
        /// outside code and bindings can read IsEditing but only this class can change it. The
        /// other edit-state properties below follow the same key pattern.
        /// </summary>
        public bool IsEditing {
            get { return (bool)GetValue(IsEditingProperty); }
            private set { SetValue(IsEditingPropertyKey, value); }
        }

        /// <summary>
        /// EditColumn, EditRowHandle, EditItem and Editor describe the cell being edited;
        /// RaiseEditorShown reads all four together, so they are expected to be set consistently
        /// while Editor is non-null.
        /// </summary>
        public GridColumn EditColumn {
            get { return (GridColumn)GetValue(EditColumnProperty); }
            private set { SetValue(EditColumnPropertyKey, value); }
        }

        public int EditRowHandle {
            get { return (int)GetValue(EditRowHandleProperty); }
            private set { SetValue(EditRowHandlePropertyKey, value); }
        }

        public object EditItem {
            get { return GetValue(EditItemProperty); }
            private set { SetValue(EditItemPropertyKey, value); }
        }

        public VisualElement Editor {
            get { return (VisualElement)GetValue(EditorProperty); }
            private set { SetValue(EditorPropertyKey, value); }
        }

        public DataTemplate GroupRowTemplate {
            get { return (DataTemplate)GetValue(GroupRowTemplateProperty); }
            set { SetValue(GroupRowTemplateProperty, value); }
        }

        public DataTemplate ColumnHeaderContentTemplate {
            get { return (DataTemplate)GetValue(ColumnHeaderContentTemplateProperty); }
            set { SetValue(ColumnHeaderContentTemplateProperty, value); }
        }

        public DataTemplate TotalSummaryTemplate {
            get { return (DataTemplate)GetValue(TotalSummaryTemplateProperty); }
            set { SetValue(TotalSummaryTemplateProperty, value); }
        }

        public DataTemplate GroupCaptionTemplate {
            get { return (DataTemplate)GetValue(GroupCaptionTemplateProperty); }
            set { SetValue(GroupCaptionTemplateProperty, value); }
        }

        public DataTemplate SwipeItemTemplate {
            get { return (DataTemplate)GetValue(SwipeItemTemplateProperty); }
            set { SetValue(SwipeItemTemplateProperty, value); }
        }

        public bool AllowDragDropRows {
            get { return (bool)GetValue(AllowDragDropRowsProperty); }
            set { SetValue(AllowDragDropRowsProperty, value); }
        }

        public bool AllowDragDropSortedRows {
            get { return (bool)GetValue(AllowDragDropSortedRowsProperty); }
            set { SetValue(AllowDragDropSortedRowsProperty, value); }
        }

        public DataTemplate RowDragPreviewTemplate {
            get { return (DataTemplate)GetValue(RowDragPreviewTemplateProperty); }
            set { SetValue(RowDragPreviewTemplateProperty, value); }
        }
        /// <summary>
        /// Internal counterpart of RowDragPreviewTemplate, not exposed on the public surface of the
        /// grid.
        /// </summary>
        internal DataTemplate RowDropPreviewTemplate {
            get { return (DataTemplate)GetValue(RowDropPreviewTemplateProperty); }
            set { SetValue(RowDropPreviewTemplateProperty, value); }
        }

        /// <summary>
        /// FilterString and FilterExpression are separate bindable properties here; any syncing
        /// between them happens in their property-changed logic, not in these accessors.
        /// </summary>
        public string FilterString {
            get { return (string)GetValue(FilterStringProperty); }
            set { SetValue(FilterStringProperty, value); }
        }
        public CriteriaOperator FilterExpression {
            get { return (CriteriaOperator)GetValue(FilterExpressionProperty); }
            set { SetValue(FilterExpressionProperty, value); }
        }
        internal PickerShowMode FilteringUIShowMode {
            get { return (PickerShowMode)GetValue(FilteringUIShowModeProperty); }
            set { SetValue(FilteringUIShowModeProperty, value); }
        }
        public DataTemplate FilteringUITemplate {
            get { return (DataTemplate)GetValue(FilteringUITemplateProperty); }
            set { SetValue(FilteringUITemplateProperty, value); }
        }
        /// <summary>
        /// Read-only to callers: it is written only through ActualFilterStringPropertyKey by this
        /// class, and it may be null.
        /// </summary>
        public string? ActualFilterString {
            get { return (string?)GetValue(ActualFilterStringProperty); }
            private set { SetValue(ActualFilterStringPropertyKey, value); }
        }
        public bool ShowAutoFilterRow {
            get { return (bool)GetValue(ShowAutoFilterRowProperty); }
            set { SetValue(ShowAutoFilterRowProperty, value); }
        }
        public bool ShowFilterIcon {
            get { return (bool)GetValue(ShowFilterIconProperty); }
            set { SetValue(ShowFilterIconProperty, value); }
        }
        public double AutoFilterRowHeight {
            get { return (double)GetValue(AutoFilterRowHeightProperty); }
            set { SetValue(AutoFilterRowHeightProperty, value); }
        }
        /// <summary>
        /// The getter casts to Color even though the property type is Color?; since Color is a
        /// reference type, a stored null passes through the cast unchanged.
        /// </summary>
        public Color? FilterIconColor {
            get { return (Color)GetValue(FilterIconColorProperty); }
            set { SetValue(FilterIconColorProperty, value); }
        }

        public double FixedColumnSeparatorThickness {
            get { return (double)GetValue(FixedColumnSeparatorThicknessProperty); }
            set { SetValue(FixedColumnSeparatorThicknessProperty, value); }
        }

        public Thickness BorderThickness {
            get { return (Thickness)GetValue(BorderThicknessProperty); }
            set { SetValue(BorderThicknessProperty, value); }
        }

        public Color BorderColor {
            get { return (Color)GetValue(BorderColorProperty); }
            set { SetValue(BorderColorProperty, value); }
        }

        public double VerticalLineThickness {
            get { return (double)GetValue(VerticalLineThicknessProperty); }
            set { SetValue(VerticalLineThicknessProperty, value); }
        }

        public Color IndicatorColor {
            get { return (Color)GetValue(IndicatorColorProperty); }
            set { SetValue(IndicatorColorProperty, value); }
        }

        public Color RowDragPreviewShadowColor {
            get { return (Color)GetValue(RowDragPreviewShadowColorProperty); }
            set { SetValue(RowDragPreviewShadowColorProperty, value); }
        }

        public double TotalSummaryHeight {
            get { return (double)GetValue(TotalSummaryHeightProperty); }
            set { SetValue(TotalSummaryHeightProperty, value); }
        }
        /// <summary>
        /// Controls when the total summary panel is shown, using the VisibilityState enumeration
        /// rather than a plain bool.
        /// </summary>
        public VisibilityState TotalSummaryVisibility {
            get { return (VisibilityState)GetValue(TotalSummaryVisibilityProperty); }
            set { SetValue(TotalSummaryVisibilityProperty, value); }
        }

        public DataTemplate GroupSummaryTemplate {
            get { return (DataTemplate)GetValue(GroupSummaryTemplateProperty); }
            set { SetValue(GroupSummaryTemplateProperty, value); }
        }

        public RestoreCollectionsMode RestoreCollectionsMode {
            get { return (RestoreCollectionsMode)GetValue(RestoreCollectionsModeProperty); }
            set { SetValue(RestoreCollectionsModeProperty, value); }
        }

        public SwipeItemAppearance SwipeItemAppearance {
            get { return (SwipeItemAppearance)GetValue(SwipeItemAppearanceProperty); }
            set { SetValue(SwipeItemAppearanceProperty, value); }
        }

        public ColumnHeaderAppearance ColumnHeaderAppearance {
            get { return (ColumnHeaderAppearance)GetValue(ColumnHeaderAppearanceProperty); }
            set { SetValue(ColumnHeaderAppearanceProperty, value); }
        }

        public CellAppearance CellAppearance {
            get { return (CellAppearance)GetValue(CellAppearanceProperty); }
            set { SetValue(CellAppearanceProperty, value); }
        }

        public GroupRowAppearance GroupRowAppearance {
            get { return (GroupRowAppearance)GetValue(GroupRowAppearanceProperty); }
            set { SetValue(GroupRowAppearanceProperty, value); }
        }

        public TotalSummaryAppearance TotalSummaryAppearance {
            get { return (TotalSummaryAppearance)GetValue(TotalSummaryAppearanceProperty); }
            set { SetValue(TotalSummaryAppearanceProperty, value); }
        }

        /// <summary>
        /// The three detail-form templates are nullable; a null value means no template has been
        /// assigned for that form.
        /// </summary>
        public DataTemplate? DetailFormTemplate {
            get { return (DataTemplate)GetValue(DetailFormTemplateProperty); }
            set { SetValue(DetailFormTemplateProperty, value); }
        }
        public DataTemplate? DetailEditFormTemplate {
            get { return (DataTemplate)GetValue(DetailEditFormTemplateProperty); }
            set { SetValue(DetailEditFormTemplateProperty, value); }
        }
        public DataTemplate? DetailNewItemFormTemplate {
            get { return (DataTemplate)GetValue(DetailNewItemFormTemplateProperty); }
            set { SetValue(DetailNewItemFormTemplateProperty, value); }
        }


        /// <summary>
        /// Plain events with no data; RaisePullToRefresh and RaiseLoadMore pass EventArgs.Empty, so
        /// handlers receive no context beyond the sender.
        /// </summary>
        public event EventHandler? PullToRefresh;
        public event EventHandler? LoadMore;
        public event EventHandler<AutoGeneratingColumnEventArgs>? AutoGeneratingColumn;
        public event EventHandler<CustomFilterEventArgs>? CustomFilter;
        public event EventHandler<CustomSortEventArgs>? CustomSort;
        public event EventHandler<CustomGroupEventArgs>? CustomGroup;
        public event EventHandler<CustomUnboundDataEventArgs>? CustomUnboundData;
        public event EventHandler<CustomGroupDisplayTextEventArgs>? CustomGroupDisplayText;
        public event EventHandler<CustomCellDisplayTextEventArgs>? CustomCellDisplayText;
        public event EventHandler<CustomSummaryEventArgs>? CustomSummary;
        /// <summary>
        /// Internal event: RaiseCustomizeCell passes the caller's args straight through instead of
        /// a cached instance.
        /// </summary>
        internal event EventHandler<CustomizeCellEventArgs>? CustomizeCell;
        public event EventHandler<SelectionChangedEventArgs>? SelectionChanged;
        public event EventHandler<DataGridGestureEventArgs>? Tap;
        public event EventHandler<DataGridGestureEventArgs>? TapConfirmed;
        public event EventHandler<DataGridGestureEventArgs>? DoubleTap;
        public event EventHandler<DataGridGestureEventArgs>? LongPress;
        public event EventHandler<DataGridViewScrolledEventArgs>? Scrolled;
        public event EventHandler<CancelRowEventArgs>? GroupCollapsing;
        public event EventHandler<RowEventArgs>? GroupCollapsed;
        public event EventHandler<CancelRowEventArgs>? GroupExpanding;
        public event EventHandler<RowEventArgs>? GroupExpanded;
        public event EventHandler<DragRowEventArgs>? DragRow;
        public event EventHandler<DropRowEventArgs>? DragRowOver;
        public event EventHandler<DropRowEventArgs>? DropRow;
        public event EventHandler<CompleteRowDragDropEventArgs>? CompleteRowDragDrop;
        public event EventHandler<SwipeItemShowingEventArgs>? SwipeItemShowing;
        public event EventHandler<ValidateCellEventArgs>? ValidateCell;
        public event EventHandler<ValidationErrorEventArgs>? ValidationError;
        public event EventHandler<EditorShowingEventArgs>? EditorShowing;
        public event EventHandler<EditorShownEventArgs>? EditorShown;
        /// <summary>
        /// The custom accessors keep ShouldRaiseCustomCellAppearance equal to "at least one handler
        /// is attached". The first add sets the flag and notifies GridView, and the remove that
        /// leaves the delegate null clears it and notifies again. Every add or remove also calls
        /// UpdateAppearance. The null-conditional calls let handlers be attached before GridView
        /// exists: the flag is still recorded, and only the view notifications are skipped.
        /// </summary>
        public event EventHandler<CustomCellAppearanceEventArgs>? CustomCellAppearance {
            add {
                customCellAppearance += value;
                // Notify GridView only on the false-to-true transition. Adding a second handler
                // leaves the flag set and does not repeat this call.
                if(!ShouldRaiseCustomCellAppearance) {
                    ShouldRaiseCustomCellAppearance = true;
                    GridView?.UpdateShouldRequestCustomCellAppearance();
                }
                GridView?.UpdateAppearance();
            }
            remove {
                customCellAppearance -= value;
                // Removing a delegate that was never added leaves the field unchanged, so the flag
                // is cleared only when the combined delegate is actually empty.
                if(customCellAppearance is null) {
                    ShouldRaiseCustomCellAppearance = false;
                    GridView?.UpdateShouldRequestCustomCellAppearance();
                }
                GridView?.UpdateAppearance();
            }
        }
        public event EventHandler<CreateDetailFormViewModelEventArgs>? CreateDetailFormViewModel;
        public event EventHandler<ValidateItemEventArgs>? ValidateAndSave;
        public event EventHandler<DetailFormShowingEventArgs>? DetailFormShowing;
        public event EventHandler<FilteringUIFormShowingEventArgs>? FilteringUIFormShowing;
        /// <summary>
        /// Mirrors whether customCellAppearance has subscribers. It lets other code check cheaply
        /// whether per-cell appearance requests are needed.
        /// </summary>
        internal bool ShouldRaiseCustomCellAppearance { get; private set; }

        /// <summary>
        /// Lazily creates one CustomFilterEventArgs per grid and reuses it for every row filtered,
        /// so a raise allocates nothing after the first. Handlers must not keep the args, because
        /// RaiseCustomRowFilter clears it after each call.
        /// </summary>
        CustomFilterEventArgs CustomFilterEventArgs {
            get {
                if(customFilterEventArgs == null)
                 customFilterEventArgs = new CustomFilterEventArgs();
                return customFilterEventArgs;
            }
        }

        /// <summary>
        /// One instance carries a custom summary across its Start-to-Finalize sequence; see
        /// RaiseCustomSummary for when it is filled and cleared.
        /// </summary>
        CustomSummaryEventArgs CustomSummaryEventArgs {
            get {
                if(customSummaryEventArgs == null)
                    customSummaryEventArgs = new CustomSummaryEventArgs();
                return customSummaryEventArgs;
            }
        }

        SelectionChangedEventArgs SelectionChangedEventArgs {
            get {
                if(selectionChangedEventArgs == null)
                    selectionChangedEventArgs = new SelectionChangedEventArgs();
                return selectionChangedEventArgs;
            }
        }

        /// <summary>
        /// Shared by all four gesture events, Tap, TapConfirmed, DoubleTap and LongPress. Each
        /// raise overwrites and then clears it, so its contents are valid only during a handler
        /// call.
        /// </summary>
        DataGridGestureEventArgs DataGridGestureEventArgs {
            get {
                if(dataGridGestureEventArgs == null)
                    dataGridGestureEventArgs = new DataGridGestureEventArgs();
                return dataGridGestureEventArgs;
            }
        }

        /// <summary>
        /// Shared by GroupCollapsing and GroupExpanding; RowEventArgs below is shared the same way
        /// by GroupCollapsed and GroupExpanded.
        /// </summary>
        CancelRowEventArgs CancelRowEventArgs {
            get {
                if(cancelRowEventArgs == null)
                    cancelRowEventArgs = new CancelRowEventArgs();
                return cancelRowEventArgs;
            }
        }

        RowEventArgs RowEventArgs {
            get {
                if(rowEventArgs == null)
                    rowEventArgs = new RowEventArgs();
                return rowEventArgs;
            }
        }

        DragRowEventArgs DragRowEventArgs {
            get {
                if(dragRowEventArgs == null)
                    dragRowEventArgs = new DragRowEventArgs();
                return dragRowEventArgs;
            }
        }

        /// <summary>
        /// Used by both DragRowOver and DropRow, which fill it with the same from/to row handles.
        /// </summary>
        DropRowEventArgs DropRowEventArgs {
            get {
                if(dropRowEventArgs == null)
                    dropRowEventArgs = new DropRowEventArgs();
                return dropRowEventArgs;
            }
        }

        CompleteRowDragDropEventArgs CompleteRowDragDropEventArgs {
            get {
                if(completeRowDragDropEventArgs == null)
                    completeRowDragDropEventArgs = new CompleteRowDragDropEventArgs();
                return completeRowDragDropEventArgs;
            }
        }

        SwipeItemShowingEventArgs SwipeItemShowingEventArgs {
            get {
                if(swipeItemShowingEventArgs == null)
                    swipeItemShowingEventArgs = new SwipeItemShowingEventArgs();
                return swipeItemShowingEventArgs;
            }
        }

        ValidateCellEventArgs ValidateCellEventArgs {
            get {
                if(validateCellEventArgs == null)
                    validateCellEventArgs = new ValidateCellEventArgs();
                return validateCellEventArgs;
            }
        }

        ValidationErrorEventArgs ValidationErrorEventArgs {
            get {
                if(validationErrorEventArgs == null)
                    validationErrorEventArgs = new ValidationErrorEventArgs();
                return validationErrorEventArgs;
            }
        }

        EditorShowingEventArgs EditorShowingEventArgs {
            get {
                if(editorShowingEventArgs == null)
                    editorShowingEventArgs = new EditorShowingEventArgs();
                return editorShowingEventArgs;
            }
        }

        EditorShownEventArgs EditorShownEventArgs {
            get {
                if(editorShownEventArgs == null)
                    editorShownEventArgs = new EditorShownEventArgs();
                return editorShownEventArgs;
            }
        }

        CustomCellAppearanceEventArgs CustomCellAppearanceEventArgs {
            get {
                if(customCellAppearanceEventArgs == null)
                    customCellAppearanceEventArgs = new CustomCellAppearanceEventArgs();
                return customCellAppearanceEventArgs;
            }
        }

        CreateDetailFormViewModelEventArgs CreateDetailFormViewModelEventArgs {
            get {
                if(createDetailFormViewModelEventArgs == null)
                    createDetailFormViewModelEventArgs = new CreateDetailFormViewModelEventArgs();
                return createDetailFormViewModelEventArgs;
            }
        }

        DetailFormShowingEventArgs DetailFormShowingEventArgs {
            get {
                if(detailFormShowingEventArgs == null)
                    detailFormShowingEventArgs = new DetailFormShowingEventArgs();
                return detailFormShowingEventArgs;
            }
        }

        FilteringUIFormShowingEventArgs FilteringUIFormShowingEventArgs {
            get {
                if(filteringUIFormShowingEventArgs == null)
                    filteringUIFormShowingEventArgs = new FilteringUIFormShowingEventArgs();
                return filteringUIFormShowingEventArgs;
            }
        }

        /// <summary>
        /// Cached like the others, although no Raise method in this part uses it.
        /// </summary>
        DataGridViewScrolledEventArgs ScrolledEventArgs {
            get {
                if(scrolledEventArgs == null)
                    scrolledEventArgs = new DataGridViewScrolledEventArgs();
                return scrolledEventArgs;
            }
        }

        void RaisePullToRefresh() {
            if(PullToRefresh != null) PullToRefresh(this, EventArgs.Empty);
        }
        void RaiseLoadMore() {
            if(LoadMore != null) LoadMore(this, EventArgs.Empty);
        }
        /// <summary>
        /// Unlike the cached args, a new AutoGeneratingColumnEventArgs is built for each column.
        /// The method returns true (keep the column) when no handler exists, and false only when a
        /// handler set Cancel.
        /// </summary>
        bool RaiseAutoGeneratingColumn(GridColumn gridColumn) {
            if(AutoGeneratingColumn != null) {
                var args = new AutoGeneratingColumnEventArgs(gridColumn);
                AutoGeneratingColumn(this, args);
                return !args.Cancel;
            }
            return true;
        }
        /// <summary>
        /// Returns the incoming visibility unchanged when no handler is attached. Otherwise a
        /// handler may override it. Example: visible = true and the handler sets Visible = false,
        /// so the method returns false and the row at sourceIndex is filtered out. The finally
        /// block clears the shared args even if a handler throws, so no row item stays referenced
        /// between calls.
        /// </summary>
        bool RaiseCustomRowFilter(int sourceIndex, object item, bool visible) {
            if(CustomFilter == null) return visible;
            try {
                this.CustomFilterEventArgs.Set(sourceIndex, item, visible);
                CustomFilter(this, this.CustomFilterEventArgs);
                return this.CustomFilterEventArgs.Visible;
            } finally {
                this.CustomFilterEventArgs.Clear();
            }
        }
        /// <summary>
        /// A null return means no CustomSort handler exists, letting the caller tell "no custom
        /// comparison" apart from any int result. The args object belongs to the column, so the
        /// state of one column's sort is kept separate from another's.
        /// </summary>
        int? RaiseCustomColumnSort(GridColumn column, int sourceIndex1, int sourceIndex2, object value1, object value2) {
            if(CustomSort == null) return null;
            var args = column.CustomSortEventArgs;
            try {
                args.Set(sourceIndex1, sourceIndex2, value1, value2);
                CustomSort(this, args);
                return args.Result;
            } finally {
                args.Clear();
            }
        }
        /// <summary>
        /// Same shape as RaiseCustomColumnSort, but reads GroupsEqual. A null return means either
        /// that no handler exists or that the handler left GroupsEqual null.
        /// </summary>
        bool? RaiseCustomColumnGroup(GridColumn column, int sourceIndex1, int sourceIndex2, object value1, object value2) {
            if(CustomGroup == null) return null;
            var args = column.CustomGroupEventArgs;
            try {
                args.Set(sourceIndex1, sourceIndex2, value1, value2);
                CustomGroup(this, args);
                return args.GroupsEqual;
            } finally {
                args.Clear();
            }
        }
        /// <summary>
        /// Read path for unbound column values: the incoming value is returned unchanged when no
        /// handler exists or when Columns has no column named fieldName. Otherwise the row item for
        /// sourceIndex is looked up and passed with the value, and whatever Value the handler
        /// leaves is returned. The trailing true passed to Set marks this as the read request;
        /// RaiseSetCustomUnboundColumnData passes false for a write.
        /// </summary>
        object RaiseGetCustomUnboundColumnData(string fieldName, int sourceIndex, object value) {
            if(CustomUnboundData == null) return value;
            var column = Columns[fieldName];  
            if(column == null) return value;
            var args = column.CustomUnboundDataEventArgs;
            try {
                args.Set(sourceIndex, GetRowItemBySourceIndex(sourceIndex), value, true);
                CustomUnboundData(this, args);
                return args.Value;
            } finally {
                args.Clear();
            }
        }
        /// <summary>
        /// Write path for unbound column values: the same lookup as the read path, but the
        /// handler's result is ignored. With no handler or no matching column, the write is
        /// silently dropped.
        /// </summary>
        void RaiseSetCustomUnboundColumnData(string fieldName, int sourceIndex, object value) {
            if(CustomUnboundData == null) return; 
            var column = Columns[fieldName]; 
            if(column == null) 
                return; 
            var args = column.CustomUnboundDataEventArgs;
            try {
                args.Set(sourceIndex, GetRowItemBySourceIndex(sourceIndex), value, false);
                CustomUnboundData(this, args);
            } finally {
                args.Clear();
            }
        }
        /// <summary>
        /// Returns the default displayText when no handler exists. Otherwise the handler may
        /// replace DisplayText for this group row, using the column-owned args;
        /// RaiseCustomCellDisplayText below does the same for data cells.
        /// </summary>
        string RaiseCustomGroupDisplayText(GridColumn column, int rowHandle, object value, string displayText) {
            if(CustomGroupDisplayText == null) return displayText;
            var args = column.CustomGroupDisplayTextEventArgs;
            try {
                args.Set(rowHandle, value, displayText);
                CustomGroupDisplayText(this, args);
                return args.DisplayText;
            } finally {
                args.Clear();
            }
        }
        string RaiseCustomCellDisplayText(GridColumn column, int rowHandle, object value, string displayText) {
            if(CustomCellDisplayText == null) return displayText;
            var args = column.CustomCellDisplayTextEventArgs;
            try {
                args.Set(rowHandle, value, displayText);
                CustomCellDisplayText(this, args);
                return args.DisplayText;
            } finally {
                args.Clear();
            }
        }
        /// <summary>
        /// No caching or clearing here: the caller owns the args and reads any changes after the
        /// call.
        /// </summary>
        void RaiseCustomizeCell(CustomizeCellEventArgs args) {
            if(CustomizeCell != null)
                CustomizeCell(this, args);
        }
        /// <summary>
        /// Custom summaries are computed over several calls, one per processing phase. The shared
        /// args are filled only on the Start call and cleared only after the Finalize call, so the
        /// same object and any state the handler keeps in it carry through the phases between. The
        /// handler runs for every phase, including Start and Finalize.
        /// </summary>
        void RaiseCustomSummary(DevExpress.Data.CustomSummaryEventArgs e) {
            if(CustomSummary == null)
                return;
            if(e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Start)
                this.CustomSummaryEventArgs.Set(e);
            CustomSummary(this, this.CustomSummaryEventArgs);
            if(e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Finalize)
                this.CustomSummaryEventArgs.Clear();
        }
        /// <summary>
        /// Takes the current SelectedRowHandle and SelectedItem at raise time, so handlers see the
        /// selection after the change. The args are cleared afterwards even if a handler throws.
        /// </summary>
        void RaiseSelectionChanged() {
            if(SelectionChanged == null)
                return;
            try {
                this.SelectionChangedEventArgs.Set(SelectedRowHandle, SelectedItem);
                SelectionChanged(this, this.SelectionChangedEventArgs);
            } finally {
                this.SelectionChangedEventArgs.Clear();
            }
        }
        /// <summary>
        /// Tap, TapConfirmed, DoubleTap and LongPress use the same pattern with one shared args
        /// object. Because each raise clears it in finally, a gesture event raised from inside
        /// another gesture handler would overwrite and then clear the outer handler's data.
        /// </summary>
        void RaiseTap(int rowHandle, string fieldName, DataGridElement element) {
            if(Tap == null)
                return;
            try {
                this.DataGridGestureEventArgs.Set(this, rowHandle, fieldName, element);
                Tap(this, this.DataGridGestureEventArgs);
            } finally {
                this.DataGridGestureEventArgs.Clear();
            }
        }
        void RaiseTapConfirmed(int rowHandle, string fieldName, DataGridElement element) {
            if(TapConfirmed == null)
                return;
            try {
                this.DataGridGestureEventArgs.Set(this, rowHandle, fieldName, element);
                TapConfirmed(this, this.DataGridGestureEventArgs);
            } finally {
                this.DataGridGestureEventArgs.Clear();
            }
        }
        void RaiseDoubleTap(int rowHandle, string fieldName, DataGridElement element) {
            if(DoubleTap == null)
                return;
            try {
                this.DataGridGestureEventArgs.Set(this, rowHandle, fieldName, element);
                DoubleTap(this, this.DataGridGestureEventArgs);
            } finally {
                this.DataGridGestureEventArgs.Clear();
            }
        }
        void RaiseLongPress(int rowHandle, string fieldName, DataGridElement element) {
            if(LongPress == null)
                return;
            try {
                this.DataGridGestureEventArgs.Set(this, rowHandle, fieldName, element);
                LongPress(this, this.DataGridGestureEventArgs);
            } finally {
                this.DataGridGestureEventArgs.Clear();
            }
        }
        /// <summary>
        /// Returns true (go ahead with the collapse) when there is no handler or no handler set
        /// Cancel. There is no finally/Clear here, so the args keep the last row handle after the
        /// call; RaiseGroupExpanding below is the expanding counterpart.
        /// </summary>
        bool RaiseGroupCollapsing(int rowHandle) {
            if(GroupCollapsing == null)
                return true;
            this.CancelRowEventArgs.Set(rowHandle);
            GroupCollapsing(this, this.CancelRowEventArgs);
            return !this.CancelRowEventArgs.Cancel;
        }
        /// <summary>
        /// Notification after the collapse; nothing is read back.
        /// </summary>
        void RaiseGroupCollapsed(int rowHandle) {
            if(GroupCollapsed == null)
                return;
            this.RowEventArgs.Set(rowHandle);
            GroupCollapsed(this, this.RowEventArgs);
        }
        bool RaiseGroupExpanding(int rowHandle) {
            if(GroupExpanding == null)
                return true;
            this.CancelRowEventArgs.Set(rowHandle);
            GroupExpanding(this, this.CancelRowEventArgs);
            return !this.CancelRowEventArgs.Cancel;
        }
        void RaiseGroupExpanded(int rowHandle) {
            if(GroupExpanded == null)
                return;
            this.RowEventArgs.Set(rowHandle);
            GroupExpanded(this, this.RowEventArgs);
        }
        /// <summary>
        /// Asks whether the drag of rowHandle may start. It returns true when no handler exists,
        /// and false only if a handler set Cancel. The shared args are cleared in finally.
        /// </summary>
        bool RaiseDragRow(int rowHandle) {
            if(DragRow == null)
                return true;
            try {
                this.DragRowEventArgs.Set(this, rowHandle);
                DragRow(this, this.DragRowEventArgs);
                return !this.DragRowEventArgs.Cancel;
            } finally {
                this.DragRowEventArgs.Clear();
            }
        }
        /// <summary>
        /// Called as the dragged row passes over a target. Returning false tells the caller that a
        /// handler rejected dropping fromRowHandle at toRowHandle.
        /// </summary>
        bool RaiseDragRowOver(int fromRowHandle, int toRowHandle) {
            if(DragRowOver == null)
                return true;
            try {
                this.DropRowEventArgs.Set(this, fromRowHandle, toRowHandle);
                DragRowOver(this, this.DropRowEventArgs);
                return !this.DropRowEventArgs.Cancel;
            } finally {
                this.DropRowEventArgs.Clear();
            }
        }
        /// <summary>
        /// Last veto before the move. Same contract as RaiseDragRowOver, and it uses the same args
        /// object.
        /// </summary>
        bool RaiseDropRow(int fromRowHandle, int toRowHandle) {
            if(DropRow == null)
                return true;
            try {
                this.DropRowEventArgs.Set(this, fromRowHandle, toRowHandle);
                DropRow(this, this.DropRowEventArgs);
                return !this.DropRowEventArgs.Cancel;
            } finally {
                this.DropRowEventArgs.Clear();
            }
        }
        /// <summary>
        /// Notification only: it reports the final from/to handles and cannot cancel.
        /// </summary>
        void RaiseCompleteRowDragDrop(int fromRowHandle, int toRowHandle) {
            if(CompleteRowDragDrop == null)
                return;
            try {
                this.CompleteRowDragDropEventArgs.Set(this, fromRowHandle, toRowHandle);
                CompleteRowDragDrop(this, this.CompleteRowDragDropEventArgs);
            } finally {
                this.CompleteRowDragDropEventArgs.Clear();
            }
        }
        /// <summary>
        /// Returns true (show the swipe item) unless a handler cancels. isStartSwipeItem tells
        /// handlers which side of the row the item belongs to.
        /// </summary>
        internal bool RaiseSwipeItemShowing(SwipeItem swipeItem, int rowHandle, object item, bool isStartSwipeItem) {
            if(SwipeItemShowing == null)
                return true;
            try {
                this.SwipeItemShowingEventArgs.Set(swipeItem, rowHandle, item, isStartSwipeItem);
                SwipeItemShowing(this, this.SwipeItemShowingEventArgs);
                return !this.SwipeItemShowingEventArgs.Cancel;
            } finally {
                this.SwipeItemShowingEventArgs.Clear();
            }
        }
        /// <summary>
        /// Returns null when no handler is attached. Otherwise it returns whatever ErrorContent the
        /// handler left, read before the finally block clears the args. The caller treats this
        /// string as the validation outcome for the cell.
        /// </summary>
        string RaiseValidateCell(object value, object oldValue, object rowItem, string fieldName, int rowHandle) {
            if(ValidateCell == null)
                return null;
            try {
                this.ValidateCellEventArgs.Set(value, oldValue, rowItem, fieldName, rowHandle);
                ValidateCell(this, this.ValidateCellEventArgs);
                return this.ValidateCellEventArgs.ErrorContent;
            } finally {
                this.ValidateCellEventArgs.Clear();
            }
        }
        /// <summary>
        /// The error text is set and the handlers are called; the args are not cleared afterwards.
        /// </summary>
        void RaiseValidationError(string errorContent) {
            if(ValidationError == null)
                return;
            this.ValidationErrorEventArgs.Set(errorContent);
            ValidationError(this, this.ValidationErrorEventArgs);
        }
        /// <summary>
        /// GetRowItem runs only when a handler exists, so without subscribers showing an editor
        /// costs no item lookup. It returns true (open the editor) unless a handler cancels.
        /// </summary>
        bool RaiseEditorShowing(int rowHandle, string fieldName) {
            if(EditorShowing == null)
                return true;
            try {
                var item = GetRowItem(rowHandle);
                this.EditorShowingEventArgs.Set(rowHandle, fieldName, item);
                EditorShowing(this, this.EditorShowingEventArgs);
                return !this.EditorShowingEventArgs.Cancel;
            } finally {
                this.EditorShowingEventArgs.Clear();
            }
        }
        /// <summary>
        /// Does nothing unless a handler exists and an editor is active. It reads the current edit
        /// state (Editor, EditRowHandle, EditColumn, EditItem), so EditColumn must be non-null
        /// whenever Editor is, or the FieldName access throws.
        /// </summary>
        internal void RaiseEditorShown(object value) {
            if(EditorShown == null || Editor == null)
                return;
            try {
                this.EditorShownEventArgs.Set(Editor, EditRowHandle, EditColumn.FieldName, EditItem, value);
                EditorShown(this, this.EditorShownEventArgs);
            } finally {
                this.EditorShownEventArgs.Clear();
            }
        }
        /// <summary>
        /// Maps a visible column index to its GridColumn and forwards to the overload that takes a
        /// column, returning that overload's result, which may be null.
        /// </summary>
        internal CustomCellAppearanceEventArgs? RaiseCustomCellAppearance(int rowVisibleIndex, int columnIndex) {
            var column = GetColumnByVisibleIndex(columnIndex);
            return RaiseCustomCellAppearance(rowVisibleIndex, column);
        }
    }
}
