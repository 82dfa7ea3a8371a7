/*
 * Forwards native check-editor value changes to the element's IsChecked as a nullable bool, and
 * skips them while the shared Locker is held.
 */
using System;
using DevExpress.Android.Editors;
using DevExpress.Maui.Core.Internal;

namespace DevExpress.Maui.Editors.Internal {
    class CheckEditListenerImplementation : Java.Lang.Object, DevExpress.Android.Editors.CheckEdit.IListener {
        readonly Microsoft.Maui.Controls.Element element;
        readonly Locker locker;
        public CheckEditListenerImplementation(Microsoft.Maui.Controls.Element element, Locker locker) {
            this.element = element;
            this.locker = locker;
        }
        public void OnValueChanged([global::Android.Runtime.GeneratedEnum] DXCheckEditValue newValue) {
            locker.DoIfNotLocked(() => {
                element.SetValueFromRenderer(Editors.CheckEdit.IsCheckedProperty, newValue.ToNullableBool());
            });
        }
    }
}
