/*
 * Android handler for AutoCompleteTokenEdit. It creates the native auto-complete view with
 * multiselection on and the submit icon set to Never. It places the element's Chips view inside
 * that native view as its custom internal editor. Each time Chips changes, and on every UpdateAll,
 * Chips is re-parented to the element and wrapped in a new DXViewContainer, which replaces the
 * native control's custom editor.
 */
using DevExpress.Maui.Core.Internal;
using Android.Content;
using DevExpress.Maui.Editors.Android.Internal;
using DevExpress.Maui.Controls.Internal;

namespace DevExpress.Maui.Editors.Internal {
    public class AutoCompleteTokenEditHandler : AutoCompleteEditBaseHandler<AutoCompleteTokenEdit> {
        protected override DevExpress.Android.Editors.AutoCompleteEdit CreateNativeView() {
            var control = base.CreateNativeView();
            control.AllowMultiselection = true;
            control.SubmitIconVisibility = DevExpress.Android.Editors.DXIconVisibility.Never;
            return control;
        }
        public override void UpdateValue(string property) {
            switch(property) {
                case nameof(Element.Chips):
                    UpdateCustomInternalEditor();
                    break;
                default:
                    base.UpdateValue(property);
                    break;
            }
        }
        protected override void UpdateAll() {
            base.UpdateAll();
            UpdateCustomInternalEditor();
        }
        protected override DevExpress.Android.Editors.Popupmanagers.ICollectionViewOwner GetCollectionViewOwnerWrapper(AutoCompleteTokenEdit element, Microsoft.Maui.IMauiContext context) {
            return new AutoCompleteTokenEditCollectionViewOwnerWrapper(element, context);
        }
        /// <summary>
        /// A new container is built on every call, even when Chips is the same instance. Parenting
        /// Chips to the element comes before wrapping it.
        /// </summary>
        void UpdateCustomInternalEditor() {
            CustomInternalEditor = Element.Chips;
            CustomInternalEditor.Parent = Element;
            NativeCustomInternalEditor = new DXViewContainer(Context, Element.Chips);
            Control.CustomInternalEditor = NativeCustomInternalEditor;
        }
    }
}
