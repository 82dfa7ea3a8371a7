/*
 * Carries the filter text; the text is settable, so a handler may replace it.
 */
using System;
namespace DevExpress.Maui.Editors {
	public class FilterTextChangedEventArgs : EventArgs {
		public FilterTextChangedEventArgs(string filterText) {
			FilterText = filterText;
		}
		public string FilterText { get; set; }
	}
}
