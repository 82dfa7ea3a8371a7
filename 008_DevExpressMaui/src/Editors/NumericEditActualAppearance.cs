/*
 * Resolves numeric editor appearance on top of the shared editor defaults: affix colors, indent
 * and size, plus the up and down icon colors. It also changes two shared defaults, pointing
 * clear-icon visibility at a numeric resource and aligning text to the end.
 */
namespace DevExpress.Maui.Editors {
    using DevExpress.Maui.Core;
    using Microsoft.Maui;
    using Microsoft.Maui.Graphics;

    public class NumericEditActualAppearance : EditBaseActualAppearance {
        internal NumericEditActualAppearance(NumericEdit owner) : base(owner) { }
        public Color AffixColor {
            get {
                return (Color)GetValue(NumericEdit.AffixColorProperty, "Alt_Foreground");
            }
        }
        public Color DisabledAffixColor {
            get {
                return (Color)GetValue(NumericEdit.DisabledAffixColorProperty, "Disabled_Text");
            }
        }
        public double AffixIndent {
            get {
                return (double)GetValue(NumericEdit.AffixIndentProperty, "DXEditBaseAffixIndent");
            }
        }
        public double AffixFontSize {
            get {
                return (double)GetValue(NumericEdit.AffixFontSizeProperty, () => DefaultFontSize);
            }
        }
        /// <summary>
        /// Both spin icons default through IconColor, as the other icon colors do.
        /// </summary>
        public Color DownIconColor {
            get {
                return (Color)GetValue(NumericEdit.DownIconColorProperty, () => IconColor);
            }
        }
        public Color UpIconColor {
            get {
                return (Color)GetValue(NumericEdit.UpIconColorProperty, () => IconColor);
            }
        }
        /// <summary>
        /// Casts Owner directly instead of base.Element. Owner comes from the constructor, which
        /// only takes a NumericEdit.
        /// </summary>
        protected override NumericEdit Element { get { return (NumericEdit)Owner; } }
        protected override object GetClearVisibilityDefaultValue() {
            return FindResource("DXNumericEditClearIconVisibility");
        }
        /// <summary>
        /// Replaces the base Start default, so numbers align to the end unless
        /// TextHorizontalAlignment is set.
        /// </summary>
        protected override object GetDefaultTextHorizontalAlignment() { return TextAlignment.End; }
    }
}
