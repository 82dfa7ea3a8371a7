/*
 * Carries one change to a tab-item collection: the action, plus the items and positions it
 * affects. Instances can only be built through the four static factories, because every property
 * setter is private. Each factory fills only what its action needs. Add sets the new item and
 * index, Remove sets the old item and index, Replace sets the new item, its index and the replaced
 * item, and Reset sets only the action. TabViewDataProviderBase switches on Action and reads these
 * fields to update its controller cache.
 */
using System;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Controls.Internal {
    class NotifyTabItemCollectionChangedEventArgs : EventArgs {
        public static NotifyTabItemCollectionChangedEventArgs AddEventArgs(int index, TabItem item) {
            return new NotifyTabItemCollectionChangedEventArgs() {
                Action = NotifyTabItemCollectionChangedAction.Add,
                NewItem = item,
                NewIndex = index,
            };
        }

        public static NotifyTabItemCollectionChangedEventArgs RemoveEventArgs(int index, TabItem item) {
            return new NotifyTabItemCollectionChangedEventArgs() {
                Action = NotifyTabItemCollectionChangedAction.Remove,
                OldItem = item,
                OldIndex = index,
            };
        }

        /// <summary>
        /// Replace reports its position through NewIndex alone, and the replaced item goes in
        /// OldItem.
        /// </summary>
        public static NotifyTabItemCollectionChangedEventArgs ReplaceEventArgs(int index, TabItem item, TabItem oldItem) {
            return new NotifyTabItemCollectionChangedEventArgs() {
                Action = NotifyTabItemCollectionChangedAction.Replace,
                NewItem = item,
                NewIndex = index,
                OldItem = oldItem
            };
        }

        public static NotifyTabItemCollectionChangedEventArgs ResetEventArgs() {
            return new NotifyTabItemCollectionChangedEventArgs() {
                Action = NotifyTabItemCollectionChangedAction.Reset
            };
        }

        /// <summary>
        /// Properties a factory does not set keep their defaults, so readers should look only at
        /// the fields that match Action.
        /// </summary>
        public NotifyTabItemCollectionChangedAction Action { get; private set; }
        public TabItem NewItem { get; private set; }

        public TabItem OldItem { get; private set; }
        public int NewIndex { get; private set; }
        public int OldIndex { get; private set; }
    }
}
