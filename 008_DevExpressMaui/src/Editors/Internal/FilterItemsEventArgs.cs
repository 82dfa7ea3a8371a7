/*
 * Declares two argument classes. One carries an item and its filter text, plus a settable
 * IsItemMatch result; the other carries an immutable selection start and length.
 */
using System;
namespace DevExpress.Maui.Editors.Internal {
    class FilterItemsEventArgs {
        public object Item { get; internal set; }
        public string Constraint { get; internal set; }
        public bool IsItemMatch { get; set; }
    }
    class SelectionSetEventArgs : EventArgs {
        public int SelectionStart { get; private set; }
        public int SelectionLength { get; private set; }
        public SelectionSetEventArgs(int start, int length) {
            SelectionStart = start;
            SelectionLength = length;
        }
    }
}
