/*
 * Declares a public static class named CalendarsHelper that has no members.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui;

namespace DevExpress.Maui.Editors.Internal {
    public static class CalendarsHelper {
    }
}
