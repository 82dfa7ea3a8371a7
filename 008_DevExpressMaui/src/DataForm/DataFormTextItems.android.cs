/*
 * Supplies a data form item for time values: it reports the time editor type, gives TimeSpan as
 * its default property type, and builds a TimeEdit editor that subclasses cannot replace.
 */
using DevExpress.Maui.DataForm.Internal;
using DevExpress.Maui.Editors.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using System;
using DevExpress.Maui.Editors;

namespace DevExpress.Maui.DataForm {
    public class DataFormTimeItem : DataFormTextItemBase {
        internal static void Init() {
        }
        internal override EditorType EditorType => EditorType.Time;
        public DataFormTimeItem() { }
        /// <summary>
        /// The base constructor copies only those text settings that the attribute marks as set.
        /// </summary>
        internal DataFormTimeItem(DataFormTimeEditorAttribute editorAttribute) : base(editorAttribute) { }
        internal override Type GetDefaultPropertyType() {
            return typeof(TimeSpan);
        }
        private protected sealed override VisualElement CreateEditor() => new TimeEdit();
    }
}
