/*
 * Gives indexed access, counting and search over any IEnumerable by enumerating it from the start
 * on each call, so every operation walks the sequence. Subclasses override members when the source
 * offers direct access.
 */
using System.Collections;
using System.Collections.Generic;

namespace DevExpress.Maui.Core.Internal {
    class BaseAccessor<T> : IListAccessor
        where T : IEnumerable {
        protected T source;

        public BaseAccessor(T collection) {
            if(collection == null) throw new System.ArgumentNullException("collection");
            this.source = collection;
        }

        public virtual object this[int index] {
            get {
                // Steps forward index times: for index 2, MoveNext runs three times and the third
                // item is returned. If the sequence runs out while index is still above zero, or
                // the index is negative, null comes back.
                IEnumerator e = source.GetEnumerator();
                while(e.MoveNext() && index > 0)
                    index--;
                if(index != 0)
                    return null;
                return e.Current;
            }
        }
        public virtual int Count {
            get {
                int count = 0;
                // Counts by walking the whole sequence, so the cost grows with its length.
                IEnumerator e = source.GetEnumerator();
                while(e.MoveNext()) count++;
                return count;
            }
        }

        public virtual int IndexOf(object value) {
            int i = 0;
            IEnumerator e = source.GetEnumerator();
            try {
                while(e.MoveNext()) {
                    if(Equals(e.Current, value)) {
                        return i;
                    }
                    i++;
                }
            }
            finally {
                (e as System.IDisposable)?.Dispose();
            }
            return -1;
        }
    }
}
