/*
 * IsDisabled starts false; a handler sets it to disable Date.
 */
using System;
namespace DevExpress.Maui.Editors {
	public class DisableDateEventArgs {
		public DateTime Date { get; }
		public bool IsDisabled { get; set; }
		internal DisableDateEventArgs(DateTime date) {
			Date = date;
		}
	}
}
