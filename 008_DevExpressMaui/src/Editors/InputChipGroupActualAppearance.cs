/*
 * Adds appearance for the inline text editor of an input chip group on top of chip-group
 * appearance. Editor colors, border, size and font properties each resolve through GetValue with a
 * resource key or a delegate fallback. Highlighted chip colors go through GetBoxModeValue, which
 * picks a filled or an outlined resource. Input chips always report the remove icon as visible.
 */
namespace DevExpress.Maui.Editors {
    using DevExpress.Maui.Core;
    using Microsoft.Maui;
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Graphics;

    public class InputChipGroupActualAppearance : ChipGroupActualAppearance {
        /// <summary>
        /// The constructor is internal, so only code in this assembly creates the appearance for
        /// its owning group.
        /// </summary>
        internal InputChipGroupActualAppearance(InputChipGroup owner) : base(owner) { }
        public Color EditorTextColor {
            get {
                return (Color)GetValue(InputChipGroup.EditorTextColorProperty, "Default_Foreground");
            }
        }
        public Color EditorCursorColor {
            get {
                return (Color)GetValue(InputChipGroup.EditorCursorColorProperty, "PrimaryAccent");
            }
        }
        public Color EditorBorderColor {
            get {
                return (Color)GetValue(InputChipGroup.EditorBorderColorProperty, "EditorStroke");
            }
        }
        public Color EditorFocusedBorderColor {
            get {
                return (Color)GetValue(InputChipGroup.EditorFocusedBorderColorProperty, "PrimaryAccent");
            }
        }
        public double EditorBorderThickness {
            get {
                return (double)GetValue(InputChipGroup.EditorBorderThicknessProperty, "DXInputChipGroupEditorBorderThickness");
            }
        }
        public double EditorFontSize {
            get {
                // Editor text uses the chip size default, DefaultChipFontSize, from the base
                // appearance.
                return (double)GetValue(InputChipGroup.EditorFontSizeProperty, () => DefaultChipFontSize);
            }
        }
        public double EditorMinimumWidth {
            get {
                return (double)GetValue(InputChipGroup.EditorMinimumWidthProperty, "DXInputChipGroupEditorMinimumWidth");
            }
        }
        public double EditorMinimumHeight {
            get {
                return (double)GetValue(InputChipGroup.EditorMinimumHeightProperty, "DXInputChipGroupEditorMinimumHeight");
            }
        }
        public FontAttributes EditorFontAttributes {
            get {
                return (FontAttributes)GetValue(InputChipGroup.EditorFontAttributesProperty, () => FontAttributes.None);
            }
        }
        public string EditorFontFamily {
            get {
                // The fallback delegate yields null instead of a resource, so no font family is
                // supplied by default.
                return (string)GetValue(InputChipGroup.EditorFontFamilyProperty, () => null);
            }
        }
        /// <summary>
        /// Internal and recomputed on each read. The mode-dependent resource chosen below must be a
        /// Color for the cast to succeed.
        /// </summary>
        internal Color HighlightedChipBackgroundColor { get { return (Color)GetHighlightedChipBackgroundColor(); } }
        internal Color HighlightedChipTextColor { get { return (Color)GetHighlightedChipTextColor(); } }
        /// <summary>
        /// Returns true unconditionally, so the remove-icon default depends on no resource and no
        /// box mode.
        /// </summary>
        protected override object GetChipIsRemoveIconVisible() {
            return true;
        }
        /// <summary>
        /// Narrows base.Element. The constructor only takes an InputChipGroup, so the cast holds
        /// for instances built through it.
        /// </summary>
        protected override InputChipGroup Element { get { return (InputChipGroup)base.Element; } }
        /// <summary>
        /// Filled mode pairs the DoubleFilledSelectedChipBackgroundColor background with
        /// Foreground_On_Accent text. Outlined mode pairs OutlinedSelection with
        /// Default_Foreground.
        /// </summary>
        object GetHighlightedChipBackgroundColor() {
            return GetBoxModeValue(GetFilledHighlightedChipBackgroundColor, GetOutlinedHighlightedChipBackgroundColor);
        }
        object GetHighlightedChipTextColor() {
            return GetBoxModeValue(GetFilledHighlightedChipTextColor, GetOutlinedHighlightedChipTextColor);
        }
        object GetOutlinedHighlightedChipBackgroundColor() {
            return FindResource("OutlinedSelection");
        }
        object GetFilledHighlightedChipBackgroundColor() {
            return FindResource("DoubleFilledSelectedChipBackgroundColor");
        }
        object GetOutlinedHighlightedChipTextColor() {
            return FindResource("Default_Foreground");
        }
        object GetFilledHighlightedChipTextColor() {
            return FindResource("Foreground_On_Accent");
        }
    }
}
