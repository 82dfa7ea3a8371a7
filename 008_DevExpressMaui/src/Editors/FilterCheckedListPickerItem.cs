/*
 * Provides a filter item whose filter is a checked list reached through a picker, with the chosen
 * values shown as chips in the item's content area. The constructor hands a FilterCheckedListItem
 * to the base as the filter element and copies ShowCheckBoxes to it at once; later changes reach
 * it through the property's change callback. When the filter model is replaced, the item moves its
 * subscription from the old model's SelectedFilterValues to the new one, so any change to that
 * collection raises OnSelectionChanged. It also hands the model to the content connector, whose
 * ChipGroup binds to SelectedFilterValues. The label shows Text when it is set and FieldName
 * otherwise.
 */
namespace DevExpress.Maui.Editors {
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Linq.Expressions;
    using DevExpress.Maui.Core;
    using DevExpress.Maui.Core.Internal;
    using DevExpress.Maui.Editors.Internal;
    using Microsoft.Maui;
    using Microsoft.Maui.Controls;

    public class FilterCheckedListPickerItem : FilterListPickerItemBase {
        static readonly BindableRegistrar<FilterCheckedListPickerItem> builder = BindableRegistrar.New<FilterCheckedListPickerItem>();
        public static readonly BindableProperty ShowCheckBoxesProperty = builder.Create(x => x.ShowCheckBoxes).WithDefaultValue(true)
            .WhenChanged((e) => e.OnShowCheckBoxesChanged()).AsProperty();

        public static readonly BindableProperty ShowClearButtonProperty = builder.Create(x => x.ClearButtonVisibility)
            .WithDefaultValue(VisibilityState.Auto)
            .AsProperty();

        /// <summary>
        /// Copies the base text mappers and replaces the Text and FieldName entries, so a change to
        /// either recomputes the label through UpdateDefaultText; every other mapping is inherited
        /// unchanged.
        /// </summary>
        protected static readonly Dictionary<string, Action<Label, FormItemBase>> PickerTextConnectorMappers = new Dictionary<string, Action<Label, FormItemBase>>(FormItemBase.TextConnectorMappers) {
            ["Text"] = UpdateDefaultText,
            ["FieldName"] = UpdateDefaultText
        };

        internal static void Init() { }

        static void UpdateDefaultText(Label label, FormItemBase x) {
            // Items of other types are left alone; the label is hidden whenever ActualText is null
            // or empty.
            if (x is FilterCheckedListPickerItem item) {
                string text = item.ActualText;
                label.Text = text;
                label.IsVisible = !string.IsNullOrEmpty(text);
            }
        }

        public FilterCheckedListPickerItem() : base(new FilterCheckedListItem()) {
            // Pushes the starting ShowCheckBoxes value, true unless changed, to the filter
            // element, since the change callback handles only later assignments.
            OnShowCheckBoxesChanged();
        }

        public FilterCheckedListModel FilterModel => (FilterCheckedListModel)base.FilterModel;

        public override VisibilityState ClearButtonVisibility {
            get => (VisibilityState)GetValue(ShowClearButtonProperty);
            set => SetValue(ShowClearButtonProperty, value);
        }
        public bool ShowCheckBoxes {
            get => (bool)GetValue(ShowCheckBoxesProperty);
            set => SetValue(ShowCheckBoxesProperty, value);
        }
        public FormCheckedListPickerItemActualAppearance ActualAppearance => (FormCheckedListPickerItemActualAppearance)base.ActualAppearance;

        internal FilterCheckedListItem FilterElement => (FilterCheckedListItem)base.FilterElement;
        internal FilterCheckedListItemContentTemplatedConnector ContentConnector => (FilterCheckedListItemContentTemplatedConnector)base.ContentConnector;
        /// <summary>
        /// Example: with Text unset and FieldName "Category", the label reads Category; an
        /// explicitly set empty Text counts as set, so ActualText is empty and the label is hidden.
        /// </summary>
        internal string ActualText => IsSet(TextProperty) ? Text : FieldName;

        internal override IFormItemConnector CreateContentConnector() {
            return new FilterCheckedListItemContentTemplatedConnector(this);
        }
        protected override bool HasSelection() {
            // With no model, the null-conditional yields null, and null > 0 is false, so the
            // result is no selection.
            return FilterModel?.SelectedFilterValues.Count > 0;
        }
        internal override void OnFilterModelChanged(FilterModelBase oldValue, FilterModelBase newValue) {
            base.OnFilterModelChanged(oldValue, newValue);
            // Unsubscribe from the old model first, so a replaced model's collection no longer
            // raises selection changes for this item.
            if (oldValue is FilterCheckedListModel oldListModel)
                oldListModel.SelectedFilterValues.CollectionChanged -= OnSelectedFilterValuesCollectionChanged;
            if (FilterModel is not null)
                FilterModel.SelectedFilterValues.CollectionChanged += OnSelectedFilterValuesCollectionChanged;
            // Hands the new model, possibly null, to the content connector, whose ChipGroup binds
            // its ItemsSource to the SelectedFilterValues path.
            ContentConnector.Content = FilterModel;
        }
        protected override IFormItemConnector CreateTextConnector() {
            // Uses the picker-specific mappers, so Text and FieldName changes go through
            // UpdateDefaultText; the created view is cast to Label and stored as the layout's
            // TextLabel.
            return new TextFormItemBaseConnector(this, (item, x) => {
                item.FormItemLayout.TextLabel = (Label)x;
            }, PickerTextConnectorMappers, null);
        }
        internal override IPickerContentViewModel CreateViewModel() {
            return new FilterCheckedListPickerViewModel(this);
        }
        protected override FormItemBaseActualAppearance CreateActualAppearance() {
            return new FormCheckedListPickerItemActualAppearance(this);
        }

        void OnSelectedFilterValuesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            // Every kind of collection change, whether add, remove, replace or reset, is reported
            // as a selection change without inspecting the event details.
            OnSelectionChanged();
        }
        void OnShowCheckBoxesChanged() {
            FilterElement.ShowCheckBoxes = ShowCheckBoxes;
        }
    }

    class FilterCheckedListItemContentTemplatedConnector : FilterListItemBaseContentTemplatedConnector<ChipGroup> {
        /// <summary>
        /// Puts the ChipGroup into the layout's Content slot and uses the picker content template
        /// property; the last callback configures the created ChipGroup.
        /// </summary>
        public FilterCheckedListItemContentTemplatedConnector(FilterCheckedListPickerItem owner) : base(owner, (b, x) => {
            b.FormItemLayout.Content = x;
        }, null, FormPickerItemBase.ContentTemplateProperty, (x) => {
            // Zero padding and margin, so the chips sit flush within the item's content area.
            x.Padding = new Thickness(0);
            x.Margin = new Thickness(0);
            // Binds by path to the model's SelectedFilterValues and shows each value's DisplayText
            // member as the chip text.
            x.SetBinding(ChipGroup.ItemsSourceProperty, "SelectedFilterValues");
            x.DisplayMember = "DisplayText";
        }) { }
    }
}
