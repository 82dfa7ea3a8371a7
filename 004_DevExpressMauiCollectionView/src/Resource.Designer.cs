namespace DevExpress.Maui.CollectionView {
    public class Resource : _Microsoft.Android.Resource.Designer.Resource {
        static Resource() {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
    }
}
