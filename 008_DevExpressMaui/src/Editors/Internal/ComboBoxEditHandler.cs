/*
 * Adds the ComboBoxEdit-specific parts to the base combo handler: the picker show mode, a custom
 * internal editor built from a template and bound to the selected item, and the selected-item
 * display text. UpdateValue handles these properties by name and passes all others to the base.
 * UpdateAll calls the base first, then builds the custom editor and sets the show mode. It applies
 * IsDropDownOpen only when that property was explicitly set.
 */
namespace DevExpress.Maui.Editors.Internal
{
    using global::Android.Views;
    using DevExpress.Maui.Controls;
    using DevExpress.Maui.Controls.Android.Internal;
    using DevExpress.Maui.Core.Internal;
    using DevExpress.Maui.Editors.Android.Internal;
    using Microsoft.Maui;
    using Microsoft.Maui.Controls;
    using DXColorExtensions = DevExpress.Maui.Core.Android.Internal.DXColorExtensions;

    public class ComboBoxEditHandler : ComboBoxEditBaseHandler<ComboBoxEdit> {
        protected override bool RequiresInputModeChange => true;
        public override void UpdateValue(string property) {
            switch(property) {
                // Swaps the container controller, then repeats the filter reset and native filter
                // flag that the base runs for an IsFilterEnabled change.
                case nameof(ComboBoxEdit.PickerShowMode):
                    UpdateContentDisplayMode();
                    UpdatePerformFiltering();
                    UpdateFilterEnabled();
                    break;
                // The steps run in this order. First the existing custom editor is rebound to the
                // new item. The editor is rebuilt only when its template depends on data. Last,
                // the native display text is refreshed and copied back.
                case nameof(ComboBoxEdit.SelectedItem):
                    UpdateCustomInternalEditorBindingContext();
                    if(Element.IsCustomEditorTemplateDependentOnData()) {
                        UpdateCustomInternalEditor();
                    }
                    UpdateDisplayText();
                    break;
                case nameof(ComboBoxEdit.IsDropDownOpen):
                    // With an empty item present, SelectedItem is cleared on every IsDropDownOpen
                    // change, whether opening or closing. This happens before the dropdown state
                    // is applied.
                    if(Element is not null && Element.HasEmptyItem) {
                        MauiReflection.Element.SetValueFromRenderer(Element, ComboBoxEdit.SelectedItemProperty, null);
                    }
                    UpdateDropDownOpen();
                    break;
                case nameof(ComboBoxEdit.DisplayItemTemplate):
                case nameof(ComboBoxEdit.UseItemTemplateAsDisplayItemTemplate):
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
            UpdateContentDisplayMode();
            // If IsDropDownOpen was never set, UpdateDropDownOpen is skipped, so no dismiss or
            // filter reset runs at connect.
            if(Element.IsSet(DevExpress.Maui.Editors.ItemsEditBase.IsDropDownOpenProperty)) {
                UpdateDropDownOpen();
            }
        }
        void UpdateContentDisplayMode() {
            // In DropDown mode no container controller is assigned. Every other mode gets a
            // ComboBoxContentContainerController for the element.
            Control.ContentContainerController = Element.PickerShowMode == DropDownShowMode.DropDown ?
                null :
                new ComboBoxContentContainerController(Element);
        }
        protected override void UpdateDisabledIconsColor() {
            base.UpdateDisabledIconsColor();
            Control.DisabledDropDownIconColor = DXColorExtensions.ToAndroidIconColorDX(ActualAppearance.DisabledIconColor);
        }
        protected override DevExpress.Android.Editors.Popupmanagers.ICollectionViewOwner GetCollectionViewOwnerWrapper(ComboBoxEdit element, IMauiContext context) {
            return new ComboBoxCollectionViewOwnerWrapper(element, context);
        }
        object GetBindingContextForCustomEditor() {
            return Element.SelectedItem;
        }
        /// <summary>
        /// With a template, a native view is requested and bound to SelectedItem, and both the
        /// native view and its MAUI view are kept. Without a template, both are cleared. The native
        /// editor is reassigned, and a size change reported, only when the native view object
        /// differs.
        /// </summary>
        void UpdateCustomInternalEditor() {
            var template = Element.GetActualCustomInternalEditorTemplate();
            if(template != null) {
                var viewProvider = new TemplatedViewProvider(Element, template, true, Context);
                NativeCustomInternalEditor = viewProvider.RequestView(GetBindingContextForCustomEditor());
                viewProvider.EnableView(NativeCustomInternalEditor);
                CustomInternalEditor = viewProvider.GetXamarinViewByNative(NativeCustomInternalEditor);
            } else {
                NativeCustomInternalEditor = null;
                CustomInternalEditor = null;
            }
            if(Control.CustomInternalEditor != NativeCustomInternalEditor) {
                Control.CustomInternalEditor = NativeCustomInternalEditor;
                MauiReflection.VisualElement.PlatformSizeChanged(Element);
            }
        }
        void UpdateDisplayText() {
            Control.SelectedItemUpdated();
            SetDisplayTextFromNative();
        }
        void UpdateCustomInternalEditorBindingContext() {
            if(CustomInternalEditor != null) {
                CustomInternalEditor.BindingContext = GetBindingContextForCustomEditor();
            }
        }
    }
}
