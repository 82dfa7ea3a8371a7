/*
 * Keeps the items of ItemsSource in a list data provider and shows them by visible index through a
 * data adapter, which the native list of the handler reads. FilterString, the filtering form's
 * filter, SortDescriptions and GroupDescription become the provider's filter and rules, and each
 * change ends in a rebuild of the native view. The handler passes its native list in through
 * SetNativeView. The native side then calls the internal methods by visible index, and these turn
 * indexes into item handles before they raise the public events. Selection lives in a selection
 * controller, which hears of every source, filter, sort, group and collapse change before the view
 * rebuilds. Nested helpers route the detail-form and filtering-form hooks to this view's events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Input;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.Maui.CollectionView.Internal;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.CollectionView {
    /// <summary>
    /// A list of the items of ItemsSource, filtered (FilterString), sorted (SortDescriptions) and grouped
    /// (GroupDescription), shown through item templates by the native list of its handler, with single or multiple
    /// selection, drag and drop, swipe items, pull-to-refresh and load-more.
    /// </summary>
    public class DXCollectionView : View, IDXViewController, IAppearanceOwner, IFilteringUIFormOwner {
        /// <summary>
        /// Builds the bindable properties below from property lambdas; a WhenChanged hook runs when
        /// the property's value changes.
        /// </summary>
        static readonly BindableRegistrar<DXCollectionView> registrar = BindableRegistrar.New<DXCollectionView>();

        /// <summary>
        /// A new source resets the provider, the sort and group rules and the selection, in that
        /// order (see OnItemsSourceChanged).
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty = registrar.Create(it => it.ItemsSource).WhenChanged(it => it.OnItemsSourceChanged()).AsProperty();
        /// <summary>
        /// Template changes call Rebuild because GetTemplate picks a template per row, while
        /// DisplayMember and DisplayFormat below only call UpdateItems.
        /// </summary>
        public static readonly BindableProperty ItemTemplateProperty = registrar.Create(it => it.ItemTemplate).WhenChanged(it => it.Rebuild()).AsProperty();
        public static readonly BindableProperty SelectedItemTemplateProperty = registrar.Create(it => it.SelectedItemTemplate).WhenChanged(it => it.Rebuild()).AsProperty();
        public static readonly BindableProperty GroupHeaderTemplateProperty = registrar.Create(it => it.GroupHeaderTemplate).WhenChanged(it => it.Rebuild()).AsProperty();
        public static readonly BindableProperty DisplayMemberProperty = registrar.Create(it => it.DisplayMember).WhenChanged(it => it.UpdateItems()).AsProperty();
        public static readonly BindableProperty DisplayFormatProperty = registrar.Create(it => it.DisplayFormat).WhenChanged(it => it.UpdateItems()).AsProperty();
        public static readonly BindableProperty FilterStringProperty = registrar.Create(it => it.FilterString).WhenChanged(it => it.OnFilterChanged()).AsProperty();
        public static readonly BindableProperty GroupDescriptionProperty = registrar.Create(it => it.GroupDescription).WhenChanged((it, o, n) => it.OnGroupDescriptionChanged(o, n)).AsProperty();
        /// <summary>
        /// With the default None, ItemTap never selects, so a tap only raises Tap until a mode is
        /// set.
        /// </summary>
        public static readonly BindableProperty SelectionModeProperty = registrar.Create(it => it.SelectionMode).WithDefaultValue(SelectionMode.None).WhenChanged(it => it.selectionController.OnSelectionModeChanged()).AsProperty();
        public static readonly BindableProperty SelectedItemProperty = registrar.Create(it => it.SelectedItem).WithDefaultBinding().WhenChanged(it => it.selectionController.OnSelectedItemChanged()).AsProperty();
        /// <summary>
        /// Both the old and the new list reach the selection controller, so it can act on each of
        /// them when the list object is replaced.
        /// </summary>
        public static readonly BindableProperty SelectedItemsProperty = registrar.Create(it => it.SelectedItems).WithDefaultBinding().WhenChanged((it, o, n) => it.selectionController.OnSelectedItemsChanged(o, n)).AsProperty();
        public static readonly BindableProperty AllowDeselectSingleItemProperty = registrar.Create(it => it.AllowDeselectSingleItem).AsProperty();
        public static readonly BindableProperty AllowDragDropItemsProperty = registrar.Create(it => it.AllowDragDropItems).AsProperty();
        public static readonly BindableProperty AllowDragDropSortedItemsProperty = registrar.Create(it => it.AllowDragDropSortedItems).AsProperty();
        public static readonly BindableProperty AllowCascadeUpdateProperty = registrar.Create(it => it.AllowCascadeUpdate).WithDefaultValue(DXCollectionViewTestInitializer.AllowCascadeUpdateDefaultValue).AsProperty();
        public static readonly BindableProperty OrientationProperty = registrar.Create(it => it.Orientation).AsProperty();
        public static readonly BindableProperty ReduceSizeToContentProperty = registrar.Create(it => it.ReduceSizeToContent).AsProperty();
        public static readonly BindableProperty MinItemSizeProperty = registrar.Create(it => it.MinItemSize).AsProperty();
        public static readonly BindableProperty ItemSizeProperty = registrar.Create(it => it.ItemSize).WithDefaultValue(-1d).AsProperty();
        public static readonly BindableProperty ItemSpacingProperty = registrar.Create(it => it.ItemSpacing).AsProperty();
        public static readonly BindableProperty MinGroupHeaderSizeProperty = registrar.Create(it => it.MinGroupHeaderSize).AsProperty();
        public static readonly BindableProperty GroupHeaderSizeProperty = registrar.Create(it => it.GroupHeaderSize).WithDefaultValue(-1d).AsProperty();
        public static readonly BindableProperty IndicatorColorProperty = registrar.Create(it => it.IndicatorColor).AsProperty();
        public static readonly BindableProperty IsPullToRefreshEnabledProperty = registrar.Create(it => it.IsPullToRefreshEnabled).AsProperty();
        public static readonly BindableProperty PullToRefreshCommandProperty = registrar.Create(it => it.PullToRefreshCommand).AsProperty();
        public static readonly BindableProperty IsLoadMoreEnabledProperty = registrar.Create(it => it.IsLoadMoreEnabled).AsProperty();
        public static readonly BindableProperty LoadMoreCommandProperty = registrar.Create(it => it.LoadMoreCommand).AsProperty();
        /// <summary>
        /// Within this class it is only ever set to true, by StartPullToRefresh and StartLoadMore.
        /// </summary>
        public static readonly BindableProperty IsRefreshingProperty = registrar.Create(it => it.IsRefreshing).WithDefaultBinding().AsProperty();
        public static readonly BindableProperty IsScrollBarVisibleProperty = registrar.Create(it => it.IsScrollBarVisible).WithDefaultValue(true).AsProperty();
        /// <summary>
        /// The three appearance properties share OnAppearanceObjectChanged, which detaches the old
        /// object and attaches the new one to this view.
        /// </summary>
        public static readonly BindableProperty ItemAppearanceProperty = registrar.Create(it => it.ItemAppearance).WhenChanged((it, o, n) => it.OnAppearanceObjectChanged(o, n)).AsProperty();
        public static readonly BindableProperty SelectedItemAppearanceProperty = registrar.Create(it => it.SelectedItemAppearance).WhenChanged((it, o, n) => it.OnAppearanceObjectChanged(o, n)).AsProperty();
        public static readonly BindableProperty FilteringUITemplateProperty = registrar.Create(it => it.FilteringUITemplate).AsProperty();
        public static readonly BindableProperty GroupItemAppearanceProperty = registrar.Create(it => it.GroupItemAppearance).WhenChanged((it, o, n) => it.OnAppearanceObjectChanged(o, n)).AsProperty();

        /// <summary>
        /// Registers the handler that maps this view to its native list; it runs once, before the
        /// type is first used.
        /// </summary>
        static DXCollectionView() {
            DevExpressHandlers.TryAddHandler<DXCollectionView, DXCollectionViewHandler>();
        }
        /// <summary>
        /// Has an empty body: calling it only makes the runtime run the static constructor, and
        /// with it the handler registration.
        /// </summary>
        internal static void Init() { }

        readonly DXCollectionViewSelectionController selectionController;
        /// <summary>
        /// Used by GetTemplate when ItemTemplate is null, and for a selected row when
        /// SelectedItemTemplate is null as well.
        /// </summary>
        readonly DataTemplate defaultItemTemplate = new DataTemplate(typeof(DataItemView));
        /// <summary>
        /// Used by GetTemplate for group rows when GroupHeaderTemplate is null.
        /// </summary>
        readonly DataTemplate defaultGroupHeaderTemplate = new DataTemplate(typeof(GroupItemView));
        /// <summary>
        /// Null until the handler calls SetNativeView. Every use goes through ?. so that data,
        /// filter and selection changes still work without a native list.
        /// </summary>
        NativeViewWrapper nativeView;
        readonly DetailForms detailForms;
        /// <summary>
        /// Created on the first ShowFilteringUIForm call and reused on later calls.
        /// </summary>
        IFilteringUIContentContainerController filteringForm;
        /// <summary>
        /// The filtering form's filter, written only through FilteringClient; OnFilterChanged joins
        /// it with FilterString.
        /// </summary>
        CriteriaOperator filterExpression;

        /// <summary>
        /// The order matters: the selection controller must exist before the sort handlers are
        /// attached, because UpdateDataRules calls into it. The adapter wraps the provider that the
        /// Changed handler is hooked to.
        /// </summary>
        public DXCollectionView() {
            ActualAppearance = new DXCollectionViewActualAppearance(this);
            DataController = new ListDataProvider();
            DataController.Changed += OnDataChanged;
            DataAdapter = new ListViewDataAdapter(DataController, this);
            selectionController = new DXCollectionViewSelectionController(this, OnSelectionChanged);
            SortDescriptions = new SortDescriptionCollection();
            // Adding, removing or replacing a sort description, and editing one in place, both
            // recompute the rules.
            SortDescriptions.CollectionChanged += (s, e) => UpdateDataRules();
            SortDescriptions.SortDescriptionPropertyChanged += (s, e) => UpdateDataRules();
            detailForms = new DetailForms(this);
            FilteringContext = new FilteringUIContext(new FilteringClient(this));
            Commands = new DXCollectionViewCommands(this);
        }

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public DataTemplate SelectedItemTemplate { get => (DataTemplate)GetValue(SelectedItemTemplateProperty); set => SetValue(SelectedItemTemplateProperty, value); }
        public DataTemplate GroupHeaderTemplate { get => (DataTemplate)GetValue(GroupHeaderTemplateProperty); set => SetValue(GroupHeaderTemplateProperty, value); }
        public string DisplayMember { get => (string)GetValue(DisplayMemberProperty); set => SetValue(DisplayMemberProperty, value); }
        public string DisplayFormat { get => (string)GetValue(DisplayFormatProperty); set => SetValue(DisplayFormatProperty, value); }
        /// <summary>Shows only the items that meet the filter; the form Contains([Field], 'text') is supported (text compared without case).</summary>
        public string FilterString { get => (string)GetValue(FilterStringProperty); set => SetValue(FilterStringProperty, value); }
        public GroupDescription GroupDescription { get => (GroupDescription)GetValue(GroupDescriptionProperty); set => SetValue(GroupDescriptionProperty, value); }
        /// <summary>
        /// Has no setter: callers edit this one collection, and the handlers from the constructor
        /// pick up the changes.
        /// </summary>
        public SortDescriptionCollection SortDescriptions { get; }
        public SelectionMode SelectionMode { get => (SelectionMode)GetValue(SelectionModeProperty); set => SetValue(SelectionModeProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public IList SelectedItems { get => (IList)GetValue(SelectedItemsProperty); set => SetValue(SelectedItemsProperty, value); }
        /// <summary>Visible indexes of the selected items.</summary>
        public IReadOnlyCollection<int> SelectedIndexes => selectionController.SelectedIndexes;
        public bool AllowDeselectSingleItem { get => (bool)GetValue(AllowDeselectSingleItemProperty); set => SetValue(AllowDeselectSingleItemProperty, value); }
        public bool AllowDragDropItems { get => (bool)GetValue(AllowDragDropItemsProperty); set => SetValue(AllowDragDropItemsProperty, value); }
        public bool AllowDragDropSortedItems { get => (bool)GetValue(AllowDragDropSortedItemsProperty); set => SetValue(AllowDragDropSortedItemsProperty, value); }
        public bool AllowCascadeUpdate { get => (bool)GetValue(AllowCascadeUpdateProperty); set => SetValue(AllowCascadeUpdateProperty, value); }
        public LayoutOrientation Orientation { get => (LayoutOrientation)GetValue(OrientationProperty); set => SetValue(OrientationProperty, value); }
        public bool ReduceSizeToContent { get => (bool)GetValue(ReduceSizeToContentProperty); set => SetValue(ReduceSizeToContentProperty, value); }
        public double MinItemSize { get => (double)GetValue(MinItemSizeProperty); set => SetValue(MinItemSizeProperty, value); }
        public double ItemSize { get => (double)GetValue(ItemSizeProperty); set => SetValue(ItemSizeProperty, value); }
        public double ItemSpacing { get => (double)GetValue(ItemSpacingProperty); set => SetValue(ItemSpacingProperty, value); }
        public double MinGroupHeaderSize { get => (double)GetValue(MinGroupHeaderSizeProperty); set => SetValue(MinGroupHeaderSizeProperty, value); }
        public double GroupHeaderSize { get => (double)GetValue(GroupHeaderSizeProperty); set => SetValue(GroupHeaderSizeProperty, value); }
        public Color IndicatorColor { get => (Color)GetValue(IndicatorColorProperty); set => SetValue(IndicatorColorProperty, value); }
        public bool IsPullToRefreshEnabled { get => (bool)GetValue(IsPullToRefreshEnabledProperty); set => SetValue(IsPullToRefreshEnabledProperty, value); }
        public ICommand PullToRefreshCommand { get => (ICommand)GetValue(PullToRefreshCommandProperty); set => SetValue(PullToRefreshCommandProperty, value); }
        public bool IsLoadMoreEnabled { get => (bool)GetValue(IsLoadMoreEnabledProperty); set => SetValue(IsLoadMoreEnabledProperty, value); }
        public ICommand LoadMoreCommand { get => (ICommand)GetValue(LoadMoreCommandProperty); set => SetValue(LoadMoreCommandProperty, value); }
        public bool IsRefreshing { get => (bool)GetValue(IsRefreshingProperty); set => SetValue(IsRefreshingProperty, value); }
        public bool IsScrollBarVisible { get => (bool)GetValue(IsScrollBarVisibleProperty); set => SetValue(IsScrollBarVisibleProperty, value); }
        public CollectionViewItemAppearance ItemAppearance { get => (CollectionViewItemAppearance)GetValue(ItemAppearanceProperty); set => SetValue(ItemAppearanceProperty, value); }
        public CollectionViewSelectedItemAppearance SelectedItemAppearance { get => (CollectionViewSelectedItemAppearance)GetValue(SelectedItemAppearanceProperty); set => SetValue(SelectedItemAppearanceProperty, value); }
        public CollectionViewGroupItemAppearance GroupItemAppearance { get => (CollectionViewGroupItemAppearance)GetValue(GroupItemAppearanceProperty); set => SetValue(GroupItemAppearanceProperty, value); }
        public DXCollectionViewActualAppearance ActualAppearance { get; }
        /// <summary>The filter items of the filtering form and the filter they set (besides FilterString) reach the view through it.</summary>
        public FilteringUIContext FilteringContext { get; }
        /// <summary>The content of the filtering form: filter items, which filter through FilteringContext.</summary>
        public DataTemplate FilteringUITemplate { get => (DataTemplate)GetValue(FilteringUITemplateProperty); set => SetValue(FilteringUITemplateProperty, value); }
        /// <summary>The forms as commands to bind to: ShowDetailForm and ShowDetailEditForm take the item, ShowDetailNewItemForm nothing.</summary>
        public DXCollectionViewCommands Commands { get; }

        /// <summary>
        /// Owns the source list, filter, sort, grouping and collapse state, and addresses rows by
        /// item handle.
        /// </summary>
        internal ListDataProvider DataController { get; }
        /// <summary>
        /// Turns visible indexes into rows and handles for the native list, drag and drop, and
        /// selection.
        /// </summary>
        internal IListViewDataAdapter DataAdapter { get; }

        public event EventHandler<CollectionViewSelectionChangedEventArgs> SelectionChanged;
        public event EventHandler<CollectionViewGestureEventArgs> Tap;
        public event EventHandler<CollectionViewGestureEventArgs> TapConfirmed;
        public event EventHandler<CollectionViewGestureEventArgs> DoubleTap;
        public event EventHandler<CollectionViewGestureEventArgs> LongPress;
        public event EventHandler<DragItemEventArgs> DragItem;
        public event EventHandler<DropItemEventArgs> DropItem;
        public event EventHandler<CompleteItemDragDropEventArgs> CompleteItemDragDrop;
        public event EventHandler<DXCollectionViewScrolledEventArgs> Scrolled;
        public event EventHandler<SwipeItemShowingEventArgs> SwipeItemShowing;
        public event EventHandler<DXViewInvalidateEventArgs> InvalidateView;
        public event EventHandler<CreateDetailFormViewModelEventArgs> CreateDetailFormViewModel;
        public event EventHandler<DetailFormShowingEventArgs> DetailFormShowing;
        public event EventHandler<ValidateItemEventArgs> ValidateAndSave;
        public event EventHandler<FilteringUIFormShowingEventArgs> FilteringUIFormShowing;

        /// <summary>
        /// Reads the row by item handle, not by visible index; use GetItemHandleByVisibleIndex
        /// first when starting from a visible row.
        /// </summary>
        public object GetItem(int itemHandle) => DataController.GetRow(itemHandle);
        /// <summary>The item's handle, or int.MinValue when the item is not shown (absent or filtered out).</summary>
        public int FindItemHandle(object item) => DataAdapter.FindItemHandle(item, out int handle) ? handle : int.MinValue;
        public int GetItemHandleByVisibleIndex(int visibleIndex) => DataAdapter.GetRowHandleByVisibleIndex(visibleIndex);
        /// <summary>
        /// Gives a negative value for a handle that has no visible row, which ScrollTo below relies
        /// on.
        /// </summary>
        public int GetVisibleIndex(int itemHandle) => DataAdapter.GetVisibleIndexByRowHandle(itemHandle);
        /// <summary>
        /// Does nothing when the item has no visible row or no native list is attached yet.
        /// </summary>
        public void ScrollTo(int itemHandle) {
            int visibleIndex = GetVisibleIndex(itemHandle);
            if(visibleIndex >= 0) nativeView?.ScrollTo(visibleIndex);
        }
        public bool IsGroupCollapsed(int groupHandle) => DataController.IsGroupCollapsed(groupHandle);
        /// <summary>
        /// Both methods pass only the collapsed flag on; the animated argument does not reach
        /// SetGroupCollapsed.
        /// </summary>
        public void CollapseGroup(int groupHandle, bool animated) => SetGroupCollapsed(groupHandle, true);
        public void ExpandGroup(int groupHandle, bool animated) => SetGroupCollapsed(groupHandle, false);
        /// <summary>
        /// Stops when the provider reports no change, such as collapsing a group that is already
        /// collapsed. Otherwise the selection controller updates first, because rows under the
        /// group change their visible indexes, and then the view rebuilds.
        /// </summary>
        void SetGroupCollapsed(int groupHandle, bool collapsed) {
            if(!DataController.SetGroupCollapsed(groupHandle, collapsed)) return;
            selectionController.OnGroupExpandCollapse();
            Rebuild();
        }

        /// <summary>Opens the item's detail form (DetailFormPage) over the page; EditCommand there opens its edit form.</summary>
        public void ShowDetailForm(int itemHandle, bool animated = true) => detailForms.Show(GetItem(itemHandle), DetailFormType.View, animated);
        /// <summary>Opens the item's edit form (DetailEditFormPage); its Save writes the values into the item.</summary>
        public void ShowDetailEditForm(int itemHandle, bool animated = true) => detailForms.Show(GetItem(itemHandle), DetailFormType.Edit, animated);
        /// <summary>Opens the edit form over a new item; its Save adds the item to ItemsSource.</summary>
        public void ShowDetailNewItemForm(bool animated = true) => detailForms.Show(null, DetailFormType.New, animated);
        /// <summary>Opens the filtering form (FilteringUITemplate's content) in a bottom sheet over the page.</summary>
        public void ShowFilteringUIForm() => (filteringForm ??= DataControlForms.CreateFilteringUIForm(this)).Show();
        /// <summary>
        /// Gives the filtering form this view as its data control and its appearance, and has
        /// pickers shown in a bottom sheet.
        /// </summary>
        BindableObject IFilteringUIFormOwner.DataControl => this;
        PickerShowMode IFilteringUIFormOwner.PickerShowMode => PickerShowMode.BottomSheet;
        IPickerContainerActualAppearance IFilteringUIFormOwner.ActualAppearance => ActualAppearance;
        /// <summary>
        /// Returns false when a FilteringUIFormShowing handler sets Cancel.
        /// </summary>
        bool IFilteringUIFormOwner.RaiseFilteringUIFormShowing(FilteringUIFormViewModel viewModel) {
            var e = new FilteringUIFormShowingEventArgs();
            e.Set(viewModel.Form, viewModel);
            FilteringUIFormShowing?.Invoke(this, e);
            return !e.Cancel;
        }

        /// <summary>The view as its filtering context sees it: the filter of the filter items, a field's values and their texts.</summary>
        sealed class FilteringClient : IFilteringUIContextClient {
            /// <summary>
            /// The view whose private filterExpression this client reads and writes.
            /// </summary>
            readonly DXCollectionView view;
            public FilteringClient(DXCollectionView view) {
                this.view = view;
            }
            /// <summary>
            /// Setting it stores the value on the view and reruns OnFilterChanged at once, so a
            /// form edit refilters the list straight away.
            /// </summary>
            public CriteriaOperator FilterExpression {
                get => view.filterExpression;
                set {
                    view.filterExpression = value;
                    view.OnFilterChanged();
                }
            }
            /// <summary>
            /// Evaluates the given filter against every item of ItemsSource, not the rows now
            /// shown, so FilterString does not narrow the values. It returns one value per matching
            /// item, repeats and nulls included, and an empty list when there is no source.
            /// </summary>
            public IList<object> GetValues(string fieldName, CriteriaOperator filter) {
                var evaluator = new ExpressionEvaluator(ListDataProvider.GetFieldValue, filter);
                return view.ItemsSource?.Cast<object>().Where(evaluator.Fit).Select(item => ListDataProvider.GetFieldValue(item, fieldName)).ToList() ?? new List<object>();
            }
            /// <summary>
            /// Shows a value with its ToString; null gives an empty string.
            /// </summary>
            public string GetDisplayText(string fieldName, object value) => value?.ToString() ?? string.Empty;
        }

        /// <summary>The collection view's detail forms, with its CreateDetailFormViewModel, DetailFormShowing and ValidateAndSave.</summary>
        sealed class DetailForms : DetailFormOwner {
            readonly DXCollectionView view;
            public DetailForms(DXCollectionView view) : base(view) {
                this.view = view;
            }
            /// <summary>
            /// Detail forms read and add items through the view's current ItemsSource.
            /// </summary>
            protected override IEnumerable ItemsSource => view.ItemsSource;
            /// <summary>
            /// Gives the view model that a CreateDetailFormViewModel handler put into Result.
            /// </summary>
            protected override DetailFormViewModelBase RaiseCreateDetailFormViewModel(object item, DetailFormType type) {
                var e = new CreateDetailFormViewModelEventArgs();
                e.Set(item, type);
                view.CreateDetailFormViewModel?.Invoke(view, e);
                return e.Result;
            }
            /// <summary>
            /// Returns false when a DetailFormShowing handler sets Cancel.
            /// </summary>
            protected override bool RaiseDetailFormShowing(Page page, DetailFormViewModelBase viewModel, DetailFormType type) {
                var e = new DetailFormShowingEventArgs();
                e.Set(page, viewModel, type);
                view.DetailFormShowing?.Invoke(view, e);
                return !e.Cancel;
            }
            /// <summary>
            /// Returns the event args themselves, so the base class can read what the
            /// ValidateAndSave handlers set on them.
            /// </summary>
            protected override ValidateItemEventArgs RaiseValidateAndSave(object item, int sourceIndex, object context, DataChangeType type, Action update) {
                var e = new ValidateItemEventArgs(item, sourceIndex, context, type, update);
                view.ValidateAndSave?.Invoke(view, e);
                return e;
            }
            /// <summary>
            /// Reapplies sort and grouping after a form saves, so an edited or new item moves to
            /// its place.
            /// </summary>
            protected override void Refresh() => view.UpdateDataRules();
        }

        /// <summary>
        /// Chooses the row kind in this order: group row, then a row whose visible index is
        /// selected, then a plain item.
        /// </summary>
        internal ItemViewType GetViewTypeByIndex(int visibleIndex) {
            if(DataAdapter.GetItemType(visibleIndex) == DataItemType.GroupItem) return ItemViewType.Group;
            return selectionController.SelectedIndexes.Contains(visibleIndex) ? ItemViewType.SelectedItem : ItemViewType.Item;
        }
        /// <summary>The template of the row: the group header template, the selected item template for a selected item (when set), else the item template; built-in views stand in for unset templates.</summary>
        internal DataTemplate GetTemplate(int visibleIndex, out bool isSelectedItemTemplate) {
            // Reset first, so only the selected-template branch reports true.
            isSelectedItemTemplate = false;
            switch(GetViewTypeByIndex(visibleIndex)) {
                case ItemViewType.Group:
                    return GroupHeaderTemplate ?? defaultGroupHeaderTemplate;
                // Only when a selected-item template is set; without one a selected row falls
                // through to the plain item template.
                case ItemViewType.SelectedItem when SelectedItemTemplate != null:
                    isSelectedItemTemplate = true;
                    return SelectedItemTemplate;
                default:
                    return ItemTemplate ?? defaultItemTemplate;
            }
        }
        /// <summary>
        /// With no DisplayFormat the value's ToString is used, and a null value gives null.
        /// Otherwise the shared format provider formats the value.
        /// </summary>
        internal string GetDisplayText(object value, int itemHandle, string fieldName) {
            return string.IsNullOrEmpty(DisplayFormat) ? value?.ToString() : ListViewDisplayFormatProvider.Instance.GetDisplayText(DisplayFormat, value);
        }
        /// <summary>The text of a group's value by the group interval: "March, 2024" for a month, "2024" for a year.</summary>
        internal string GetGroupDisplayText(int groupHandle, out object keyValue) {
            // The group value comes from the provider. Values that are not DateTime are shown with
            // ToString, and null as an empty string.
            keyValue = DataController.GetGroupValue(groupHandle);
            var provider = ListViewDisplayFormatProvider.Instance;
            if(!(keyValue is DateTime date))
                return keyValue?.ToString() ?? string.Empty;
            // A null GroupDescription switches on null and goes to the default case. For example,
            // 15 March 2024 with a month interval passes the culture's month name ("March") and
            // 2024 into the month format.
            switch(GroupDescription?.CalculateActualColumnGroupInterval()) {
                case DataGroupInterval.DateMonth:
                    return string.Format(provider.GroupIntervalMonthDisplayFormat, date.ToString("MMMM"), date.Year);
                case DataGroupInterval.DateYear:
                    return string.Format(provider.GroupIntervalYearDisplayFormat, date.Year);
                default:
                    // Any other interval shows the date in the current culture's short date
                    // pattern.
                    return date.ToString("d");
            }
        }

        /// <summary>
        /// Disposes the previous wrapper before replacing it, so one wrapper at most drives the
        /// view. Null detaches. A new list is rebuilt at once to show the current rows.
        /// </summary>
        internal void SetNativeView(INativeCollectionView view) {
            nativeView?.Dispose();
            nativeView = view == null ? null : new NativeViewWrapper(this, view);
            nativeView?.Rebuild();
        }
        /// <summary>
        /// Rebuild sets up the rows again, while UpdateItems only refreshes the rows already shown;
        /// both do nothing until a native list is attached.
        /// </summary>
        void Rebuild() => nativeView?.Rebuild();
        void UpdateItems() => nativeView?.UpdateItems();

        /// <summary>A tap on a group header collapses or expands the group; a tap on an item raises Tap and selects (or deselects) the item.</summary>
        internal void ItemTap(int visibleIndex) {
            // A group header tap only toggles the group: it raises no Tap and selects nothing.
            int handle = GetItemHandleByVisibleIndex(visibleIndex);
            if(DataAdapter.IsGroupItem(handle)) {
                SetGroupCollapsed(handle, !IsGroupCollapsed(handle));
                return;
            }
            // Tap is raised before selection changes, so its handlers still see the previous
            // selection.
            RaiseGesture(Tap, handle);
            // Selection is skipped when the handle is int.MinValue or SelectionMode is None.
            if(handle != int.MinValue && SelectionMode != SelectionMode.None)
                selectionController.Select(visibleIndex, handle);
        }
        /// <summary>
        /// Like Tap, these events reach no handler when the row is a group header (see
        /// RaiseGesture).
        /// </summary>
        internal void ItemTapConfirmed(int visibleIndex) => RaiseGesture(TapConfirmed, GetItemHandleByVisibleIndex(visibleIndex));
        internal void ItemDoubleTap(int visibleIndex) => RaiseGesture(DoubleTap, GetItemHandleByVisibleIndex(visibleIndex));
        internal void ItemLongPress(int visibleIndex) => RaiseGesture(LongPress, GetItemHandleByVisibleIndex(visibleIndex));
        /// <summary>
        /// Returns early when nobody is subscribed, and skips group rows so that gesture handlers
        /// receive item handles only.
        /// </summary>
        void RaiseGesture(EventHandler<CollectionViewGestureEventArgs> handler, int itemHandle) {
            if(handler == null || DataAdapter.IsGroupItem(itemHandle)) return;
            var e = new CollectionViewGestureEventArgs();
            e.Set(this, itemHandle);
            handler(this, e);
        }

        /// <summary>
        /// The checks run in order: the view setting, then the adapter, then a DragItem handler
        /// that may cancel. The event is raised only if the first two pass.
        /// </summary>
        internal bool CanDragItem(int visibleIndex) {
            if(!AllowDragDropItems || !DataAdapter.CanDragItem(visibleIndex)) return false;
            var e = new DragItemEventArgs();
            e.Set(this, GetItemHandleByVisibleIndex(visibleIndex));
            DragItem?.Invoke(this, e);
            return !e.Cancel;
        }
        /// <summary>
        /// Checks the same way for a drop. The event carries both handles, and a DropItem handler
        /// may cancel.
        /// </summary>
        internal bool CanDropItem(int sourceIndex, int targetIndex) {
            if(!AllowDragDropItems || !DataAdapter.CanDropItem(sourceIndex, targetIndex)) return false;
            var e = new DropItemEventArgs();
            e.Set(this, GetItemHandleByVisibleIndex(sourceIndex), GetItemHandleByVisibleIndex(targetIndex));
            DropItem?.Invoke(this, e);
            return !e.Cancel;
        }
        /// <summary>Moves the dragged item in the data source; CompleteItemDragDrop reports the item once the list shows the move.</summary>
        internal void Drop(int sourceIndex, int targetIndex) {
            // Handles are read before the move, because visible indexes map to other rows once the
            // item has moved.
            int fromHandle = GetItemHandleByVisibleIndex(sourceIndex), toHandle = GetItemHandleByVisibleIndex(targetIndex);
            var e = new CompleteItemDragDropEventArgs();
            e.Set(this, fromHandle, toHandle);
            Action move = () => DataAdapter.MoveItem(sourceIndex, targetIndex);
            Action complete = () => CompleteItemDragDrop?.Invoke(this, e);
            // With a native list, the wrapper runs the source move and the completion itself; the
            // last argument asks for an animated move.
            if(nativeView != null) {
                nativeView.MoveItem(sourceIndex, targetIndex, move, complete, true);
                return;
            }
            // Without a native list, the source is moved and the event raised at once, in that
            // order.
            move();
            complete();
        }

        /// <summary>
        /// Allowed when enabled and the command is absent or its CanExecute(null) is true; a null
        /// command never blocks.
        /// </summary>
        internal bool CanPullToRefreshExecute() => IsPullToRefreshEnabled && (PullToRefreshCommand?.CanExecute(null) ?? true);
        internal void StartPullToRefresh() {
            // IsRefreshing goes true before the command runs, so the command and any binding see
            // the refresh already in progress.
            IsRefreshing = true;
            PullToRefreshCommand?.Execute(null);
        }
        internal bool CanLoadMoreExecute() => IsLoadMoreEnabled && (LoadMoreCommand?.CanExecute(null) ?? true);
        internal void StartLoadMore() {
            // Load-more sets the same IsRefreshing flag as pull-to-refresh.
            IsRefreshing = true;
            LoadMoreCommand?.Execute(null);
        }
        internal void RaiseScrolled(double delta, double offset, int firstVisibleIndex, int lastVisibleIndex, double viewportSize, double extentSize) {
            var e = new DXCollectionViewScrolledEventArgs();
            // The first and last visible indexes are passed on as item handles; delta, offsets and
            // sizes pass unchanged.
            e.Set(delta, offset, GetItemHandleByVisibleIndex(firstVisibleIndex), GetItemHandleByVisibleIndex(lastVisibleIndex), viewportSize, extentSize);
            Scrolled?.Invoke(this, e);
        }
        /// <summary>Asks SwipeItemShowing whether the swipe item shows for the row; true unless a handler cancels.</summary>
        internal bool RaiseSwipeItemShowing(SwipeItemBase item, int visibleIndex, bool isStartSwipeItem) {
            // The handler gets the row's handle, its item from GetItem, and whether the item is on
            // the start edge.
            int handle = GetItemHandleByVisibleIndex(visibleIndex);
            var e = new SwipeItemShowingEventArgs();
            e.Set(item, handle, GetItem(handle), isStartSwipeItem);
            SwipeItemShowing?.Invoke(this, e);
            return !e.Cancel;
        }

        /// <summary>
        /// The source must be set before UpdateDataRules, which reads field types from the
        /// provider. Selection is then fitted to the new data before the rebuild.
        /// </summary>
        void OnItemsSourceChanged() {
            DataController.SetSource(ItemsSource);
            UpdateDataRules();
            selectionController.OnItemsSourceChanged();
            Rebuild();
        }
        /// <summary>
        /// Raised by the provider when its data changes; selection is updated before the rows are
        /// rebuilt.
        /// </summary>
        void OnDataChanged(object sender, EventArgs e) {
            selectionController.OnItemsSourceCollectionChanged();
            Rebuild();
        }
        /// <summary>An item is shown when it meets both FilterString and the filter of the filtering context.</summary>
        void OnFilterChanged() {
            // ParseFilter throws NotSupportedException for an unsupported FilterString before
            // anything else runs here, so the old filter stays in place.
            var byString = ParseFilter(FilterString);
            var evaluator = new ExpressionEvaluator(ListDataProvider.GetFieldValue, filterExpression);
            // The filtering context hears of the filter before the provider is refiltered, and
            // hears NotifyFilterChanged only after the rebuild.
            FilteringContext.SetFilter();
            // With no FilterString and no form filter, the provider gets a null filter. Otherwise
            // an item must pass both, and a missing FilterString counts as passed.
            DataController.SetFilter(byString == null && filterExpression is null ? null : item => (byString?.Invoke(item) ?? true) && evaluator.Fit(item));
            // Selection is updated after refiltering, as selected rows may have been hidden or
            // gained new visible indexes.
            selectionController.OnFilter();
            Rebuild();
            FilteringContext.NotifyFilterChanged();
        }
        /// <summary>
        /// Allows spaces around each part. The field is any text without ']', and a doubled quote
        /// stands for one quote. For example, Contains([Name], 'O''Brien') gives field Name and
        /// text O'Brien.
        /// </summary>
        static readonly Regex containsFilter = new Regex(@"^\s*Contains\(\s*\[(?<field>[^\]]*)\]\s*,\s*'(?<text>(?:[^']|'')*)'\s*\)\s*$");
        Predicate<object> ParseFilter(string filter) {
            // A null, empty or blank string means no filter.
            if(string.IsNullOrWhiteSpace(filter)) return null;
            var match = containsFilter.Match(filter);
            if(!match.Success) throw new NotSupportedException($"Filter \"{filter}\" is not supported: use Contains([Field], 'text').");
            string field = match.Groups["field"].Value, text = match.Groups["text"].Value.Replace("''", "'");
            // Matches when the field value's ToString contains the text, ignoring case by the
            // current culture. For example, text "an" matches "Anna", and empty text matches every
            // non-null value. A null value never matches.
            return item => ListDataProvider.GetFieldValue(item, field)?.ToString()?.Contains(text, StringComparison.CurrentCultureIgnoreCase) == true;
        }
        /// <summary>
        /// Moves the PropertyChanged subscription, so edits to the current description refresh the
        /// rules while the old one no longer reaches this view.
        /// </summary>
        void OnGroupDescriptionChanged(GroupDescription oldValue, GroupDescription newValue) {
            if(oldValue != null) oldValue.PropertyChanged -= OnGroupDescriptionPropertyChanged;
            if(newValue != null) newValue.PropertyChanged += OnGroupDescriptionPropertyChanged;
            UpdateDataRules();
        }
        void OnGroupDescriptionPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) => UpdateDataRules();
        /// <summary>The group description sorts first, then the sort descriptions in order (a field grouped by value is not sorted twice).</summary>
        void UpdateDataRules() {
            // Field types are looked up again from the current provider on each call, since the
            // source or the descriptions may have changed.
            var group = GroupDescription;
            if(group != null) group.FieldType = DataController.GetFieldType(group.FieldName);
            var sorts = new List<IDataGrid.IColumn>();
            foreach(var sort in SortDescriptions) {
                sort.FieldType = DataController.GetFieldType(sort.FieldName);
                // A sort is kept when there is no group, or when the group allows a sort on that
                // field.
                if(group == null || group.AllowCreateSortDescriptorFor(sort.FieldName)) sorts.Add(sort);
            }
            // Selection is told of the new order before the rebuild, because visible indexes
            // change with sort and grouping.
            DataController.SetRules(group, sorts);
            selectionController.OnGroupSort();
            Rebuild();
        }

        /// <summary>
        /// SelectedIndexes has no bindable property behind it, so PropertyChanged is raised by hand
        /// before SelectionChanged.
        /// </summary>
        void OnSelectionChanged(CollectionViewSelectionChangedEventArgs e) {
            OnPropertyChanged(nameof(SelectedIndexes));
            SelectionChanged?.Invoke(this, e);
        }
        void OnAppearanceObjectChanged(object oldValue, object newValue) {
            (oldValue as IAppearanceElement)?.Detach();
            (newValue as IAppearanceElement)?.Attach(this);
        }
        /// <summary>
        /// Raises InvalidateView, passing whether the theme changed, and then refreshes the rows
        /// already shown.
        /// </summary>
        void IAppearanceOwner.OnAppearanceChanged(bool isThemeChanged) {
            InvalidateView?.Invoke(this, new DXViewInvalidateEventArgs(isThemeChanged));
            UpdateItems();
        }
    }
}
