/*
 * Provides a form item that lets the user pick one item, or several, from a list shown in a
 * picker, then shows the result inline as text or as a group of chips. Changes to the source, the
 * display member, the selection mode or the selection release the cached list view and refresh the
 * inline display. When the picker opens, the list view, search box, view model and buttons are
 * built here, and the list view is wired to the view model. In single mode a tap goes straight to
 * the view model; in multiple mode the picks build up through a binding until the apply command
 * runs. ApplySelection then writes the result back to SelectedItem or SelectedItems under a lock,
 * so that write does not rebuild the list view that is still in use.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.Maui.CollectionView;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Editors.Internal;

namespace DevExpress.Maui.Editors {
    /// <summary>
    /// Markup child content of this item is assigned to the Content property.
    /// </summary>
    [ContentProperty("Content")]
    public class FormListPickerItem : FormPickerItemBase, FormItemBase.ContentTemplateConnector.IContentElement, FormItemBase.InlineContentTemplateConnector.IInlineContentElement {
        /// <summary>
        /// Icon for the apply button whenever ApplyButtonIcon is null.
        /// </summary>
        const string DefaultApplyButtonIcon = "dxe_check";
        internal new static void Init() { }

        /// <summary>
        /// One command set per item, created with the item and returned by the Commands override.
        /// </summary>
        readonly FormListPickerItemCommands commands = new FormListPickerItemCommands();

        /// <summary>
        /// Held while ApplySelection writes the selection back and while UpdateCollectionView runs.
        /// DoLockedActionIfNotLocked skips the nested call, so the property change raised by
        /// ApplySelection does not release the collection view in the middle of an apply.
        /// </summary>
        Locker SelectionLocker { get; } = new Locker();

        public FormListPickerItem() {
        }

        public static readonly BindableProperty ItemsSourceProperty = BindingUtils.Instance.CreateBindableProperty<FormListPickerItem, object>(o => o.ItemsSource);
        public object ItemsSource {
            get => GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public static readonly BindableProperty DisplayMemberProperty = BindingUtils.Instance.CreateBindableProperty<FormListPickerItem, string>(o => o.DisplayMember);
        public string DisplayMember {
            get => (string)GetValue(DisplayMemberProperty);
            set => SetValue(DisplayMemberProperty, value);
        }

        /// <summary>
        /// Two-way by default, so a choice applied from the picker flows back to a bound source.
        /// </summary>
        public static readonly BindableProperty SelectedItemProperty = BindingUtils.Instance.CreateBindableProperty<FormListPickerItem, object>(o => o.SelectedItem, defaultBindingMode: BindingMode.TwoWay);
        public object SelectedItem {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        /// <summary>
        /// If this holds a list that is not fixed-size, an apply refills that same instance instead
        /// of replacing it.
        /// </summary>
        public static readonly BindableProperty SelectedItemsProperty = BindingUtils.Instance.CreateBindableProperty<FormListPickerItem, IEnumerable>(o => o.SelectedItems, defaultBindingMode: BindingMode.TwoWay);
        public IEnumerable SelectedItems {
            get => (IEnumerable)GetValue(SelectedItemsProperty);
            set => SetValue(SelectedItemsProperty, value);
        }

        /// <summary>
        /// Switches between single and multiple mode. It changes whether picks apply at once,
        /// whether apply and cancel buttons appear, how the collection view selects, and whether
        /// the value shows as text or as chips.
        /// </summary>
        public static readonly BindableProperty IsMultipleSelectionEnabledProperty = BindingUtils.Instance.CreateBindableProperty<FormListPickerItem, bool>(o => o.IsMultipleSelectionEnabled, false);
        public bool IsMultipleSelectionEnabled {
            get => (bool)GetValue(IsMultipleSelectionEnabledProperty);
            set => SetValue(IsMultipleSelectionEnabledProperty, value);
        }

        public static readonly BindableProperty ItemTemplateProperty = BindingUtils.Instance.CreateBindableProperty<FormListPickerItem, DataTemplate>(o => o.ItemTemplate);
        public DataTemplate ItemTemplate {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        /// <summary>
        /// Shares the connector's bindable property, so the content connector reads and writes the
        /// same value.
        /// </summary>
        public static readonly BindableProperty ContentProperty = FormItemBase.ContentTemplateConnector.ContentProperty;
        public object Content {
            get => GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        public static readonly BindableProperty InlineContentProperty = FormItemBase.InlineContentTemplateConnector.InlineContentProperty;
        /// <summary>
        /// Copy of the base inline mappers with the InlineContent entry replaced. The inline label
        /// then shows the selection's text after DisplayMember and DisplayFormat are applied, not
        /// the raw object. The dictionary is static and shared by all instances, and the entry
        /// casts its owner to FormListPickerItem.
        /// </summary>
        static readonly Dictionary<string, Action<Label, FormItemBase>> ContentConnectorMappers = new Dictionary<string, Action<Label, FormItemBase>>(FormItemBase.InlineContentTemplateConnector.ContentConnectorMappers) {
            [nameof(InlineContent)] = (label, x) => {
                var item = (FormListPickerItem)x;
                label.Text = item.GetDisplayText(item.InlineContentConnector.Content);
            },
        };

        public object InlineContent {
            get => GetValue(InlineContentProperty);
            set => SetValue(InlineContentProperty, value);
        }

        /// <summary>
        /// Defaults to true; when false, CreateSearchPanel returns null and no search box is shown.
        /// </summary>
        public static readonly BindableProperty ShowSearchPanelProperty = BindingUtils.Instance.CreateBindableProperty<FormListPickerItem, bool>(o => o.ShowSearchPanel, true);
        public bool ShowSearchPanel {
            get => (bool)GetValue(ShowSearchPanelProperty);
            set => SetValue(ShowSearchPanelProperty, value);
        }

        public static readonly BindableProperty DisplayFormatProperty = BindingUtils.Instance.CreateBindableProperty<FormListPickerItem, string>(o => o.DisplayFormat);
        public string DisplayFormat {
            get => (string)GetValue(DisplayFormatProperty);
            set => SetValue(DisplayFormatProperty, value);
        }

        public static readonly BindableProperty ApplyButtonTextProperty = BindingUtils.Instance.CreateBindableProperty<FormListPickerItem, string>(o => o.ApplyButtonText);
        public string ApplyButtonText {
            get => (string)GetValue(ApplyButtonTextProperty);
            set => SetValue(ApplyButtonTextProperty, value);
        }

        public static readonly BindableProperty CancelButtonTextProperty = BindingUtils.Instance.CreateBindableProperty<FormListPickerItem, string>(o => o.CancelButtonText);
        public string CancelButtonText {
            get => (string)GetValue(CancelButtonTextProperty);
            set => SetValue(CancelButtonTextProperty, value);
        }

        public static readonly BindableProperty PickerContentTemplateProperty = BindingUtils.Instance.CreateBindableProperty<FormListPickerItem, DataTemplate>(o => o.PickerContentTemplate);
        public DataTemplate PickerContentTemplate {
            get => (DataTemplate)GetValue(PickerContentTemplateProperty);
            set => SetValue(PickerContentTemplateProperty, value);
        }

        /// <summary>
        /// Defaults to Auto; a change calls UpdateItemClearButton.
        /// </summary>
        public static readonly BindableProperty ClearButtonVisibilityProperty = BindingUtils.Instance.CreateBindableProperty<FormListPickerItem, VisibilityState>(o => o.ClearButtonVisibility, VisibilityState.Auto);
        public override VisibilityState ClearButtonVisibility {
            get => (VisibilityState)GetValue(ClearButtonVisibilityProperty);
            set => SetValue(ClearButtonVisibilityProperty, value);
        }

        public static readonly BindableProperty InlineContentTextColorProperty = BindingUtils.Instance.CreateBindableProperty<FormListPickerItem, Color>(o => o.InlineContentTextColor);
        public Color InlineContentTextColor {
            get => (Color)GetValue(InlineContentTextColorProperty);
            set => SetValue(InlineContentTextColorProperty, value);
        }

        /// <summary>
        /// The cast holds because CreateActualAppearance creates a
        /// FormListPickerItemActualAppearance.
        /// </summary>
        public new FormListPickerItemActualAppearance ActualAppearance => (FormListPickerItemActualAppearance)base.ActualAppearance;

        public override FormListPickerItemCommands Commands => commands;

        ContentTemplateConnector ContentConnector { get; set; }
        InlineContentTemplateConnector InlineContentConnector { get; set; }

        /// <summary>
        /// Built on first use in GetDisplayValue from the runtime type of the first non-null item
        /// it sees. It is set back to null when ItemsSource, DisplayMember or
        /// IsMultipleSelectionEnabled changes.
        /// </summary>
        PropertyAccessor DisplayTextAccessor { get; set; }
        /// <summary>
        /// Created once and reused each time the picker opens; EnsureCollectionView configures it
        /// again on each use.
        /// </summary>
        DXCollectionView CollectionView { get; set; }
        TextEdit SearchTextEdit { get; set; }
        /// <summary>
        /// Created on first use in multiple mode and reused afterwards; its chips show
        /// SelectedItems.
        /// </summary>
        ChipGroup DefaultChipGroup { get; set; }

        protected override FormItemBaseActualAppearance CreateActualAppearance() => new FormListPickerItemActualAppearance(this);

        /// <summary>
        /// The inline connector puts its content into ButtonsPanel.Content. UpdateDisplayValue
        /// relies on both connectors, so this must run before it.
        /// </summary>
        protected override void CreateConnectors(IList<IFormItemConnector> connectors) {
            base.CreateConnectors(connectors);
            ContentConnector = new ContentTemplateConnector(this);
            connectors.Add(ContentConnector);
            InlineContentConnector = new InlineContentTemplateConnector(this, (owner, x) => ((FormListPickerItem)owner).ButtonsPanel.Content = x, ContentConnectorMappers);
            connectors.Add(InlineContentConnector);
        }

        /// <summary>
        /// The text connector places its label into FormItemLayout.TextLabel.
        /// </summary>
        protected override IFormItemConnector CreateTextConnector() => new TextFormItemBaseConnector(this, (owner, x) => owner.FormItemLayout.TextLabel = (Label)x, TextConnectorMappers, null);

        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null) {
            base.OnPropertyChanged(propertyName);
            if(
                propertyName == nameof(SelectedItem) ||
                propertyName == nameof(SelectedItems)
            ) {
                // A selection change refreshes the display and releases the list view, unless
                // ApplySelection holds the lock.
                OnSelectionChanged();
            } else if(
                propertyName == nameof(ItemsSource) ||
                propertyName == nameof(DisplayMember) ||
                propertyName == nameof(IsMultipleSelectionEnabled)
            ) {
                // Clearing the accessor makes the next display text lookup rebuild it for the new
                // member or item type.
                DisplayTextAccessor = null;
                UpdateCollectionView();
            } else if(propertyName == nameof(ClearButtonVisibility)) {
                UpdateItemClearButton();
            }
        }

        /// <summary>
        /// Runs the base handling first and then refreshes the list view state and the inline
        /// display.
        /// </summary>
        protected override void OnSelectionChanged() {
            base.OnSelectionChanged();
            UpdateCollectionView();
        }

        /// <summary>
        /// Clears both properties whatever the mode, so no value from the other mode is left
        /// behind.
        /// </summary>
        protected override void ClearSelection() {
            SelectedItem = null;
            SelectedItems = null;
        }

        /// <summary>
        /// In multiple mode an ICollection is checked through Count. Any other sequence is
        /// enumerated to see whether a first element exists, so a query with no results gives
        /// false. In single mode only a non-null SelectedItem counts.
        /// </summary>
        protected override bool HasSelection() {
            if(IsMultipleSelectionEnabled) {
                if(SelectedItems == null) {
                    return false;
                }
                return SelectedItems is ICollection c ? c.Count > 0 : SelectedItems.GetEnumerator().MoveNext();
            } else {
                return SelectedItem != null;
            }
        }

        /// <summary>
        /// A DataTemplateSelector receives the current selection as its item: SelectedItems in
        /// multiple mode, SelectedItem otherwise.
        /// </summary>
        protected override DataTemplate GetPickerContentTemplate() {
            DataTemplate template = PickerContentTemplate;
            if(PickerContentTemplate is DataTemplateSelector selector) {
                template = selector.SelectTemplate(IsMultipleSelectionEnabled ? SelectedItems : SelectedItem, this);
            }
            return template;
        }

        /// <summary>
        /// Returns the cached search box after EnsureSearchTextEdit has cleared its text and set
        /// its style for the current show mode.
        /// </summary>
        protected override View CreateSearchPanel() {
            if(!ShowSearchPanel) {
                return null;
            }
            EnsureSearchTextEdit();
            return SearchTextEdit;
        }

        /// <summary>
        /// In single mode a pick applies at once; in multiple mode it waits for the apply button.
        /// </summary>
        internal override IPickerContentViewModel CreateViewModel() => new FormPickerViewModel(this) { ApplyOnSelectionChange = !IsMultipleSelectionEnabled };

        /// <summary>
        /// Returns the cached collection view after it has been configured for the current source
        /// and selection.
        /// </summary>
        protected override View CreateContentLayout() {
            EnsureCollectionView();
            return CollectionView;
        }

        /// <summary>
        /// Single mode returns null, so no buttons are added. Without a FormPickerViewModel the
        /// list comes back empty. Otherwise it holds apply, then cancel, bound to the view model's
        /// ApplyCommand and CloseCommand.
        /// </summary>
        internal override List<PickerContainerTracker.ButtonInfo> GetButtonInfos() {
            if(IsMultipleSelectionEnabled == false) {
                return null;
            }
            var buttons = new List<PickerContainerTracker.ButtonInfo>();
            // In a popup both buttons are plain text; on a page or sheet apply is filled and cancel
            // outlined.
            var normalModeType = PickerShowMode == PickerShowMode.Popup ? PickerContainerTracker.ButtonInfoBoxMode.None : PickerContainerTracker.ButtonInfoBoxMode.Fill;
            var specialModeType = PickerShowMode == PickerShowMode.Popup ? PickerContainerTracker.ButtonInfoBoxMode.None : PickerContainerTracker.ButtonInfoBoxMode.Outline;

            if(ContainerTracker.ViewModel == null || !(ContainerTracker.ViewModel is FormPickerViewModel viewModel)) {
                return buttons;
            }
            buttons.Add(new PickerContainerTracker.ButtonInfo(GetActualApplyButtonText(), viewModel.ApplyCommand, normalModeType) {
                Icon = ApplyButtonIcon ?? DefaultApplyButtonIcon
            });

            buttons.Add(new PickerContainerTracker.ButtonInfo(GetActualCancelButtonText(), viewModel.CloseCommand, specialModeType) {
                Icon = CancelButtonIcon
            });
            return buttons;
        }

        /// <summary>
        /// Releases the collection view, which EnsureCollectionView sets up again on the next
        /// opening, and refreshes the inline text or chips. All of this is skipped while
        /// SelectionLocker is held.
        /// </summary>
        void UpdateCollectionView() {
            SelectionLocker.DoLockedActionIfNotLocked(() => {
                ReleaseCollectionView();
                UpdateDisplayValue();
            });
        }

        void ReleaseCollectionView() {
            if(CollectionView == null) {
                return;
            }
            // The handler is removed before the selection is cleared. Otherwise the resulting
            // removal with no addition would reach OnCollectionViewSelectionChanged and run
            // CloseCommand.
            CollectionView.SelectionChanged -= OnCollectionViewSelectionChanged;
            CollectionView.SelectedItems = null;
            CollectionView.SelectedItem = null;
            ReuseElement(CollectionView);
        }

        /// <summary>
        /// The view and its appearance are created only the first time. Each call then detaches the
        /// handler and the old parent, copies the current settings and selection, and attaches the
        /// handler last, so setting the initial selection does not fire it.
        /// </summary>
        void EnsureCollectionView() {
            if(CollectionView == null) {
                CollectionView = new DXCollectionView() {
                    ReduceSizeToContent = true,
                    ItemAppearance = new CollectionViewItemAppearance(),
                    SelectedItemAppearance = new CollectionViewSelectedItemAppearance()
                };
                ApplyCollectionViewAppearance();
            }
            CollectionView.SelectionChanged -= OnCollectionViewSelectionChanged;
            ReuseElement(CollectionView);
            CollectionView.ItemTemplate = ItemTemplate;
            CollectionView.SelectedItemTemplate = SelectedItemTemplate;
            CollectionView.ItemsSource = ItemsSource as IEnumerable;
            CollectionView.DisplayMember = DisplayMember;
            CollectionView.DisplayFormat = DisplayFormat;
            CollectionView.SelectionMode = IsMultipleSelectionEnabled ? SelectionMode.Multiple : SelectionMode.Single;
            if(IsMultipleSelectionEnabled) {
                // In multiple mode the selection binds two-way to the view model's SelectedItems,
                // so picks collect there until Apply. Single mode just copies the current value
                // once.
                CollectionView.SetBinding(DXCollectionView.SelectedItemsProperty, new Binding("SelectedItems", BindingMode.TwoWay, source: ContainerTracker.ViewModel));
            } else {
                CollectionView.SelectedItem = SelectedItem;
            }
            CollectionView.SelectionChanged += OnCollectionViewSelectionChanged;
        }

        /// <summary>
        /// Handles single mode only, because multiple mode goes through the binding. A deselection
        /// (items removed, none added) that is not caused by the clear command closes the picker
        /// and leaves the view model unchanged. Any other change copies the collection view's
        /// SelectedItem into the view model.
        /// </summary>
        void OnCollectionViewSelectionChanged(object sender, CollectionViewSelectionChangedEventArgs e) {
            if(!(ContainerTracker.ViewModel is FormPickerViewModel viewModel)) {
                return;
            }
            if(IsMultipleSelectionEnabled) {
                return;
            }
            if(!viewModel.IsClearCommandExecuting && e.RemovedItems.Count > 0 && e.AddedItems.Count == 0) {
                viewModel.CloseCommand?.Execute(null);
                return;
            }
            viewModel.SelectedItem = CollectionView.SelectedItem;
        }

        /// <summary>
        /// Removes item borders and keeps normal items transparent. Selected items take the
        /// selected background and text color, and both kinds share the same padding from the
        /// appearance settings.
        /// </summary>
        void ApplyCollectionViewAppearance() {
            CollectionView.ItemAppearance.BorderThickness = 0;
            CollectionView.ItemAppearance.ContentPadding = ActualAppearance.PickerItemPadding;
            CollectionView.ItemAppearance.TextColor = ActualAppearance.PickerItemTextColor;
            CollectionView.ItemAppearance.FontAttributes = ActualAppearance.PickerItemFontAttributes;
            CollectionView.ItemAppearance.FontFamily = ActualAppearance.PickerItemFontFamily;
            CollectionView.ItemAppearance.FontSize = ActualAppearance.PickerItemFontSize;
            CollectionView.ItemAppearance.BackgroundColor = Colors.Transparent;
            CollectionView.SelectedItemAppearance.BorderThickness = 0;
            CollectionView.SelectedItemAppearance.BackgroundColor = ActualAppearance.PickerSelectedItemBackgroundColor;
            CollectionView.SelectedItemAppearance.TextColor = ActualAppearance.PickerSelectedItemTextColor;
            CollectionView.SelectedItemAppearance.ContentPadding = ActualAppearance.PickerItemPadding;
        }

        /// <summary>
        /// The editor and its TextChanged handler are created once. Each call resets the text to
        /// empty, which also clears the filter if the collection view exists. In Popup mode it gets
        /// tight margins with a negative top and no borders; in other modes a margin of 12 and the
        /// default border values.
        /// </summary>
        void EnsureSearchTextEdit() {
            if(SearchTextEdit == null) {
                SearchTextEdit = new TextEdit() {
                    PlaceholderText = EditorLocalizer.GetString(EditorStringId.FormPickerItem_SearchPlaceholderText),
                };
                SearchTextEdit.TextChanged += OnSearchTextEditTextChanged;
            }
            SearchTextEdit.Text = string.Empty;
            if(PickerShowMode == PickerShowMode.Popup) {
                SearchTextEdit.Margin = new Thickness(8, -8, 8, 0);
                SearchTextEdit.BorderThickness = 0;
                SearchTextEdit.FocusedBorderThickness = 0;
            } else {
                SearchTextEdit.Margin = new Thickness(12);
                SearchTextEdit.ClearValue(TextEdit.BorderThicknessProperty);
                SearchTextEdit.ClearValue(TextEdit.FocusedBorderThicknessProperty);
            }
            SearchTextEdit.StartIcon = "searchicon";
            ReuseElement(SearchTextEdit);
        }

        /// <summary>
        /// Disconnects the platform handler and the parent, so a cached view can be placed into a
        /// new container.
        /// </summary>
        static void ReuseElement(View element) {
            element.Handler?.DisconnectHandler();
            element.Parent = null;
        }

        /// <summary>
        /// Builds a filter on DisplayMember and doubles single quotes so the text stays inside the
        /// quoted literal. For example, DisplayMember "Name" and text O'Neil give Contains([Name],
        /// 'O''Neil'). Empty text clears the filter.
        /// </summary>
        void OnSearchTextEditTextChanged(object sender, EventArgs e) {
            var textEdit = (TextEdit)sender;
            if(CollectionView == null) {
                return;
            }
            CollectionView.FilterString = (string.IsNullOrEmpty(textEdit.Text)) ? string.Empty :
                string.Format("Contains([{0}], '{1}')", DisplayMember, textEdit.Text.Replace("'", "''"));
        }

        /// <summary>
        /// Uses the localized default text when no button text is set.
        /// </summary>
        string GetActualApplyButtonText() => ApplyButtonText ?? DevExpress.Maui.Editors.EditorLocalizer.GetString(EditorStringId.FormPickerItem_ApplyButtonText);
        string GetActualCancelButtonText() => CancelButtonText ?? DevExpress.Maui.Editors.EditorLocalizer.GetString(EditorStringId.FormPickerItem_CancelButtonText);

        /// <summary>
        /// Entry point for the view model's apply. The lock makes the property change it raises
        /// skip UpdateCollectionView.
        /// </summary>
        internal void ApplySelection(FormPickerViewModel viewModel) {
            SelectionLocker.DoLockedActionIfNotLocked(() => {
                if(IsMultipleSelectionEnabled) {
                    ApplySelection(viewModel.SelectedItems);
                } else {
                    ApplySelection(viewModel.SelectedItem);
                }
            });
        }

        /// <summary>
        /// A mutable list is cleared and refilled in place, so bindings holding that instance see
        /// the change. A fixed-size list or a non-list value is replaced through
        /// SetValueFromRenderer.
        /// </summary>
        void ApplySelection(IEnumerable newSelectedItems) {
            if(SelectedItems is IList list && !list.IsFixedSize) {
                list.Clear();
                foreach(var item in newSelectedItems) {
                    list.Add(item);
                }
            } else {
                MauiReflection.Element.SetValueFromRenderer(this, SelectedItemsProperty, newSelectedItems);
            }
        }

        /// <summary>
        /// Writes through MauiReflection's SetValueFromRenderer rather than the public setter.
        /// </summary>
        void ApplySelection(object newSelectedItem) {
            MauiReflection.Element.SetValueFromRenderer(this, SelectedItemProperty, newSelectedItem);
        }

        /// <summary>
        /// Single mode shows SelectedItem through the inline connector and clears the chip content.
        /// Multiple mode shows SelectedItems as chips. ItemsSource and Content are first set to
        /// null, so assigning the same collection or chip group again still counts as a change.
        /// </summary>
        internal void UpdateDisplayValue() {
            if(IsMultipleSelectionEnabled == false) {
                InlineContentConnector.Content = SelectedItem;
                ContentConnector.Template = null;
                ContentConnector.Content = null;
            } else {
                DefaultChipGroup ??= new ChipGroup() {
                    Padding = new Thickness(0d),
                    IsMultiline = true,
                    InputTransparent = true
                };
                DefaultChipGroup.ChipGeneration -= OnDefaultChipGroupChipGeneration;
                DefaultChipGroup.ItemsSource = null;
                DefaultChipGroup.ItemsSource = SelectedItems;
                DefaultChipGroup.DisplayMember = DisplayMember;
                DefaultChipGroup.ChipGeneration += OnDefaultChipGroupChipGeneration;
                ContentConnector.Template = null;
                ContentConnector.Content = null;
                ContentConnector.Content = DefaultChipGroup;
                InlineContentConnector.Content = null;
            }
        }

        /// <summary>
        /// Single mode goes through the display value rules; multiple mode returns the collection's
        /// own ToString.
        /// </summary>
        string GetDisplayText() {
            if(!IsMultipleSelectionEnabled) {
                return GetDisplayValue(SelectedItem, !string.IsNullOrEmpty(DisplayFormat));
            }
            return SelectedItems?.ToString();
        }

        string GetDisplayText(object selectedItem) {
            return GetDisplayValue(selectedItem, !string.IsNullOrEmpty(DisplayFormat));
        }

        /// <summary>
        /// With no DisplayMember, the object itself is formatted, or turned into text with ToString
        /// when there is no format. With a DisplayMember, a null object gives null, and otherwise
        /// the member is read through the cached accessor and then formatted or turned into text.
        /// If no accessor can be created, the result is null.
        /// </summary>
        string GetDisplayValue(object obj, bool format) {
            if(string.IsNullOrEmpty(DisplayMember)) {
                if(format) {
                    return DisplayTextHelper.Instance.GetDisplayText(DisplayFormat, obj);
                }
                return obj?.ToString();
            }
            if(obj == null) {
                return null;
            }
            if(DisplayTextAccessor == null) {
                DisplayTextAccessor = PropertyAccessor.Create(obj.GetType(), DisplayMember);
            }
            if(DisplayTextAccessor != null) {
                if(format) {
                    return DisplayTextHelper.Instance.GetDisplayText(DisplayFormat, DisplayTextAccessor.GetValue(obj));
                }
                return DisplayTextAccessor.GetValue(obj)?.ToString();
            }
            return null;
        }

        /// <summary>
        /// Each chip takes its text from the same rules as the inline label.
        /// </summary>
        void OnDefaultChipGroupChipGeneration(object sender, ChipGenerationEventArgs e) {
            e.Chip.Text = GetDisplayText(e.Item);
        }
    }
}
