/*
 * Android handler for the text editor that adds masks, display formatting, prefix and suffix text
 * with their styling, autofill hints and a delete-key notification on top of the shared text-edit
 * handling. Values here flow from element properties to the native control, either together in
 * UpdateAll or one at a time in UpdateValue. The first time a non-default affix font is applied,
 * the native default typeface and size are saved, so a later return to the default font can
 * restore them.
 */
using System;
using DevExpress.Android.Editors;
using DevExpress.Maui.Controls;
using DevExpress.Maui.Core.Android.Internal;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Editors.Android.Internal;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Keyboard = Microsoft.Maui.Keyboard;

namespace DevExpress.Maui.Editors.Internal {
    using AndroidTextEdit = DevExpress.Android.Editors.TextEdit;

    public class TextEditHandler : TextEditBaseHandler<TextEdit, AndroidTextEdit> {
        protected override AndroidTextEdit CreateNativeView() {
            return new AndroidTextEdit(Context);
        }
        protected override void ConnectHandler(AndroidTextEdit nativeView) {
            base.ConnectHandler(nativeView);
            // The key handler only observes key presses and does not consume them.
            Control.InternalEditor.KeyPress += OnInternalEditorKeyPress;
        }
        protected override void DisconnectHandler(AndroidTextEdit nativeView) {
            Control.InternalEditor.KeyPress -= OnInternalEditorKeyPress;
            base.DisconnectHandler(nativeView);
            // Resetting to 0 marks the native default affix font as not captured, so the next
            // native view records its own.
            defaultAffixFontTextSize = 0;
        }
        protected override void UpdateAll() {
            base.UpdateAll();
            UpdateDisplayFormat();
            UpdateMask();
            UpdateMaskPlaceholderChar();
            UpdatePrefix();
            UpdateSuffix();
            UpdateAffixIndent();
            UpdateAffixFont();
            UpdateAffixColor();
            UpdateDisabledAffixColor();
            // Autofill hints are applied during the full update only when they were set
            // explicitly, leaving the native default otherwise.
            if(Element.IsSet(TextEdit.AutofillContentTypeProperty)) {
                UpdateAutofillHints();
            }
        }
        void UpdateMask() {
            Control.Mask = Element.Mask;
        }
        void UpdateMaskPlaceholderChar() {
            Control.MaskPlaceholderChar = Element.MaskPlaceholderChar;
        }
        void UpdateDisplayFormat() {
            // One formatter is created and kept; later calls change only the format string.
            if(Control.DisplayTextFormatter == null) {
                Control.DisplayTextFormatter = new DisplayTextProvider();
            }
            Control.Format = Element.DisplayFormat;
        }
        /// <summary>
        /// 0 means the native default affix typeface and size have not been captured yet.
        /// </summary>
        float defaultAffixFontTextSize;
        Typeface defaultAffixTextTypeface;
        void UpdateAffixFont() {
            var font = FontBuilder.CreateFont(Element.AffixFontAttributes, Element.AffixFontFamily, Element.ActualAppearance.AffixFontSize);
            // The font is the default and nothing was ever overridden, so the native defaults are
            // still in place and nothing needs to change.
            if(font == Microsoft.Maui.Font.Default && defaultAffixFontTextSize == 0f) {
                return;
            }
            // First departure from the default: save the native typeface and size before
            // overwriting them.
            if(defaultAffixFontTextSize == 0f) {
                defaultAffixTextTypeface = Control.AffixTypeface;
                defaultAffixFontTextSize = Control.AffixTextSize;
            }
            if(font == Microsoft.Maui.Font.Default) {
                Control.AffixTypeface = defaultAffixTextTypeface;
                // The saved default size was read in pixels, so it is set back in Px.
                Control.SetAffixTextSize(global::Android.Util.ComplexUnitType.Px, defaultAffixFontTextSize);
            }
            else {
                Control.AffixTypeface = font.ConvertToTypeface(Element);
                // Custom sizes are set in scaled pixels.
                Control.SetAffixTextSize(global::Android.Util.ComplexUnitType.Sp, font.GetSize());
            }
            MauiReflection.VisualElement.PlatformSizeChanged(Element);
        }
        void UpdateAffixIndent() {
            Control.SetAffixIndent((float)Element.ActualAppearance.AffixIndent, global::Android.Util.ComplexUnitType.Dip);
            MauiReflection.VisualElement.PlatformSizeChanged(Element);
        }
        void UpdatePrefix() {
            Control.Prefix = Element.Prefix;
            MauiReflection.VisualElement.PlatformSizeChanged(Element);
        }
        void UpdateSuffix() {
            Control.Suffix = Element.Suffix;
            MauiReflection.VisualElement.PlatformSizeChanged(Element);
        }
        void UpdateAffixColor() {
            // The Android color is cast to its packed int form for the native property.
            Control.AffixColor = (int)Element.ActualAppearance.AffixColor.ToAndroidColor();
        }
        void UpdateDisabledAffixColor() {
            Control.DisabledAffixColor = (int)Element.ActualAppearance.DisabledAffixColor.ToAndroidColor();
        }
        void UpdateAutofillHints() {
            // Autofill hints are set only on Android O (API 26) and later; older versions skip the
            // update.
            if(Control == null || global::Android.OS.Build.VERSION.SdkInt < global::Android.OS.BuildVersionCodes.O)
                return;
            string autofillHint = Element.AutofillContentType.ToAutofillHints();
            Control.SetAutofillHints(new string[] { autofillHint });
            // An empty hint marks the view as not important for autofill.
            Control.ImportantForAutofill = string.IsNullOrEmpty(autofillHint) ? ImportantForAutofill.No : ImportantForAutofill.Yes;
        }
        void OnInternalEditorKeyPress(object sender, global::Android.Views.View.KeyEventArgs e) {
            // Reacting to key-down only raises DeletePressed once per press; key-up is ignored.
            if(e.Event.Action == KeyEventActions.Down && e.KeyCode == Keycode.Del) {
                Element.RaiseDeletePressed();
            }
            // Handled stays false, so the internal editor still processes the key itself.
            e.Handled = false;
        }
        public override void UpdateValue(string property) {
            switch(property) {
                // Changes to format, mask and placeholder alter the displayed text, so it is
                // refreshed from the native control after each.
                case nameof(TextEdit.DisplayFormat):
                    UpdateDisplayFormat();
                    SetDisplayTextFromNative();
                    return;
                case nameof(TextEdit.Mask):
                    UpdateMask();
                    SetDisplayTextFromNative();
                    return;
                case nameof(TextEdit.MaskPlaceholderChar):
                    UpdateMaskPlaceholderChar();
                    SetDisplayTextFromNative();
                    return;
                case nameof(TextEdit.Prefix):
                    UpdatePrefix();
                    return;
                case nameof(TextEdit.Suffix):
                    UpdateSuffix();
                    return;
                case nameof(TextEdit.AffixIndent):
                    UpdateAffixIndent();
                    return;
                case nameof(TextEdit.AffixFontSize):
                case nameof(TextEdit.AffixFontAttributes):
                case nameof(TextEdit.AffixFontFamily):
                    UpdateAffixFont();
                    return;
                case nameof(TextEdit.AffixColor):
                    UpdateAffixColor();
                    return;
                case nameof(TextEdit.DisabledAffixColor):
                    UpdateDisabledAffixColor();
                    return;
                case nameof(TextEdit.AutofillContentType):
                    UpdateAutofillHints();
                    return;
            }
            base.UpdateValue(property);
        }
    }
}
