/*
 * Android handler for the multiline editor. It creates the native MultilineEdit, maps the
 * line-count and autofill properties, and adds the multiline flag to whatever input type the
 * keyboard setting produces. The default IME action is None for plain text keyboards and Done for
 * all others. None and Unspecified editor actions are not passed to the base handler.
 */
using DevExpress.Android.Editors;
using DevExpress.Maui.Controls;
using DevExpress.Maui.Editors.Android.Internal;
using DevExpress.Maui.Editors.Internal;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Platform;

namespace DevExpress.Maui.Editors {
    public class MultilineEditHandler : TextEditBaseHandler<MultilineEdit, DevExpress.Android.Editors.MultilineEdit> {
        protected override global::Android.Views.InputMethods.ImeAction DefaultImeOptions {
            get {
                // Masks out the class bits of InputType. A text keyboard gives ClassText |
                // TextFlagMultiLine, whose class is ClassText, so the result is None. A numeric
                // keyboard gives ClassNumber, so the result is Done.
                if (((int)NativeView.InputType & (int)global::Android.Text.InputTypes.MaskClass) == (int)global::Android.Text.InputTypes.ClassText) {
                    return global::Android.Views.InputMethods.ImeAction.None;
                }
                return global::Android.Views.InputMethods.ImeAction.Done;
            }
        }
        protected override DevExpress.Android.Editors.MultilineEdit CreateNativeView() => new DevExpress.Android.Editors.MultilineEdit(Context);
        public override void UpdateValue(string property) {
            switch(property) {
                case nameof(VirtualView.MinLineCount):
                    UpdateMinLineCount();
                    break;
                case nameof(VirtualView.MaxLineCount):
                    UpdateMaxLineCount();
                    break;
                case nameof(VirtualView.AutofillContentType):
                    UpdateAutofillHints();
                    break;
                default:
                    base.UpdateValue(property);
                    break;
            }
        }
        protected override void UpdateAll() {
            base.UpdateAll();
            UpdateMinLineCount();
            UpdateMaxLineCount();
            // At start-up, autofill hints are applied only when the property was explicitly set.
            // Otherwise the native default is left as it is.
            if(VirtualView.IsSet(MultilineEdit.AutofillContentTypeProperty)) 
                UpdateAutofillHints();
        }
        void UpdateMinLineCount() {
            Control.MinLineCount = VirtualView.MinLineCount;
        }
        void UpdateMaxLineCount() {
            Control.MaxLineCount = VirtualView.MaxLineCount;
        }
        void UpdateAutofillHints() {
            // SetAutofillHints and ImportantForAutofill need API level 26 (Android O), so older
            // devices skip this.
            if(NativeView == null || global::Android.OS.Build.VERSION.SdkInt < global::Android.OS.BuildVersionCodes.O)
                return;
            var hint = VirtualView.AutofillContentType.ToAutofillHints();
            NativeView.SetAutofillHints(new[] { hint });
            // An empty hint marks the view as not important for autofill.
            NativeView.ImportantForAutofill = string.IsNullOrEmpty(hint) ? global::Android.Views.ImportantForAutofill.No : global::Android.Views.ImportantForAutofill.Yes;
        }

        protected override void UpdateKeyboard() {
            // The multiline flag is OR-ed in, so every keyboard choice keeps the multiline flag.
            // The return type is updated only after the new InputType has been assigned.
            NativeView.InputType = VirtualView.Keyboard.ToInputType() | global::Android.Text.InputTypes.TextFlagMultiLine;
            UpdateReturnType();
        }

        protected override bool OnEditorAction(global::Android.Views.InputMethods.ImeAction actionId) {
            // None and Unspecified return false without reaching the base handler.
            if (actionId == global::Android.Views.InputMethods.ImeAction.None || actionId == global::Android.Views.InputMethods.ImeAction.Unspecified) {
                return false;
            }
            return base.OnEditorAction(actionId);
        }
    }
}
