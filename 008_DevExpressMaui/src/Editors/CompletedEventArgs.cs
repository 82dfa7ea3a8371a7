/*
 * ClearEditorText starts from the constructor argument, and a handler may change it.
 */
using System;
namespace DevExpress.Maui.Editors {
	public class CompletedEventArgs : EventArgs {
		public bool ClearEditorText { get; set; }
		public CompletedEventArgs(bool clearText) {
			ClearEditorText = clearText;
		}
	}
}
