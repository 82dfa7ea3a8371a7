/*
 * Holds the TabViewItem list behind a TabView and reports each change through CollectionChanged,
 * passing the owning view as sender. Items come either through the explicit IList interface, which
 * throws while IsReadOnly is set, or from a bound source given to SetItemsSource. That method
 * wraps each source element in a new TabViewItem with the element as its BindingContext, marks the
 * collection read-only and then mirrors the source's change notifications. Items entering the list
 * are attached to the owner, and items leaving it are detached. SetItemsSource runs as a batch:
 * per-item events are held back and one Reset is raised at the end.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using DevExpress.Maui.Controls.Internal;

namespace DevExpress.Maui.Controls {
    class TabItemCollection : System.Collections.Generic.IList<TabViewItem> {
        /// <summary>
        /// Thrown by every explicit IList and ICollection mutator while IsReadOnly is true.
        /// </summary>
        protected const string EXCEPTION_MSG = "Readonly collection modification is not allowed.";

        readonly List<TabViewItem> tabItems;
        /// <summary>
        /// Wraps the bound source; its List is read back to rebuild all tabs on a Reset or an
        /// uneven Replace.
        /// </summary>
        readonly TabViewItemsSource itemsSourceWrapper;
        readonly TabView parent;
        /// <summary>
        /// While true, the private mutators skip their own events. It is a plain flag, not a
        /// counter, so any EndUpdate ends the batch.
        /// </summary>
        bool isBatchUpdate;
        public bool IsReadOnly { get; set; }

        public TabItemCollection(TabView parent) {
            itemsSourceWrapper = new TabViewItemsSource(null);
            tabItems = new List<TabViewItem>();
            IsReadOnly = false;
            this.parent = parent;
        }
        
        /// <summary>
        /// Returns the live list itself, not a copy, so later changes show through to the caller.
        /// </summary>
        internal IReadOnlyList<TabItem> AsReadOnlyList() {
            return tabItems;
        }

        /// <summary>
        /// Unsubscribes from the old source before Clear, so the old source stops driving the tabs.
        /// Inside the batch, Clear detaches the old tabs without raising its own Reset. A value
        /// that is not enumerable, including null, leaves the list empty and writable.
        /// </summary>
        public void SetItemsSource(object newItemsSource) {
            BeginUpdate();
            if (itemsSourceWrapper.List != null)
                itemsSourceWrapper.CollectionChanged -= ItemsSourceCollectionChanged;
            Clear();
            if (newItemsSource is System.Collections.IEnumerable) {
                IsReadOnly = true;
                // The new tabs are built and attached first, then appended in one AddRange, with
                // no event per item.
                var newTabItems = new List<TabViewItem>();
                foreach (var item in (System.Collections.IEnumerable)newItemsSource)
                    newTabItems.Add(new TabViewItem() { BindingContext = item });
                foreach (var tab in newTabItems)
                    UpdateItemSettings(tab);
                tabItems.AddRange(newTabItems);
                itemsSourceWrapper.UpdateDataSource((System.Collections.IEnumerable)newItemsSource);
                // Subscribing only after the copy keeps the initial fill from reaching the
                // handler. On a rebuild from the handler, the earlier unsubscribe stops a second
                // subscription.
                itemsSourceWrapper.CollectionChanged += ItemsSourceCollectionChanged;
            }
            else
                IsReadOnly = false;

            EndUpdate();
        }
        /// <summary>
        /// Detaches the outgoing tab before attaching the new one. The Replace event carries both,
        /// at the same index.
        /// </summary>
        void Set(int index, TabViewItem item) {
            var oldItem = tabItems[index];
            UpdateItemSettings(oldItem, false);
            tabItems[index] = item;
            UpdateItemSettings(item);
            if (!isBatchUpdate)
                CollectionChanged?.Invoke(parent, NotifyTabItemCollectionChangedEventArgs.ReplaceEventArgs(index, item, oldItem));
        }
        
        /// <summary>
        /// Null items are ignored. The event index is taken after appending: with 3 tabs, the new
        /// tab is reported at index 3.
        /// </summary>
        void Add(TabViewItem item) {
            if (item == null)
                return;
            UpdateItemSettings(item);
            tabItems.Add(item);
            if (!isBatchUpdate)
                CollectionChanged?.Invoke(parent, NotifyTabItemCollectionChangedEventArgs.AddEventArgs(tabItems.Count - 1, item));
        }
        void Insert(int index, TabViewItem item) {
            if (item == null)
                return;
            UpdateItemSettings(item);
            tabItems.Insert(index, item);
            if (!isBatchUpdate)
                CollectionChanged?.Invoke(parent, NotifyTabItemCollectionChangedEventArgs.AddEventArgs(index, item));
        }
        /// <summary>
        /// The item is detached before the lookup, even if it is not in the list. In that case the
        /// method returns false and raises no event. The index is read before removal so that the
        /// event reports where the item was.
        /// </summary>
        public bool Remove(TabViewItem item) {
            UpdateItemSettings(item, false);
            int removedIndex = tabItems.IndexOf(item);
            if(removedIndex >= 0) {
                var removeResult = tabItems.Remove(item);
                if (!isBatchUpdate)
                    CollectionChanged?.Invoke(parent, NotifyTabItemCollectionChangedEventArgs.RemoveEventArgs(removedIndex, item));
                return removeResult;
            }
            return false;
        }
        /// <summary>
        /// If the index is past the end, no tab is detached, and List.RemoveAt throws before any
        /// event is raised.
        /// </summary>
        void RemoveAt(int index) {
            TabViewItem item = null;
            if(tabItems.Count > index) {
                item = tabItems[index];
                UpdateItemSettings(item, false);
            }
            tabItems.RemoveAt(index);
            if (!isBatchUpdate)
                CollectionChanged?.Invoke(parent, NotifyTabItemCollectionChangedEventArgs.RemoveEventArgs(index, item));
        }
        /// <summary>
        /// An empty list returns at once with no event. Otherwise every tab is detached and a
        /// single Reset is raised, not one Remove per tab.
        /// </summary>
        void Clear() {
            if (tabItems.Count == 0)
                return;
            foreach (var item in tabItems)
                UpdateItemSettings(item, false);
            tabItems.Clear();
            if (!isBatchUpdate)
                CollectionChanged?.Invoke(parent, NotifyTabItemCollectionChangedEventArgs.ResetEventArgs());
        }
        public event NotifyTabItemCollectionChangedEventHandler CollectionChanged;

        #region batch processing
        void BeginUpdate() {
            isBatchUpdate = true;
        }
        /// <summary>
        /// Raises Reset even if nothing changed during the batch, so listeners rebuild from the
        /// whole list.
        /// </summary>
        void EndUpdate() {
            isBatchUpdate = false;
            CollectionChanged?.Invoke(parent, NotifyTabItemCollectionChangedEventArgs.ResetEventArgs());
        }
        #endregion
        #region IList implementation
        #region indexer
        /// <summary>
        /// Reads are always allowed. Writes go through Set only when the collection is not
        /// read-only.
        /// </summary>
        TabViewItem IList<TabViewItem>.this[int index] {
            get {
                return tabItems[index];
            }
            set {
                if (IsReadOnly)
                    throw new InvalidOperationException(EXCEPTION_MSG);
                Set(index, value);
            }
        }
        #endregion
        #region IList members
        int IList<TabViewItem>.IndexOf(TabViewItem item) {
            return tabItems.IndexOf(item);
        }
        void IList<TabViewItem>.Insert(int index, TabViewItem item) {
            if (IsReadOnly)
                throw new InvalidOperationException(EXCEPTION_MSG);
            Insert(index, item);
        }
        void IList<TabViewItem>.RemoveAt(int index) {
            if (IsReadOnly)
                throw new InvalidOperationException(EXCEPTION_MSG);
            RemoveAt(index);
        }
        #endregion
        #region ICollection members
        int System.Collections.Generic.ICollection<TabViewItem>.Count {
            get { return tabItems.Count; }
        }

        void System.Collections.Generic.ICollection<TabViewItem>.Add(TabViewItem item) {
            if (IsReadOnly)
                throw new InvalidOperationException(EXCEPTION_MSG);
            Add(item);
        }
        void System.Collections.Generic.ICollection<TabViewItem>.Clear() {
            if (IsReadOnly)
                throw new InvalidOperationException(EXCEPTION_MSG);
            Clear();
        }
        bool System.Collections.Generic.ICollection<TabViewItem>.Contains(TabViewItem item) {
            return tabItems.Contains(item);
        }
        void System.Collections.Generic.ICollection<TabViewItem>.CopyTo(TabViewItem[] array, int arrayIndex) {
            tabItems.CopyTo(array, arrayIndex);
        }
        bool System.Collections.Generic.ICollection<TabViewItem>.Remove(TabViewItem item) {
            if (IsReadOnly)
                throw new InvalidOperationException(EXCEPTION_MSG);
            return Remove(item);
        }
        #endregion
        #region IEnumerable
        System.Collections.Generic.IEnumerator<TabViewItem> System.Collections.Generic.IEnumerable<TabViewItem>.GetEnumerator() {
            return tabItems.GetEnumerator();
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return tabItems.GetEnumerator();
        }
        #endregion
        #endregion
        
        #region helpers
        /// <summary>
        /// Attaches the item to the owning TabView when it is added and detaches it otherwise. A
        /// null item is skipped by the null-conditional calls.
        /// </summary>
        void UpdateItemSettings(TabViewItem item, bool isAddOperation = true) {            
            if (isAddOperation) { 
                item?.Attach(parent);
            }
            else {
                item?.Detach();
            }
        }
        #endregion
        #region itemsSource events        
        /// <summary>
        /// Applies source changes to the tabs through the private mutators, which skip the
        /// IsReadOnly check, so a bound collection can still change. Each step raises its own
        /// event, because no batch is open here.
        /// </summary>
        void ItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            switch (e.Action) {
                case NotifyCollectionChangedAction.Add:
                    // A negative index means the source gave no position, so the tab is appended.
                    // For example, with 3 tabs, NewStartingIndex 1 and two new items, the tabs are
                    // inserted at 1 and 2.
                    bool addToEnd = e.NewStartingIndex == tabItems.Count || e.NewStartingIndex < 0;
                    for (int i = 0; i < e.NewItems.Count; i++) {
                        var item = new TabViewItem() { BindingContext = e.NewItems[i] };
                        if (addToEnd)
                            Add(item);
                        else
                            Insert(e.NewStartingIndex + i, item);
                    }
                    break;
                case NotifyCollectionChangedAction.Remove: {
                        // Removes from the highest index down so the lower indexes stay valid:
                        // OldStartingIndex 2 with 3 items removes 4, then 3, then 2.
                        for (int i = e.OldItems.Count - 1; i >= 0; i--)
                            RemoveAt(e.OldStartingIndex + i);
                        break;
                    }
                case NotifyCollectionChangedAction.Replace:
                    // Uneven counts or an unknown position trigger a full rebuild. Otherwise each
                    // position gets a fresh TabViewItem in place.
                    if (e.NewItems.Count != e.OldItems.Count || e.NewStartingIndex < 0)
                        SetItemsSource(itemsSourceWrapper.List);
                    else {
                        for (int i = 0; i < e.NewItems.Count; i++)
                            Set(e.NewStartingIndex + i, new TabViewItem() { BindingContext = e.NewItems[i] });
                    }
                    break;
                case NotifyCollectionChangedAction.Reset:
                    // A Reset from the source rebuilds the tabs from the bound source; the owner
                    // receives a Reset event.
                    SetItemsSource(itemsSourceWrapper.List);
                    break;
                case NotifyCollectionChangedAction.Move:
                    // Equal indexes mean nothing moves. Each moved tab is removed and then
                    // reinserted, which raises a Remove event and then an Add event.
                    if (e.OldStartingIndex != e.NewStartingIndex) {
                        // Moving forward, for example a single tab from 1 to 3 in [A,B,C,D]:
                        // removing B gives [A,C,D], and inserting at 3 gives [A,C,D,B].
                        if (e.OldStartingIndex < e.NewStartingIndex) {
                            for (int i = e.NewItems.Count - 1; i >= 0; i--) {
                                var tempIndex = e.NewItems.Count - 1 - i;
                                var item = tabItems[e.OldStartingIndex + tempIndex];
                                RemoveAt(e.OldStartingIndex + tempIndex);
                                Insert(e.NewStartingIndex + tempIndex, item);
                            }
                        }
                        else {
                            // Moving backward, for example from 3 to 1 in [A,B,C,D]: removing D
                            // gives [A,B,C], and inserting at 1 gives [A,D,B,C].
                            for (int i = 0; i < e.NewItems.Count; i++) {
                                var item = tabItems[e.OldStartingIndex + i];
                                RemoveAt(e.OldStartingIndex + i);
                                Insert(e.NewStartingIndex + i, item);
                            }
                        }
                    }
                    break;
            }
        }
        #endregion
    }
}
