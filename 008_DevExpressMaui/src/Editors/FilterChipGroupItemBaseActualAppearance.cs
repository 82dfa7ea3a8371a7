/*
 * Resolves chip colors, corner radius, font size and box mode through GetValue, pairing each
 * bindable property of the FilterChipGroupItemBase owner with a fallback. A fallback is either a
 * theme resource key or a getter that calls FindResource. Color getters that go through
 * GetBoxModeValue depend on the resolved BoxMode, which itself falls back to the
 * DXChipGroupBoxMode resource. Only the outlined selected background can be changed by subclasses.
 */
using System;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Editors {
    /// <summary>
    /// Chip colors fall back to theme resources picked by the resolved BoxMode: Filled or any
    /// other mode, which takes the outlined values.
    /// </summary>
    public abstract class FilterChipGroupItemBaseActualAppearance : FormItemActualAppearance {
        protected FilterChipGroupItemBaseActualAppearance(FilterChipGroupItemBase owner) : base(owner) { }

        /// <summary>
        /// Used by DefaultChipFontSize: iOS gets 15, and every other platform, including Windows
        /// and Mac Catalyst, gets 14.
        /// </summary>
        protected const double DefaultChipFontSizeForAndroid = 14d;
        protected const double DefaultChipFontSizeForiOS = 15d;

        public Color ChipTextColor => (Color)GetValue(FilterChipGroupItemBase.ChipTextColorProperty, GetChipTextColor);

        /// <summary>
        /// Narrows the base Element to FilterChipGroupItemBase for chip-specific code.
        /// </summary>
        protected override FilterChipGroupItemBase Element => (FilterChipGroupItemBase)base.Element;

        public Color ChipBackgroundColor => (Color)GetValue(FilterChipGroupItemBase.ChipBackgroundColorProperty, GetChipBackgroundColor);

        public Color ChipBorderColor => (Color)GetValue(FilterChipGroupItemBase.ChipBorderColorProperty, GetChipBorderColor);

        /// <summary>
        /// Uses the same Alt_Foreground key as the unselected text fallback, so selected and
        /// unselected text match unless one of the properties is set.
        /// </summary>
        public Color ChipSelectedTextColor => (Color)GetValue(FilterChipGroupItemBase.ChipSelectedTextColorProperty, "Alt_Foreground");

        /// <summary>
        /// With no explicit value, Filled gives Filled_Pressed_Background; any other mode calls the
        /// virtual outlined getter, which gives TransparentBrush here.
        /// </summary>
        public Color ChipSelectedBackgroundColor => (Color)GetValue(FilterChipGroupItemBase.ChipSelectedBackgroundColorProperty, () => {
            return GetBoxModeValue(GetFilledChipSelectedBackgroundColor, GetOutlinedChipSelectedBackgroundColor);
        });

        /// <summary>
        /// Filled uses the same key as the selected background, so the border merges with the fill;
        /// other modes use EditorStroke, as unselected outlined chips do.
        /// </summary>
        public Color ChipSelectedBorderColor => (Color)GetValue(FilterChipGroupItemBase.ChipSelectedBorderColorProperty, () => {
            return GetBoxModeValue(GetFilledChipSelectedBorderColor, GetOutlinedChipSelectedBorderColor);
        });

        public CornerRadius ChipCornerRadius => (CornerRadius)GetValue(FilterChipGroupItemBase.ChipCornerRadiusProperty, "DXChipCornerRadius");
        public double ChipFontSize => (double)GetValue(FilterChipGroupItemBase.ChipFontSizeProperty, () => DefaultChipFontSize);
        /// <summary>
        /// All four box-mode-dependent color fallbacks read this property, so a theme whose
        /// DXChipGroupBoxMode is Filled switches chips to the filled colors.
        /// </summary>
        public BoxMode BoxMode => (BoxMode)GetValue(FilterChipGroupItemBase.BoxModeProperty, "DXChipGroupBoxMode");

        protected object GetChipTextColor() {
            return FindResource("Alt_Foreground");
        }
        object GetFilledChipSelectedBackgroundColor() {
            return FindResource("Filled_Pressed_Background");
        }

        object GetFilledChipSelectedBorderColor() {
            return FindResource("Filled_Pressed_Background");
        }

        object GetChipBackgroundColor() {
            return GetBoxModeValue(GetFilledChipBackgroundColor, GetOutlinedChipBackgroundColor);
        }

        object GetChipBorderColor() {
            return GetBoxModeValue(GetFilledChipBorderColor, GetOutlinedChipBorderColor);
        }

        /// <summary>
        /// This is the only virtual getter; FilterChipGroupItemActualAppearance overrides it to
        /// return OutlinedSelection.
        /// </summary>
        protected virtual object GetOutlinedChipSelectedBackgroundColor() {
            return FindResource("TransparentBrush");
        }

        object GetOutlinedChipSelectedBorderColor() {
            return FindResource("EditorStroke");
        }

        /// <summary>
        /// Filled unselected chips use FilledBackground for both fill and border, so no separate
        /// outline shows.
        /// </summary>
        protected object GetFilledChipBackgroundColor() {
            return FindResource("FilledBackground");
        }

        protected object GetFilledChipBorderColor() {
            return FindResource("FilledBackground");
        }

        protected object GetOutlinedChipBackgroundColor() {
            return FindResource("TransparentBrush");
        }

        protected object GetOutlinedChipBorderColor() {
            return FindResource("EditorStroke");
        }

        /// <summary>
        /// Reads the resolved BoxMode property above; any value other than
        /// Filled picks the outlined getter. Only the chosen getter runs.
        /// </summary>
        protected object GetBoxModeValue(Func<object> getFilledValue, Func<object> getOutlinedValue) {
            return BoxMode == BoxMode.Filled ? getFilledValue() : getOutlinedValue();
        }

        /// <summary>
        /// Example: on iOS the comparison is true and 15 is returned; on Android it is false and 14
        /// is returned.
        /// </summary>
        protected double DefaultChipFontSize {
            get {
                return (DeviceInfo.Current.Platform == DevicePlatform.iOS)
                    ? DefaultChipFontSizeForiOS : DefaultChipFontSizeForAndroid;
            }
        }
    }
}
