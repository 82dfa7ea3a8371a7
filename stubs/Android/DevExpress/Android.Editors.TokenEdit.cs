// Stand-in for the vendor's native token editors: the combo box (DevExpress.Android.Editors.ComboBoxEdit) and the
// auto-complete editor (AutoCompleteEdit) with several items allowed (AllowMultiselection) and a custom editor in the
// box (the tokens). The auto-complete editor's custom editor takes the typing: when the text editor inside it hears new
// text, the suggestions drop down (empty text closes them), as they do for the box's own editor.
//
// How the host acts as the person at the phone: the combo box as in Android.Editors.ComboBoxEdit.cs; on the
// auto-complete editor, "type NAME TEXT" types, "pick NAME ITEM" picks a suggestion (Android.Editors.AutoCompleteEdit.cs).
using System.Linq;
using Android.Views;
using Java.Lang;

namespace DevExpress.Android.Editors {
    public partial class ComboBoxEdit {
        public bool AllowMultiselection { get; set; }
    }

    public partial class AutoCompleteEdit {
        View customInternalEditor;

        public bool AllowMultiselection { get; set; }
        /// <summary>The editor shown in the box; its text editor's typing drops the suggestions down.</summary>
        public View CustomInternalEditor {
            get => customInternalEditor;
            set {
                if(customInternalEditor == value)
                    return;
                if(customInternalEditor != null)
                    RemoveView(customInternalEditor);
                customInternalEditor = value;
                if(value == null)
                    return;
                AddView(value);
                var editor = FindTextEditor(value);
                if(editor != null && editor.OnTextChangedListener is not CustomEditorTextWatcher)
                    editor.OnTextChangedListener = new CustomEditorTextWatcher(this, editor.OnTextChangedListener);
            }
        }

        static TextEditBase FindTextEditor(View view) => view as TextEditBase
            ?? (view is ViewGroup group ? Enumerable.Range(0, group.ChildCount).Select(i => FindTextEditor(group.GetChildAt(i))).FirstOrDefault(e => e != null) : null);

        /// <summary>Passes the text on to the editor's own listener, then shows the suggestions for it.</summary>
        sealed class CustomEditorTextWatcher : Object, IOnTextChangedListener {
            readonly AutoCompleteEdit owner;
            readonly IOnTextChangedListener inner;
            public CustomEditorTextWatcher(AutoCompleteEdit owner, IOnTextChangedListener inner) { this.owner = owner; this.inner = inner; }
            public void OnTextChanged(TextEditBase edit, ICharSequence text) {
                inner?.OnTextChanged(edit, text);
                if(owner.customInternalEditor == null)
                    return;
                if(text != null && text.ToString().Length > 0)
                    owner.ShowDropDown();
                else
                    owner.DismissDropDown(true);
            }
        }
    }
}
