/*
 * Reusable event data for showing a filtering form: Set fills the form and its view model, and
 * Clear empties both and resets Cancel. Set does not reset Cancel itself.
 */
using System.ComponentModel;

namespace DevExpress.Maui.Core {
    public class FilteringUIFormShowingEventArgs : CancelEventArgs {
        public object Form {
            get;
            private set;
        }
        public FilteringUIFormViewModel ViewModel {
            get;
            private set;
        }
        internal void Set(object visualElement, FilteringUIFormViewModel viewModel) {
            Form = visualElement;
            ViewModel = viewModel;
        }
        internal void Clear() {
            Form = null;
            ViewModel = null;
            Cancel = false;
        }
    }
}
