namespace DevExpress.Maui.Editors.Android.Internal {
    /// <summary>A .NET item handed to the native side as a Java object (a list adapter's item, a data form's value).</summary>
    class CSObjectWrapper : Java.Lang.Object {
        CSObjectWrapper(object item) {
            Item = item;
        }
        public object Item { get; }
        public static CSObjectWrapper Wrap(object item) => item == null ? null : new CSObjectWrapper(item);
    }
}
