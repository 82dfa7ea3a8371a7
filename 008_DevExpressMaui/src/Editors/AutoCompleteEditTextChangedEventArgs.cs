/*
 * Carries the reason the auto-complete edit text changed; the reason is fixed when the internal
 * constructor runs.
 */
namespace DevExpress.Maui.Editors {
	public class AutoCompleteEditTextChangedEventArgs {
		public AutoCompleteEditTextChangeReason Reason { get; }
		internal AutoCompleteEditTextChangedEventArgs(AutoCompleteEditTextChangeReason reason) {
			Reason = reason;
		}
	}
}
