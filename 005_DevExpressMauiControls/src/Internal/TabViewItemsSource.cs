/*
 * Wraps a data source and republishes its changes as a single CollectionChanged event. Events from
 * a source implementing INotifyCollectionChanged are forwarded unchanged, and ListChanged events
 * from an IBindingList are translated by EventArgsConverter. UpdateDataSource detaches from the
 * old source before attaching to the new one, so only the current source feeds CollectionChanged.
 */
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;

namespace DevExpress.Maui.Controls.Internal {
    class TabViewItemsSource {
        INotifyCollectionChanged observeableCollection;

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public IEnumerable List { get; private set; }

        public TabViewItemsSource(IEnumerable dataSource = null) {
            UpdateDataSource(dataSource);
        }

        public void UpdateDataSource(IEnumerable dataSource) {
            // Assigning the same instance again is ignored, which avoids a second subscription.
            // Null is accepted and subscribes to nothing.
            if(List == dataSource)
                return;
            UnsubscribeDataSourceEvents();
            List = dataSource;
            SubscribeDataSourceEvents();
        }

        protected virtual void RaiseCollectionChanged(NotifyCollectionChangedEventArgs e) {
            if(CollectionChanged != null) {
                CollectionChanged(this, e);
            }
        }
        /// <summary>
        /// The two checks are independent, so a source that implements both interfaces gets
        /// subscribed through each of them.
        /// </summary>
        void SubscribeDataSourceEvents() {
            if(List is INotifyCollectionChanged notifyCollection) {
                notifyCollection.CollectionChanged += OnDataSourceCollectionChanged;
            }
            if(List is IBindingList list) {
                list.ListChanged += OnDataSourceCollectionChanged;
            }
        }

        void UnsubscribeDataSourceEvents() {
            if(List is INotifyCollectionChanged notifyCollection) {
                notifyCollection.CollectionChanged -= OnDataSourceCollectionChanged;
            }
            if(List is IBindingList list) {
                list.ListChanged -= OnDataSourceCollectionChanged;
            }
        }

        void OnDataSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
#pragma warning disable RS0030
            RaiseCollectionChanged(e);
#pragma warning restore RS0030
        }

        void OnDataSourceCollectionChanged(object sender, ListChangedEventArgs e) {
            // The sender must be the IBindingList itself, because the converter reads the changed
            // item from it by index.
            if(sender is IBindingList list) {
                RaiseCollectionChanged(EventArgsConverter.Convert(e, list));
            }
        }
    }
}
