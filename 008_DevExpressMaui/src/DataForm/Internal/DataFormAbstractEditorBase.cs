/*
 * Base class for Android data form editors that ties a MAUI editor's value to the form's commit
 * and validation. Subclasses supply the current value, a reset routine, the element that raises
 * PropertyChanged and the name of the value property. Change and focus-loss handlers then commit
 * or validate according to the form's CommitMode and ValidationMode. Every result is shown through
 * EditorErrorProvider.
 */
using DevExpress.Android.Editors;
using DevExpress.Android.Editors.DataForm.Protocols;
using DevExpress.Maui.Editors.Android.Internal;
using EditorsAndroidInternal = DevExpress.Maui.Editors.Android.Internal;

namespace DevExpress.Maui.DataForm.Internal
{
    abstract class DataFormAbstractEditorBase : DXDataFormEditorItem
    {
        protected DataFormItem Item { get; }
        protected DataFormView DataForm { get; }

        protected abstract object GetEditorValue();
        protected abstract void ResetEditorValueCore();
        protected abstract string EditorValuePropertyName { get; }
        protected abstract Microsoft.Maui.Controls.Element PropertyChangedTarget { get; }

        /// <summary>
        /// The base constructor receives null. The form and item kept here are used by every commit
        /// and validation call.
        /// </summary>
        public DataFormAbstractEditorBase(DataFormView dataForm, DataFormItem item) : base(null)
        {
            this.DataForm = dataForm;
            this.Item = item;
        }

        public override bool CommitEditorValue()
        {
            // The form's commit result drives the error display, and the method returns true only
            // when no error is reported.
            var error = DataForm.Commit(GetEditorValue(), Item);
            EditorErrorProvider.UpdateError(error.HasError, error.ErrorMessage);
            return !error.HasError;
        }

        public sealed override bool ValidateEditorValue()
        {
            var error = DataForm.Validate(GetEditorValue(), Item);
            EditorErrorProvider.UpdateError(error.HasError, error.ErrorMessage);
            return !error.HasError;
        }

        protected void OnEditorPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Changes to any other property of the editor are ignored.
            if (e.PropertyName != EditorValuePropertyName)
                return;
            OnEditorPropertyChangedCore();
        }

        protected virtual void OnEditorPropertyChangedCore()
        {
            // Commit on input takes precedence: when it applies, the method returns before
            // ValidationMode is checked, so no separate validation runs.
            if (DataForm.CommitMode == CommitMode.Input) {
                CommitEditorValue();
                return;
            }
            if (DataForm.ValidationMode == CommitMode.Input) {
                ValidateEditorValue();
            }
        }
        protected void OnEditorLostFocus(object sender, Microsoft.Maui.Controls.FocusEventArgs e)
        {
            // Same precedence as on input: committing on focus loss skips the separate validation
            // check.
            if (DataForm.CommitMode == CommitMode.LostFocus) {
                CommitEditorValue();
                return;
            }
            if (DataForm.ValidationMode == CommitMode.LostFocus) {
                ValidateEditorValue();
            }
        }

        public sealed override void ResetEditorValue()
        {
            RunWithoutNotification(() => ResetEditorValueCore());
            EditorErrorProvider.UpdateError(false, string.Empty);
        }
        void RunWithoutNotification(System.Action action) {
            // Detaching the handler keeps a reset from being treated as input that would commit or
            // validate. The handler is attached again afterwards whether or not it was attached
            // before.
            PropertyChangedTarget.PropertyChanged -= OnEditorPropertyChanged;
            action();
            PropertyChangedTarget.PropertyChanged += OnEditorPropertyChanged;
        }
        /// <summary>
        /// Wraps the current value for the Java side. DataFormDataProvider.UnwrapValues reads such
        /// wrappers back through their Item.
        /// </summary>
        public sealed override Java.Lang.Object EditorWrappedValue => CSObjectWrapper.Wrap(GetEditorValue());
    }
}
