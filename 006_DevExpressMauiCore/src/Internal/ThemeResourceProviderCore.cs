/*
 * Supplies the light and dark resource dictionaries of the core theme, and reads the
 * filtering-form look back out of them. ThemeResourceProviderCore builds each dictionary the first
 * time it is read and keeps it in a static field, so every reader shares one instance per theme.
 * Each theme's constructor adds the content presenter values, then hands its eight color strings
 * to FilteringUIFormResources.Add, which parses them and adds them together with fixed paddings,
 * font sizes and font attributes. FilteringUIFormActualAppearance asks its base class for a key,
 * gets the light or dark dictionary through GetThemeResources, and casts the result to each
 * property's type, so every key it reads must be present in both dictionaries with that type.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Core.Internal {
    static class ThemeResourceProviderCore {
        static ResourceDictionary lightTheme;
        static ResourceDictionary darkTheme;
        /// <summary>
        /// The ??= builds the dictionary on the first read and returns the same instance on every
        /// later read, so all appearance objects see one light dictionary and one dark one.
        /// </summary>
        public static ResourceDictionary LightTheme => lightTheme ??= new LightThemeCore();
        public static ResourceDictionary DarkTheme => darkTheme ??= new DarkThemeCore();
    }
    /// <summary>The core part's light theme resources.</summary>
    public class LightThemeCore : ResourceDictionary {
        /// <summary>
        /// ResourceDictionary.Add rejects a key that is already present, so the keys added here
        /// must not repeat any key that FilteringUIFormResources.Add adds to the same dictionary.
        /// </summary>
        public LightThemeCore() {
            Add("DXContentPresenter_TextColor", Color.FromArgb("#1C1B1F"));
            Add("DXContentPresenter_FontSize", 14d);
            Add("DXContentPresenter_Padding", new Thickness(0));
            // The eight strings are positional and must follow Add's parameter order: foreground,
            // popup, page, bottom sheet, stroke, accent, pressed accent, selection.
            FilteringUIFormResources.Add(this, "#1C1B1F", "#ECE6F0", "#FEF7FF", "#F7F2FA", "#79747E", "#6750A4", "#4F378B", "#E8DEF8");
        }
    }
    /// <summary>The core part's dark theme resources.</summary>
    public class DarkThemeCore : ResourceDictionary {
        public DarkThemeCore() {
            Add("DXContentPresenter_TextColor", Color.FromArgb("#E6E1E5"));
            Add("DXContentPresenter_FontSize", 14d);
            Add("DXContentPresenter_Padding", new Thickness(0));
            // Same parameter order as the light theme; only the colors differ, and every other
            // filtering-form value comes from the shared method.
            FilteringUIFormResources.Add(this, "#E6E1E5", "#2B2930", "#141218", "#1D1B20", "#938F99", "#D0BCFF", "#B69DF8", "#4A4458");
        }
    }
    /// <summary>The look of the data controls' filtering form containers (page, popup, bottom sheet), by theme.</summary>
    static class FilteringUIFormResources {
        /// <summary>
        /// Each color string is parsed with Color.FromArgb as a "#" hex value. The paddings, font
        /// sizes, font attributes and border thickness below are the same for both themes; only the
        /// eight colors depend on the theme.
        /// </summary>
        public static void Add(ResourceDictionary theme, string foreground, string popup, string page, string bottomSheet, string stroke, string accent, string accentPressed, string selection) {
            // This one key feeds three appearance properties: PickerTitleColor,
            // PickerItemTextColor and PickerSelectedItemTextColor.
            theme.Add("Default_Foreground", Color.FromArgb(foreground));
            theme.Add("FilteringUIPopupBackgroundColor", Color.FromArgb(popup));
            theme.Add("FilteringUIPageBackgroundColor", Color.FromArgb(page));
            theme.Add("FilteringUIBottomSheetBackgroundColor", Color.FromArgb(bottomSheet));
            theme.Add("FilteringUIEditorStroke", Color.FromArgb(stroke));
            theme.Add("FilteringUIPrimaryAccent", Color.FromArgb(accent));
            theme.Add("FilteringUIPrimaryAccent_Pressed", Color.FromArgb(accentPressed));
            theme.Add("FilteringUISelectionColor", Color.FromArgb(selection));
            // Thickness(left, top, right, bottom): 27 on each side and 30 above and below.
            theme.Add("FilteringUIFormButtonPanelPadding", new Thickness(27, 30, 27, 30));
            theme.Add("FilteringUIFormButtonPanelBoxModeNonePadding", new Thickness(15, 18, 15, 18));
            // The d suffix keeps the boxed value a double; the appearance properties unbox it with
            // (double), and unboxing a boxed int that way would throw InvalidCastException.
            theme.Add("FilteringUIFormButtonBoxModeNoneFontSize", 17d);
            theme.Add("FilteringUIFormButtonBoxModeNoneFontAttributes", FontAttributes.Bold);
            theme.Add("FilteringUIFormButtonBorderThickness", 1d);
            // The two-argument Thickness gives 18 on the left and right, and 14 on the top and
            // bottom.
            theme.Add("FilteringUIPickerItemPadding", new Thickness(18, 14));
            theme.Add("FilteringUIFormPickerItemFontSize", 14d);
        }
    }

    /// <summary>
    /// The look of a data control's filtering form container from the core theme, for a control without theme
    /// resources of its own (the grid); the collection view's actual appearance gives its own.
    /// </summary>
    public class FilteringUIFormActualAppearance : ActualAppearanceBase, IPickerContainerActualAppearance {
        /// <summary>
        /// Static, so every instance of this appearance class shares one cache; the base class
        /// receives it through GetResourceCache.
        /// </summary>
        static readonly System.Collections.Generic.Dictionary<string, object> resourceCache = new();
        public FilteringUIFormActualAppearance(IAppearanceOwner owner) : base(owner) { }
        /// <summary>
        /// isLight picks which of the two shared core dictionaries the base class looks keys up in.
        /// </summary>
        protected override ResourceDictionary GetThemeResources(bool isLight) => isLight ? ThemeResourceProviderCore.LightTheme : ThemeResourceProviderCore.DarkTheme;
        protected override System.Collections.Generic.Dictionary<string, object> GetResourceCache() => resourceCache;

        /// <summary>
        /// Each property looks up its key and casts the result directly, so a missing key or a
        /// value of another type makes the getter fail rather than fall back to a default.
        /// </summary>
        public Thickness ButtonPanelPadding => (Thickness)GetValue("FilteringUIFormButtonPanelPadding");
        public Thickness ButtonPanelBoxModeNonePadding => (Thickness)GetValue("FilteringUIFormButtonPanelBoxModeNonePadding");
        public Color PickerPopupBackgroundColor => (Color)GetValue("FilteringUIPopupBackgroundColor");
        public Color PickerTitleColor => (Color)GetValue("Default_Foreground");
        public Color PickerPageBackgroundColor => (Color)GetValue("FilteringUIPageBackgroundColor");
        public Color PickerBottomSheetBackgroundColor => (Color)GetValue("FilteringUIBottomSheetBackgroundColor");
        public Color PickerItemTextColor => (Color)GetValue("Default_Foreground");
        public Color OutlineButtonTextColor => (Color)GetValue("FilteringUIPrimaryAccent");
        public Color OutlineButtonPressedTextColor => (Color)GetValue("FilteringUIPrimaryAccent_Pressed");
        public Color OutlineButtonBorderColor => (Color)GetValue("FilteringUIEditorStroke");
        public double OutlineButtonFontSize => (double)GetValue("FilteringUIFormButtonBoxModeNoneFontSize");
        public FontAttributes OutlineButtonFontAttributes => (FontAttributes)GetValue("FilteringUIFormButtonBoxModeNoneFontAttributes");
        public double OutlineButtonBorderThickness => (double)GetValue("FilteringUIFormButtonBorderThickness");
        public Thickness PickerItemPadding => (Thickness)GetValue("FilteringUIPickerItemPadding");
        public double PickerItemFontSize => (double)GetValue("FilteringUIFormPickerItemFontSize");
        public Color PickerSelectedItemBackgroundColor => (Color)GetValue("FilteringUISelectionColor");
        public Color PickerSelectedItemTextColor => (Color)GetValue("Default_Foreground");
    }
}
