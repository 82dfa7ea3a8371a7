/*
 * Holds shared static Thickness and CornerRadius values with -1 on every side or corner.
 */
using Microsoft.Maui;

namespace DevExpress.Maui.Editors.Internal {
    static class DXThickness{
        public static Thickness NullThickness = new Thickness(-1f);
    }
    static class DXCornerRadius{
        public static CornerRadius NullCornerRadius = new CornerRadius(-1f);
    } 
}
