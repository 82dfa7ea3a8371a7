/*
 * Keeps the owner's selection, set through SelectedItem or SelectedItems, in step with a set of
 * visible row indexes, and reports what was added or removed. Every notification (mode, items,
 * source, filter, sort, grouping, expand/collapse) leads to Update, which recomputes the selected
 * objects, maps them to visible indexes through the owner's DataAdapter and passes a diff to the
 * callback given at construction. Edits this class makes to the selection run inside the locker,
 * while Update returns early, and one explicit Update follows them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui.Controls;
namespace DevExpress.Maui.CollectionView.Internal {
    public class DXCollectionViewSelectionController {
        readonly DXCollectionView owner;
        readonly Action<CollectionViewSelectionChangedEventArgs> onSelectedIndexesChanged;
        /// <summary>
        /// Shared empty result; it is only read, never added to, so one instance can be returned
        /// again and again.
        /// </summary>
        static readonly HashSet<object> HashSetEmpty = new HashSet<object>();
        /// <summary>
        /// Selection as of the last Update, compared with the next computation to find added and
        /// removed items.
        /// </summary>
        HashSet<object> ActualSelectedItems { get; set; } = new HashSet<object>();
        public SelectionMode SelectionMode { get { return owner.SelectionMode; } }
        public object SelectedItem { get { return owner.SelectedItem; } }
        public IEnumerable SelectedItems { get { return owner.SelectedItems; } }
        /// <summary>
        /// Visible indexes of selected items the DataAdapter can locate, rebuilt on every Update;
        /// Select reads it to choose between selecting and deselecting.
        /// </summary>
        public HashSet<int> SelectedIndexes { get; private set; }
        Locker updateSelectedIndexesLocker = new Locker();
        public DXCollectionViewSelectionController(DXCollectionView owner, Action<CollectionViewSelectionChangedEventArgs> onSelectedIndexesChanged) {
            this.owner = owner;
            this.onSelectedIndexesChanged = onSelectedIndexesChanged;
            SelectedIndexes = new HashSet<int>();
        }
        public void OnSelectionModeChanged() {
            Update();
        }
        public void OnSelectedItemChanged() {
            Update();
        }
        /// <summary>
        /// Moves the collection-changed subscription from the old collection to the new one, so
        /// in-place edits to an observable selection also reach Update.
        /// </summary>
        public void OnSelectedItemsChanged(IEnumerable oldValue, IEnumerable newValue) {
            if (oldValue is INotifyCollectionChanged oldCollection)
                oldCollection.CollectionChanged -= SelectedItemsOnCollectionChanged;
            if (newValue is INotifyCollectionChanged newcollection)
                newcollection.CollectionChanged += SelectedItemsOnCollectionChanged;
            Update();
        }
        void SelectedItemsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            Update();
        }
        public void OnItemsSourceChanged() {
            if (owner.ItemsSource == null)
                return;
            OnItemsSourceCollectionChanged();
        }
        /// <summary>
        /// Drops selected objects the DataAdapter no longer finds. A missing SelectedItem is
        /// cleared and the SelectedItems pass is skipped for that call.
        /// </summary>
        public void OnItemsSourceCollectionChanged() {
            updateSelectedIndexesLocker.DoLockedAction(() => {
                if (SelectedItem != null && !owner.DataAdapter.FindItemHandle(SelectedItem, out _)) {
                    owner.SelectedItem = null;
                    return;
                }
                if (SelectedItems != null) {
                    // Missing items are collected first and removed afterwards, so the selection
                    // is not changed while it is being enumerated.
                    List<object> removedItems = new List<object>();
                    foreach (var item in SelectedItems) {
                        if (!owner.DataAdapter.FindItemHandle(item, out _)) {
                            removedItems.Add(item);
                        }
                    }
                    if (SelectedItems is IList selectedItems && !selectedItems.IsFixedSize) {
                        removedItems.ForEach(x => selectedItems.Remove(x));
                    } else {
                        // A fixed-size or non-list selection is replaced: [A, B, C] with B gone
                        // becomes a new list [A, C].
                        owner.SelectedItems = SelectedItems.OfType<object>().Except(removedItems).ToList();
                    }
                }
            });
            Update();
        }
        public void OnFilter() {
            Update();
        }
        public void OnGroupSort() {
            Update();
        }
        public void OnGroupExpandCollapse() {
            Update();
        }
        public void Select(int visibleIndex, int itemHandle) {
            bool selected;
            switch(SelectionMode) {
                // Single mode only assigns owner.SelectedItem and calls no Update itself; tapping
                // the selected row clears it only when AllowDeselectSingleItem is set.
                case SelectionMode.Single:
                    selected = SelectedIndexes.Contains(visibleIndex);
                    if (!selected) {
                        owner.SelectedItem = owner.DataController.GetRow(itemHandle);
                    } else if (owner.AllowDeselectSingleItem)
                        owner.SelectedItem = null;
                    break;
                case SelectionMode.Multiple:
                    selected = SelectedIndexes.Contains(visibleIndex);
                    var item = owner.DataController.GetRow(itemHandle);
                    // Example: with SelectedIndexes {2, 5}, a tap on index 5 removes that row's
                    // item and a tap on index 3 adds it.
                    updateSelectedIndexesLocker.DoLockedAction(() => {
                        if (SelectedItems is IList selectedItems && !selectedItems.IsFixedSize) {
                            if (selected)
                                selectedItems.Remove(item);
                            else
                                selectedItems.Add(item);
                        } else {
                            // A null, fixed-size or non-list selection is copied, edited and
                            // assigned back as a new list.
                            var list = SelectedItems?.OfType<object>().ToList() ?? new List<object>();
                            if (selected) {
                                list.Remove(item);
                            } else {
                                list.Add(item);
                            }
                            owner.SelectedItems = list;
                        }
                    });
                    Update();
                    break;
            }
        }
        /// <summary>
        /// Raises the callback only for a non-empty diff: old {A, B} and new {B, C} give added [C]
        /// and removed [A]; equal sets raise nothing, though SelectedIndexes is still rebuilt.
        /// </summary>
        void Update() {
            if (updateSelectedIndexesLocker)
                return;
            var oldSelectedItems = ActualSelectedItems;
            ActualSelectedItems = CalcActualSelectedItems();
            var newSelectedItems = ActualSelectedItems;
            SelectedIndexes = CalcSelectedIndexes();
            if (oldSelectedItems.Count > 0 || newSelectedItems.Count > 0) {
                var addedItems = new List<object>();
                var removedItems = new List<object>();
                foreach (var item in newSelectedItems) {
                    if (item != null && !oldSelectedItems.Contains(item))
                        addedItems.Add(item);
                }
                foreach (var item in oldSelectedItems) {
                    if (item != null && !newSelectedItems.Contains(item))
                        removedItems.Add(item);
                }
                if (addedItems.Count > 0 || removedItems.Count > 0) {
                    var e = new CollectionViewSelectionChangedEventArgs(addedItems, removedItems);
                    onSelectedIndexesChanged(e);
                }
            }
        }
        /// <summary>
        /// Single gives a one-element set; Multiple gives the non-null entries of SelectedItems
        /// with duplicates collapsed; any other mode, or a null source, gives the shared empty set.
        /// </summary>
        HashSet<object> CalcActualSelectedItems() {
            switch (SelectionMode) {
            case SelectionMode.Single:
                if (SelectedItem == null)
                    return HashSetEmpty;
                var itemHs = new HashSet<object>();
                itemHs.Add(SelectedItem);
                return itemHs;
            case SelectionMode.Multiple:
                if (SelectedItems == null)
                    return HashSetEmpty;
                return SelectedItems.OfType<object>().Where(x => x != null).ToHashSet();
            }
            return HashSetEmpty;
        }
        /// <summary>
        /// Items the DataAdapter cannot find are left out; found handles become visible indexes.
        /// </summary>
        HashSet<int> CalcSelectedIndexes() {
            var hs = new HashSet<int>();
            foreach (var item in ActualSelectedItems) {
                if (owner.DataAdapter.FindItemHandle(item, out var itemHandle)) {
                    hs.Add(owner.DataAdapter.GetVisibleIndexByRowHandle(itemHandle));
                }
            }
            return hs;
        }
    }
}
