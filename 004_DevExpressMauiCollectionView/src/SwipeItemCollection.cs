/*
 * An observable list of swipe items plus an internal set of hidden members; tap handling skips
 * hidden members when mapping indices.
 */
using Microsoft.Maui.Controls;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DevExpress.Maui.CollectionView {
    public class SwipeItemCollection : ObservableCollection<SwipeItemBase> {
        internal HashSet<SwipeItemBase> HiddenItems { get; } = new HashSet<SwipeItemBase>();
        public SwipeItemCollection() : base() { }
    }
}
