/*
 * Immutable event data holding the previous and new values of type T, both set at construction.
 */
using System;

namespace DevExpress.Maui.Core {
    public class ValueChangedEventArgs<T> : EventArgs {
        public ValueChangedEventArgs(T oldValue, T newValue) {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public T OldValue { get; }
        public T NewValue { get; }
    }
}
