/*
 * Carries one item being validated after a data change. A handler sets IsValid and may call
 * ForceUpdateItemsSource, which runs the supplied callback at once and records that the call
 * happened.
 */
using System;

namespace DevExpress.Maui.Core {
    public class ValidateItemEventArgs : EventArgs {
        public object Item { get; private set; }
        public object Context { get; private set; }
        /// <summary>
        /// This is -1 only if no index is given; the constructor always overwrites it.
        /// </summary>
        public int SourceIndex { get; private set; } = -1;
        public DataChangeType DataChangeType { get; private set; }
        public bool IsValid { get; set; } = true;
        public bool AutoUpdateItemsSource { get; set; } = true;
        bool forcedUpdateItemsSourceWasCalled = false;
        Action onForceUpdate;

        public ValidateItemEventArgs(object item, int sourceIndex, object context, DataChangeType dataChangeType, Action onForceUpdate) {
            Item = item;
            SourceIndex = sourceIndex;
            Context = context;
            DataChangeType = dataChangeType;
            this.onForceUpdate = onForceUpdate;
            IsValid = true;
        }
        public void ForceUpdateItemsSource() {
            forcedUpdateItemsSourceWasCalled = true;
            onForceUpdate();
        }
        /// <summary>
        /// Returns true only when automatic update is enabled and no forced update was made. With
        /// defaults it returns true; after ForceUpdateItemsSource it returns false, which avoids a
        /// second update.
        /// </summary>
        internal bool GetShouldUpdateItemsSource() => AutoUpdateItemsSource && !forcedUpdateItemsSourceWasCalled;
    }
}
