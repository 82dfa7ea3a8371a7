/*
 * Event argument types for DXCollectionView item events. Each has an internal constructor and is
 * filled through internal Set methods. The Set overloads chain down the hierarchy:
 * DropItemEventArgs sets the drag data through DragItemEventArgs, which sets the handle and resets
 * Cancel through CancelItemEventArgs. Item objects are looked up from handles with the owner's
 * GetItem, and the Clear methods drop those references.
 */
namespace DevExpress.Maui.CollectionView {
    using System;

    public class ItemEventArgs : EventArgs {
        public int ItemHandle { get; private set; }
        internal ItemEventArgs() { }
        internal void Set(int itemHandle) {
            this.ItemHandle = itemHandle;
        }
    }
    public class CancelItemEventArgs : System.ComponentModel.CancelEventArgs {
        public int ItemHandle { get; private set; }
        internal CancelItemEventArgs() {}
        internal void Set(int itemHandle) {
            this.ItemHandle = itemHandle;
            // Cancel is reset to false on each Set, so the action goes ahead unless a handler sets
            // it.
            Cancel = false;
        }
        [Obsolete("Use Cancel instead.")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public bool Allow {
            // Inverse view of Cancel: setting Allow to false is the same as setting Cancel to
            // true.
            get { return !Cancel; }
            set { Cancel = !value; }
        }
    }
    public class DragItemEventArgs : CancelItemEventArgs {
        public object DragItem { get; private set; }
        internal DragItemEventArgs() { }
        [Obsolete]
        internal new void Set(int itemHandle) {}
        internal void Set(DXCollectionView owner, int itemHandle) {
            base.Set(itemHandle);
            DragItem = owner.GetItem(itemHandle);
        }
        internal void Clear() {
            DragItem = null;
        }
    }
    public class DropItemEventArgs : DragItemEventArgs {
        public int DropItemHandle { get; private set; }
        public object DropItem { get; private set; }
        internal DropItemEventArgs() { }
        [Obsolete]
        internal void Set(DXCollectionView owner, int itemHandle) {}
        /// <summary>
        /// fromItemHandle becomes the inherited ItemHandle and DragItem, and toItemHandle gives the
        /// drop target handle and object.
        /// </summary>
        internal void Set(DXCollectionView owner, int fromItemHandle, int toItemHandle) {
            base.Set(owner, fromItemHandle);
            DropItemHandle = toItemHandle;
            DropItem = owner.GetItem(toItemHandle);
        }
        internal new void Clear() {
            // The base Clear also drops the DragItem reference.
            base.Clear();
            DropItem = null;
        }
    }
    public class CollectionViewGestureEventArgs : ItemEventArgs {
        public object Item { get; private set; }
        internal CollectionViewGestureEventArgs() { }
        [Obsolete]
        internal new void Set(int itemHandle) {}
        internal void Set(DXCollectionView owner, int itemHandle) {
            base.Set(itemHandle);
            Item = owner.GetItem(itemHandle);
        }
        internal void Clear() {
            Item = null;
        }
    }
    /// <summary>
    /// Passing true makes any use of this type a compile error rather than a warning.
    /// </summary>
    [Obsolete("Use CancelItemEventArgs instead.", true)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class ItemAllowEventArgs : EventArgs { }
}
