/*
 * Passes the typed Text and a CancellationToken to a handler, which returns results by setting
 * Request to a function that produces the items; Request stays null if no handler sets it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Threading;
namespace DevExpress.Maui.Editors {
	public class ItemsRequestEventArgs : EventArgs {
		public string Text { get; }
		public CancellationToken CancellationToken { get; }
		public Func<IEnumerable> Request { get; set; }
		internal ItemsRequestEventArgs(string text, CancellationToken cancellationToken) {
			Text = text;
			CancellationToken = cancellationToken;
		}
	}
	/// <summary>
	/// Obsolete alias with the same constructor and no added members.
	/// </summary>
	[Obsolete("Use ItemsRequestEventArgs instead.")]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class SuggestionsRequestEventArgs : ItemsRequestEventArgs {
		internal SuggestionsRequestEventArgs(string text, CancellationToken cancellationToken) : base(text, cancellationToken) { }
	}
}
