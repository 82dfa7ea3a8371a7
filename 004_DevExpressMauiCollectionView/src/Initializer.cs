/*
 * Public entry point that calls the Init methods of the collection view and its related component
 * types in one place.
 */
namespace DevExpress.Maui.CollectionView {
    public static class Initializer {
        public static void Init() {
            DXCollectionView.Init();
            GroupDescription.Init();
            CollectionViewItemAppearance.Init();
            SwipeContainer.Init();
            CustomSwipeItem.Init();
            SwipeItem.Init();
            Internal.RotatableItemView.Init();
        }
    }
}
