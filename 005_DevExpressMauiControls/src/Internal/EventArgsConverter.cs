using System.Collections.Specialized;
using System.ComponentModel;

namespace DevExpress.Maui.Controls.Internal {
    class EventArgsConverter {
        /// <summary>
        /// Maps IBindingList change types onto collection-changed arguments. Deletions carry no
        /// item, because it is already gone from the list.
        /// </summary>
        public static NotifyCollectionChangedEventArgs Convert(ListChangedEventArgs e, IBindingList bindingList) {
            switch(e.ListChangedType) {
                case ListChangedType.ItemAdded:
                return new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, bindingList[e.NewIndex], e.NewIndex);
                case ListChangedType.ItemDeleted:
                return new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, null, e.NewIndex);
                case ListChangedType.ItemMoved:
                return new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Move, bindingList[e.NewIndex], e.NewIndex, e.OldIndex);
                case ListChangedType.Reset:
                return new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
                default:
                // Every other type, such as ItemChanged, becomes a Replace of the item at
                // NewIndex. NewIndex serves as the index, and the old item is null.
                return new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, bindingList[e.NewIndex], null, e.NewIndex);
            }
        }
    }
}
