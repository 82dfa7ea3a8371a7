/*
 * Data form editor hosting a CheckEdit, with its checked state as the value to commit and
 * validate.
 */
using DevExpress.Maui.Editors;
using EditorsAndroidInternal = DevExpress.Maui.Editors.Android.Internal;
using Android.Content;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.DataForm.Internal {
    class DataFormCheckBoxEditor: DataFormEditorBase<CheckEdit> {
        public DataFormCheckBoxEditor(Context context, DataFormView dataForm, DataFormItem dataFormItem)
            : base(context, dataForm, dataFormItem) { }
        protected override BindableProperty EditorValueProperty => CheckEdit.IsCheckedProperty;
    }
}
