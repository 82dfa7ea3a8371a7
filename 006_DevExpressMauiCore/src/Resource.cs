/*
 * The static constructor refreshes Android resource ID values through ResourceIdManager before
 * this Resource class is first used.
 */
namespace DevExpress.Maui.Core {
    public class Resource : global::_Microsoft.Android.Resource.Designer.Resource {
        static Resource() {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
    }
}
