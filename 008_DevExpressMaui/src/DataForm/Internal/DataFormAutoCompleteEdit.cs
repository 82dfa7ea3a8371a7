/*
 * Data form editor hosting an AutoCompleteEdit, whose Text property is the value the base class
 * reads, commits and validates.
 */
using DevExpress.Android.Editors.DataForm.Protocols;
using DevExpress.Maui.Editors;
using DevExpress.Maui.Editors.Android.Internal;
using EditorsAndroidInternal = DevExpress.Maui.Editors.Android.Internal;
using Microsoft.Maui.Controls;
using Android.Content;
using DevExpress.Maui.Core.Android.Internal;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Platform;

namespace DevExpress.Maui.DataForm.Internal {
    class DataFormAutoCompleteEdit : DataFormEditorBase<AutoCompleteEdit> {
        /// <summary>
        /// Only changes to Text count as changes of the editor value.
        /// </summary>
        protected override BindableProperty EditorValueProperty => AutoCompleteEdit.TextProperty;
        public DataFormAutoCompleteEdit(global::Android.Content.Context context, DataFormView dataForm, DataFormItem dataFormItem)
            : base(context, dataForm, dataFormItem) { }
    }
}
