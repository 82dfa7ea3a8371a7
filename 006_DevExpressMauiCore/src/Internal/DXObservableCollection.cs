using System;
using System.Collections.ObjectModel;

namespace DevExpress.Maui.Core.Internal {
    /// <summary>
    /// An observable collection that raises Clearing while its items are still present, before a
    /// clear removes them.
    /// </summary>
    public class DXObservableCollection<T> : ObservableCollection<T> {
        internal event EventHandler Clearing;
        protected override void ClearItems() {
            Clearing?.Invoke(this, EventArgs.Empty);
            base.ClearItems();
        }
    }
}
