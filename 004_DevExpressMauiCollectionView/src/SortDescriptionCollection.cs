/*
 * An observable list of sort descriptions that relays each contained item's PropertyChanged
 * through the internal SortDescriptionPropertyChanged event. Insertion subscribes the new item,
 * replacement and removal unsubscribe the outgoing one, and clearing unsubscribes every item
 * before the base clears. This keeps removed items from raising events here.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace DevExpress.Maui.CollectionView {
	public class SortDescriptionCollection : ObservableCollection<SortDescription> {
		public SortDescriptionCollection() {
		}
		internal event PropertyChangedEventHandler SortDescriptionPropertyChanged;
		protected override void InsertItem(int index, SortDescription item) {
			SubscribeItemEvents(item);
			base.InsertItem(index, item);
		}
		protected override void SetItem(int index, SortDescription item) {
			// The old item must be read before base.SetItem replaces it, or its handler could not
			// be detached.
			UnsubscribeItemEvents(this[index]);
			base.SetItem(index, item);
			SubscribeItemEvents(item);
		}
		protected override void RemoveItem(int index) {
			UnsubscribeItemEvents(this[index]);
			base.RemoveItem(index);
		}
		protected override void ClearItems() {
			for(int i = 0; i < Count; i++) {
				UnsubscribeItemEvents(this[i]);
			}
			base.ClearItems();
		}
		void SubscribeItemEvents(SortDescription item) {
			// Null entries are allowed and simply skipped.
			if(item != null) item.PropertyChanged += OnItemPropertyChanged;
		}
		void UnsubscribeItemEvents(SortDescription item) {
			if(item != null) item.PropertyChanged -= OnItemPropertyChanged;
		}
		void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e) {
			// The sender is passed through as the changed item itself, not this collection.
			if(SortDescriptionPropertyChanged != null) SortDescriptionPropertyChanged(sender, e);
		}
	}
}
