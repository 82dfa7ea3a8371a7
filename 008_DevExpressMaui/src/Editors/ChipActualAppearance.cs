/*
 * Resolves a chip's colors, sizes, fonts and icons for its normal, pressed, selected, disabled and
 * selected-disabled states, each read from a Chip or VisualElement property through GetValue with
 * a theme resource, a constant or a method as fallback. Padding is the one computed value: when
 * the Padding property resolves to the NullThickness marker, GetPadding picks one of four padding
 * resources from the icons the chip currently shows. The normal and pressed fallbacks match the
 * outlined token fallbacks of the token auto-complete editor.
 */
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Editors.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Editors {
    public class ChipActualAppearance : EditorsActualAppearance {
        internal ChipActualAppearance(Chip owner) : base(owner) { }
        public double BorderThickness { get { return (double)GetValue(Chip.BorderThicknessProperty, "DXChipOutlinedBorderThickness"); } }
        public CornerRadius CornerRadius { get { return (CornerRadius)GetValue(Chip.CornerRadiusProperty, "DXChipCornerRadius"); } }
        /// <summary>
        /// Background reads the common VisualElement property, not a Chip-specific one, with a
        /// transparent fallback.
        /// </summary>
        public Color BackgroundColor { get { return (Color)GetValue(VisualElement.BackgroundColorProperty, "TransparentBrush"); } }
        public Color BorderColor { get { return (Color)GetValue(Chip.BorderColorProperty, "EditorStroke"); } }
        public Color TextColor { get { return (Color)GetValue(Chip.TextColorProperty, "Alt_Foreground"); } }
        public Color RemoveIconColor { get { return (Color)GetValue(Chip.RemoveIconColorProperty, "Alt_Foreground"); } }
        public Color DisabledBackgroundColor { get { return (Color)GetValue(Chip.DisabledBackgroundColorProperty, "TransparentBrush"); } }
        public Color DisabledBorderColor { get { return (Color)GetValue(Chip.DisabledBorderColorProperty, "Outlined_Disabled_Border"); } }
        public Color DisabledTextColor { get { return (Color)GetValue(Chip.DisabledTextColorProperty, "Disabled_Text"); } }
        public Color DisabledRemoveIconColor { get { return (Color)GetValue(Chip.DisabledRemoveIconColorProperty, "Disabled_Text"); } }
        public Color PressedBackgroundColor { get { return (Color)GetValue(Chip.PressedBackgroundColorProperty, "Outlined_Pressed_Background"); } }
        public Color PressedBorderColor { get { return (Color)GetValue(Chip.PressedBorderColorProperty, "EditorStroke"); } }
        public Color PressedTextColor { get { return (Color)GetValue(Chip.PressedTextColorProperty, "Default_Foreground"); } }
        public Color PressedRemoveIconColor { get { return (Color)GetValue(Chip.PressedRemoveIconColorProperty, "Alt_Foreground"); } }
        public Color SelectedBackgroundColor { get { return (Color)GetValue(Chip.SelectedBackgroundColorProperty, "TransparentBrush"); } }
        public Color SelectedBorderColor { get { return (Color)GetValue(Chip.SelectedBorderColorProperty, "EditorStroke"); } }
        public Color SelectedTextColor { get { return (Color)GetValue(Chip.SelectedTextColorProperty, "Alt_Foreground"); } }
        public Color SelectedRemoveIconColor { get { return (Color)GetValue(Chip.SelectedRemoveIconColorProperty, "Alt_Foreground"); } }
        public Color SelectedDisabledBackgroundColor { get { return (Color)GetValue(Chip.SelectedDisabledBackgroundColorProperty, "TransparentBrush"); } }
        /// <summary>
        /// Selected disabled chips take filled disabled resources for border and text, while the
        /// background stays transparent.
        /// </summary>
        public Color SelectedDisabledBorderColor { get { return (Color)GetValue(Chip.SelectedDisabledBorderColorProperty, "Filled_Disabled_Background"); } }
        public Color SelectedDisabledTextColor { get { return (Color)GetValue(Chip.SelectedDisabledTextColorProperty, "Filled_Disabled_Text"); } }
        public Color SelectedDisabledRemoveIconColor { get { return (Color)GetValue(Chip.SelectedDisabledRemoveIconColorProperty, "Filled_Disabled_Text"); } }
        public double FontSize { get { return (double)GetValue(Chip.FontSizeProperty, () => DefaultChipFontSize); } }
        /// <summary>
        /// The ripple effect fallback is true.
        /// </summary>
        public bool UseRippleEffect { get { return (bool)GetValue(Chip.UseRippleEffectProperty, () => true); } }
        public Thickness Padding {
            get {
                // NullThickness is the fallback marker, so any other resolved value,
                // Thickness.Zero included, is kept as given, while the marker itself leads to the
                // computed padding.
                var result = (Thickness)GetValue(Chip.PaddingProperty, () => DXThickness.NullThickness);
                return result != DXThickness.NullThickness ? result : (Thickness)GetPadding();
            }
        }
        public double IconIndent { get { return (double)GetValue(Chip.IconIndentProperty, "DXChipIconIndent"); } }
        public Size IconSize { get { return (Size)GetValue(Chip.IconSizeProperty, "DXChipIconSize"); } }
        /// <summary>
        /// The eight icon colors from here on fall back to DXColor.Default rather than a theme
        /// resource.
        /// </summary>
        public Color IconColor { get { return (Color)GetValue(Chip.IconColorProperty, () => DXColor.Default); } }
        public Color CheckIconColor { get { return (Color)GetValue(Chip.CheckIconColorProperty, () => DXColor.Default); } }
        public Color DisabledIconColor { get { return (Color)GetValue(Chip.DisabledIconColorProperty, () => DXColor.Default); } }
        public Color DisabledCheckIconColor { get { return (Color)GetValue(Chip.DisabledCheckIconColorProperty, () => DXColor.Default); } }
        public Color PressedIconColor { get { return (Color)GetValue(Chip.PressedIconColorProperty, () => DXColor.Default); } }
        public Color PressedCheckIconColor { get { return (Color)GetValue(Chip.PressedCheckIconColorProperty, () => DXColor.Default); } }
        public Color SelectedIconColor { get { return (Color)GetValue(Chip.SelectedIconColorProperty, () => DXColor.Default); } }
        public Color SelectedDisabledIconColor { get { return (Color)GetValue(Chip.SelectedDisabledIconColorProperty, () => DXColor.Default); } }
        public string FontFamily { get { return (string)GetValue(Chip.FontFamilyProperty, () => null); } }
        public FontAttributes FontAttributes { get { return (FontAttributes)GetValue(Chip.FontAttributesProperty, () => FontAttributes.Bold); } }

        protected override Chip Element { get { return (Chip)base.Element; } }

        /// <summary>
        /// Classifies the chip by two facts: whether the remove icon shows, and whether a leading
        /// icon is present, which holds for a visible check icon on a selected chip or for a
        /// visible, non-null, non-empty Icon.
        /// </summary>
        object GetPadding() {
            // An icon counts only if IsIconVisible is true and Icon is neither null nor empty, so
            // a visible flag with no image adds no space.
            var withIcon = Element.IsIconVisible && Element.Icon != null && !Element.Icon.IsEmpty;
            // Neither icon gives PaddingWithoutIcons; for example, IsCheckIconVisible true on an
            // unselected chip with no Icon and no remove icon still lands here.
            if(!Element.IsRemoveIconVisible && !(Element.IsCheckIconVisible && Element.IsSelected) && !withIcon) return PaddingWithoutIcons;
            // A remove icon alone gives PaddingWithRemoveIcon.
            if(Element.IsRemoveIconVisible && !(Element.IsCheckIconVisible && Element.IsSelected) && !withIcon) return PaddingWithRemoveIcon;
            // A leading icon alone, whether check mark, Icon or both, shares PaddingWithCheckIcon.
            if(!Element.IsRemoveIconVisible && (Element.IsCheckIconVisible && Element.IsSelected || withIcon)) return PaddingWithCheckIcon;
            // The remaining case is a remove icon plus a leading icon, such as a selected chip
            // with check and remove icons visible.
            return PaddingWithBothIcons;
        }
        /// <summary>
        /// Padding resources are looked up through FindResource on each access, not cached.
        /// </summary>
        Thickness PaddingWithBothIcons { get { return (Thickness)FindResource("DXChipPaddingWithBothIcons"); } }
        Thickness PaddingWithRemoveIcon { get { return (Thickness)FindResource("DXChipPaddingWithRemoveIcon"); } }
        Thickness PaddingWithoutIcons { get { return (Thickness)FindResource("DXChipPaddingWithoutIcons"); } }
        Thickness PaddingWithCheckIcon { get { return (Thickness)FindResource("DXChipPaddingWithCheckIcon"); } }
    }
}
