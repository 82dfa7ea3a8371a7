/*
 * Builds the editors' default resource dictionary. The constructor first adds layout, font,
 * spacing, color and mode values under string keys, then loads the XAML markup into the same
 * dictionary. Calendar cell and font sizes depend on whether the device idiom is tablet when the
 * dictionary is created. Values are found by key, so renaming a key or changing a value's type
 * affects every lookup that uses it.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Editors.Internal {
    /// <summary>
    /// XamlFilePath names the markup that InitializeComponent loads into this dictionary.
    /// </summary>
    [XamlFilePath("Themes/Generic.xaml")]
    public class Generic : ResourceDictionary {
        public Generic() {
            // Values are added before the markup loads, so markup that refers to these keys can
            // find them. A key defined both here and in the XAML would make ResourceDictionary.Add
            // throw, because it rejects duplicate keys.
            AddResources();
            InitializeComponent();
        }
        void AddResources() {
            // The four-argument Thickness is left, top, right, bottom, so every side gets 10.
            Add("FormItemPadding", new Thickness(10, 10, 10, 10));
            // Same as FormItemPadding except for a bottom of 0.
            Add("FormGroupItemPadding", new Thickness(10, 10, 10, 0));
            Add("FormItemImageMargin", new Thickness(0, 0, 0, 0));
            Add("FormItemArrowMargin", new Thickness(0, 0, 0, 0));
            Add("FormItemTextMargin", new Thickness(0, 0, 0, 0));
            // The d suffix stores these numbers as doubles, matching double-typed properties.
            Add("FormItemVerticalSpacing", 8.0d);
            Add("FormItemHorizontalSpacing", 8.0d);
            Add("FormItemTextDetailOverlap", 6.0d);
            Add("FormItemFontSize", 16.0d);
            Add("FormPickerItemFontSize", 14.0d);
            // The two-argument Thickness is horizontal then vertical: 18 left and right, 14 top
            // and bottom.
            Add("FormPickerItemItemPadding", new Thickness(18, 14));
            Add("FormPickerItemButtonPanelPadding", new Thickness(27, 30, 27, 30));
            Add("FormPickerItemButtonPanelBoxModeNonePadding", new Thickness(15, 18, 15, 18));
            Add("FormPickerItemButtonBoxModeNoneFontSize", 17.0d);
            Add("FormPickerItemButtonBoxModeNoneFontAttributes", Microsoft.Maui.Controls.FontAttributes.Bold);

            Add("FormGroupItemItemSpacing", 0.0d);

            Add("DXEditBaseBorderThickness", 1d);
            // A focused editor's border goes from 1 to 2.
            Add("DXEditBaseFocusedBorderThickness", 2d);
            Add("DXEditBaseDisabledFilledBorderThickness", 0d);
            Add("DXEditBaseDisabledOutlinedBorderThickness", 1d);
            Add("DXEditBaseBoxMinHeight", 56d);
            Add("DXEditBaseIconIndent", 16d);
            Add("DXEditBaseIconSpacing", 16d);
            Add("DXEditBaseAffixIndent", 4d);
            Add("DXEditBaseBottomTextTopIndent", 2d);
            Add("DXEditBaseBottomTextFontSize", 12d);
            // A single-argument CornerRadius rounds all four corners by 4.
            Add("DXEditBaseCornerRadius", new Microsoft.Maui.CornerRadius(4));
            // Outlined boxes get 12 horizontally and 16 vertically, while filled boxes below get 8
            // vertically.
            Add("DXEditBaseOutlinedBoxPadding", new Thickness(12, 16));
            Add("DXEditBaseFilledBoxPadding", new Thickness(12, 8));
            
            Add("DXCheckBoxIndent", 8d);
            
            Add("DXTextEditBaseCharacterCounterIndent", 4d);
            // Text editors show the clear icon while focused, but password and numeric editors
            // never show it.
            Add("DXTextEditBaseClearIconVisibility", Maui.Core.IconVisibility.WhileFocused);
            Add("DXPasswordEditClearIconVisibility", Maui.Core.IconVisibility.Never);
            Add("DXNumericEditClearIconVisibility", Maui.Core.IconVisibility.Never);

            Add("DXDataFormEditorLabelIndent", 5d);
            Add("DXDataFormEditorSpacing", 10d);
            Add("DXDataFormEditorLabelFontSize", 14d);
            Add("DXDataFormReserveBottomTextLine", false);
            Add("DXDataFormRowSeparatorThickness", 0d);
            Add("DXDataFormIsLastRowSeparatorVisible", false);
            // The separator is transparent and has a thickness of 0 by default.
            Add("DXDataFormRowSeparatorColor", Maui.Core.Internal.DXColor.Transparent);
            Add("DXDataFormContentPadding", new Thickness(10d));
            Add("DXDataFormGroupHeaderPadding", new Thickness(10d));
            Add("DXDataFormEditorPadding", new Thickness(0, 5));

            Add("DXChipFilledBorderThickness", 0d);
            Add("DXChipOutlinedBorderThickness", 1d);
            Add("DXChipIconIndent", 8d);
            Add("DXChipIconSize", new Size(18d, 18d));
            Add("DXChipGroupHorizontalSpacing", 8d);
            Add("DXChipGroupVerticalSpacing", 8d);
            Add("DXChipCornerRadius", new Microsoft.Maui.CornerRadius(8));
            Add("DXChipPadding", DXThickness.NullThickness);
            // Each chip padding variant differs in its left and right sides. With both icons it is
            // 4 left and 8 right, and without icons it is 12 on each side. Top and bottom stay 6
            // in all four variants.
            Add("DXChipPaddingWithBothIcons", new Thickness(4, 6, 8, 6));
            Add("DXChipPaddingWithRemoveIcon", new Thickness(8, 6, 8, 6));
            Add("DXChipPaddingWithCheckIcon", new Thickness(4, 6, 12, 6));
            Add("DXChipPaddingWithoutIcons", new Thickness(12, 6, 12, 6));
            Add("DXChipGroupPadding", new Thickness(14, 20));
            Add("DXChipGroupBoxMode", BoxMode.Outlined);
            
            Add("DXInputChipGroupEditorMinimumWidth", 125d);
            Add("DXInputChipGroupEditorMinimumHeight", 32d);
            Add("DXInputChipGroupEditorBorderThickness", 2d);
            // FromArgb parses a hex string with the alpha channel first.
            Add("DXInputChipGroupEditorBorderColor", Microsoft.Maui.Graphics.Color.FromArgb("#FFA5A5A5"));

            Add("DXCalendarHorizontalCellSpacing", 4d);
            Add("DXCalendarVerticalCellSpacing", 4d);
            Add("DXCalendarDayOfWeekCellFontAttributes", Microsoft.Maui.Controls.FontAttributes.Bold);
            Add("DXCalendarHeaderTitleFontAttributes", Microsoft.Maui.Controls.FontAttributes.Bold);
            Add("DXCalendarHeaderSubtitleFontAttributes", Microsoft.Maui.Controls.FontAttributes.None);
            Add("DXCalendarPadding", new Thickness(14));
            // The idiom is read once, when the dictionary is constructed. Tablets get larger
            // values, for example a minimum cell size of 78 instead of 50. Every other idiom gets
            // the values in the else branch.
            if (DeviceInfo.Idiom == DeviceIdiom.Tablet) {
                Add("DXCalendarCellMinSize", 78d);
                Add("DXCalendarCellFontSize", 20d);
                Add("DXCalendarDayOfWeekCellFontSize", 22d);
                Add("DXCalendarHeaderTitleFontSize", 36d);
                Add("DXCalendarHeaderSubtitleFontSize", 20d);
            } else {
                Add("DXCalendarCellMinSize", 50d);
                Add("DXCalendarCellFontSize", 16d);
                Add("DXCalendarDayOfWeekCellFontSize", 16d);
                Add("DXCalendarHeaderTitleFontSize", 30d);
                Add("DXCalendarHeaderSubtitleFontSize", 16d);
            }
        }
        /// <summary>
        /// Loads the markup named by XamlFilePath into this instance, after the values that
        /// AddResources has already added.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
        void InitializeComponent() {
            global::Microsoft.Maui.Controls.Xaml.Extensions.LoadFromXaml(this, typeof(Generic));
        }
    }
}
