/*
 * Supplies a comparer backed by a delegate and an ObservableCollection that can batch changes.
 * While BeginUpdate calls outnumber EndUpdate calls, change notifications are dropped, and the
 * EndUpdate that brings the count back to zero raises a single Reset.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace DevExpress.Maui.Core.Internal {
    public class DelegateComparer<T> : IComparer<T> {
        readonly Func<T, T, int> compare;
        public DelegateComparer(Func<T, T, int> compare) {
            this.compare = compare;
        }
        public int Compare(T x, T y) {
            return compare(x, y);
        }
    }
    public class ObservableCollectionCore<T> : ObservableCollection<T>, ILockable {
        int lockCount;

        public virtual void BeginUpdate() { ++lockCount; }
        /// <summary>
        /// Lowers the lock without the Reset that EndUpdate raises.
        /// </summary>
        protected internal void CancelUpdate() { --lockCount; }
        public bool IsLockUpdate { get { return lockCount != 0; } }
        public bool NeedsRebuild(IList<T> source) { return !ListHelper.AreEqual(this, source); }
        public virtual void EndUpdate() {
            CancelUpdate();
            // With two nested BeginUpdate calls, the first EndUpdate stays silent and the second
            // raises Reset.
            if(!IsLockUpdate) OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e) {
            // Suppressed events are not queued, and the closing Reset stands in for all of them.
            if(IsLockUpdate) return;
            base.OnCollectionChanged(e);
        }
        internal event EventHandler Clearing;
        protected override void ClearItems() {
            // Clearing an empty collection raises neither Clearing nor the base reset
            // notification.
            if(Count == 0) return;
            if(Clearing != null) Clearing(this, EventArgs.Empty);
            base.ClearItems();
        }
    }
}
