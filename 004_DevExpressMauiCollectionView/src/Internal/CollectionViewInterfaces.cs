using System;

namespace DevExpress.Maui.CollectionView.Internal {
    public enum DataItemType { DataItem, GroupItem }

    /// <summary>The kind of view a visible row needs; its value is the view type the native list recycles by.</summary>
    public enum ItemViewType { Item, SelectedItem, Group }

    /// <summary>The collection view's rows by visible index, as its views and selection read them.</summary>
    public interface IListViewDataAdapter {
        int ItemCount { get; }
        object GetInfo(int visibleIndex);
        object GetItemByVisibleIndex(int visibleIndex);
        DataItemType GetItemType(int index);
        bool FindItemHandle(object item, out int rowHandle);
        int GetVisibleIndexByRowHandle(int rowHandle);
        int GetRowHandleByVisibleIndex(int visibleIndex);
        object GetFieldValue(int itemHandle, string fieldName);
        bool IsGroupItem(int rowHandle);
        bool CanDragItem(int visibleIndex);
        bool CanDropItem(int fromVisibleIndex, int visibleIndex);
        void MoveItem(int sourceVisibleIndex, int targetVisibleIndex);
    }

    /// <summary>The native side of a collection view, as its handler exposes it to the shared control.</summary>
    public interface INativeCollectionView {
        void UpdateItems();
        void Rebuild();
        void ScrollTo(int index);
        void MoveItem(int fromVisibleIndex, int toVisibleIndex, Action updateSource, Action completeAction, bool animate);
        bool IsDisposed();
    }
}
