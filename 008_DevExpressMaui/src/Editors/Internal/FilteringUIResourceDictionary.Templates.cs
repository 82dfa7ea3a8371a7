using System;
using DevExpress.Maui.CollectionView;
using DevExpress.Maui.Core;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;

namespace DevExpress.Maui.Editors.Internal {
    /// <summary>
    /// The default templates of the filter items, each bound to the item's filter model (the items look them up by
    /// key): a check or switch on the model's Value, a searchable list of the model's values (the value rows are the
    /// FilterValueItemTemplates of the two other files: check boxes for the checked list, radio buttons for the radio
    /// list), chip groups of the values, and two editors for a range's From and To.
    /// </summary>
    public partial class FilteringUIResourceDictionary {
        public FilteringUIResourceDictionary() {
            Add("FilterCheckItemModelTemplate", new DataTemplate(() => Bound(new CheckEdit { InputTransparent = true, CheckBoxPosition = CheckBoxPosition.End },
                (CheckEdit.IsCheckedProperty, "Value", BindingMode.TwoWay), (CheckEdit.AllowIndeterminateInputProperty, "Item.AllowIndeterminateInput", BindingMode.OneWay))));
            Add("FilterSwitchModelTemplate", new DataTemplate(() => Bound(new Switch { InputTransparent = true },
                (Switch.IsToggledProperty, "Value", BindingMode.TwoWay))));
            Add("FilterCheckedListModelTemplate", new DataTemplate(() => CreateList(true)));
            Add("FilterRadioListModelTemplate", new DataTemplate(() => CreateList(false)));
            Add("FilterChipGroupModelTemplate", new DataTemplate(() => Bound(new ChoiceChipGroup { DisplayMember = "DisplayText" },
                (ChipGroup.ItemsSourceProperty, "FilterValues", BindingMode.OneWay), (ChoiceChipGroup.SelectedItemProperty, "SelectedFilterValue", BindingMode.TwoWay),
                (ChoiceChipGroup.AllowDeselectProperty, "Item.AllowDeselect", BindingMode.OneWay), (ChipGroup.IsMultilineProperty, "Item.IsMultiline", BindingMode.OneWay))));
            Add("FilterCheckedChipGroupModelTemplate", new DataTemplate(() => Bound(new FilterChipGroup { DisplayMember = "DisplayText" },
                (ChipGroup.ItemsSourceProperty, "FilterValues", BindingMode.OneWay), (FilterChipGroup.SelectedItemsProperty, "SelectedFilterValues", BindingMode.OneWay),
                (ChipGroup.IsMultilineProperty, "Item.IsMultiline", BindingMode.OneWay))));
            Add("FilterNumericRangeModelTemplate", new DataTemplate(() => CreateRange(
                bound => Bound(new NumericEdit { StyleId = bound.ToLowerInvariant() }, (NumericEdit.ValueProperty, bound, BindingMode.TwoWay),
                    (NumericEdit.PlaceholderTextProperty, bound == "From" ? "Minimum" : "Maximum", BindingMode.OneWay), (NumericEdit.DisplayFormatProperty, "Item.EditorDisplayFormat", BindingMode.OneWay)))));
            Add("FilterDateRangeModelTemplate", new DataTemplate(() => CreateRange(
                bound => Bound(new DateEdit { StyleId = bound.ToLowerInvariant() }, (DateEdit.DateProperty, bound, BindingMode.TwoWay),
                    (DateEdit.DisplayFormatProperty, "Item.EditorDisplayFormat", BindingMode.OneWay)))));
        }

        static T Bound<T>(T view, params (BindableProperty Property, string Path, BindingMode Mode)[] bindings) where T : BindableObject {
            foreach(var (property, path, mode) in bindings)
                view.SetBinding(property, new Binding(path, mode));
            return view;
        }

        static View CreateRange(Func<string, View> createEditor) {
            var layout = new Grid { ColumnDefinitions = { new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Star) }, ColumnSpacing = 8 };
            layout.Add(createEditor("From"), 0);
            layout.Add(createEditor("To"), 1);
            return layout;
        }

        /// <summary>
        /// A search box over the list "collectionView" of the model's values, whose rows find the list by that name
        /// (their colours and visibility follow the filter item's settings through it); a tap on a row runs the
        /// model's TapCommand.
        /// </summary>
        View CreateList(bool checkedList) {
            var root = new VerticalStackLayout();
            var scope = new NameScope();
            NameScope.SetNameScope(root, scope);
            var search = Bound(new TextEdit(), (TextEdit.TextProperty, "SearchString", BindingMode.TwoWay),
                (TextEdit.PlaceholderTextProperty, "Item.ActualEditorPlaceholderText", BindingMode.OneWay), (VisualElement.IsVisibleProperty, "Item.ShowSearchPanel", BindingMode.OneWay));
            var collectionView = new DXCollectionView { SelectionMode = checkedList ? SelectionMode.Multiple : SelectionMode.Single };
            ((INameScope)scope).RegisterName("collectionView", collectionView);
            collectionView.SetBinding(DXCollectionView.ItemsSourceProperty, "FilterValues");
            if(checkedList)
                collectionView.SetBinding(DXCollectionView.SelectedItemsProperty, "SelectedFilterValues");
            else
                collectionView.SetBinding(DXCollectionView.SelectedItemProperty, new Binding("SelectedFilterValue", BindingMode.TwoWay));
            var parents = new object[] { collectionView, root, this };
            collectionView.ItemTemplate = checkedList
                ? new DataTemplate(() => new FilterValuesTemplate.FilterValueItemTemplate { parentValues = parents }.LoadDataTemplate())
                : new DataTemplate(() => new RadioFilterValuesTemplate.FilterValueItemTemplate { parentValues = parents }.LoadDataTemplate());
            collectionView.Tap += (s, e) => (collectionView.BindingContext as FilterListModelBase)?.TapCommand?.Execute(null);
            root.Add(search);
            root.Add(collectionView);
            return root;
        }

        private sealed partial class FilterValuesTemplate {
            internal sealed partial class FilterValueItemTemplate {
                /// <summary>The list and the elements it is in, through which the row's bindings find "collectionView".</summary>
                internal object[] parentValues;
            }
        }

        private sealed partial class RadioFilterValuesTemplate {
            internal sealed partial class FilterValueItemTemplate {
                internal object[] parentValues;

                static (string, bool) GetDisplayText(FilterValueInfo value) => (value.DisplayText, true);
                static object GetDisplayTextOwner(FilterValueInfo value) => value;
                static (int?, bool) GetCount(FilterValueInfo value) => (value.Count, true);
                static void SetCount(FilterValueInfo value, int? count) => value.Count = count;
                static object GetCountOwner(FilterValueInfo value) => value;
            }
        }
    }

    static class FilterModelTemplateResourceHelper {
        static FilteringUIResourceDictionary resources;

        public static DataTemplate GetTemplate(string key) => (DataTemplate)(resources ??= new FilteringUIResourceDictionary())[key];
    }
}
