/*
 * Holds a mutable internal default for the cascade-update setting.
 */
namespace DevExpress.Maui.CollectionView {
    static class DXCollectionViewTestInitializer {
        internal static bool AllowCascadeUpdateDefaultValue = true;
    }
}
