/*
 * Declares the button handler's mapping surface: thirty parameterless Map methods, one per button
 * property, on top of IViewHandler, so each property change can be passed to its own method.
 */
using Microsoft.Maui;

namespace DevExpress.Maui.Controls.Internal {
    /// <summary>The map methods of the button's handler, one per mapped property.</summary>
    public interface ISimpleButtonHandler : IViewHandler {
        /// <summary>
        /// The methods are listed alphabetically, not grouped by state, so the normal, Disabled and
        /// Pressed variants of a color are spread through the list.
        /// </summary>
        void MapBackgroundColor();
        void MapBorderColor();
        void MapBorderThickness();
        void MapContent();
        void MapCornerMode();
        void MapCornerRadius();
        void MapDisabledBackgroundColor();
        void MapDisabledBorderColor();
        void MapDisabledIconColor();
        void MapDisabledTextColor();
        void MapFontAttributes();
        void MapFontFamily();
        void MapFontSize();
        void MapHorizontalContentAlignment();
        void MapIcon();
        void MapIconColor();
        void MapIconHorizontalPosition();
        void MapIconIndent();
        void MapIconVisible();
        void MapIsEnabled();
        void MapPadding();
        void MapPressedBackgroundColor();
        void MapPressedBorderColor();
        void MapPressedIconColor();
        void MapPressedTextColor();
        void MapShowShadow();
        void MapText();
        void MapTextColor();
        void MapUseRippleEffect();
        void MapVerticalContentAlignment();
    }
}
