using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Content;
using DevExpress.Maui.Editors;
using Microsoft.Maui.Controls;
using DevExpress.Maui.Core.Android.Internal;

namespace DevExpress.Maui.DataForm.Internal {
    /// <summary>
    /// The native form's editor item of a form item: the item's editor (its InnerEditor, set up by the item) in a native
    /// container. The editor shows the field's value converted to the editor's value type, and gives its value back
    /// converted to the field's type; its value changes and focus loss reach the form's commit and validation modes.
    /// </summary>
    abstract class DataFormEditorBase<TEditor> : DataFormAbstractEditorBase where TEditor : VisualElement {
        protected DataFormEditorBase(Context context, DataFormView dataForm, DataFormItem dataFormItem) : base(dataForm, dataFormItem) {
            Editor = (TEditor)dataFormItem.InnerEditor;
            dataFormItem.ConfigureEditor(Editor);
            EditorView = new DXViewContainer(context, Editor);
            PropertyChangedTarget.PropertyChanged += OnEditorPropertyChanged;
            Editor.Unfocused += OnEditorLostFocus;
        }
        protected TEditor Editor { get; }
        protected abstract Microsoft.Maui.Controls.BindableProperty EditorValueProperty { get; }
        protected override string EditorValuePropertyName => EditorValueProperty.PropertyName;
        protected override Element PropertyChangedTarget => Editor;
        protected override object GetEditorValue() => ConvertValue(PropertyChangedTarget.GetValue(EditorValueProperty), Item.GetActualPropertyType());
        protected override void ResetEditorValueCore() => PropertyChangedTarget.SetValue(EditorValueProperty, ConvertValue(Item.GetValue(), EditorValueProperty.ReturnType));

        /// <summary>A value of another type is converted when it can be (an int field shown in a decimal editor); else it stays as it is.</summary>
        static object ConvertValue(object value, Type type) {
            type = type == null ? null : EditorTypeResolver.GetPropertyType(type);
            if(value == null || type == null || type.IsInstanceOfType(value))
                return value;
            try {
                if(type == typeof(string))
                    return Convert.ToString(value, CultureInfo.CurrentCulture);
                return type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type, CultureInfo.CurrentCulture);
            } catch(Exception e) when(e is InvalidCastException or FormatException or OverflowException or ArgumentException) {
                return value;
            }
        }

        /// <summary>The native form drops the item when it lays the form out anew: the editor no longer answers to it.</summary>
        protected override void Dispose(bool disposing) {
            if(disposing) {
                PropertyChangedTarget.PropertyChanged -= OnEditorPropertyChanged;
                Editor.Unfocused -= OnEditorLostFocus;
                EditorView?.Dispose();
                EditorView = null;
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>The text of the text, masked, password and multiline editors.</summary>
    class DataFormTextEdit : DataFormEditorBase<TextEditBase> {
        public DataFormTextEdit(Context context, DataFormView dataForm, DataFormItem dataFormItem) : base(context, dataForm, dataFormItem) { }
        protected override BindableProperty EditorValueProperty => TextEditBase.TextProperty;
    }

    class DataFormNumericEdit : DataFormEditorBase<NumericEdit> {
        public DataFormNumericEdit(Context context, DataFormView dataForm, DataFormItem dataFormItem) : base(context, dataForm, dataFormItem) { }
        protected override BindableProperty EditorValueProperty => NumericEdit.ValueProperty;
    }

    class DataFormDateEdit : DataFormEditorBase<DateEdit> {
        public DataFormDateEdit(Context context, DataFormView dataForm, DataFormItem dataFormItem) : base(context, dataForm, dataFormItem) { }
        protected override BindableProperty EditorValueProperty => DateEdit.DateProperty;
    }

    class DataFormTimeEdit : DataFormEditorBase<TimeEdit> {
        public DataFormTimeEdit(Context context, DataFormView dataForm, DataFormItem dataFormItem) : base(context, dataForm, dataFormItem) { }
        protected override BindableProperty EditorValueProperty => TimeEdit.TimeProperty;
    }

    /// <summary>The combo box's selected value (its item, or the item's ValueMember).</summary>
    class DataFormComboBoxEdit : DataFormEditorBase<ComboBoxEdit> {
        public DataFormComboBoxEdit(Context context, DataFormView dataForm, DataFormItem dataFormItem) : base(context, dataForm, dataFormItem) { }
        protected override BindableProperty EditorValueProperty => ComboBoxEdit.SelectedValueProperty;
    }

    class DataFormSwitchEditor : DataFormEditorBase<Switch> {
        public DataFormSwitchEditor(Context context, DataFormView dataForm, DataFormItem dataFormItem) : base(context, dataForm, dataFormItem) { }
        protected override BindableProperty EditorValueProperty => Switch.IsToggledProperty;
    }

    /// <summary>A custom item's value is its EditorValue, which its view binds to.</summary>
    class DataFormCustomEditor : DataFormEditorBase<View> {
        public DataFormCustomEditor(Context context, DataFormView dataForm, DataFormItem dataFormItem) : base(context, dataForm, dataFormItem) { }
        protected override BindableProperty EditorValueProperty => DataFormCustomItem.EditorValueProperty;
        protected override Element PropertyChangedTarget => Item;
    }
}

namespace DevExpress.Maui.Editors.Android.Internal {
    /// <summary>A managed value handed to the native side.</summary>
    class CSObjectWrapper : Java.Lang.Object {
        CSObjectWrapper(object item) { Item = item; }
        public object Item { get; }
        public static CSObjectWrapper Wrap(object item) => new CSObjectWrapper(item);
        public override string ToString() => Item?.ToString();
    }

    static class CollectionHelper {
        public static IList<Java.Lang.Object> WrapElements(IEnumerable source) => source.Cast<object>().Select(item => (Java.Lang.Object)CSObjectWrapper.Wrap(item)).ToList();
    }
}
