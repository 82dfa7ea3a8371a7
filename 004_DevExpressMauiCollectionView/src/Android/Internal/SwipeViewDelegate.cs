/*
 * Handles taps on swipe buttons reported by the native list. It finds the swipe container for the
 * tapped row through the view provider and resolves that row's handle and data item through the
 * collection view. It then picks the start or end items and calls DoTap on the tapped one.
 */
using DevExpress.Android.CollectionView.Swipes;
using Java.Lang;
using System;
using IJavaObject = Android.Runtime.IJavaObject;
using DevExpress.Android.CollectionView;
using DevExpress.Maui.Core.Internal;

namespace DevExpress.Maui.CollectionView.Android.Internal {
    public class SwipeViewDelegate : Java.Lang.Object, DevExpress.Android.CollectionView.Swipes.ISwipeViewListener, IJavaObject {
        ViewProvider viewProvider;
        DXCollectionView listView;
        public SwipeViewDelegate(DXCollectionView listView, ViewProvider viewProvider) {
            this.viewProvider = viewProvider;
            this.listView = listView;
        }
        /// <summary>
        /// containerIndex is used as a visible row index. itemIndex counts only the non-hidden
        /// swipe items on the chosen side, so it has to be mapped back into the full collection.
        /// </summary>
        public void SwipeItemTap(int containerIndex, int itemIndex, DXSwipeGroup swipeGroup) {
            SwipeContainer swipeContainer = viewProvider.GetSwipeContainer(containerIndex);
            // A row with no swipe container ignores the tap.
            if(swipeContainer == null) return;
            int handle = listView.GetItemHandleByVisibleIndex(containerIndex);
            object item = listView.GetItem(handle);

            SwipeItemCollection collection = swipeGroup == DXSwipeGroup.Start ?
                                                    swipeContainer.StartSwipeItems : swipeContainer.EndSwipeItems;
            
            // When nothing is hidden, itemIndex addresses the collection directly, and a null
            // entry is skipped.
            if(collection.HiddenItems.Count == 0) {
                collection[itemIndex]?.DoTap(handle, item);
                return;
            }

            // Example: for start items [A, B, C] with B hidden, items becomes [A, C], so itemIndex
            // 1 taps C.
            SwipeItemBase[] items = new SwipeItemBase[collection.Count - collection.HiddenItems.Count];
            for(int i = 0, j = 0; i < collection.Count; i++) {
                if(!collection.HiddenItems.Contains(collection[i])) {
                    items[j] = collection[i];
                    j++;
                }
            }
            items[itemIndex].DoTap(handle, item);
        }
        protected override void Dispose(bool disposing) {
            viewProvider = null;
            listView = null;
            base.Dispose(disposing);
        }
    }
}
