/*
 * The instance is refilled through Set for each element. FieldName and Value are read-only to
 * handlers, while DisplayText can be replaced to change what is shown.
 */
using System;
namespace DevExpress.Maui.Editors {
	public class FilterElementCustomDisplayTextEventArgs : EventArgs {
		public string FieldName { get; private set; }
		public object Value { get; private set; }
		public string DisplayText { get; set; }
		internal FilterElementCustomDisplayTextEventArgs() { }
		internal void Set(string fieldName, object value, string displayText) {
			FieldName = fieldName;
			Value = value;
			DisplayText = displayText;
		}
	}
}
