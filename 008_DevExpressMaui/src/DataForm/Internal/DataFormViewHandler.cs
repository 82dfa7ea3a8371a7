using System;
using System.Reflection;
using DevExpress.Android.Editors;
using DevExpress.Maui.Core.Android.Internal;
using NativeDataFormView = DevExpress.Android.Editors.DataFormView;

namespace DevExpress.Maui.DataForm.Internal {
    /// <summary>
    /// Android handler of DataFormView, over the vendor's native data form: the form's items (DataObject's, and those
    /// given in Items) reach it through the data provider, and each item's editor through an editor item this handler
    /// makes; the form's commands reach it through the native bridge.
    /// </summary>
    public class DataFormViewHandler : DXViewHandler<DataFormView, NativeDataFormView>, IDXDataFormEditorItemFactory {
        DataFormDataSource dataSource;
        INativeDataForm nativeBridge;

        protected override NativeDataFormView CreateNativeView() {
            return new NativeDataFormView(Context);
        }
        protected override void ConnectHandler(NativeDataFormView nativeView) {
            base.ConnectHandler(nativeView);
            dataSource = new DataFormDataSource(Element);
            nativeBridge = new DataFormNativeBridge(new WeakReference<NativeDataFormView>(nativeView), dataSource);
            nativeView.EditorItemFactory = this;
            nativeView.DataProvider = new DataFormDataProvider(Context, Element, dataSource);
            dataSource.SetNativeForm(nativeBridge);
            Element.SetNativeForm(nativeBridge);
            dataSource.UpdateItems();
            UpdateAll();
        }
        protected override void DisconnectHandler(NativeDataFormView nativeView) {
            Element.SetNativeForm(null);
            dataSource.Detach();
            nativeView.DataProvider = null;
            nativeView.EditorItemFactory = null;
            dataSource = null;
            nativeBridge = null;
            base.DisconnectHandler(nativeView);
        }
        /// <summary>The looks of every group and editor, and the background, as the form has them now.</summary>
        protected override void UpdateAll() {
            base.UpdateAll();
            nativeBridge.UpdateBackground(Element.BackgroundColor);
            nativeBridge.UpdateAllGroups();
            nativeBridge.UpdateAllEditors();
        }
        public override void UpdateValue(string property) {
            base.UpdateValue(property);
            if(dataSource == null)
                return;
            switch(property) {
                case nameof(DataFormView.DataObject):
                case nameof(DataFormView.IsAutoGenerationEnabled):
                    dataSource.UpdateItems();
                    break;
                case nameof(DataFormView.BackgroundColor):
                    nativeBridge.UpdateBackground(Element.BackgroundColor);
                    break;
                default:
                    // Any other property of the form's own is one of its looks.
                    if(typeof(DataFormView).GetField(property + "Property", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly) != null) {
                        nativeBridge.UpdateAllGroups();
                        nativeBridge.UpdateAllEditors();
                    }
                    break;
            }
        }

        /// <summary>The editor item of the item in the group's place: the editor the item's kind shows.</summary>
        DXDataFormEditorItem IDXDataFormEditorItemFactory.CreateEditorItem(int groupId, int editorId) {
            var item = dataSource.GetItem(groupId, editorId);
            return item.EditorType switch {
                EditorType.Numeric => new DataFormNumericEdit(Context, Element, item),
                EditorType.Date => new DataFormDateEdit(Context, Element, item),
                EditorType.Time => new DataFormTimeEdit(Context, Element, item),
                EditorType.Picker => new DataFormComboBoxEdit(Context, Element, item),
                EditorType.AutoComplete => new DataFormAutoCompleteEdit(Context, Element, item),
                EditorType.Checkbox => new DataFormCheckBoxEditor(Context, Element, item),
                EditorType.Switch => new DataFormSwitchEditor(Context, Element, item),
                EditorType.Custom => new DataFormCustomEditor(Context, Element, item),
                _ => new DataFormTextEdit(Context, Element, item),
            };
        }
    }
}
