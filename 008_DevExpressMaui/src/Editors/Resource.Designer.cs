namespace DevExpress.Maui.Editors {
    public class Resource : _Microsoft.Android.Resource.Designer.Resource {
        static Resource() {
           global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
    }
}
