/*
 * Serves as the base for form picker items that filter a list. It owns one FilterListItemBase
 * element, supplied by the subclass, and copies each of its own bindable settings to that element
 * through change callbacks. The element reports its filter model through PropertyChanged and its
 * filter edits through FilterChanged. The item mirrors that model into its read-only FilterModel,
 * rebinds the inline and content connectors to it, and republishes the filter as FilterExpression
 * and through its own FilterChanged event. When the picker opens, CreateContentLayout styles the
 * same element for the current show mode and returns it; CreateConnectors must have run before the
 * first model change, because the model callback writes to the inline connector.
 */
using System;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Input;
using DevExpress.Data.Filtering;
using DevExpress.Maui.Controls;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Editors.Internal;
using static DevExpress.Maui.Editors.Internal.PickerContainerTracker;
using Microsoft.Maui.Controls;
using Colors = Microsoft.Maui.Graphics.Colors;

namespace DevExpress.Maui.Editors {
    [ContentProperty("")]
    public abstract class FilterListPickerItemBase : FormPickerItemBase, IPickerContainerTrackerOwner {
        static readonly BindableRegistrar<FilterListPickerItemBase> builder = BindableRegistrar.New<FilterListPickerItemBase>();
        /// <summary>
        /// Each change callback in this block copies the new value onto FilterElement. FieldName
        /// also serves as the picker title whenever PickerTitle is null.
        /// </summary>
        public static readonly BindableProperty FieldNameProperty = builder.Create<string>(it => it.FieldName).WithDefaultValue(null).WhenChanged(e => e.OnFieldNameChanged()).AsProperty();
        public static readonly BindableProperty ContextProperty = builder.Create<FilteringUIContext>(it => it.Context).WithDefaultValue(null).WhenChanged(e => e.OnContextChanged()).AsProperty();
        public static readonly BindableProperty PickerFilterModelTemplateProperty = builder.Create<DataTemplate>(it => it.PickerFilterModelTemplate).WhenChanged(e => e.OnPickerFilterModelTemplateChanged()).AsProperty();
        public static readonly BindableProperty FilterValuesSortModeProperty = builder.Create<FilterValuesSortMode>(it => it.FilterValuesSortMode).WithDefaultValue(default(FilterValuesSortMode)).WhenChanged(e => e.OnFilterValuesSortModeChanged()).AsProperty();
        public static readonly BindableProperty ShowValueCountsProperty = builder.Create<bool>(it => it.ShowValueCounts).WithDefaultValue(true).WhenChanged(e => e.OnShowValueCountsChanged()).AsProperty();
        public static readonly BindableProperty ShowSearchPanelProperty = builder.Create<bool>(it => it.ShowSearchPanel).WithDefaultValue(true).WhenChanged(e => e.OnShowSearchPanelChanged()).AsProperty();
        public static readonly BindableProperty PickerItemContentTemplateProperty = builder.Create<DataTemplate>(it => it.PickerItemContentTemplate).WhenChanged(e => e.OnPickerItemContentTemplateChanged()).AsProperty();
        public static readonly BindableProperty ShowValuesOutOfFilterProperty = builder.Create<bool>(it => it.ShowValuesOutOfFilter).WithDefaultValue(false).WhenChanged(e => e.OnShowValuesOutOfFilterChanged()).AsProperty();
        public static readonly BindableProperty ValueMemberProperty = builder.Create<string>(it => it.ValueMember).WhenChanged(e => e.OnValueMemberChanged()).AsProperty();
        public static readonly BindableProperty DisplayMemberProperty = builder.Create<string>(it => it.DisplayMember).WhenChanged(e => e.OnDisplayMemberChanged()).AsProperty();
        internal static readonly BindableProperty FilterModeProperty = builder.Create<DataFilterMode>(it => it.FilterMode).WhenChanged(e => e.OnFilterModeChanged()).AsProperty();
        public static readonly BindableProperty ItemsSourceProperty = builder.Create<object>(it => it.ItemsSource).WithDefaultValue(null).WhenChanged(e => e.OnItemsSourceChanged()).AsProperty();
        /// <summary>
        /// Read-only outside the class. Its value comes only from the element's FilterModel through
        /// OnFilterElementPropertyChanged, and each change runs OnFilterModelChanged with the old
        /// and new models.
        /// </summary>
        internal static readonly BindablePropertyKey FilterModelPropertyKey = builder.Create<FilterListModelBase>(it => it.FilterModel).WithDefaultValue(null).WhenChanged((e, o, n) => e.OnFilterModelChanged(o, n)).AsReadOnlyProperty();
        public static readonly BindableProperty FilterModelProperty = FilterModelPropertyKey.BindableProperty;
        /// <summary>
        /// Read-only outside the class; OnFilterChanged sets it to the model's current Filter, or
        /// to null when there is no model.
        /// </summary>
        internal static readonly BindablePropertyKey FilterExpressionPropertyKey = builder.Create<CriteriaOperator>(it => it.FilterExpression).WithDefaultValue(null).AsReadOnlyProperty();
        public static readonly BindableProperty FilterExpressionProperty = FilterExpressionPropertyKey.BindableProperty;
        /// <summary>
        /// Created on first use and reused for every raise of FilterChanged. OnFilterChanged fills
        /// it just before invoking handlers and clears it right after, so a handler must read it
        /// during the call and should not keep it for later.
        /// </summary>
        FilterChangedEventArgs FilterChangedEventArgs => filterChangedEventArgs ?? (filterChangedEventArgs = new FilterChangedEventArgs());
        FilterChangedEventArgs filterChangedEventArgs;
        public FormListPickerItemBaseActualAppearance ActualAppearance => (FormListPickerItemBaseActualAppearance)base.ActualAppearance;
        /// <summary>
        /// Derived from FilterModel, which is why a property change is raised for it whenever the
        /// model or the picker model template changes.
        /// </summary>
        public ICommand ResetFilterCommand => FilterModel?.ResetFilterCommand;
        public string FieldName {
            get { return (string)GetValue(FieldNameProperty); }
            set { SetValue(FieldNameProperty, value); }
        }
        public FilteringUIContext Context {
            get { return (FilteringUIContext)GetValue(ContextProperty); }
            set { SetValue(ContextProperty, value); }
        }
        public DataTemplate PickerFilterModelTemplate {
            get { return (DataTemplate)GetValue(PickerFilterModelTemplateProperty); }
            set { SetValue(PickerFilterModelTemplateProperty, value); }
        }
        public FilterValuesSortMode FilterValuesSortMode {
            get { return (FilterValuesSortMode)GetValue(FilterValuesSortModeProperty); }
            set { SetValue(FilterValuesSortModeProperty, value); }
        }
        public bool ShowValueCounts {
            get { return (bool)GetValue(ShowValueCountsProperty); }
            set { SetValue(ShowValueCountsProperty, value); }
        }
        public bool ShowSearchPanel {
            get { return (bool)GetValue(ShowSearchPanelProperty); }
            set { SetValue(ShowSearchPanelProperty, value); }
        }
        public DataTemplate PickerItemContentTemplate {
            get { return (DataTemplate)GetValue(PickerItemContentTemplateProperty); }
            set { SetValue(PickerItemContentTemplateProperty, value); }
        }
        public bool ShowValuesOutOfFilter {
            get { return (bool)GetValue(ShowValuesOutOfFilterProperty); }
            set { SetValue(ShowValuesOutOfFilterProperty, value); }
        }
        public string ValueMember {
            get { return (string)GetValue(ValueMemberProperty); }
            set { SetValue(ValueMemberProperty, value); }
        }
        public string DisplayMember {
            get { return (string)GetValue(DisplayMemberProperty); }
            set { SetValue(DisplayMemberProperty, value); }
        }
        internal DataFilterMode FilterMode {
            get { return (DataFilterMode)GetValue(FilterModeProperty); }
            set { SetValue(FilterModeProperty, value); }
        }
        public object ItemsSource {
            get => GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }
        public FilterListModelBase FilterModel {
            get { return (FilterListModelBase)GetValue(FilterModelProperty); }
            private set { SetValue(FilterModelPropertyKey, value); }
        }
        public CriteriaOperator FilterExpression {
            get { return (CriteriaOperator)GetValue(FilterExpressionProperty); }
            private set { SetValue(FilterExpressionPropertyKey, value); }
        }
        /// <summary>
        /// Takes the element from the subclass and pushes the ShowValueCounts and ShowSearchPanel
        /// defaults (both true) to it before subscribing. This way the element matches these two
        /// settings even if their change callbacks never run.
        /// </summary>
        protected FilterListPickerItemBase(FilterListItemBase element) {
            FilterElement = element;
            OnShowValueCountsChanged();
            OnShowSearchPanelChanged();
            FilterElement.PropertyChanged += OnFilterElementPropertyChanged;
            FilterElement.FilterChanged += OnFilterChanged;
        }
        public void ResetFilter() {
            // Does nothing while there is no model.
            FilterModel?.ResetFilter();
        }
        internal FilterListItemBase FilterElement { get; }
        internal FilterListItemInlineContentTemplatedConnector InlineContentConnector { get; private set; }
        internal IFormItemConnector ContentConnector { get; private set; }
        public event EventHandler<FilterChangedEventArgs> FilterChanged;
        internal virtual void OnFilterModelChanged(FilterModelBase oldValue, FilterModelBase newValue) {
            // Relies on CreateConnectors having already created InlineContentConnector.
            InlineContentConnector.Content = FilterModel;
            OnPropertyChanged(nameof(ResetFilterCommand));
            // The old model's TapCommand is cleared so it no longer calls back into this item. The
            // new model gets a command that runs OnListTap, which subclasses override to react to
            // taps.
            if(oldValue is FilterListModelBase oldFilterList)
                oldFilterList.TapCommand = null;
            if(newValue is FilterListModelBase newFilterList)
                newFilterList.TapCommand = new Command(OnListTap);
        }
        protected override void OnBindingContextChanged() {
            base.OnBindingContextChanged();
            // Lets Context follow the parent binding context through the shared helper, which is
            // given ContextProperty to update.
            FilterItemContextHelper.UpdateContextByParentBindingContext(this, ContextProperty);
        }
        /// <summary>
        /// Falls back to FieldName when no PickerTitle is set; if both are null the title is null.
        /// </summary>
        string IPickerContainerTrackerOwner.PickerTitle => PickerTitle ?? FieldName;
        View IPickerContainerTrackerOwner.GetPickerTitleView(out bool isSet) {
            // isSet reports whether PickerTitleView was explicitly assigned, which is not the same
            // as whether it is non-null.
            isSet = IsSet(PickerTitleViewProperty);
            return PickerTitleView;
        }
        INavigation IPickerContainerTrackerOwner.Navigation => base.Navigation;
        protected override View CreateContentLayout() {
            // Each opening starts with an empty search string, so text searched in an earlier
            // opening is not kept.
            if(FilterModel != null)
                FilterModel.SearchString = string.Empty;
            // Picker appearance values are copied onto the element on every opening, so appearance
            // changes made between openings take effect the next time the picker opens.
            FilterElement.ItemTextColor = ActualAppearance.PickerItemTextColor;
            FilterElement.SelectedItemBackgroundColor = ActualAppearance.PickerSelectedItemBackgroundColor;
            FilterElement.SelectedItemTextColor = ActualAppearance.PickerSelectedItemTextColor;
            FilterElement.ItemFontSize = ActualAppearance.PickerItemFontSize;
            FilterElement.ItemContentPadding = ActualAppearance.PickerItemPadding;
            FilterElement.ItemFontAttributes = ActualAppearance.PickerItemFontAttributes;
            FilterElement.ItemFontFamily = ActualAppearance.PickerItemFontFamily;
            // The element is reused across openings, so each mode clears the values the other
            // modes may have set. Without these ClearValue calls, a bottom sheet's margin or
            // transparent borders would carry over into a later page or popup opening.
            switch(PickerShowMode) {
                case PickerShowMode.Page:
                    FilterElement.ClearValue(FilterListItemBase.ItemBorderColorProperty);
                    FilterElement.ClearValue(FilterListItemBase.EditorBorderColorProperty);
                    FilterElement.ClearValue(FilterListItemBase.EditorFocusedBorderColorProperty);
                    FilterElement.ClearValue(FilterListItemBase.EditorPaddingProperty);
                    FilterElement.ClearValue(MarginProperty);
                    break;
                case PickerShowMode.Popup:
                    // Thickness(16, 12) gives 16 units of padding on the left and right and 12 on
                    // the top and bottom.
                    FilterElement.EditorPadding = new Microsoft.Maui.Thickness(16, 12);
                    FilterElement.ClearValue(FilterListItemBase.ItemBorderColorProperty);
                    FilterElement.ClearValue(FilterListItemBase.EditorBorderColorProperty);
                    FilterElement.ClearValue(FilterListItemBase.EditorFocusedBorderColorProperty);
                    FilterElement.ClearValue(MarginProperty);
                    break;
                case PickerShowMode.BottomSheet:
                    // The -16 top margin pulls the element 16 units up inside the sheet, and the
                    // transparent colors below hide the item and editor borders.
                    FilterElement.Margin = new Microsoft.Maui.Thickness(0, -16, 0, 0);
                    FilterElement.EditorPadding = new Microsoft.Maui.Thickness(8, -8, 8, 0);
                    FilterElement.ItemBorderColor = Colors.Transparent;
                    FilterElement.EditorBorderColor = Colors.Transparent;
                    FilterElement.EditorFocusedBorderColor = Colors.Transparent;
                    break;
            }
            // The element's binding context is the current model, or null while the element has
            // not reported one yet.
            FilterElement.BindingContext = FilterModel;
            return FilterElement;
        }
        /// <summary>
        /// Page mode shows no OK button; the other modes get one that closes the picker, without a
        /// box in the bottom sheet and filled otherwise.
        /// </summary>
        internal override IList<ButtonInfo> GetButtonInfos() {
            if(PickerShowMode == PickerShowMode.Page)
                return Array.Empty<ButtonInfo>();
            var boxMode = PickerShowMode == PickerShowMode.BottomSheet ? ButtonInfoBoxMode.None : ButtonInfoBoxMode.Fill;
            // The OK button shows localized text and runs the same Close command used after a
            // radio list tap.
            return new[] {
                new ButtonInfo(EditorLocalizer.GetString(EditorStringId.FormPickerItem_OkButtonText), Commands.Close, boxMode)
            };
        }
        internal override void OnContainerClose() {
            base.OnContainerClose();
            // The element is kept and returned again by CreateContentLayout, so its platform
            // handler is disconnected when the container closes. The null-conditional calls make
            // this step do nothing when there is no element or handler.
            FilterElement?.Handler?.DisconnectHandler();
        }
        /// <summary>
        /// Empty in the base; it is invoked through the TapCommand set on each new model.
        /// </summary>
        internal virtual void OnListTap() { }
        protected override void ClearSelection() {
            // Clearing this picker's selection means resetting the filter on the model.
            ResetFilter();
        }
        protected override void CreateConnectors(IList<IFormItemConnector> connectors) {
            base.CreateConnectors(connectors);
            // Both connectors are added after those the base adds, with the inline connector
            // before the one the subclass supplies.
            InlineContentConnector = new FilterListItemInlineContentTemplatedConnector(this);
            ContentConnector = CreateContentConnector();
            connectors.Add(InlineContentConnector);
            connectors.Add(ContentConnector);
        }
        internal abstract IFormItemConnector CreateContentConnector();
        void OnContextChanged() {
            FilterElement.Context = Context;
        }
        void OnFilterValuesSortModeChanged() {
            FilterElement.FilterValuesSortMode = FilterValuesSortMode;
        }
        void OnShowValueCountsChanged() {
            FilterElement.ShowValueCounts = ShowValueCounts;
        }
        void OnShowSearchPanelChanged() {
            FilterElement.ShowSearchPanel = ShowSearchPanel;
        }
        void OnFieldNameChanged() {
            FilterElement.FieldName = FieldName;
        }
        void OnPickerFilterModelTemplateChanged() {
            OnPropertyChanged(nameof(ResetFilterCommand));
            FilterElement.FilterModelTemplate = PickerFilterModelTemplate;
        }
        void OnShowValuesOutOfFilterChanged() {
            FilterElement.ShowValuesOutOfFilter = ShowValuesOutOfFilter;
        }
        void OnDisplayMemberChanged() {
            FilterElement.DisplayMember = DisplayMember;
        }
        void OnValueMemberChanged() {
            FilterElement.ValueMember = ValueMember;
        }
        void OnFilterModeChanged() {
            FilterElement.FilterMode = FilterMode;
        }
        void OnItemsSourceChanged() {
            FilterElement.ItemsSource = ItemsSource;
        }
        void OnPickerItemContentTemplateChanged() {
            FilterElement.ItemContentTemplate = PickerItemContentTemplate;
        }
        void OnFilterElementPropertyChanged(object sender, PropertyChangedEventArgs e) {
            // Only the element's FilterModel changes matter here. Mirroring the model runs
            // OnFilterModelChanged when the value differs, and the clear button state is then
            // refreshed.
            if(e.PropertyName == nameof(FilterListItemBase.FilterModel)) {
                FilterModel = FilterElement.FilterModel;
                UpdateItemClearButton();
            }
        }
        /// <summary>
        /// FilterExpression is updated first; with no subscriber, the method then returns early
        /// without raising FilterChanged.
        /// </summary>
        void OnFilterChanged(object sender, FilterChangedEventArgs e) {
            // Kept current even when nobody subscribes, so bindings to FilterExpression see every
            // filter change.
            FilterExpression = FilterModel?.Filter;
            if(FilterChanged == null)
                return;
            FilterChangedEventArgs.Set(FilterModel?.Filter);
            FilterChanged(this, FilterChangedEventArgs);
            // Clearing after the raise keeps the shared event args from holding the filter between
            // events.
            FilterChangedEventArgs.Clear();
        }
    }
    /// <summary>
    /// Shared base of the two Label connectors. It forwards the owner, placement action, mapper,
    /// template property and default control initializer, and passes null for the two remaining
    /// base arguments.
    /// </summary>
    abstract class FilterListItemBaseContentTemplatedConnector<TControl> : FormItemBaseContentTemplatedConnector<TControl, FilterListPickerItemBase> where TControl : View, new() {
        internal FilterListItemBaseContentTemplatedConnector(FilterListPickerItemBase owner, Action<FilterListPickerItemBase, View> setControl, Dictionary<string, Action<TControl, FilterListPickerItemBase>> mapper, BindableProperty templateProperty, Action<TControl> initDefaultControl = null)
            : base(owner, setControl, mapper, templateProperty, null, null, initDefaultControl) { }
        protected override void UpdateDefaultControlBindingContextChanged() {
            // The default control, when there is one, binds to Content, which the picker item sets
            // to its FilterModel. This is what lets the default label's
            // SelectedFilterValue.DisplayText binding resolve.
            if(DefaultControl != null) DefaultControl.BindingContext = Content;
        }
    }
    class FilterListItemInlineContentTemplatedConnector : FilterListItemBaseContentTemplatedConnector<Label> {
        static readonly Dictionary<string, Action<Label, FilterListPickerItemBase>> ContentConnectorMappers = new()
        {
            { "ActualAppearance", DefaultLabelAppearanceMappingHandler}
        };
        /// <summary>
        /// Places its control into ButtonsPanel.Content and, unlike the content connector, gives
        /// the default Label no text binding.
        /// </summary>
        public FilterListItemInlineContentTemplatedConnector(FilterListPickerItemBase owner)
            : base(owner, (b, x) => b.ButtonsPanel.Content = x, ContentConnectorMappers, FormPickerItemBase.InlineContentTemplateProperty) { }
        internal static void DefaultLabelAppearanceMappingHandler(Label label, FilterListPickerItemBase x) {
            // Runs for the ActualAppearance mapping and hides the default inline label instead of
            // styling it.
            label.IsVisible = false;
        }
    }
}
