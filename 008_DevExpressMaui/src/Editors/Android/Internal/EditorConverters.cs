using System;
using System.Globalization;
using Android.Views.InputMethods;
using Microsoft.Maui;

namespace DevExpress.Maui.Editors.Android.Internal {
    static class ToNativeConverters {
        public static DevExpress.Android.Editors.DXCharacterCasing ToAndroid(CharacterCasing casing) {
            return casing switch {
                CharacterCasing.Upper => DevExpress.Android.Editors.DXCharacterCasing.Upper,
                CharacterCasing.Lower => DevExpress.Android.Editors.DXCharacterCasing.Lower,
                _ => DevExpress.Android.Editors.DXCharacterCasing.Normal,
            };
        }
    }

    static class TextEditExtensions {
        /// <summary>The keyboard action key for a return type; Default is the editor's own choice and is not mapped here.</summary>
        public static ImeAction ToAndroidImeAction(ReturnType returnType) {
            return returnType switch {
                ReturnType.Go => ImeAction.Go,
                ReturnType.Next => ImeAction.Next,
                ReturnType.Search => ImeAction.Search,
                ReturnType.Send => ImeAction.Send,
                _ => ImeAction.Done,
            };
        }
        /// <summary>The Android autofill hint; empty when the editor takes no part in autofill.</summary>
        public static string ToAutofillHints(this AutofillContentType type) {
            return string.Empty;
        }
        public static string ToAutofillHints(this PasswordAutofillContentType type) {
            return type == PasswordAutofillContentType.Password ? "password" : string.Empty;
        }
    }

    /// <summary>Holds the native editor whose layout the element reaches through IEditorLayout.</summary>
    class NativeEditorLayoutWrapper : IEditorLayout {
        public NativeEditorLayoutWrapper(DevExpress.Android.Editors.EditBase editor) {
            Editor = editor;
        }
        public DevExpress.Android.Editors.EditBase Editor { get; }
    }

    /// <summary>
    /// Formats a text editor's text with its DisplayFormat: a composite format ("{0} kg") or a
    /// format specifier ("N2"); a text that reads as a number is formatted as that number.
    /// </summary>
    class DisplayTextProvider : Java.Lang.Object, DevExpress.Android.Editors.IDisplayTextFormatter {
        public string FormatDisplayText(string text, string format) {
            object value = decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out var number) ? number : text;
            try {
                return string.Format(CultureInfo.CurrentCulture, format.Contains('{') ? format : "{0:" + format + "}", value);
            } catch(FormatException) {
                return text;
            }
        }
    }
    /// <summary>
    /// Formats the numeric editor's shown text from its manager's value with the DisplayFormat, so
    /// the format applies to the value the text stands for.
    /// </summary>
    class DisplayTextNumericProvider : Java.Lang.Object, DevExpress.Android.Editors.IDisplayTextFormatter {
        readonly DevExpress.Maui.Editors.Internal.NumericEditManager manager;
        public DisplayTextNumericProvider(DevExpress.Maui.Editors.Internal.NumericEditManager manager) {
            this.manager = manager;
        }
        public string FormatDisplayText(string text, string format) {
            return DevExpress.Maui.Editors.Internal.NumericEditFormatter.GetDisplayText(manager.Value, format);
        }
    }
}
