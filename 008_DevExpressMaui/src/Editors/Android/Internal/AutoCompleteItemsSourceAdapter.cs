/*
 * Exposes a CollectionWrapper as an Android auto-complete list. List positions map straight to
 * wrapper indexes, items are handed out wrapped in CSObjectWrapper, and row text comes from an
 * ItemFormatter. Any CollectionChanged on the wrapper calls NotifyDataSetChanged so the list
 * redraws. Filtering does nothing: PassthroughFilter reports the current count and publishes
 * nothing, so the list keeps showing the whole collection. The templated subclass builds rows from
 * a TemplatedViewProvider instead of text, and Dispose unhooks the collection event before
 * dropping references.
 */
using System.Collections.Specialized;
using Android.Content;
using Android.Views;
using Android.Widget;
using DevExpress.Maui.Core.Internal;
using System;
using DevExpress.Android.Editors;
using DevExpress.Maui.Editors.Internal;
using Java.Lang;
namespace DevExpress.Maui.Editors.Android.Internal {
	class AutoCompleteItemsSourceAdapter : SimpleComboBoxAdapter, IFilterable {
		ItemFormatter formatter;
		public AutoCompleteItemsSourceAdapter(Context context, CollectionWrapper collectionWrapper, ItemFormatter formatter) : base(context) {
			// The filter is created first and holds this adapter only through a weak reference, so
			// the filter does not keep the adapter reachable.
			ItemsFilter = new PassthroughFilter(this);
			CollectionWrapper = collectionWrapper;
			this.formatter = formatter;
			CollectionWrapper.CollectionChanged += OnCollectionChanged;
		}
		protected CollectionWrapper CollectionWrapper { get; private set; }
		public override int Count { get { return CollectionWrapper.Count; } }
		public PassthroughFilter ItemsFilter { get; }
		public Filter Filter { get { return ItemsFilter; } }
		public override int GetPosition(Java.Lang.Object obj) { return GetSourcePosition(obj); }
		/// <summary>
		/// Unwraps the CSObjectWrapper and looks the inner item up in the collection; anything that
		/// is not a wrapper, including null, yields -1.
		/// </summary>
		public override int GetSourcePosition(Java.Lang.Object obj) {
			var item = obj as CSObjectWrapper;
			if(item == null) return -1;
			return CollectionWrapper.IndexOf(item.Item);
		}
		public override Java.Lang.Object GetItem(int position) { return GetSourceItem(position); }
		public override Java.Lang.Object GetSourceItem(int position) {
			return CSObjectWrapper.Wrap(CollectionWrapper[position]);
		}
		public override ICharSequence GetTextFormatted(int position) {
			return new Java.Lang.String(formatter.Format(CollectionWrapper[position]));
		}
		void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
			NotifyDataSetChanged();
		}
		protected override void Dispose(bool disposing) {
			if(!disposing) return;
			// Unsubscribe before nulling the field; otherwise the wrapper's event would keep
			// calling this adapter.
			CollectionWrapper.CollectionChanged -= OnCollectionChanged;
			CollectionWrapper = null;
			formatter = null;
			base.Dispose(disposing);
		}
	}
	class TemplatedAutoCompleteItemsSourceAdapter : AutoCompleteItemsSourceAdapter {
		TemplatedViewProvider provider;
		public TemplatedAutoCompleteItemsSourceAdapter(Context context, CollectionWrapper collectionWrapper, TemplatedViewProvider provider) : base(context, collectionWrapper, null) {
			this.provider = provider;
		}
		/// <summary>
		/// Each call asks the provider for a fresh view of the item at that position; convertView
		/// is not reused.
		/// </summary>
		public override View GetView(int position, View convertView, ViewGroup parent) {
			var view = provider.RequestView(CollectionWrapper[position]);
			provider.EnableView(view);
			view.Background = CreateItemBackground();
			return view;
		}
		protected override void Dispose(bool disposing) {
			if(!disposing) return;
			provider = null;
			base.Dispose(disposing);
		}
	}
	class PassthroughFilter : Filter {
		WeakReference<AutoCompleteItemsSourceAdapter> adapter;
		public PassthroughFilter(AutoCompleteItemsSourceAdapter adapter) {
			this.adapter = new WeakReference<AutoCompleteItemsSourceAdapter>(adapter);
		}
		protected override FilterResults PerformFiltering(ICharSequence constraint) {
			AutoCompleteItemsSourceAdapter localAdapter;
			// If the adapter has already been collected, the reported count is 0.
			var count = (adapter.TryGetTarget(out localAdapter) ? localAdapter.Count : 0);
			return new FilterResults() { Count = count };
		}
		protected override void PublishResults(ICharSequence constraint, FilterResults results) { }
	}
}
