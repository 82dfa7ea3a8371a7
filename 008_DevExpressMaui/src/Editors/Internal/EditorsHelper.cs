/*
 * Static helpers that set DateEdit, TimeEdit and EditBase members for callers and decide whether
 * times use the 24-hour form.
 */
using System;
using System.Globalization;
using DevExpress.Maui.Core;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Editors.Internal {
    public static class EditorsHelper {
        /// <summary>
        /// Read once at type initialization; it is null when no platform culture service answers.
        /// </summary>
        static bool? is24CultureFormat = PlatformCultureFormat.Is24HourFormatCulture;
        public static void UpdateValueOnFocus(DateEdit edit, bool value) {
            edit.SetDateOnShowDialog = value;
        }
        public static void UpdateValueOnFocus(TimeEdit edit, bool value) {
            edit.SetTimeOnShowDialog = value;
        }
        public static void FinishEdit(EditBase editor) {
            editor.FinishEdit();
        }
        public static void SetFormat(TimeEdit edit, string value) {
            edit.Format = value;
        }
        public static bool GetIs24HourFormat(TimeFormatMode timeFormatMode) {
            bool isResult = timeFormatMode == TimeFormatMode.HourFormat24;
            if(timeFormatMode == TimeFormatMode.Auto) {
                // Auto uses the platform answer and otherwise checks the short time pattern for
                // 'H': "HH:mm" gives true, while "h:mm tt" gives false.
                isResult = is24CultureFormat ?? CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern.Contains('H');
            }
            return isResult;
        }
    }
}
