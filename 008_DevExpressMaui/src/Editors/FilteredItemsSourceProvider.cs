/*
 * Filters an in-memory item list locally as the user types, and shows the matches in the editor's
 * drop-down. ItemsSource is cached in ItemsSourceInternal: an IList is reused, and any other
 * enumerable is copied. FilterMembers is parsed lazily into property names. On each input change,
 * a predicate built from FilterCondition and FilterComparisonType keeps an item when the string
 * form of any listed property matches the text. The legacy FilterMode and SuggestionsSource
 * forward to FilterCondition and ItemsSource through change callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Editors {
    public class FilteredItemsSourceProvider : ItemsSourceProviderBase {
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Use FilterConditionProperty instead.")]
        public static readonly BindableProperty FilterModeProperty;
        public static readonly BindableProperty FilterConditionProperty;
        public static readonly BindableProperty FilterComparisonTypeProperty;
        public static readonly BindableProperty FilterMembersProperty;
        public static readonly BindableProperty ItemsSourceProperty;
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Use ItemsSourceProperty instead.")]
        public static readonly BindableProperty SuggestionsSourceProperty;
        /// <summary>
        /// Holds the parsed property names. Null means they are parsed again on the next text
        /// change, and OnFilterMembersChanged resets it to null.
        /// </summary>
        string[] filterProperties;

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Use FilterCondition instead.")]
        public FilterMode FilterMode {
            get => (FilterMode)GetValue(FilterModeProperty);
            set => SetValue(FilterModeProperty, value);
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Use ItemsSource instead.")]
        public IEnumerable SuggestionsSource {
            get => (IEnumerable)GetValue(SuggestionsSourceProperty);
            set => SetValue(SuggestionsSourceProperty, value);
        }
        static FilteredItemsSourceProvider() {
            var registrar = BindableRegistrar.New<FilteredItemsSourceProvider>();
            FilterConditionProperty = registrar.Create(p => p.FilterCondition).WithDefaultValue(DataFilterCondition.StartsWith).AsProperty();
            FilterComparisonTypeProperty = registrar.Create(p => p.FilterComparisonType).WithDefaultValue(StringComparison.CurrentCultureIgnoreCase).AsProperty();
            FilterMembersProperty = registrar.Create(p => p.FilterMembers).WhenChanged(p => p.OnFilterMembersChanged()).AsProperty();
            ItemsSourceProperty = registrar.Create(p => p.ItemsSource).WhenChanged(p => p.OnItemsSourceChanged()).AsProperty();
            // A FilterMode change is converted with ToFilterCondition and written into
            // FilterCondition, which is the value the filtering reads.
            FilterModeProperty = registrar.Create(p => p.FilterMode).WithDefaultValue(FilterMode.StartsWith).WhenChanged((x, o, n) => x.FilterCondition = n.ToFilterCondition()).AsProperty();
            SuggestionsSourceProperty = registrar.Create(p => p.SuggestionsSource).WhenChanged((e, _, n) => e.ItemsSource = n).AsProperty();
        }
        public FilteredItemsSourceProvider() {
            // Starting with an empty list lets the Count check in OnEditorTextChanged work before
            // any ItemsSource is set.
            ItemsSourceInternal = new List<object>();
        }
        public DataFilterCondition FilterCondition {
            get => (DataFilterCondition)GetValue(FilterConditionProperty);
            set => SetValue(FilterConditionProperty, value);
        }
        public StringComparison FilterComparisonType {
            get => (StringComparison)GetValue(FilterComparisonTypeProperty);
            set => SetValue(FilterComparisonTypeProperty, value);
        }
        public string FilterMembers {
            get => (string)GetValue(FilterMembersProperty);
            set => SetValue(FilterMembersProperty, value);
        }
        public IEnumerable ItemsSource {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }
        IList ItemsSourceInternal { get; set; }

        protected override void OnEditorSet() {
            base.OnEditorSet();
            Editor.LoadingProgressMode = LoadingProgressMode.Manual;
            // Filtering runs synchronously inside the text handler, so the loading indicator is
            // kept off.
            Editor.IsLoadingInProgress = false;
        }
        protected override void OnEditorTextChanged(object sender, AutoCompleteEditTextChangedEventArgs e) {
            if (string.IsNullOrEmpty(Editor.Text)) {
                if (Editor.IsDropDownOpen) {
                    Editor.IsDropDownOpen = false;
                }
                return;
            }
            // With an empty source, typed text does not open the drop-down.
            if (e.Reason != TextChangedReason.Input || ItemsSourceInternal.Count == 0) {
                return;
            }
            if (filterProperties == null) {
                if (!string.IsNullOrEmpty(FilterMembers)) {
                    // For example, "Name, City;Code" gives ["Name", "City", "Code"], and empty
                    // entries are dropped.
                    filterProperties = FilterMembers.Split(new[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
                }
                if (filterProperties == null || filterProperties.Length == 0) {
                    if (!string.IsNullOrEmpty(Editor.DisplayMember)) {
                        filterProperties = new string[] { Editor.DisplayMember };
                    } else {
                        // An empty name makes GetPropertyValueAsString use the item itself. Like
                        // the DisplayMember fallback, it stays cached until FilterMembers changes.
                        filterProperties = new string[] { "" };
                    }
                }
            }
            // For example, with StartsWith, CurrentCultureIgnoreCase and the text "ma", "Madrid"
            // matches and "Rome" does not.
            var items = ItemsSourceInternal.Cast<object>().Where(GetFilterPredicate(Editor.Text)).ToList();
            if (!items.Any()) {
                // With no matches the list holds only the no-results text, and the drop-down still
                // opens to show it.
                items.Add(Editor.ActualNoResultsFoundText);
            }
            Editor.ItemsSource = items;
            Editor.IsDropDownOpen = true;
        }
        protected override void OnEditorSubmitted(object sender, EventArgs e) {
            if (Editor.IsDropDownOpen) {
                Editor.IsDropDownOpen = false;
            }
        }

        void OnItemsSourceChanged() {
            ItemsSourceInternal = null;
            if (ItemsSource == null) {
                ItemsSourceInternal = new List<object>();
                return;
            }
            // An IList is kept by reference, so later changes to it appear in the next filter;
            // other enumerables are copied once here.
            if (ItemsSource is IList list) {
                ItemsSourceInternal = list;
                return;
            }
            ItemsSourceInternal = ItemsSource.Cast<object>().ToList();
        }
        void OnFilterMembersChanged() {
            filterProperties = null;
        }
        Func<object, bool> GetFilterPredicate(string filterText) {
            switch (FilterCondition) {
                case DataFilterCondition.StartsWith:
                // Default filters the same way as StartsWith; any other condition throws when the
                // predicate is built on a text change.
                case DataFilterCondition.Default:
                    return obj => AnyPropertyStartsWith(obj, filterText);
                case DataFilterCondition.Contains:
                    return obj => AnyPropertyContains(obj, filterText);
                case DataFilterCondition.Equals:
                    return obj => AnyPropertyEquals(obj, filterText);
                default:
                    throw new NotImplementedException();
            }
        }
        bool AnyPropertyStartsWith(object item, string filterText) {
            // Stops at the first listed property that matches; the sibling Contains and Equals
            // checks work the same way.
            for (int i = 0; i < filterProperties.Length; i++) {
                if (GetPropertyValueAsString(item, filterProperties[i]).StartsWith(filterText, FilterComparisonType)) {
                    return true;
                }
            }
            return false;
        }
        bool AnyPropertyContains(object item, string filterText) {
            for (int i = 0; i < filterProperties.Length; i++) {
                if (GetPropertyValueAsString(item, filterProperties[i]).Contains(filterText, FilterComparisonType)) {
                    return true;
                }
            }
            return false;
        }
        bool AnyPropertyEquals(object item, string filterText) {
            for (int i = 0; i < filterProperties.Length; i++) {
                if (GetPropertyValueAsString(item, filterProperties[i]).Equals(filterText, FilterComparisonType)) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// A failed property lookup is swallowed, and it yields "" just as a null value does. Such
        /// an item then matches only Equals against empty text, which never occurs here because
        /// empty text returns earlier.
        /// </summary>
        string GetPropertyValueAsString(object item, string propertyName) {
            object propertyValue = null;
            if (string.IsNullOrEmpty(propertyName)) {
                propertyValue = item;
            } else {
                try {
                    propertyValue = ReflectionUtils.GetPropertyValue(item, propertyName);
                } catch {
                }
            }
            if (propertyValue != null) {
                // Values are formatted with the current UI culture, so numbers and dates are
                // compared in their displayed form.
                return Convert.ToString(propertyValue, CultureInfo.CurrentUICulture);
            }
            return "";
        }
    }
}
