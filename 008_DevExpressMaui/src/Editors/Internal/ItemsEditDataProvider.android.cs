/*
 * Turns an items edit's source collection into the ItemsSource list it displays and produces the
 * edit's display text. The base class reads an item's display text through DisplayMember by
 * reflection. Combo-box providers rebuild ItemsSource on every ApplyFilterText call, filtering by
 * display text, inserting the edit's no-results text as a placeholder item, setting HasEmptyItem
 * and pushing the list with UpdateVisualData; their constructors run this once with empty text.
 * Autocomplete providers build ItemsSource once in the constructor and ignore filter text. Each
 * concrete provider overrides RequestDisplayText to show its selected item or the first selected
 * item.
 */
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Editors.Internal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Maui.Editors.Internal {
    abstract class ItemsEditDataProviderBase {
        public abstract void ApplyFilterText(string filterText);
        protected ItemsEditDataProviderBase(ItemsEditBase itemsEdit) {
            Edit = itemsEdit;
        }
        public IList ItemsSource { get; protected set; }
        protected ItemsEditBase Edit { get; }
        public virtual string RequestDisplayText() {
            return "";
        }
        /// <summary>
        /// Without DisplayMember the item itself is converted; otherwise the named property is read
        /// by reflection. A null value gives "", any other value is formatted with
        /// CurrentUICulture, so an item whose Name is "Oslo" with DisplayMember "Name" gives
        /// "Oslo".
        /// </summary>
        protected string GetDisplayMemberValue(object item) {
            object value;
            if(String.IsNullOrEmpty(Edit.DisplayMember)) {
                value = item;
            } else {
                ReflectionUtils.TryGetPropertyValue(item, Edit.DisplayMember, out value);
            }
            if(value != null)
                return Convert.ToString(value, System.Globalization.CultureInfo.CurrentUICulture);
            return "";
        }
    }
    class ComboBoxEditDataProviderBase : ItemsEditDataProviderBase {
        public ComboBoxEditDataProviderBase(ComboBoxEditBase itemsEdit) : base(itemsEdit) {
        }
        protected ComboBoxEditBase Edit { get => (ComboBoxEditBase)base.Edit; }
        /// <summary>
        /// Chooses one of four sources: a placeholder-only list when there is no collection, a
        /// filtered copy, the collection itself when it is an IList, or a list copy of any other
        /// enumerable.
        /// </summary>
        public override void ApplyFilterText(string filterText) {
            bool addedEmptyItem = false;
            // Without a collection, the list is empty or, when filtering is on, holds only the
            // no-results text.
            if(Edit.CollectionWrapper.Collection == null) {
                var itemList = new List<object>();
                if(Edit.IsFilterEnabled) {
                    addedEmptyItem = true;
                    itemList.Add(Edit.ActualNoResultsFoundText);
                }
                ItemsSource = itemList;
            } else if(Edit.IsFilterEnabled && !String.IsNullOrEmpty(filterText)) {
                Func<object, bool> filterFunc = GetFilterPredicate(filterText);
                var itemList = Edit.CollectionWrapper.Collection.Cast<object>().Where(filterFunc).ToList();
                if(!itemList.Any()) { 
                    addedEmptyItem = true;
                    itemList.Add(Edit.ActualNoResultsFoundText);
                }
                ItemsSource = itemList;
            } else if(Edit.CollectionWrapper.Collection is IList list) {
                ItemsSource = list;
            } else {
                ItemsSource = Edit.CollectionWrapper.Collection.Cast<object>().ToList();
            }
            // Set before UpdateVisualData so the edit already knows whether the list holds only
            // the placeholder.
            Edit.HasEmptyItem = addedEmptyItem;
            Edit.UpdateVisualData(ItemsSource);
        }
        /// <summary>
        /// Default behaves like StartsWith; every test uses the edit's FilterComparisonType, and
        /// any other condition value throws NotImplementedException.
        /// </summary>
        Func<object, bool> GetFilterPredicate(string filterText) {
            switch(Edit.FilterCondition) {
                case DataFilterCondition.StartsWith:
                case DataFilterCondition.Default:
                    return (obj) => {
                        return GetDisplayMemberValue(obj).StartsWith(filterText, Edit.FilterComparisonType);
                    };
                case DataFilterCondition.Contains:
                    return (obj) => {
                        return GetDisplayMemberValue(obj).Contains(filterText, Edit.FilterComparisonType);
                    };
                case DataFilterCondition.Equals:
                    return (obj) => {
                        return GetDisplayMemberValue(obj).Equals(filterText, Edit.FilterComparisonType);
                    };
            }
            throw new NotImplementedException();
        }
    }
    abstract class AutocompleteEditBaseDataProvider : ItemsEditDataProviderBase {
        protected AutocompleteEditBaseDataProvider(AutoCompleteEditBase itemsEdit) : base(itemsEdit) {
            // Built once here; ApplyFilterText below does nothing, so filter text never changes
            // this list.
            if(Edit.CollectionWrapper.Collection == null) {
                ItemsSource = new List<object>();
            } else if(Edit.CollectionWrapper.Collection is IList list) {
                ItemsSource = list;
            } else {
                ItemsSource = Edit.CollectionWrapper.Collection.Cast<object>().ToList();
            }
            Edit.UpdateVisualData(ItemsSource);
        }
        public override void ApplyFilterText(string filterText) {
        }
    }
    class ComboBoxEditDataProvider : ComboBoxEditDataProviderBase {
        public ComboBoxEditDataProvider(ComboBoxEdit comboBox): base(comboBox) {
            // Running the filter with empty text at construction gives the unfiltered list, or the
            // placeholder when there is no collection and filtering is on.
            ApplyFilterText("");
        }
        ComboBoxEdit ComboBoxEdit { get => (ComboBoxEdit)Edit; }
        public override string RequestDisplayText() {
            return GetDisplayMemberValue(ComboBoxEdit.SelectedItem);
        }
    }
    class TokenEditDataProvider : ComboBoxEditDataProviderBase {
        public TokenEditDataProvider(TokenEdit itemsEdit) : base(itemsEdit) {
            ApplyFilterText("");
        }
        TokenEdit TokenEdit { get => (TokenEdit)Edit; }
        public override string RequestDisplayText() {
            // With no selection the item is null, so the display text is "".
            object item = (TokenEdit.SelectedItems == null || TokenEdit.SelectedItems.Count == 0) ? null : TokenEdit.SelectedItems[0];
            return GetDisplayMemberValue(item);
        }
    }
    class AutocompleteEditDataProvider : AutocompleteEditBaseDataProvider {
        public AutocompleteEditDataProvider(AutoCompleteEdit autocomplete) : base(autocomplete) {
        }
        AutoCompleteEdit AutoCompleteEdit { get => (AutoCompleteEdit)Edit; }
        public override string RequestDisplayText() {
            return GetDisplayMemberValue(AutoCompleteEdit.SelectedItem);
        }
    }
    class AutoCompleteTokenEditDataProvider : AutocompleteEditBaseDataProvider {
        public AutoCompleteTokenEditDataProvider(AutoCompleteTokenEdit itemsEdit) : base(itemsEdit) {
        }
        AutoCompleteTokenEdit AutoCompleteTokenEdit { get => (AutoCompleteTokenEdit)Edit; }
        public override string RequestDisplayText() {
            object item = (AutoCompleteTokenEdit.SelectedItems == null || AutoCompleteTokenEdit.SelectedItems.Count == 0) ? null : AutoCompleteTokenEdit.SelectedItems[0];
            return GetDisplayMemberValue(item);
        }
    }
}
