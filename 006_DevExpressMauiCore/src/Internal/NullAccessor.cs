/*
 * Accessor used when there is no collection: it reports zero items, null for any index and -1 for
 * any search.
 */
namespace DevExpress.Maui.Core.Internal {
    internal class NullAccessor : IListAccessor {
        static NullAccessor instance;
        public static NullAccessor Instance {
            get {
                // Created on first use, and the private constructor leaves Instance as the way to
                // get one.
                if (instance == null) instance = new NullAccessor();
                return instance;
            }
        }

        public object this[int index] { get { return null; } }
        public int Count { get { return 0; } }

        NullAccessor() { }

        public int IndexOf(object value) { return -1; }
    }
}
