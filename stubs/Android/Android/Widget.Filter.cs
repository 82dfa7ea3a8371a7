// Stand-in for Android's Filter (a list adapter's filtering of its items by a constraint text), its results and
// IFilterable, as far as the project's adapters name them.
namespace Android.Widget {
    public abstract partial class Filter : Java.Lang.Object {
        protected abstract FilterResults PerformFiltering(Java.Lang.ICharSequence constraint);
        protected abstract void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results);

        public partial class FilterResults : Java.Lang.Object {
            public int Count { get; set; }
        }
    }

    public partial interface IFilterable {
        Filter Filter { get; }
    }
}
