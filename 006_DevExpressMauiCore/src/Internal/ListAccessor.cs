/*
 * Accessor for IList sources that forwards Count, indexing and IndexOf straight to the list, so
 * none of them enumerates.
 */
using System.Collections;
using System.Collections.Generic;

namespace DevExpress.Maui.Core.Internal {
    class ListAccessor : BaseAccessor<System.Collections.IList> {
        public override int Count {
            get {
                return source.Count;
            }
        }
        public override object this[int index] {
            get {
                // Unlike the base indexer, an out-of-range index goes to the list itself instead
                // of turning into null.
                return source[index];
            }
        }
        public ListAccessor(IList list)
            : base(list) {
        }
        public override int IndexOf(object value) {
            return source.IndexOf(value);
        }
    }
}
