/*
 * Base for providers attached to an auto-complete editor. Assigning Editor unhooks the old
 * editor's TextChanged and Submitted handlers, then hooks them on the new editor, and derived
 * classes implement both handlers.
 */
using System;
using System.ComponentModel;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Editors {
    [DesignTimeVisible(false)]
    public abstract class ItemsSourceProviderBase : BindableObject {
        AutoCompleteEditBase editor;

        protected abstract void OnEditorTextChanged(object sender, AutoCompleteEditTextChangedEventArgs e);
        protected abstract void OnEditorSubmitted(object sender, EventArgs e);

        protected internal AutoCompleteEditBase Editor {
            get { return editor; }
            internal set {
                // Ignoring the same value avoids subscribing twice. OnEditorRemoved runs while the
                // old editor is still assigned, so it unsubscribes from that editor.
                if(editor == value)
                    return;
                if(editor != null) {
                    OnEditorRemoved();
                }
                editor = value;
                if(editor != null) {
                    OnEditorSet();
                }
            }
        }
        /// <summary>
        /// Overrides must call base, or the text and submit handlers are never attached.
        /// </summary>
        protected virtual void OnEditorSet() {
            Editor.TextChanged += OnEditorTextChanged;
            Editor.Submitted += OnEditorSubmitted;
        }
        protected virtual void OnEditorRemoved() {
            Editor.TextChanged -= OnEditorTextChanged;
            Editor.Submitted -= OnEditorSubmitted;
        }
    }
}
