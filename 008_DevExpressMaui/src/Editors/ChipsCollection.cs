/*
 * Holds a group's chips as an observable list that refuses a chip already in it and empties itself
 * one item at a time.
 */
using System.Linq;
using DevExpress.Maui.Core.Internal;

namespace DevExpress.Maui.Editors {
    class ChipsCollection : DXObservableCollection<Chip> {
        protected override void InsertItem(int index, Chip item) {
            if (this.Any(it => it == item))
                throw new System.InvalidOperationException("You are trying to add an item that is already present in the collection. This collection can only contain unique items.");
            base.InsertItem(index, item);
        }

        /// <summary>
        /// Removes from the last index down, so every removal goes through RemoveAt and the
        /// remaining items keep their indices.
        /// </summary>
        protected override void ClearItems() {
            for(int i = Count - 1; i >= 0; i--)
                RemoveAt(i);
        }
    }
}
