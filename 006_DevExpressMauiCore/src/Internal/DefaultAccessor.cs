/*
 * Accessor for plain IEnumerable sources, relying entirely on BaseAccessor's enumeration for every
 * operation.
 */
using System.Collections.Generic;
using System.Collections;

namespace DevExpress.Maui.Core.Internal {
    class DefaultAccessor : BaseAccessor<IEnumerable> {
        public DefaultAccessor(IEnumerable enumerable)
            : base(enumerable) {
        }
    }
}
