/*
 * Extension methods that return the zero-based position of the first element that matches a
 * predicate or equals an item, or -1 if none does.
 */
using System;
using System.Collections.Generic;

namespace DevExpress.Maui.Editors.Internal {
    internal static class IndexOfHelper {
        public static int DXIndexOf<T>(this IEnumerable<T> collection, Func<T, bool> predicate) {
            int index = 0;
            foreach(var value in collection) {
                if(predicate(value)) {
                    return index;
                }
                index++;
            }
            return -1;
        }
        public static int DXIndexOf<T>(this IEnumerable<T> collection, T item) {
            // The item must not be null, because Equals is called on it.
            return collection.DXIndexOf(it => item.Equals(it));
        }
    }
}
