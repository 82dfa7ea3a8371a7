using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Core.Internal {
    /// <summary>Builds a MAUI font from a control's font attributes, family and size.</summary>
    public static class FontBuilder {
        /// <summary>No family, no attributes and an unset size (zero or less) give Font.Default.</summary>
        public static Font CreateFont(FontAttributes attributes, string family, double size) {
            var weight = (attributes & FontAttributes.Bold) != 0 ? FontWeight.Bold : FontWeight.Regular;
            var slant = (attributes & FontAttributes.Italic) != 0 ? FontSlant.Italic : FontSlant.Default;
            return Font.OfSize(family, size > 0 ? size : 0, weight, slant, true);
        }
    }
}
