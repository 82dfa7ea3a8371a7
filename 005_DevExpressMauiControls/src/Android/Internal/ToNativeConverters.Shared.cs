/*
 * Extension methods that map the shared CornerMode and IconVisibility enums, member by member,
 * onto the Android editor library's DXCornerMode and DXIconVisibility.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using DevExpress.Android.Editors;
using DevExpress.Android.Editors.Buttons;
using DevExpress.Maui.Core;

namespace DevExpress.Maui.Controls.Android.Internal {
	static class ToNativeConvertersShared {
        public static DXCornerMode ToAndroid(this CornerMode mode) {
            switch(mode) {
                case CornerMode.Round:
                    return DXCornerMode.Round;
                case CornerMode.Cut:
                    return DXCornerMode.Cut;
            }
            // Any value other than Round or Cut, such as an undefined integer cast to CornerMode,
            // throws InvalidEnumArgumentException instead of returning a default.
            throw new InvalidEnumArgumentException("Cannot convert the specified 'mode' value.");
        }

        public static DXIconVisibility ToAndroid(this IconVisibility visibility) {
            switch(visibility) {
                case IconVisibility.Never:
                    return DXIconVisibility.Never;
                case IconVisibility.Always:
                    return DXIconVisibility.Always;
                case IconVisibility.Auto:
                    return DXIconVisibility.Auto;
                case IconVisibility.HasText:
                    return DXIconVisibility.HasText;
                case IconVisibility.WhileFocused:
                    return DXIconVisibility.WhileFocused;
            }
            // Unlike the enum mappings in TypeExtensions, a visibility value that matches no case
            // throws instead of returning a fallback value.
            throw new InvalidEnumArgumentException("Cannot convert the specified 'visibility value'.");

        }
    }
}
