/*
 * Accessor for ICollection sources that are not lists. Count comes straight from
 * ICollection.Count, while indexing and IndexOf still enumerate through BaseAccessor.
 */
using System.Collections;
using System.Collections.Generic;

namespace DevExpress.Maui.Core.Internal {
    class CollectionAccessor : BaseAccessor<System.Collections.ICollection> {
        public override int Count {
            get {
                return source.Count;
            }
        }
        public CollectionAccessor(System.Collections.ICollection collection)
            : base(collection) {
        }
    }
}
