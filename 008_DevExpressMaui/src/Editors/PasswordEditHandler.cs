/*
 * Android handler for the password editor. It maps the show and hide password icons, their
 * visibility and color, and autofill hints onto the native DevExpress PasswordEdit. The two icons
 * are combined into one drawable before assignment. Visibility is reapplied after every icon
 * change and reported as a size change.
 */
using Android.Text;
using Android.Content.Res;
using Android.Graphics.Drawables;
using DevExpress.Android.Editors;
using DevExpress.Maui.Controls.Android.Internal;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Android.Internal;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Editors.Android.Internal;
using DevExpress.Maui.Editors.Internal;
using Microsoft.Maui.Controls;
using Android = global::Android;
using Constants = DevExpress.Maui.Core.Android.Internal.Constants;

namespace DevExpress.Maui.Editors {
    public class PasswordEditHandler : TextEditBaseHandler<PasswordEdit, DevExpress.Android.Editors.PasswordEdit> {
        protected override DevExpress.Android.Editors.PasswordEdit CreateNativeView() => new DevExpress.Android.Editors.PasswordEdit(Context);
        public override void UpdateValue(string property) {
            switch(property) {
                case nameof(VirtualView.ShowPasswordIcon):
                // A change to either icon rebuilds the combined icon from both.
                case nameof(VirtualView.HidePasswordIcon):
                    UpdatePasswordIcon();
                    break;
                case nameof(VirtualView.PasswordIconVisibility):
                    UpdatePasswordIconVisibility();
                    break;
                case nameof(VirtualView.PasswordIconColor):
                    UpdatePasswordIconColor();
                    break;
                case nameof(VirtualView.AutofillContentType):
                    UpdateAutofillHints();
                    break;
                default:
                    base.UpdateValue(property);
                    break;
            }
        }
        internal override void OnIconPropertyChanged(object sender, IconPropertyChangedArgs e) {
            switch(e.IconType) {
                case IconType.ShowPassword:
                case IconType.HidePassword:
                    UpdatePasswordIcon();
                    break;
                default:
                    base.OnIconPropertyChanged(sender, e);
                    break;
            }
        }
        protected override void UpdateAll() {
            base.UpdateAll();
            // With a custom show icon, the native icon starts hidden. UpdatePasswordIcon's
            // callback then reapplies the configured visibility.
            if(VirtualView.ShowPasswordIcon != null)
                NativeView.PasswordIconVisibility = DevExpress.Android.Editors.DXIconVisibility.Never;
            else
                UpdatePasswordIconVisibility();
            UpdatePasswordIcon();
            // Autofill hints are applied at start-up only when the property was explicitly set.
            if(VirtualView.IsSet(PasswordEdit.AutofillContentTypeProperty))
                UpdateAutofillHints();
        }
        protected override void UpdateIconsColors() {
            base.UpdateIconsColors();
            UpdatePasswordIconColor();
        }
        protected override void UpdateDisabledIconsColor() {
            base.UpdateDisabledIconsColor();
            NativeView.DisabledPasswordIconColor = (int)ActualAppearance.DisabledIconColor.ToAndroidIconColorDX();
        }
        void UpdatePasswordIcon() {
            // Loads both icons and picks the native drawable according to which ones are
            // available.
            UpdateIconCore(VirtualView.ShowPasswordIcon, VirtualView.HidePasswordIcon, (showIconDrawable, hideIconDrawable) => {
                // With neither drawable, the native icon is cleared.
                if(showIconDrawable == null && hideIconDrawable == null) {
                    NativeView.PasswordVisibilityIcon = null;
                    UpdatePasswordIconVisibility();
                    return;
                }
                // When only one drawable is present, it is used on its own for every state.
                if(showIconDrawable == null) {
                    NativeView.PasswordVisibilityIcon = hideIconDrawable;
                    UpdatePasswordIconVisibility();
                    return;
                }
                if(hideIconDrawable == null) {
                    NativeView.PasswordVisibilityIcon = showIconDrawable;
                    UpdatePasswordIconVisibility();
                    return;
                }
                // With both drawables, a state list shows the hide icon in the checked state and
                // the show icon otherwise. The checked entry is added first so it is matched
                // before the default entry.
                var stateListDrawable = new global::Android.Graphics.Drawables.StateListDrawable();
                stateListDrawable.AddState(Constants.CheckedState, hideIconDrawable);
                stateListDrawable.AddState(Constants.DefaultState, showIconDrawable);
                NativeView.PasswordVisibilityIcon = stateListDrawable;
                UpdatePasswordIconVisibility();
            });
        }
        void UpdatePasswordIconVisibility() {
            NativeView.PasswordIconVisibility = VirtualView.PasswordIconVisibility.ToAndroid();
            // A size change is reported after each visibility update.
            MauiReflection.VisualElement.PlatformSizeChanged(VirtualView);
        }
        void UpdatePasswordIconColor() {
            NativeView.PasswordIconColor = (int)VirtualView.ActualAppearance.PasswordIconColor.ToAndroidIconColorDX();
        }
        void UpdateAutofillHints() {
            // Skipped below API level 26, which the autofill calls need. An empty hint marks the
            // view as not important for autofill.
            if(NativeView == null || global::Android.OS.Build.VERSION.SdkInt < global::Android.OS.BuildVersionCodes.O)
                return;
            var hint = VirtualView.AutofillContentType.ToAutofillHints();
            NativeView.SetAutofillHints(new[] { hint });
            NativeView.ImportantForAutofill = string.IsNullOrEmpty(hint) ? global::Android.Views.ImportantForAutofill.No : global::Android.Views.ImportantForAutofill.Yes;
        }
    }
}
