/*
 * Wraps an arbitrary IEnumerable behind one indexed, observable surface. Assigning Collection
 * picks an accessor by the richest interface the source offers (IList, ICollection or plain
 * enumeration). It then swaps the strategy that relays IBindingList or INotifyCollectionChanged
 * notifications, works out the item type and raises Reset. Readers use the indexer, Count and
 * IndexOf, which delegate to the accessor, and listen to CollectionChanged, which each strategy
 * feeds through RaiseCollectionChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace DevExpress.Maui.Core.Internal {
    public class CollectionWrapper {
        ICollectionWrapperStrategy strategy;
        IListAccessor accessor;
        IEnumerable enumerable;
        Type itemType;

        public CollectionWrapper() {
            accessor = NullAccessor.Instance;
        }

        public IEnumerable Collection {
            get {
                return enumerable;
            }
            set {
                // Reassigning the same instance does nothing: there is no resubscription and no
                // Reset.
                if(ReferenceEquals(enumerable, value)) return;
                enumerable = value;
                UpdateAccessor();
                UpdateStrategy();
                UpdateItemType();
                // The accessor, strategy and item type are all updated before Reset is raised, so
                // handlers that read Count or ItemType see the new source.
                RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        public object this[int index] { get { return accessor[index]; } }
        public int Count { get { return accessor.Count; } }

        public Type ItemType {
            get {
                // itemType stays null when the source was null or empty at assignment. On each
                // read it is then retried from the first item, returning UndefinedItemType while
                // none exists, and cached once an item is found.
                if(itemType == null) {
                    object obj = enumerable?.Cast<object>().FirstOrDefault();
                    if(obj != null)
                        itemType = obj.GetType();
                    else
                        return typeof(UndefinedItemType);
                }
                return itemType;
            }
            private set {
                itemType = value;
            }
        }

        void UpdateStrategy() {
            // The old strategy unsubscribes first, so a replaced collection stops raising events
            // on this wrapper.
            if(strategy != null) strategy.Unsubscribe(this);
            strategy = CreateStrategy(enumerable);
            strategy.Subscribe(this);
        }
        void UpdateItemType() {
            if(enumerable == null) {
                ItemType = null;
                return;
            }
            Type collectionType = enumerable.GetType();
            // Arrays report their element type, for example string for a string[], even when they
            // are empty.
            if(collectionType.IsArray) {
                ItemType = collectionType.GetElementType();
                return;
            }

            // The row type from TypeHelper.GetRowType wins. Without one, the first item's runtime
            // type is used, and an empty source leaves null.
            Type baseType = TypeHelper.GetRowType(collectionType, out _);

            if(baseType == null) {
                var item = enumerable.Cast<object>().FirstOrDefault();
                if(item != null)
                    baseType = item.GetType();
            }
            ItemType = baseType;
        }
        void UpdateAccessor() {
            accessor = CreateAccessor(enumerable);
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        ICollectionWrapperStrategy CreateStrategy(IEnumerable enumerable) {
            // IBindingList is tested before INotifyCollectionChanged, so a source implementing
            // both is tracked only through ListChanged. Sources with neither interface raise
            // nothing after the initial Reset.
            IBindingList bindingList = enumerable as IBindingList;
            if(bindingList != null) return new BindingListWrapperStrategy(bindingList);
            INotifyCollectionChanged notifyColleciton = enumerable as INotifyCollectionChanged;
            if(notifyColleciton != null) return new NotifyCollectionChangedWrapperStrategy(notifyColleciton);
            return new DefaultCollectionWrapperStrategy();
        }
        IListAccessor CreateAccessor(IEnumerable enumerable) {
            // Checked from most to least capable. IList gives direct indexing and IndexOf,
            // ICollection gives only a direct Count, and anything else is fully enumerated. Null
            // maps to the shared NullAccessor.
            if(enumerable == null) return NullAccessor.Instance;
            IList list = enumerable as IList;
            if(list != null) return new ListAccessor(list);
            ICollection collection = enumerable as ICollection;
            if(collection != null) return new CollectionAccessor(collection);
            return new DefaultAccessor(enumerable);
        }

        internal void RaiseCollectionChanged(NotifyCollectionChangedEventArgs args) {
            if(CollectionChanged != null) CollectionChanged(this, args);
        }

        public object ItemByValue(string memberName, object value) {
            // Linear search for the first item whose memberName property equals value by
            // object.Equals. A null source, a null value or an empty name returns null.
            if(enumerable == null || value == null || string.IsNullOrEmpty(memberName)) return null;
            foreach(var item in enumerable) {
                object val;
                // If the property cannot be read on an item, the whole search stops with null
                // instead of skipping that item.
                if(!ReflectionUtils.TryGetPropertyValue(item, memberName, out val)) return null;
                if(object.Equals(val, value)) return item;
            }
            return null;
        }
        public int IndexOf(object value) {
            return accessor.IndexOf(value);
        }
    }

    /// <summary>
    /// Marker returned by ItemType while no item type can be determined.
    /// </summary>
    internal sealed class UndefinedItemType { }

    /// <summary>
    /// Used for sources without change notification, so subscribing and unsubscribing do nothing.
    /// </summary>
    class DefaultCollectionWrapperStrategy : ICollectionWrapperStrategy {
        public void Subscribe(CollectionWrapper wrapper) {
        }
        public void Unsubscribe(CollectionWrapper wrapper) {
        }
    }

    /// <summary>
    /// Holds the wrapper given to Subscribe and forwards the source's own event args unchanged.
    /// </summary>
    class NotifyCollectionChangedWrapperStrategy : ICollectionWrapperStrategy {
        INotifyCollectionChanged collection;
        CollectionWrapper wrapper;

        public NotifyCollectionChangedWrapperStrategy(INotifyCollectionChanged collection) {
            this.collection = collection;
        }
        public void Subscribe(CollectionWrapper wrapper) {
            this.wrapper = wrapper;
            collection.CollectionChanged += OnCollectionChanged;
        }
        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            wrapper.RaiseCollectionChanged(e);
        }
        public void Unsubscribe(CollectionWrapper wrapper) {
            this.wrapper = null;
            collection.CollectionChanged -= OnCollectionChanged;
        }
    }

    class BindingListWrapperStrategy : ICollectionWrapperStrategy {
        IBindingList bindingList;
        CollectionWrapper wrapper;

        public BindingListWrapperStrategy(IBindingList bindingList) {
            this.bindingList = bindingList;
        }
        public void Subscribe(CollectionWrapper wrapper) {
            this.wrapper = wrapper;
            bindingList.ListChanged += OnListChanged;
        }
        void OnListChanged(object sender, ListChangedEventArgs e) {
            wrapper.RaiseCollectionChanged(ConvertListChangedArgsToCollectionChangedEventArgs(e));
        }
        public void Unsubscribe(CollectionWrapper wrapper) {
            this.wrapper = null;
            bindingList.ListChanged -= OnListChanged;
        }
        /// <summary>
        /// Reads the affected item from the list at NewIndex. For an ItemMoved from index 1 to
        /// index 4, the result is a Move of the item now at 4, with new index 4 and old index 1.
        /// </summary>
        NotifyCollectionChangedEventArgs ConvertListChangedArgsToCollectionChangedEventArgs(ListChangedEventArgs e) {
            switch(e.ListChangedType) {
                case ListChangedType.ItemAdded:
                    return new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, bindingList[e.NewIndex], e.NewIndex);
                case ListChangedType.ItemChanged:
                    // The list holds only the current value, so the same item is passed as both
                    // the new and the old item.
                    return new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, bindingList[e.NewIndex], bindingList[e.NewIndex], e.NewIndex);
                case ListChangedType.ItemMoved:
                    return new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Move, bindingList[e.NewIndex], e.NewIndex, e.OldIndex);
                case ListChangedType.Reset:
                    return new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
                // Any other change type, including ItemDeleted, is reported as Reset.
                default:
                    return new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
            }
        }
    }
}
