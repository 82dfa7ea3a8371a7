/*
 * Display model for a data row that keeps the source object next to the row's text and item
 * handle.
 */
using DevExpress.Maui.CollectionView.Internal;
namespace DevExpress.Maui.CollectionView.Internal {
    public class ItemViewInfo : ElementViewInfo {
        public ItemViewInfo(object sourceObject, string text, int itemHandle) : base(text, itemHandle) {
            this.SourceObject = sourceObject;
        }
        public object SourceObject { get; }
    }
}
