/*
 * Event data for a selection change, holding the items that became selected and the items that
 * stopped being selected; the two hidden obsolete properties return these same lists under older
 * names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace DevExpress.Maui.CollectionView {
    public class CollectionViewSelectionChangedEventArgs : System.EventArgs {
        public IReadOnlyList<object> AddedItems { get; }
        public IReadOnlyList<object> RemovedItems { get; }
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Use AddedItems instead.", false)]
        public IReadOnlyList<object> SelectedItems { get { return AddedItems; } }
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Use RemovedItems instead.", false)]
        public IReadOnlyList<object> DeselectedItems { get { return RemovedItems; } }
        /// <summary>
        /// Both lists are stored by reference exactly as passed, with no null check or copy.
        /// </summary>
        public CollectionViewSelectionChangedEventArgs(IReadOnlyList<object> addedItems, IReadOnlyList<object> removedItems) {
            AddedItems = addedItems;
            RemovedItems = removedItems;
        }
    }
}
