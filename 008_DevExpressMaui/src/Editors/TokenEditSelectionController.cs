/*
 * Keeps a token editor's three selection properties consistent: selected items, selected values,
 * and selected indexes into the editor's item collection. When one property changes, the matching
 * Update method resolves it against the editor's collection wrapper and writes the other two. If a
 * lookup fails because the items, values or indexes cannot be found yet, the request is stored in
 * a pending field instead. ApplyPendings later rewrites the stored request into its property.
 * CommitChanges applies chip-level deselect and select deltas under the editor's property locker,
 * then redrives the same item-based synchronization.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Maui.Controls.Internal;
using DevExpress.Maui.Core.Internal;

namespace DevExpress.Maui.Editors {
    internal class TokenEditSelectionController {
        /// <summary>
        /// Pending requests; null means nothing is waiting. Each Update method fills only its own
        /// field on failure, and when an Update method succeeds it clears all three.
        /// </summary>
        private IList<int> pendingSelectedIndexes;
        private IList pendingSelectedItems;
        private IList pendingSelectedValues;

        /// <summary>
        /// Takes the field by reference so the lazily created list is assigned back to it, then
        /// refills that list from the new contents.
        /// </summary>
        static void UpdatePendingWithValues(ref IList oldValues, IEnumerable newValues) {
            if(oldValues == null) oldValues = new ObservableCollectionCore<object>();
            UpdateWithValues(oldValues, newValues);
        }
        static void UpdatePendingWithValues(ref IList<int> oldValues, IEnumerable<int> newValues) {
            if(oldValues == null) oldValues = new ObservableCollectionCore<int>();
            UpdateWithValues(oldValues, newValues);
        }
        /// <summary>
        /// Clears and refills the given list in place, so a list instance that is already stored in
        /// a property keeps its identity.
        /// </summary>
        static void UpdateWithValues(IList oldSelected, IEnumerable newSelected) {
            if(oldSelected == null) oldSelected = new ObservableCollectionCore<object>();
            else oldSelected.Clear();
            foreach(var data in newSelected)
                oldSelected.Add(data);
        }
        static void UpdateWithValues(IList<int> oldSelected, IEnumerable<int> newSelected) {
            if(oldSelected == null) oldSelected = new ObservableCollectionCore<int>();
            else oldSelected.Clear();
            foreach(var data in newSelected)
                oldSelected.Add(data);
        }
        /// <summary>
        /// Ordered, element-wise comparison using object equality, so [A, B] and [B, A] count as
        /// different.
        /// </summary>
        static bool CollectionsAreEqual(IEnumerable first, IEnumerable second) {
            return first.Cast<object>().SequenceEqual(second.Cast<object>());
        }

        TokenEdit Editor { get; }
        Locker Locker { get { return Editor.PropertyLocker; } }
        public TokenEditSelectionController(TokenEdit tokenEdit) {
            Editor = tokenEdit;
        }
        /// <summary>
        /// Runs in a fixed order: indexes, then items, then values. Only fields left non-null by an
        /// earlier failed resolution are reapplied.
        /// </summary>
        public void ApplyPendings() {
            if(pendingSelectedIndexes != null)
                ApplyPendingSelectedIndexes();
            if(pendingSelectedItems != null)
                ApplyPendingSelectedItems();
            if(pendingSelectedValues != null)
                ApplyPendingSelectedValues();
        }
        /// <summary>
        /// Runs only if the locker is not already held. For example, current [A, B] with deselected
        /// [B] and selected [C] gives Except → [A], then Union → [A, C]; Union also drops any
        /// duplicates.
        /// </summary>
        public void CommitChanges(IReadOnlyList<object> deselectedItems, IReadOnlyList<object> selectedItems) {
            Locker.DoLockedActionIfNotLocked(() => {
                IReadOnlyList<object> target = null;
                var source = Editor.SelectedItems?.Cast<object>() ?? new ObservableCollection<object>();
                if(source != null)
                    target = source.Except(deselectedItems).Union(selectedItems).ToList();
                else
                    target = new ObservableCollection<object>(selectedItems);
                // The items property is written only when the resulting sequence differs in order
                // or content, and the selection event is raised only if every item was then found
                // in the collection.
                if(!target.SequenceEqual(source)) {
                    UpdatePropertyWithValues(TokenEdit.SelectedItemsProperty, target);
                    if(UpdateSelectionFromItems(Editor.SelectedItems))
                        Editor.RaiseSelectionChanged();
                }
                // The chip group is re-synced even when the selection did not change.
                Editor.SetChipGroupSelection();
            });
        }
        /// <summary>
        /// When items is null, the other two properties are set to null and the method reports
        /// success. An item with IndexOf of -1 (not yet in the collection) parks the whole list as
        /// pending and leaves indexes and values untouched.
        /// </summary>
        public bool UpdateSelectionFromItems(IList items) {
            if(items == null) {
                MauiReflection.Element.SetValueFromRenderer(Editor, TokenEdit.SelectedIndexesProperty, null);
                MauiReflection.Element.SetValueFromRenderer(Editor, TokenEdit.SelectedValuesProperty, null);
                return true;
            }
            IList<int> selectedIndexes = new ObservableCollectionCore<int>();
            IList selectedValues = new ObservableCollectionCore<object>();
            foreach(var item in items) {
                selectedIndexes.Add(Editor.CollectionWrapper.IndexOf(item));
                selectedValues.Add(GetValueByItem(item));
            }
            if(selectedIndexes.Any(it => it == -1)) {
                UpdatePendingWithValues(ref pendingSelectedItems, items);
                return false;
            }else {
                pendingSelectedItems = null;
                pendingSelectedIndexes = null;
                pendingSelectedValues = null;
            }
            UpdatePropertyWithValues(TokenEdit.SelectedIndexesProperty, selectedIndexes);
            UpdatePropertyWithValues(TokenEdit.SelectedValuesProperty, selectedValues);
            return true;
        }
        /// <summary>
        /// Two lookup modes. With no ValueMember, each value must itself be a collection item of a
        /// compatible type. With a ValueMember, each value is mapped to an item through that
        /// member.
        /// </summary>
        public bool UpdateSelectionFromValues(IList values) {
            if(values == null) {
                MauiReflection.Element.SetValueFromRenderer(Editor, TokenEdit.SelectedIndexesProperty, null);
                MauiReflection.Element.SetValueFromRenderer(Editor, TokenEdit.SelectedItemsProperty, null);
                return true;
            }
            IList<int> selectedIndexes = new ObservableCollectionCore<int>();
            IList selectedItems = new ObservableCollectionCore<object>();
            foreach(var value in values) {
                object item;
                int idx;
                if(string.IsNullOrEmpty(Editor.ValueMember)) {
                    // A value of an incompatible type returns false without storing anything as
                    // pending, unlike the not-found cases.
                    if(Editor.CollectionWrapper.ItemType.IsAssignableFrom(value.GetType())) {
                        idx = Editor.CollectionWrapper.IndexOf(value);
                        if(idx == -1) {
                            UpdatePendingWithValues(ref pendingSelectedValues, values);
                            return false;
                        }
                        item = value;
                        //means values are collection item instances
                    }else
                        return false;
                } else {
                    item = Editor.CollectionWrapper.ItemByValue(Editor.ValueMember, value);
                    if(item == null) {
                        UpdatePendingWithValues(ref pendingSelectedValues, values);
                        return false;
                    }
                    idx = Editor.CollectionWrapper.IndexOf(item);
                    if(idx == -1) {
                        UpdatePendingWithValues(ref pendingSelectedValues, values);
                        return false;
                    }
                }
                selectedIndexes.Add(idx);
                selectedItems.Add(item);
            }
            {
                pendingSelectedValues = null;
                pendingSelectedItems = null;
                pendingSelectedIndexes = null;
            }
            UpdatePropertyWithValues(TokenEdit.SelectedIndexesProperty, selectedIndexes);
            UpdatePropertyWithValues(TokenEdit.SelectedItemsProperty, selectedItems);
            return true;
        }
        public bool UpdateSelectionFromIndexes(IList<int> indexes) {
            if(indexes == null) {
                MauiReflection.Element.SetValueFromRenderer(Editor, TokenEdit.SelectedItemsProperty, null);
                MauiReflection.Element.SetValueFromRenderer(Editor, TokenEdit.SelectedValuesProperty, null);
                return true;
            }
            // Any index at or beyond Count defers the request. For example, with Count 3, indexes
            // [0, 3] become pending.
            if(indexes.Any(it => it >= Editor.CollectionWrapper.Count)) {
                UpdatePendingWithValues(ref pendingSelectedIndexes, indexes);
                return false;
            }
            var selectedItems = new ObservableCollectionCore<object>();
            foreach(var index in indexes)
                selectedItems.Add(Editor.CollectionWrapper[index]);
            var selectedValues = new ObservableCollectionCore<object>();
            // Without a ValueMember, each value is the item itself; otherwise it is read from that
            // property of the item.
            if(string.IsNullOrEmpty(Editor.ValueMember)) {
                foreach(var item in selectedItems)
                    selectedValues.Add(item);
            }else {
                foreach(var item in selectedItems) {
                    object value;
                    ReflectionUtils.TryGetPropertyValue(item, Editor.ValueMember, out value);
                    selectedValues.Add(value);
                }
            }
            pendingSelectedIndexes = null;
            pendingSelectedItems = null;
            pendingSelectedValues = null;
            UpdatePropertyWithValues(TokenEdit.SelectedItemsProperty, selectedItems);
            UpdatePropertyWithValues(TokenEdit.SelectedValuesProperty, selectedValues);
            return true;
        }
        /// <summary>
        /// SetValueFlags.RaiseOnEqual makes the property-changed path run even when the same list
        /// instance is already stored, so the pending request is processed again.
        /// </summary>
        void ApplyPendingSelectedValues() {
            MauiReflection.BindableObject.SetValueCore(Editor, TokenEdit.SelectedValuesProperty, pendingSelectedValues, Microsoft.Maui.Controls.Internals.SetValueFlags.RaiseOnEqual);
        }
        void ApplyPendingSelectedItems() {
            MauiReflection.BindableObject.SetValueCore(Editor, TokenEdit.SelectedItemsProperty, pendingSelectedItems, Microsoft.Maui.Controls.Internals.SetValueFlags.RaiseOnEqual);
        }
        void ApplyPendingSelectedIndexes() {
            MauiReflection.BindableObject.SetValueCore(Editor, TokenEdit.SelectedIndexesProperty, pendingSelectedIndexes, Microsoft.Maui.Controls.Internals.SetValueFlags.RaiseOnEqual);
        }
        /// <summary>
        /// When either the current or the new list is null, the whole property value is replaced.
        /// Otherwise the existing list is updated in place, and only if its contents differ.
        /// </summary>
        void UpdatePropertyWithValues(Microsoft.Maui.Controls.BindableProperty bindableProperty, IEnumerable values) {
            var currentVaue = (IList)Editor.GetValue(bindableProperty);
            if(currentVaue == null || values == null) {
                MauiReflection.Element.SetValueFromRenderer(Editor, bindableProperty, values);
                return;
            }
            if(!CollectionsAreEqual(currentVaue, values))
                UpdateWithValues(currentVaue, values);
        }
        /// <summary>
        /// Mirrors the value rule used by UpdateSelectionFromIndexes, so both paths derive the same
        /// value for the same item.
        /// </summary>
        object GetValueByItem(object item) {
            object value;
            if(string.IsNullOrEmpty(Editor.ValueMember))
                // The selected value is the bound item
                value = item;
            else
                ReflectionUtils.TryGetPropertyValue(item, Editor.ValueMember, out value);
            return value;
        }
    }
}
