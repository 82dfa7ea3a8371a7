/*
 * Reusable event data for creating and showing detail forms. Internal Set calls fill each object
 * before an event is raised, and Clear empties it afterwards so one instance can serve repeated
 * raises. Set on the showing args resets Cancel, so a cancellation from an earlier raise does not
 * carry over. Neither Clear resets DetailFormType.
 */
using System;
using System.ComponentModel;

namespace DevExpress.Maui.Core {
    public class CreateDetailFormViewModelEventArgs : EventArgs {
        public object Item { get; private set; }
        public DetailFormType DetailFormType { get; private set; }
        /// <summary>
        /// A handler assigns this to supply its own view model; Clear resets it to null between
        /// uses.
        /// </summary>
        public DetailFormViewModelBase Result { get; set; }

        internal void Set(object item, DetailFormType detailFormType) {
            this.Item = item;
            this.DetailFormType = detailFormType;
        }
        internal void Clear() {
            Item = null;
            Result = null;
        }
    }
    public class DetailFormShowingEventArgs : CancelEventArgs {
        public object Content { get; private set; }
        public DetailFormViewModelBase ViewModel { get; private set; }
        public DetailFormType DetailFormType { get; private set; }

        internal void Set(object detailForm, DetailFormViewModelBase viewModel, DetailFormType detailFormType) {
            Content = detailForm;
            ViewModel = viewModel;
            DetailFormType = detailFormType;
            Cancel = false;
        }
        internal void Clear() {
            Content = null;
            ViewModel = null;
            Cancel = false;
        }
    }
}
