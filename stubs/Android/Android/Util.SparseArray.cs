// Stand-in for Android.Util.SparseArray of the Android runtime: a map from int keys to objects.
using System.Collections.Generic;

namespace Android.Util {
    public partial class SparseArray : Java.Lang.Object {
        readonly SortedDictionary<int, Java.Lang.Object> items = new SortedDictionary<int, Java.Lang.Object>();
        public int Size() => items.Count;
        public Java.Lang.Object Get(int key) => items.TryGetValue(key, out var value) ? value : null;
        public void Put(int key, Java.Lang.Object value) { items[key] = value; }
    }
}
