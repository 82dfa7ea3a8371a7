/*
 * Holds the grid's bindable properties and joins them to a GridDataController, which owns the
 * rows, and to the native view the handler exposes through GridView. The constructor wires the
 * data controller's events and the CollectionChanged events of the column, summary and swipe item
 * collections, so those elements get the grid as owner and its binding context, and data changes
 * redraw rows and the total summary panel. Setup that needs the handler waits for
 * OnHandlerChanged, which sets IsInitialized the first time a handler is present and then applies
 * columns, sorting and selection; selection changes made before then stay in the properties but
 * are not passed on. A data row's handle equals its visible index, and the auto-filter row pairs
 * AutoFilterRowHandle with visible index -2. In-place editing runs from OpenInplaceEditor through
 * an EditRowViewModel to CloseEditor, which either writes the value and closes or reports the
 * error and keeps the editor open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using DevExpress.Data.Filtering;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.DataGrid.FilteringUI;
using DevExpress.Maui.DataGrid.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.DataGrid {
    /// <summary>
    /// The grid's state and data: its bindable properties, its rows (through the data controller),
    /// columns, total summaries, swipe items, selection and in-place editing. The handler's native
    /// view is reached through GridView.
    /// </summary>
    public partial class DataGridView : IDXViewController, IGridDataOwner {
        /// <summary>
        /// int.MinValue and int.MinValue + 2 lie far below any visible index, and a data row's
        /// handle equals its visible index, so these sentinels never collide with a real row.
        /// </summary>
        public const int InvalidRowHandle = int.MinValue;
        /// <summary>
        /// GetRowHandleByVisibleIndex and GetRowVisibleIndex translate this handle to and from
        /// AutoFilterRowVisibleIndex, and only while ShowAutoFilterRow is true.
        /// </summary>
        public const int AutoFilterRowHandle = int.MinValue + 2;
        /// <summary>The visible index the native view gives the auto-filter row.</summary>
        internal const int AutoFilterRowVisibleIndex = -2;

        /// <summary>
        /// Every bindable property below is made from the accessor expression given to Create; the
        /// WhenChanged callbacks pass the grid, and where they are used, the old and new values, on
        /// to the instance handler named in the lambda.
        /// </summary>
        static readonly BindableRegistrar<DataGridView> builder = BindableRegistrar.New<DataGridView>();

        public static readonly BindableProperty ItemsSourceProperty = builder.Create(o => o.ItemsSource).WhenChanged((o, ov, nv) => o.OnItemsSourceChanged(nv)).AsProperty();
        /// <summary>
        /// Starts at InvalidRowHandle, so a new grid has no selected row until one is set or
        /// chosen.
        /// </summary>
        public static readonly BindableProperty SelectedRowHandleProperty = builder.Create(o => o.SelectedRowHandle).WithDefaultValue(InvalidRowHandle).WithDefaultBinding().WhenChanged((o, ov, nv) => o.OnSelectedRowHandleChanged(nv)).AsProperty();
        public static readonly BindableProperty SelectedItemProperty = builder.Create(o => o.SelectedItem).WithDefaultBinding().WhenChanged((o, ov, nv) => o.OnSelectedItemChanged(nv)).AsProperty();
        /// <summary>
        /// A new SelectionMode swaps the selection strategy object, which decides whether a user's
        /// tap changes SelectedRowHandle.
        /// </summary>
        public static readonly BindableProperty SelectionModeProperty = builder.Create(o => o.SelectionMode).WithDefaultValue(SelectionMode.Single).WhenChanged(o => o.UpdateSelectionStrategy()).AsProperty();
        public static readonly BindableProperty AllowInitiallySelectedRowProperty = builder.Create(o => o.AllowInitiallySelectedRow).AsProperty();
        public static readonly BindableProperty RowTapCommandProperty = builder.Create(o => o.RowTapCommand).AsProperty();
        public static readonly BindableProperty RowTapConfirmedCommandProperty = builder.Create(o => o.RowTapConfirmedCommand).AsProperty();
        public static readonly BindableProperty RowDoubleTapCommandProperty = builder.Create(o => o.RowDoubleTapCommand).AsProperty();
        public static readonly BindableProperty RowLongPressCommandProperty = builder.Create(o => o.RowLongPressCommand).AsProperty();
        public static readonly BindableProperty EditorShowModeProperty = builder.Create(o => o.EditorShowMode).WithDefaultValue(EditorShowMode.Default).AsProperty();
        public static readonly BindableProperty IsReadOnlyProperty = builder.Create(o => o.IsReadOnly).WhenChanged((o, ov, nv) => o.OnIsReadOnlyChanged(ov, nv)).AsProperty();
        public static readonly BindableProperty AllowSortProperty = builder.Create(o => o.AllowSort).WithDefaultValue(true).AsProperty();
        public static readonly BindableProperty SortModeProperty = builder.Create(o => o.SortMode).WithDefaultValue(GridSortMode.Single).WhenChanged((o, ov, nv) => o.OnSortModeChanged(ov, nv)).AsProperty();
        public static readonly BindableProperty AllowGroupCollapseProperty = builder.Create(o => o.AllowGroupCollapse).WithDefaultValue(true).AsProperty();
        public static readonly BindableProperty AutoExpandAllGroupsProperty = builder.Create(o => o.AutoExpandAllGroups).WithDefaultValue(true).WhenChanged((o, ov, nv) => o.OnAutoExpandAllGroupsChanged(ov, nv)).AsProperty();
        public static readonly BindableProperty AutoGenerateColumnsModeProperty = builder.Create(o => o.AutoGenerateColumnsMode).WithDefaultValue(AutoGenerateColumnsMode.Bind).WhenChanged(o => o.OnAutoGenerateColumnsModeChanged()).AsProperty();
        public static readonly BindableProperty AdvancedColumnLayoutProperty = builder.Create(o => o.AdvancedColumnLayout).WhenChanged((o, ov, nv) => o.OnAdvancedColumnLayoutChanged(ov)).AsProperty();
        public static readonly BindableProperty AllowCascadeUpdateProperty = builder.Create(o => o.AllowCascadeUpdate).WhenChanged(o => o.OnAllowCascadeUpdateChanged()).AsProperty();
        public static readonly BindableProperty AllowVirtualHorizontalScrollingProperty = builder.Create(o => o.AllowVirtualHorizontalScrolling).WithDefaultValue(true).WhenChanged(o => o.OnAllowVirtualHorizontalScrollingChanged()).AsProperty();
        public static readonly BindableProperty IsVerticalScrollBarVisibleProperty = builder.Create(o => o.IsVerticalScrollBarVisible).WithDefaultValue(true).WhenChanged(o => o.OnScrollBarVisibilityChanged()).AsProperty();
        public static readonly BindableProperty IsHorizontalScrollBarVisibleProperty = builder.Create(o => o.IsHorizontalScrollBarVisible).WithDefaultValue(true).WhenChanged(o => o.OnScrollBarVisibilityChanged()).AsProperty();
        public static readonly BindableProperty ReduceHeightToContentProperty = builder.Create(o => o.ReduceHeightToContent).WhenChanged(o => o.OnReduceHeightToContentChanged()).AsProperty();
        /// <summary>
        /// The d suffix keeps the default a boxed double, matching the double the property getter
        /// casts to; the same holds for AutoFilterRowHeight and TotalSummaryHeight.
        /// </summary>
        public static readonly BindableProperty RowHeightProperty = builder.Create(o => o.RowHeight).WithDefaultValue(-1d).WhenChanged((o, ov, nv) => o.OnRowHeightChanged(ov, nv)).AsProperty();
        public static readonly BindableProperty IsPullToRefreshEnabledProperty = builder.Create(o => o.IsPullToRefreshEnabled).WhenChanged(o => o.OnIsPullToRefreshEnabledChanged()).AsProperty();
        public static readonly BindableProperty IsLoadMoreEnabledProperty = builder.Create(o => o.IsLoadMoreEnabled).WhenChanged(o => o.OnIsLoadMoreEnabledChanged()).AsProperty();
        public static readonly BindableProperty IsRefreshingProperty = builder.Create(o => o.IsRefreshing).WithDefaultBinding().WhenChanged(o => o.OnIsRefreshingChanged()).AsProperty();
        public static readonly BindableProperty PullToRefreshCommandProperty = builder.Create(o => o.PullToRefreshCommand).WhenChanged((o, ov, nv) => o.OnPullToRefreshCommandChanged(ov, nv)).AsProperty();
        public static readonly BindableProperty LoadMoreCommandProperty = builder.Create(o => o.LoadMoreCommand).WhenChanged((o, ov, nv) => o.OnLoadMoreCommandChanged(ov, nv)).AsProperty();

        /// <summary>
        /// The editing state is read-only to outside code: the public BindableProperty can be read
        /// and bound, but setting it needs the internal key, which OpenInplaceEditor and
        /// CloseEditor go through.
        /// </summary>
        internal static readonly BindablePropertyKey IsEditingPropertyKey = builder.Create(o => o.IsEditing).AsReadOnlyProperty();
        public static readonly BindableProperty IsEditingProperty = IsEditingPropertyKey.BindableProperty;
        internal static readonly BindablePropertyKey EditColumnPropertyKey = builder.Create(o => o.EditColumn).AsReadOnlyProperty();
        public static readonly BindableProperty EditColumnProperty = EditColumnPropertyKey.BindableProperty;
        internal static readonly BindablePropertyKey EditRowHandlePropertyKey = builder.Create(o => o.EditRowHandle).WithDefaultValue(InvalidRowHandle).AsReadOnlyProperty();
        public static readonly BindableProperty EditRowHandleProperty = EditRowHandlePropertyKey.BindableProperty;
        internal static readonly BindablePropertyKey EditItemPropertyKey = builder.Create(o => o.EditItem).AsReadOnlyProperty();
        public static readonly BindableProperty EditItemProperty = EditItemPropertyKey.BindableProperty;
        internal static readonly BindablePropertyKey EditorPropertyKey = builder.Create(o => o.Editor).AsReadOnlyProperty();
        public static readonly BindableProperty EditorProperty = EditorPropertyKey.BindableProperty;

        public static readonly BindableProperty GroupRowTemplateProperty = builder.Create(o => o.GroupRowTemplate).WhenChanged(o => o.OnGroupRowTemplateChanged()).AsProperty();
        public static readonly BindableProperty ColumnHeaderContentTemplateProperty = builder.Create(o => o.ColumnHeaderContentTemplate).WhenChanged(o => o.OnColumnHeaderContentTemplateChanged()).AsProperty();
        public static readonly BindableProperty TotalSummaryTemplateProperty = builder.Create(o => o.TotalSummaryTemplate).WhenChanged(o => o.OnTotalSummaryTemplateChanged()).AsProperty();
        public static readonly BindableProperty GroupCaptionTemplateProperty = builder.Create(o => o.GroupCaptionTemplate).WhenChanged(o => o.OnGroupCaptionTemplateChanged()).AsProperty();
        /// <summary>
        /// GroupSummaryTemplate changes call the same handler as GroupRowTemplate changes.
        /// </summary>
        public static readonly BindableProperty GroupSummaryTemplateProperty = builder.Create(o => o.GroupSummaryTemplate).WhenChanged(o => o.OnGroupRowTemplateChanged()).AsProperty();
        public static readonly BindableProperty SwipeItemTemplateProperty = builder.Create(o => o.SwipeItemTemplate).WhenChanged(o => o.UpdateNativeSwipeItemsAppearance()).AsProperty();
        public static readonly BindableProperty AllowDragDropRowsProperty = builder.Create(o => o.AllowDragDropRows).AsProperty();
        public static readonly BindableProperty AllowDragDropSortedRowsProperty = builder.Create(o => o.AllowDragDropSortedRows).AsProperty();
        public static readonly BindableProperty RowDragPreviewTemplateProperty = builder.Create(o => o.RowDragPreviewTemplate).AsProperty();
        internal static readonly BindableProperty RowDropPreviewTemplateProperty = builder.Create(o => o.RowDropPreviewTemplate).AsProperty();

        /// <summary>
        /// Defaults to the empty string rather than null, as ActualFilterString does below.
        /// </summary>
        public static readonly BindableProperty FilterStringProperty = builder.Create(o => o.FilterString).WithDefaultValue(string.Empty).WhenChanged((o, ov, nv) => o.OnFilterStringChanged(ov, nv)).AsProperty();
        public static readonly BindableProperty FilterExpressionProperty = builder.Create(o => o.FilterExpression).WhenChanged(o => o.OnFilterExpressionChanged()).AsProperty();
        internal static readonly BindableProperty FilteringUIShowModeProperty = builder.Create(o => o.FilteringUIShowMode).WithDefaultValue(PickerShowMode.BottomSheet).AsProperty();
        public static readonly BindableProperty FilteringUITemplateProperty = builder.Create(o => o.FilteringUITemplate).AsProperty();
        /// <summary>
        /// OnColumnsCollectionChanged compares this value with the text of the filter's actual
        /// expression to tell whether the filter has to be rebuilt.
        /// </summary>
        internal static readonly BindablePropertyKey ActualFilterStringPropertyKey = builder.Create(o => o.ActualFilterString).WithDefaultValue(string.Empty).AsReadOnlyProperty();
        public static readonly BindableProperty ActualFilterStringProperty = ActualFilterStringPropertyKey.BindableProperty;
        public static readonly BindableProperty ShowAutoFilterRowProperty = builder.Create(o => o.ShowAutoFilterRow).WhenChanged(o => o.OnShowAutoFilterRowChanged()).AsProperty();
        public static readonly BindableProperty ShowFilterIconProperty = builder.Create(o => o.ShowFilterIcon).WhenChanged(o => o.OnShowFilterIconChanged()).AsProperty();
        public static readonly BindableProperty AutoFilterRowHeightProperty = builder.Create(o => o.AutoFilterRowHeight).WithDefaultValue(-1d).WhenChanged((o, ov, nv) => o.OnAutoFilterRowHeightChanged(ov, nv)).AsProperty();
        public static readonly BindableProperty FilterIconColorProperty = builder.Create(o => o.FilterIconColor).WhenChanged(o => o.OnAppearancePropertyChanged()).AsProperty();

        public static readonly BindableProperty FixedColumnSeparatorThicknessProperty = builder.Create(o => o.FixedColumnSeparatorThickness).WithDefaultValue(1d).WhenChanged(o => o.OnAppearancePropertyChanged()).AsProperty();
        /// <summary>
        /// Not a second property but the same BindableProperty object, so setting either name sets
        /// one value.
        /// </summary>
        public static readonly BindableProperty FixedColumnSeparatorWidthProperty = FixedColumnSeparatorThicknessProperty;
        public static readonly BindableProperty BorderThicknessProperty = builder.Create(o => o.BorderThickness).WhenChanged(o => o.OnAppearancePropertyChanged()).AsProperty();
        public static readonly BindableProperty BorderColorProperty = builder.Create(o => o.BorderColor).WhenChanged(o => o.OnAppearancePropertyChanged()).AsProperty();
        public static readonly BindableProperty VerticalLineThicknessProperty = builder.Create(o => o.VerticalLineThickness).WhenChanged(o => o.OnAppearancePropertyChanged()).AsProperty();
        public static readonly BindableProperty IndicatorColorProperty = builder.Create(o => o.IndicatorColor).WhenChanged(o => o.OnAppearancePropertyChanged()).AsProperty();
        public static readonly BindableProperty RowDragPreviewShadowColorProperty = builder.Create(o => o.RowDragPreviewShadowColor).WhenChanged(o => o.OnAppearancePropertyChanged()).AsProperty();
        /// <summary>
        /// Both the summary panel's height and its visibility redraw it through
        /// UpdateTotalSummaryPanel; IsTotalSummaryVisible turns TotalSummaryVisibility into a yes
        /// or no.
        /// </summary>
        public static readonly BindableProperty TotalSummaryHeightProperty = builder.Create(o => o.TotalSummaryHeight).WithDefaultValue(-1d).WhenChanged(o => o.UpdateTotalSummaryPanel()).AsProperty();
        public static readonly BindableProperty TotalSummaryVisibilityProperty = builder.Create(o => o.TotalSummaryVisibility).WithDefaultValue(VisibilityState.Auto).WhenChanged(o => o.UpdateTotalSummaryPanel()).AsProperty();
        public static readonly BindableProperty RestoreCollectionsModeProperty = builder.Create(o => o.RestoreCollectionsMode).AsProperty();

        public static readonly BindableProperty SwipeItemAppearanceProperty = builder.Create(o => o.SwipeItemAppearance).WhenChanged((o, ov, nv) => o.OnItemAppearanceChanged(ov, nv)).AsProperty();
        public static readonly BindableProperty ColumnHeaderAppearanceProperty = builder.Create(o => o.ColumnHeaderAppearance).WhenChanged((o, ov, nv) => o.OnItemAppearanceChanged(ov, nv)).AsProperty();
        public static readonly BindableProperty CellAppearanceProperty = builder.Create(o => o.CellAppearance).WhenChanged((o, ov, nv) => o.OnItemAppearanceChanged(ov, nv)).AsProperty();
        public static readonly BindableProperty GroupRowAppearanceProperty = builder.Create(o => o.GroupRowAppearance).WhenChanged((o, ov, nv) => o.OnItemAppearanceChanged(ov, nv)).AsProperty();
        public static readonly BindableProperty TotalSummaryAppearanceProperty = builder.Create(o => o.TotalSummaryAppearance).WhenChanged((o, ov, nv) => o.OnItemAppearanceChanged(ov, nv)).AsProperty();

        public static readonly BindableProperty DetailFormTemplateProperty = builder.Create(o => o.DetailFormTemplate).AsProperty();
        public static readonly BindableProperty DetailEditFormTemplateProperty = builder.Create(o => o.DetailEditFormTemplate).AsProperty();
        public static readonly BindableProperty DetailNewItemFormTemplateProperty = builder.Create(o => o.DetailNewItemFormTemplate).AsProperty();

        /// <summary>
        /// The static constructor runs once, before the first grid is created, so the handler
        /// registration is in place for every instance.
        /// </summary>
        static DataGridView() {
            DevExpressHandlers.TryAddHandler<DataGridView, DataGridViewHandler>();
        }

        /// <summary>
        /// The data controller owns the rows, their filtering, sorting, selection and cell values;
        /// the grid's row methods mostly pass through to it.
        /// </summary>
        internal readonly GridDataController data;
        readonly SwipeItemController swipeItemController;
        SelectionStrategyBase selectionStrategy;
        EditRowViewModel currentEditRowViewModel;
        readonly DetailForms detailForms;
        /// <summary>
        /// Made on the first ShowFilteringUIForm call and kept for later ones.
        /// </summary>
        IFilteringUIContentContainerController filteringForm;
        FilteringUIFormActualAppearance filteringFormAppearance;
        IList<GridColumn> autoGeneratedColumns;
        /// <summary>
        /// While true, a change to Columns still detaches removed columns but skips the full pass
        /// in the parameterless OnColumnsCollectionChanged.
        /// </summary>
        bool lockOnColumnsCollectionChanged;
        bool updateRowHandleFromFilter;
        /// <summary>
        /// The nesting depth of BeginUpdate calls; while it is above zero, data changes do not
        /// redraw.
        /// </summary>
        int updateLockCount;

        EventHandler<CustomCellAppearanceEventArgs> customCellAppearance;
        CustomFilterEventArgs customFilterEventArgs;
        CustomSummaryEventArgs customSummaryEventArgs;
        SelectionChangedEventArgs selectionChangedEventArgs;
        DataGridGestureEventArgs dataGridGestureEventArgs;
        CancelRowEventArgs cancelRowEventArgs;
        RowEventArgs rowEventArgs;
        DragRowEventArgs dragRowEventArgs;
        DropRowEventArgs dropRowEventArgs;
        CompleteRowDragDropEventArgs completeRowDragDropEventArgs;
        SwipeItemShowingEventArgs swipeItemShowingEventArgs;
        ValidateCellEventArgs validateCellEventArgs;
        ValidationErrorEventArgs validationErrorEventArgs;
        EditorShowingEventArgs editorShowingEventArgs;
        EditorShownEventArgs editorShownEventArgs;
        CustomCellAppearanceEventArgs customCellAppearanceEventArgs;
        CreateDetailFormViewModelEventArgs createDetailFormViewModelEventArgs;
        DetailFormShowingEventArgs detailFormShowingEventArgs;
        FilteringUIFormShowingEventArgs filteringUIFormShowingEventArgs;
        DataGridViewScrolledEventArgs scrolledEventArgs;
        bool useCustomUnboundColumnData;
        EventHandler<GridColumnDataEventArgs> customUnboundColumnData;
        bool useCustomizeCellDisplayText;
        EventHandler<CustomizeCellDisplayTextEventArgs> customizeCellDisplayText;
        bool useShowingEditor;
        EventHandler<ShowingEditorEventArgs> showingEditor;

        /// <summary>
        /// The order matters: data exists before anything subscribes to it, and Columns exists
        /// before SortingColumnManager.Create takes it and data. The selection strategy is set up
        /// after the collections, and FilteringContext before InitFiltering.
        /// </summary>
        public DataGridView() {
            data = new GridDataController(this);
            data.DataChanged += (s, e) => OnDataChanged();
            data.SelectionChanged += (s, e) => OnDataControllerSelectionChanged();
            data.DataColumnsChanged += (s, e) => {
                if(autoGeneratedColumns != null) OnDataColumnsChanged();
            };
            Columns = new GridColumnCollection();
            Columns.CollectionChanged += OnColumnsCollectionChanged;
            TotalSummaries = new GridColumnSummaryCollection();
            // On each change every summary in the collection, not only the added ones, is given
            // the grid as owner, and the panel is redrawn.
            TotalSummaries.CollectionChanged += (s, e) => {
                foreach(var summary in TotalSummaries)
                    SetOwner(summary, true);
                UpdateTotalSummaryPanel();
            };
            StartSwipeItems = new SwipeItemCollection();
            // Both swipe item collections share one handler, which attaches new items and redraws
            // the native swipe items.
            StartSwipeItems.CollectionChanged += OnSwipeItemsChanged;
            EndSwipeItems = new SwipeItemCollection();
            EndSwipeItems.CollectionChanged += OnSwipeItemsChanged;
            // The manager is built with the SortMode current at construction; a later change goes
            // through OnSortModeChanged.
            SortingColumnManager = SortingColumnManager.Create(Columns, data, SortMode, false);
            swipeItemController = new SwipeItemController(this);
            UpdateSelectionStrategy();
            FilteringContext = new FilteringUIContext(CreateFilteringUIContextClient());
            InitFiltering();
            detailForms = new DetailForms(this);
        }

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public GridColumnCollection Columns { get; }
        public GridColumnSummaryCollection TotalSummaries { get; }
        public SwipeItemCollection StartSwipeItems { get; }
        public SwipeItemCollection EndSwipeItems { get; }
        /// <summary>The columns shown, in their order on screen (see UpdateVisibleColumns).</summary>
        public IList<GridColumn> VisibleColumns { get; private set; } = new List<GridColumn>();
        public FilteringUIContext FilteringContext { get; }
        /// <summary>The filter items bound to FilteringContext offer the values of the new rows.</summary>
        void OnItemsSourceChanged(IEnumerable itemsSource) {
            data.ItemsSource = itemsSource;
            FilteringContext.NotifyFilterChanged();
        }

        public int SelectedRowHandle { get => (int)GetValue(SelectedRowHandleProperty); set => SetValue(SelectedRowHandleProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public SelectionMode SelectionMode { get => (SelectionMode)GetValue(SelectionModeProperty); set => SetValue(SelectionModeProperty, value); }
        public bool AllowInitiallySelectedRow { get => (bool)GetValue(AllowInitiallySelectedRowProperty); set => SetValue(AllowInitiallySelectedRowProperty, value); }
        public ICommand RowTapCommand { get => (ICommand)GetValue(RowTapCommandProperty); set => SetValue(RowTapCommandProperty, value); }
        public ICommand RowTapConfirmedCommand { get => (ICommand)GetValue(RowTapConfirmedCommandProperty); set => SetValue(RowTapConfirmedCommandProperty, value); }
        public EditorShowMode EditorShowMode { get => (EditorShowMode)GetValue(EditorShowModeProperty); set => SetValue(EditorShowModeProperty, value); }
        public bool IsReadOnly { get => (bool)GetValue(IsReadOnlyProperty); set => SetValue(IsReadOnlyProperty, value); }
        public bool AllowSort { get => (bool)GetValue(AllowSortProperty); set => SetValue(AllowSortProperty, value); }
        public GridSortMode SortMode { get => (GridSortMode)GetValue(SortModeProperty); set => SetValue(SortModeProperty, value); }
        public bool AllowGroupCollapse { get => (bool)GetValue(AllowGroupCollapseProperty); set => SetValue(AllowGroupCollapseProperty, value); }
        public bool AutoExpandAllGroups { get => (bool)GetValue(AutoExpandAllGroupsProperty); set => SetValue(AutoExpandAllGroupsProperty, value); }
        public AutoGenerateColumnsMode AutoGenerateColumnsMode { get => (AutoGenerateColumnsMode)GetValue(AutoGenerateColumnsModeProperty); set => SetValue(AutoGenerateColumnsModeProperty, value); }
        public AdvancedColumnLayout AdvancedColumnLayout { get => (AdvancedColumnLayout)GetValue(AdvancedColumnLayoutProperty); set => SetValue(AdvancedColumnLayoutProperty, value); }
        public bool AllowCascadeUpdate { get => (bool)GetValue(AllowCascadeUpdateProperty); set => SetValue(AllowCascadeUpdateProperty, value); }
        public bool AllowVirtualHorizontalScrolling { get => (bool)GetValue(AllowVirtualHorizontalScrollingProperty); set => SetValue(AllowVirtualHorizontalScrollingProperty, value); }
        public bool IsVerticalScrollBarVisible { get => (bool)GetValue(IsVerticalScrollBarVisibleProperty); set => SetValue(IsVerticalScrollBarVisibleProperty, value); }
        public bool IsHorizontalScrollBarVisible { get => (bool)GetValue(IsHorizontalScrollBarVisibleProperty); set => SetValue(IsHorizontalScrollBarVisibleProperty, value); }
        public bool ReduceHeightToContent { get => (bool)GetValue(ReduceHeightToContentProperty); set => SetValue(ReduceHeightToContentProperty, value); }
        public double RowHeight { get => (double)GetValue(RowHeightProperty); set => SetValue(RowHeightProperty, value); }
        public bool IsPullToRefreshEnabled { get => (bool)GetValue(IsPullToRefreshEnabledProperty); set => SetValue(IsPullToRefreshEnabledProperty, value); }
        public bool IsLoadMoreEnabled { get => (bool)GetValue(IsLoadMoreEnabledProperty); set => SetValue(IsLoadMoreEnabledProperty, value); }
        public bool IsRefreshing { get => (bool)GetValue(IsRefreshingProperty); set => SetValue(IsRefreshingProperty, value); }
        public ICommand PullToRefreshCommand { get => (ICommand)GetValue(PullToRefreshCommandProperty); set => SetValue(PullToRefreshCommandProperty, value); }
        public ICommand LoadMoreCommand { get => (ICommand)GetValue(LoadMoreCommandProperty); set => SetValue(LoadMoreCommandProperty, value); }

        public event EventHandler<DXViewInvalidateEventArgs> InvalidateView;

        internal bool IsInitialized { get; private set; }
        internal IGridView GridView { get; set; }
        SortingColumnManager SortingColumnManager { get; set; }

        /// <summary>
        /// The grid comes into use when it gets its handler: columns, sorting and selection set up
        /// while it was being built are applied then, once.
        /// </summary>
        protected override void OnHandlerChanged() {
            base.OnHandlerChanged();
            // A null handler means the grid is being detached, and IsInitialized means this setup
            // has already run, so a grid that gets a handler again is not set up a second time.
            if(Handler == null || IsInitialized)
                return;
            IsInitialized = true;
            // The visible columns are worked out first; the sorting columns and selection are then
            // applied, and the native view is rebuilt last, so it draws the final state.
            UpdateVisibleColumns();
            SortingColumnManager.SetColumnsCollection(Columns, true);
            SetInitialSelection();
            UpdateTotalSummaryPanel();
            GridView?.Rebuild();
        }
        protected override void OnBindingContextChanged() {
            base.OnBindingContextChanged();
            // Cast<Element>() gives the columns a common element type, so the summaries and both
            // swipe collections can be concatenated into one sequence that receives the new
            // context.
            foreach(var element in Columns.Cast<Element>().Concat(TotalSummaries).Concat(StartSwipeItems).Concat(EndSwipeItems))
                SetInheritedBindingContext(element, BindingContext);
        }
        /// <summary>
        /// The type checks are separate ifs, so the one method serves columns, summaries and swipe
        /// items; attach false clears the owner.
        /// </summary>
        void SetOwner(Element element, bool attach) {
            if(element is GridColumn column) column.Owner = attach ? this : null;
            if(element is GridColumnSummary summary) summary.Owner = attach ? this : null;
            if(element is SwipeItem swipeItem) swipeItem.Owner = attach ? this : null;
            // An element that already has a binding context keeps it; one with none takes the
            // grid's context.
            if(attach && element.BindingContext == null)
                SetInheritedBindingContext(element, BindingContext);
        }
        void OnSwipeItemsChanged(object sender, NotifyCollectionChangedEventArgs e) {
            // Only added items are attached. For a Reset, e.NewItems is null, and ?? turns it into
            // an empty sequence.
            foreach(var item in e.NewItems?.Cast<SwipeItem>() ?? Enumerable.Empty<SwipeItem>())
                SetOwner(item, true);
            UpdateNativeSwipeItemsAppearance();
        }
        void OnColumnsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            // Removed columns are detached even while the lock is on; e.OldItems is null for a
            // Reset, which gives an empty sequence here.
            foreach(var column in e.OldItems?.Cast<GridColumn>() ?? Enumerable.Empty<GridColumn>())
                SetOwner(column, false);
            if(!lockOnColumnsCollectionChanged)
                OnColumnsCollectionChanged();
        }
        void OnColumnsCollectionChanged() {
            // Every column, not just the added ones, is attached again and given the grid's
            // read-only state through IsParentReadOnly.
            foreach(var column in Columns) {
                SetOwner(column, true);
                column.IsParentReadOnly = IsReadOnly;
            }
            // ?. is needed because SortingColumnManager stays null until the constructor creates
            // it, after Columns is already subscribed.
            SortingColumnManager?.SetColumnsCollection(Columns, IsInitialized);
            // A column with an auto-filter value that comes or goes changes the filter.
            if(Filter != null && ActualFilterString != (Filter.ActualFilterExpression?.ToString() ?? string.Empty))
                Filter.OnAutoFilterValueChanged();
            UpdateVisibleColumns();
        }
        /// <summary>
        /// The changed property's name picks the narrowest refresh: placement properties recompute
        /// the visible columns and redraw rows and summaries, SortOrder goes to the sorting
        /// manager, AutoFilterValue to the filter, header text and color to the headers, size and
        /// span to the column layout, and any other property redraws the rows.
        /// </summary>
        internal void OnColumnPropertyChanged(GridColumn column, string propertyName) {
            switch(propertyName) {
                case nameof(GridColumn.FieldName):
                case nameof(GridColumn.IsVisible):
                case nameof(GridColumn.FixedStyle):
                case nameof(GridColumn.Row):
                case nameof(GridColumn.Column):
                    UpdateVisibleColumns();
                    GridView?.UpdateRows();
                    UpdateTotalSummaryPanel();
                    break;
                case nameof(GridColumn.SortOrder):
                    SortingColumnManager.OnColumnSortOrderChanged(column, IsInitialized);
                    break;
                case nameof(GridColumn.AutoFilterValue):
                    Filter.OnAutoFilterValueChanged();
                    break;
                case nameof(GridColumn.Caption):
                case nameof(GridColumn.HeaderBackgroundColor):
                    UpdateColumnHeaderSettings();
                    break;
                case nameof(GridColumn.Width):
                case nameof(GridColumn.RowSpan):
                case nameof(GridColumn.ColumnSpan):
                    GridView?.UpdateColumnLayout();
                    break;
                default:
                    GridView?.UpdateRows();
                    break;
            }
        }
        void OnAutoGenerateColumnsModeChanged() {
            // The generated columns are dropped before the visible columns are recomputed, so the
            // new list does not keep columns made under the old mode.
            ResetAutoGeneratedColumns();
            UpdateVisibleColumns();
        }
        /// <summary>No column is grouped (the grid does not group rows), so every column has a header.</summary>
        bool IsColumnVisibleInHeaders(GridColumn column) => true;

        void OnDataChanged() {
            // Changes made while updates are locked are not queued; EndUpdate instead rebuilds the
            // whole view once.
            if(updateLockCount > 0) return;
            GridView?.UpdateRows();
            UpdateTotalSummaryPanel();
        }
        /// <summary>Changes made between BeginUpdate and the last EndUpdate redraw the grid once, at EndUpdate.</summary>
        public void BeginUpdate() => updateLockCount++;
        public void EndUpdate() {
            // For example, two BeginUpdate calls give a count of 2: the first EndUpdate lowers it
            // to 1 and returns, and the second lowers it to 0 and rebuilds. An EndUpdate with the
            // count at 0 returns without going negative.
            if(updateLockCount == 0 || --updateLockCount > 0) return;
            GridView?.Rebuild();
            UpdateTotalSummaryPanel();
        }

        #region rows
        /// <summary>The number of rows shown, after filtering.</summary>
        public int VisibleRowCount => data.RowCount;
        /// <summary>The handle of the row showing the source item at sourceIndex; InvalidRowHandle when it is filtered out.</summary>
        public int GetRowHandle(int sourceIndex) => data.GetRowHandle(sourceIndex);
        public int GetRowSourceIndex(int rowHandle) => data.GetSourceIndex(rowHandle);
        public object GetRowItem(int rowHandle) => data.GetRow(rowHandle);
        public object GetRowItemBySourceIndex(int sourceIndex) => data.GetRowBySourceIndex(sourceIndex);
        /// <summary>Rows are shown in handle order, so a data row's visible index is its handle.</summary>
        public int GetRowHandleByVisibleIndex(int visibleIndex) {
            // -2 maps to the auto-filter row only while that row is shown; otherwise -2, like any
            // index the data controller rejects, gives InvalidRowHandle.
            if(visibleIndex == AutoFilterRowVisibleIndex && ShowAutoFilterRow)
                return AutoFilterRowHandle;
            return data.IsValidRowHandle(visibleIndex) ? visibleIndex : InvalidRowHandle;
        }
        /// <summary>
        /// Unlike the reverse method, a handle that is not shown gives -1, not InvalidRowHandle.
        /// </summary>
        public int GetRowVisibleIndex(int rowHandle) {
            if(rowHandle == AutoFilterRowHandle && ShowAutoFilterRow)
                return AutoFilterRowVisibleIndex;
            return data.IsValidRowHandle(rowHandle) ? rowHandle : -1;
        }
        /// <summary>
        /// Every FindRowHandle overload turns its search into a predicate for data.FindRowHandle:
        /// equality with the item, equality of a field's value read by reflection, or the caller's
        /// own predicate.
        /// </summary>
        public int FindRowHandle(object item) => data.FindRowHandle(x => Equals(x, item));
        /// <summary>
        /// The static Equals handles nulls, so a null value matches rows whose field value is null.
        /// </summary>
        public int FindRowHandle(string fieldName, object value) => data.FindRowHandle(x => Equals(ReflectionUtils.GetPropertyValue(x, fieldName), value));
        public int FindRowHandle(Predicate<object> predicate) => data.FindRowHandle(predicate);
        public object GetCellValue(int rowHandle, string fieldName) => data.GetCellValue(rowHandle, fieldName);
        /// <summary>The text the cell shows: the value by its column's DisplayFormat, as CustomCellDisplayText leaves it.</summary>
        public string GetCellDisplayText(int rowHandle, string fieldName) => GetCellDisplayText(GetCellValue(rowHandle, fieldName), rowHandle, Columns[fieldName]);
        /// <summary>
        /// A field with no column in Columns is formatted by DisplayFormatHelper alone, without
        /// CustomCellDisplayText; otherwise the column's text goes through that event, which may
        /// replace it.
        /// </summary>
        string GetCellDisplayText(object value, int rowHandle, GridColumn column) {
            if(column == null)
                return DisplayFormatHelper.Format(null, value);
            return RaiseCustomCellDisplayText(column, rowHandle, value, column.GetDisplayText(value));
        }
        /// <summary>The rows are not grouped: there are no group rows and so no group texts.</summary>
        public string GetGroupDisplayText(int groupRowHandle) => null;
        /// <summary>
        /// With raiseEvents false the method changes nothing; with true, a group row raises
        /// Expanding, and Expanded follows only if Expanding allows it. CollapseGroupRow follows
        /// the same pattern.
        /// </summary>
        internal void ExpandGroupRow(int rowHandle, bool raiseEvents) {
            if(!data.IsGroupRow(rowHandle) || raiseEvents && !RaiseGroupExpanding(rowHandle)) return;
            if(raiseEvents) RaiseGroupExpanded(rowHandle);
        }
        internal void CollapseGroupRow(int rowHandle, bool raiseEvents) {
            if(!data.IsGroupRow(rowHandle) || raiseEvents && !RaiseGroupCollapsing(rowHandle)) return;
            if(raiseEvents) RaiseGroupCollapsed(rowHandle);
        }
        public void ScrollToRow(int rowHandle) {
            int visibleIndex = GetRowVisibleIndex(rowHandle);
            // Both -1 (not shown) and -2 (the auto-filter row) fail this test, so neither scrolls
            // the view.
            if(visibleIndex >= 0)
                GridView?.ScrollToRow(visibleIndex);
        }
        /// <summary>Redraws the row from its item, and the total summaries.</summary>
        public void RefreshRow(int rowHandle) {
            GridView?.UpdateRow(rowHandle);
            UpdateTotalSummaryPanel();
        }
        /// <summary>Reads every item again: filters, sorts and redraws.</summary>
        public void RefreshData() => data.Refresh();
        /// <summary>Removes the row's item from the source list (a list that can remove items).</summary>
        public void DeleteRow(int rowHandle) {
            // An editor open on the row is closed without saving first, so no value is written
            // into an item that is being removed.
            if(IsEditing && EditRowHandle == rowHandle)
                CloseEditor(saveChanges: false);
            data.DeleteRow(rowHandle);
        }
        /// <summary>Moves the row's item in the source list to the place of the other row's item.</summary>
        public void MoveRow(int fromRowHandle, int toRowHandle, Action completion = null) {
            // The completion runs only when data.MoveRow reports that it moved the item.
            if(data.MoveRow(fromRowHandle, toRowHandle))
                completion?.Invoke();
        }
        #endregion

        #region detail forms
        /// <summary>Opens the row's detail form (DetailFormTemplate, else DetailFormPage) over the page.</summary>
        public void ShowDetailForm(int rowHandle, bool animated = true) => detailForms.Show(GetRowItem(rowHandle), DetailFormType.View, animated);
        /// <summary>Opens the row's edit form (DetailEditFormTemplate, else DetailEditFormPage); its Save writes the values into the item.</summary>
        public void ShowDetailEditForm(int rowHandle, bool animated = true) => detailForms.Show(GetRowItem(rowHandle), DetailFormType.Edit, animated);
        /// <summary>Opens the edit form over a new item (DetailNewItemFormTemplate, else DetailEditFormPage); its Save adds the item to ItemsSource.</summary>
        public void ShowDetailNewItemForm(bool animated = true) => detailForms.Show(null, DetailFormType.New, animated);
        /// <summary>Opens the filtering form (FilteringUITemplate's content) over the page, in a bottom sheet.</summary>
        public void ShowFilteringUIForm() => (filteringForm ??= DataControlForms.CreateFilteringUIForm(this)).Show();

        /// <summary>The grid's detail forms, through its CreateDetailFormViewModel, DetailFormShowing and ValidateAndSave.</summary>
        sealed class DetailForms : DetailFormOwner {
            readonly DataGridView grid;
            public DetailForms(DataGridView grid) : base(grid) {
                this.grid = grid;
            }
            protected override IEnumerable ItemsSource => grid.ItemsSource;
            protected override Page CreatePage(DetailFormType type) {
                // Any type other than View or Edit takes the new-item template.
                var template = type switch { DetailFormType.View => grid.DetailFormTemplate, DetailFormType.Edit => grid.DetailEditFormTemplate, _ => grid.DetailNewItemFormTemplate };
                // No template, or a template whose content is not a Page, falls back to the base
                // class's default page for that form type.
                return template?.CreateContent() as Page ?? base.CreatePage(type);
            }
            protected override DetailFormViewModelBase RaiseCreateDetailFormViewModel(object item, DetailFormType type) => grid.RaiseCreateDetailFormViewModel(item, type);
            protected override bool RaiseDetailFormShowing(Page page, DetailFormViewModelBase viewModel, DetailFormType type) => grid.RaiseDetailFormShowing(page, viewModel, type);
            protected override ValidateItemEventArgs RaiseValidateAndSave(object item, int sourceIndex, object context, DataChangeType type, Action update) =>
                grid.RaiseValidateAndSave(item, sourceIndex, context, type, update);
            protected override void Refresh() => grid.RefreshData();
        }
        #endregion

        #region total summaries
        internal void UpdateTotalSummaryPanel() => GridView?.UpdateTotalSummary();
        /// <summary>Auto shows the panel when there are total summaries.</summary>
        internal bool IsTotalSummaryVisible => TotalSummaryVisibility == VisibilityState.Always || TotalSummaryVisibility == VisibilityState.Auto && TotalSummaries.Count > 0;
        internal object GetTotalSummaryValue(GridColumnSummary summary) => data.GetTotalSummaryValue(summary);
        /// <summary>The texts of the column's field's summaries, joined with ", ".</summary>
        internal string GetTotalSummaryText(GridColumn column) =>
            string.Join(", ", TotalSummaries.Where(s => s.FieldName == column.FieldName && s.Type != DataSummaryType.None).Select(s => s.GetDisplayText(GetTotalSummaryValue(s))));
        #endregion

        #region selection
        void OnSelectedRowHandleChanged(int rowHandle) {
            // Before the handler arrives, the property keeps the new value but nothing is passed
            // on to the data or the view.
            if(IsInitialized) selectionStrategy.OnSelectedRowHandleChanged(rowHandle);
        }
        void OnSelectedItemChanged(object item) {
            if(IsInitialized) selectionStrategy.OnSelectedItemChanged(item);
        }
        /// <summary>
        /// The row selection as the selection mode allows it. A change of SelectedRowHandle or
        /// SelectedItem is carried to the other, to the data and to the native view, and raises
        /// SelectionChanged once.
        /// </summary>
        abstract class SelectionStrategyBase {
            protected SelectionStrategyBase(DataGridView grid) {
                Grid = grid;
            }
            protected DataGridView Grid { get; }
            /// <summary>A row chosen by the user.</summary>
            public abstract void SetSelectedRowHandle(int rowHandle);
            /// <summary>
            /// The order: the data takes the handle, SelectedItem follows it, the native view moves
            /// its focused row, and SelectionChanged is raised last, so its handlers see all of
            /// them agree.
            /// </summary>
            public void OnSelectedRowHandleChanged(int rowHandle) {
                Grid.data.SelectedRowHandle = rowHandle;
                Grid.UpdateSelectedItem();
                Grid.UpdateFocusedRowIndex();
                Grid.RaiseSelectionChanged();
            }
            /// <summary>Selects the item's row; an item the grid does not show clears the selection.</summary>
            public void OnSelectedItemChanged(object item) {
                // A null item gives InvalidRowHandle. Setting a different handle goes through
                // OnSelectedRowHandleChanged, which also updates SelectedItem.
                int rowHandle = item == null ? DataGridView.InvalidRowHandle : Grid.FindRowHandle(item);
                if(rowHandle != Grid.SelectedRowHandle)
                    Grid.SelectedRowHandle = rowHandle;
                else if(!ReferenceEquals(Grid.GetRowItem(rowHandle), item))
                    Grid.UpdateSelectedItem();
            }
            /// <summary>No row is selected, or the first one when AllowInitiallySelectedRow.</summary>
            public void ResetSelection() {
                // GetRowHandleByVisibleIndex(0) is the first row shown, after filtering and
                // sorting.
                Grid.SelectedRowHandle = Grid.AllowInitiallySelectedRow && Grid.VisibleRowCount > 0 ? Grid.GetRowHandleByVisibleIndex(0) : DataGridView.InvalidRowHandle;
            }
        }
        /// <summary>
        /// Only user taps are ignored in this mode; SelectedRowHandle set from code still goes
        /// through the base class's OnSelectedRowHandleChanged.
        /// </summary>
        class SelectionStrategyNone : SelectionStrategyBase {
            public SelectionStrategyNone(DataGridView grid) : base(grid) { }
            public override void SetSelectedRowHandle(int rowHandle) { }
        }
        class SelectionStrategySingle : SelectionStrategyBase {
            public SelectionStrategySingle(DataGridView grid) : base(grid) { }
            public override void SetSelectedRowHandle(int rowHandle) {
                Grid.SelectedRowHandle = rowHandle;
            }
        }
        #endregion

        #region editing
        /// <summary>
        /// Opens the column's editor in the cell, after closing the one open (when it saves). A
        /// read-only column or grid, or an EditorShowing handler, keeps the cell from editing; the
        /// auto-filter row edits the column's AutoFilterValue.
        /// </summary>
        void OpenInplaceEditor(CellIndex cellIndex) {
            // If the open editor cannot save, because of a validation or conversion error, that
            // editor stays open and no new one is opened.
            if(!CloseEditor(saveChanges: true))
                return;
            var column = GetColumnByCellIndex(cellIndex);
            bool isAutoFilterRow = cellIndex.RowHandle == AutoFilterRowHandle;
            // The auto-filter row is not a data row, so it skips the read-only and valid-handle
            // checks that data cells must pass.
            if(column == null || !isAutoFilterRow && (column.IsActuallyReadOnly || !data.IsValidRowHandle(cellIndex.RowHandle)))
                return;
            if(!RaiseEditorShowing(cellIndex.RowHandle, column.FieldName))
                return;
            // The auto-filter row has no item, and its editor starts from the column's current
            // AutoFilterValue.
            object item = isAutoFilterRow ? null : GetRowItem(cellIndex.RowHandle);
            object value = isAutoFilterRow ? column.AutoFilterValue : GetCellValue(cellIndex.RowHandle, column.FieldName);
            // The edit fields are filled before IsEditing becomes true, so anything reacting to
            // IsEditing already finds the column, row, item and editor set.
            currentEditRowViewModel = new EditRowViewModel(cellIndex, column, item, value);
            EditColumn = column;
            EditRowHandle = cellIndex.RowHandle;
            EditItem = item;
            Editor = column.CreateEditor(currentEditRowViewModel);
            IsEditing = true;
            // Redrawing the row lets the cell show the editor in place of its value.
            GridView?.UpdateRow(cellIndex.RowHandle);
            RaiseEditorShown(value);
        }
        /// <summary>
        /// Closes the open editor. When saving a changed value, ValidateCell may reject it, and so
        /// may the item's property when the value does not convert to its type: the error goes to
        /// ValidationError, the editor stays open and false is returned.
        /// </summary>
        internal bool CloseEditor(bool saveChanges) {
            if(!IsEditing)
                return true;
            var edit = currentEditRowViewModel;
            int rowHandle = edit.CellIndex.RowHandle;
            // With saveChanges false, or an unchanged value, the method goes straight to closing,
            // without validation.
            if(saveChanges && edit.IsValueChanged) {
                if(rowHandle == AutoFilterRowHandle) {
                    // Empty text clears the auto-filter, stored as null; any other value,
                    // including a non-string one, becomes the new AutoFilterValue.
                    edit.Column.AutoFilterValue = edit.Value as string == string.Empty ? null : edit.Value;
                } else {
                    // A non-null text from the ValidateCell handler rejects the value before
                    // anything is written.
                    string error = RaiseValidateCell(edit.Value, edit.OldValue, edit.Item, edit.Column.FieldName, rowHandle);
                    if(error == null) {
                        try {
                            data.SetCellValue(rowHandle, edit.Column.FieldName, edit.Value);
                        } catch(Exception e) when(e is FormatException or ArgumentException or InvalidCastException or OverflowException or NotSupportedException) {
                            error = e.Message;
                        }
                    }
                    if(error != null) {
                        RaiseValidationError(error);
                        // The edit fields are left untouched, so the editor stays open with the
                        // rejected value.
                        return false;
                    }
                }
            }
            // The row handle was read before these fields are cleared, so the right row can still
            // be redrawn without its editor.
            currentEditRowViewModel = null;
            IsEditing = false;
            Editor = null;
            EditColumn = null;
            EditItem = null;
            EditRowHandle = InvalidRowHandle;
            GridView?.UpdateRow(rowHandle);
            return true;
        }
        #endregion

        #region filtering
        /// <summary>Drops the filter expression and every column's auto-filter value.</summary>
        public void ClearFilter() {
            // The auto-filter values are cleared before FilterExpression, so every column is
            // emptied before the expression is dropped.
            foreach(var column in Columns)
                column.AutoFilterValue = null;
            FilterExpression = null;
        }
        FilteringColumn CreateFilteringColumn(string fieldName, Func<GridColumn> getColumn) =>
            new FilteringColumn(fieldName, getColumn, value => GetDisplayOrValueText(value, InvalidRowHandle, getColumn()));
        #endregion

        #region interfaces
        BindableObject IFilteringUIFormOwner.DataControl => this;
        PickerShowMode IFilteringUIFormOwner.PickerShowMode => FilteringUIShowMode;
        /// <summary>The grid has no theme of its own: its filtering form looks as the core theme says.</summary>
        IPickerContainerActualAppearance IFilteringUIFormOwner.ActualAppearance => filteringFormAppearance ??= new FilteringUIFormActualAppearance(this);
        bool IFilteringUIFormOwner.RaiseFilteringUIFormShowing(FilteringUIFormViewModel viewModel) => RaiseFilteringUIFormShowing(viewModel);
        /// <summary>
        /// The data controller applies the grid's custom row filter only when HasUserFilter is set,
        /// and calls back into the grid's events for filtering, sorting, unbound values and
        /// summaries.
        /// </summary>
        bool IGridDataOwner.HasCustomRowFilter => HasUserFilter;
        bool IGridDataOwner.RaiseCustomRowFilter(int sourceIndex, object item, bool visible) => RaiseCustomRowFilter(sourceIndex, item, visible);
        int? IGridDataOwner.RaiseCustomSort(GridColumn column, int sourceIndex1, int sourceIndex2, object value1, object value2) => RaiseCustomColumnSort(column, sourceIndex1, sourceIndex2, value1, value2);
        /// <summary>
        /// Unbound values are read and written through the CustomUnboundColumnData event; reading
        /// passes null as the starting value.
        /// </summary>
        object IGridDataOwner.GetUnboundValue(string fieldName, int sourceIndex) => RaiseGetCustomUnboundColumnData(fieldName, sourceIndex, null);
        void IGridDataOwner.SetUnboundValue(string fieldName, int sourceIndex, object value) => RaiseSetCustomUnboundColumnData(fieldName, sourceIndex, value);
        void IGridDataOwner.RaiseCustomSummary(DevExpress.Data.CustomSummaryEventArgs e) => RaiseCustomSummary(e);

        int IGridDataProvider.VisibleRowCount => VisibleRowCount;
        IList<GridColumn> IGridDataProvider.VisibleColumns => VisibleColumns;
        string IGridDataProvider.GetTotalSummaryText(GridColumn column) => GetTotalSummaryText(column);
        /// <summary>
        /// Swipe items are looked up by visible index and by side, through the swipe item
        /// controller.
        /// </summary>
        IList<SwipeItem> IGridDataProvider.GetSwipeItems(int visibleIndex, bool isStart) => swipeItemController.GetSwipeItems(visibleIndex, isStart);
        void IGridDataProvider.TapSwipeItem(int visibleIndex, bool isStart, int index) => swipeItemController.Tap(visibleIndex, isStart, index);
        CellData ICellDataProvider.UpdateOrCreateCellData(int visibleIndex, string fieldName, object reuseCellData) => UpdateOrCreateCellData(visibleIndex, fieldName, reuseCellData);

        /// <summary>Appearance objects and theme changes redraw the native view through InvalidateView.</summary>
        void IAppearanceOwner.OnAppearanceChanged(bool isThemeChanged) {
            // A new args object is made for each call, carrying whether the theme changed, so the
            // native view can tell a theme switch from a change to a single appearance.
            InvalidateView?.Invoke(this, new DXViewInvalidateEventArgs(isThemeChanged));
        }
        #endregion
    }
}
