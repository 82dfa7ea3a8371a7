/*
 * Works out the effective look of a chip group. Each public property reads one owner property
 * through GetValue and supplies a default, either a theme resource key or a delegate. Delegate
 * defaults are passed as method groups, so the virtual getters they reach respect subclass
 * overrides. Colors and border thickness, including their disabled and pressed variants, branch on
 * the resolved BoxMode through GetBoxModeValue. That method picks between a Filled and an Outlined
 * virtual getter, and each getter asks FindResource for a named theme resource.
 */
using System;

using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Editors.Internal;

using Microsoft.Maui;
using Microsoft.Maui.Controls;

using Microsoft.Maui.Graphics;

#nullable enable

namespace DevExpress.Maui.Editors {

	public class ChipGroupActualAppearance : EditorsActualAppearance {

		internal ChipGroupActualAppearance(ChipGroup owner)
			: base(owner) {
		}

		/// <summary>
		/// Narrows the base element type; the cast holds because the only constructor takes a
		/// ChipGroup.
		/// </summary>
		protected override ChipGroup Element => (ChipGroup)base.Element;

		/// <summary>
		/// Uses the standard VisualElement background property rather than a chip-group-specific
		/// one, with a transparent theme brush as the default.
		/// </summary>
		public Color BackgroundColor => (Color)GetValue(VisualElement.BackgroundColorProperty, "TransparentBrush");
		/// <summary>
		/// Chip text and remove-icon colors do not depend on BoxMode; their defaults come from
		/// virtual getters further down that subclasses may override.
		/// </summary>
		public Color ChipTextColor => (Color)GetValue(ChipGroup.ChipTextColorProperty, GetChipTextColor);
		public Color ChipRemoveIconColor => (Color)GetValue(ChipGroup.ChipRemoveIconColorProperty, GetChipRemoveIconColor);
		/// <summary>
		/// These chip colors and the border thickness below take their default through the private
		/// BoxMode-switching getters, so a Filled group and an Outlined group fall back to
		/// different theme resources.
		/// </summary>
		public Color ChipBackgroundColor => (Color)GetValue(ChipGroup.ChipBackgroundColorProperty, GetChipBackgroundColor);
		public Color ChipBorderColor => (Color)GetValue(ChipGroup.ChipBorderColorProperty, GetChipBorderColor);
		public Color ChipDisabledBackgroundColor => (Color)GetValue(ChipGroup.ChipDisabledBackgroundColorProperty, GetChipDisabledBackgroundColor);
		public Color ChipDisabledBorderColor => (Color)GetValue(ChipGroup.ChipDisabledBorderColorProperty, GetChipDisabledBorderColor);
		public Color ChipPressedBackgroundColor => (Color)GetValue(ChipGroup.ChipPressedBackgroundColorProperty, GetChipPressedBackgroundColor);
		public Color ChipPressedBorderColor => (Color)GetValue(ChipGroup.ChipPressedBorderColorProperty, GetChipPressedBorderColor);
		/// <summary>
		/// The unboxing cast requires the resolved object to be a boxed double; a resource or
		/// override that yields, say, a boxed int throws InvalidCastException here.
		/// </summary>
		public double ChipBorderThickness => (double)GetValue(ChipGroup.ChipBorderThicknessProperty, GetChipBorderThickness);
		public Color ChipPressedTextColor => (Color)GetValue(ChipGroup.ChipPressedTextColorProperty, GetChipPressedTextColor);
		public Color ChipPressedRemoveIconColor => (Color)GetValue(ChipGroup.ChipPressedRemoveIconColorProperty, GetChipPressedRemoveIconColor);

		public Thickness Padding => (Thickness)GetValue(ChipGroup.PaddingProperty, "DXChipGroupPadding");
		/// <summary>
		/// The resolved box mode here can come from the theme, and GetBoxModeValue switches on
		/// this resolved value.
		/// </summary>
		public BoxMode BoxMode => (BoxMode)GetValue(ChipGroup.BoxModeProperty, "DXChipGroupBoxMode");
		public double HorizontalSpacing => (double)GetValue(ChipGroup.HorizontalSpacingProperty, "DXChipGroupHorizontalSpacing");
		public double VerticalSpacing => (double)GetValue(ChipGroup.VerticalSpacingProperty, "DXChipGroupVerticalSpacing");
		public CornerRadius ChipCornerRadius => (CornerRadius)GetValue(ChipGroup.ChipCornerRadiusProperty, "DXChipCornerRadius");
		/// <summary>
		/// Font size defaults to the inherited DefaultChipFontSize, while ripple and icon
		/// visibility default to true.
		/// </summary>
		public double ChipFontSize => (double)GetValue(ChipGroup.ChipFontSizeProperty, () => DefaultChipFontSize);
		public bool ChipUseRippleEffect => (bool)GetValue(ChipGroup.ChipUseRippleEffectProperty, () => true);
		public bool ChipIsIconVisible => (bool)GetValue(ChipGroup.ChipIsIconVisibleProperty, () => true);

		/// <summary>
		/// Internal and defaulting to false through a virtual getter, so a derived appearance can
		/// turn remove icons on by default.
		/// </summary>
		internal bool ChipIsRemoveIconVisible => (bool)GetValue(ChipGroup.ChipIsRemoveIconVisibleProperty, GetChipIsRemoveIconVisible);

		public Thickness ChipPadding => (Thickness)GetValue(ChipGroup.ChipPaddingProperty, "DXChipPadding");
		public double ChipIconIndent => (double)GetValue(ChipGroup.ChipIconIndentProperty, "DXChipIconIndent");
		public Size ChipIconSize => (Size)GetValue(ChipGroup.ChipIconSizeProperty, "DXChipIconSize");
		/// <summary>
		/// The lambda calls the virtual GetIsMultiLine, so the default is true here and false for a
		/// choice chip group, which overrides it.
		/// </summary>
		public bool IsMultiline => (bool)GetValue(ChipGroup.IsMultilineProperty, () => GetIsMultiLine());
		/// <summary>
		/// Icon and check-icon colors in the normal, disabled and pressed states default to
		/// DXColor.Default rather than a theme resource.
		/// </summary>
		public Color ChipIconColor => (Color)GetValue(ChipGroup.ChipIconColorProperty, () => DXColor.Default);
		public Color ChipCheckIconColor => (Color)GetValue(ChipGroup.ChipCheckIconColorProperty, () => DXColor.Default);
		public Color ChipDisabledTextColor => (Color)GetValue(ChipGroup.ChipDisabledTextColorProperty, GetChipDisabledTextColor);
		public Color ChipDisabledIconColor => (Color)GetValue(ChipGroup.ChipDisabledIconColorProperty, () => DXColor.Default);
		public Color ChipPressedIconColor => (Color)GetValue(ChipGroup.ChipPressedIconColorProperty, () => DXColor.Default);
		public Color ChipPressedCheckIconColor => (Color)GetValue(ChipGroup.ChipPressedCheckIconColorProperty, () => DXColor.Default);
		public Color ChipDisabledCheckIconColor => (Color)GetValue(ChipGroup.ChipDisabledCheckIconColorProperty, () => DXColor.Default);
		public Color ChipDisabledRemoveIconColor => (Color)GetValue(ChipGroup.ChipDisabledRemoveIconColorProperty, GetChipDisabledRemoveIconColor);
		/// <summary>
		/// The default delegate returns null, so readers of ChipFontFamily must handle a null
		/// family despite the non-nullable annotation.
		/// </summary>
		public string ChipFontFamily => (string)GetValue(ChipGroup.ChipFontFamilyProperty, () => null);
		/// <summary>
		/// Chip text defaults to bold.
		/// </summary>
		public FontAttributes ChipFontAttributes => (FontAttributes)GetValue(ChipGroup.ChipFontAttributesProperty, () => FontAttributes.Bold);

		protected virtual bool GetIsMultiLine() => true;

		/// <summary>
		/// Only BoxMode.Filled selects the filled getter; Outlined and any other value fall to the
		/// outlined one, and only the chosen delegate is invoked. Example: with BoxMode resolved to
		/// Filled, GetChipBorderColor calls GetFilledChipBorderColor and returns the
		/// FilledBackground resource; with Outlined it returns EditorStroke.
		/// </summary>
		protected object GetBoxModeValue(Func<object> getFilledValue, Func<object> getOutlinedValue) {
			return this.BoxMode switch {
				BoxMode.Filled => getFilledValue.Invoke(),
				_ => getOutlinedValue.Invoke(),
			};
		}
		/// <summary>
		/// Filled and outlined defaults come in pairs for each state; filled chips use the same
		/// resource for background and border, while outlined chips take a transparent background
		/// and a separate stroke resource.
		/// </summary>
		protected virtual object GetFilledChipBackgroundColor() => FindResource("FilledBackground");
		protected virtual object GetFilledChipBorderColor() => FindResource("FilledBackground");
		protected virtual object GetOutlinedChipBackgroundColor() => FindResource("TransparentBrush");
		protected virtual object GetOutlinedChipBorderColor() => FindResource("EditorStroke");
		protected virtual object GetFilledChipDisabledBackgroundColor() => FindResource("Filled_Disabled_Background");
		protected virtual object GetFilledChipDisabledBorderColor() => FindResource("Filled_Disabled_Background");
		protected virtual object GetOutlinedChipDisabledBackgroundColor() => FindResource("TransparentBrush");
		protected virtual object GetOutlinedChipDisabledBorderColor() => FindResource("Outlined_Disabled_Border");
		protected virtual object GetFilledChipPressedBackgroundColor() => FindResource("Filled_Pressed_Background");
		protected virtual object GetFilledChipPressedBorderColor() => FindResource("Filled_Pressed_Background");
		protected virtual object GetOutlinedChipPressedBackgroundColor() => FindResource("Outlined_Pressed_Background");
		protected virtual object GetOutlinedChipPressedBorderColor() => FindResource("EditorStroke");
		/// <summary>
		/// These return whatever the thickness resources hold, which ChipBorderThickness then
		/// unboxes as double.
		/// </summary>
		protected virtual object GetFilledChipBorderThickness() => FindResource("DXChipFilledBorderThickness");
		protected virtual object GetOutlinedChipBorderThickness() => FindResource("DXChipOutlinedBorderThickness");

		/// <summary>
		/// State-specific text and icon defaults that do not vary by BoxMode.
		/// </summary>
		protected virtual object GetChipTextColor() => FindResource("Alt_Foreground");
		protected virtual object GetChipRemoveIconColor() => FindResource("Alt_Foreground");
		protected virtual object GetChipPressedTextColor() => FindResource("Default_Foreground");
		protected virtual object GetChipPressedRemoveIconColor() => FindResource("Alt_Foreground");
		protected virtual object GetChipDisabledTextColor() => FindResource("Disabled_Text");
		protected virtual object GetChipDisabledRemoveIconColor() => FindResource("Disabled_Text");
		protected virtual object GetChipIsRemoveIconVisible() => false;

		/// <summary>
		/// Private bridges passed to GetValue as fallbacks; each pairs one Filled and one Outlined
		/// getter for GetBoxModeValue, so overriding either getter changes only that box mode.
		/// </summary>
		object GetChipBackgroundColor() => GetBoxModeValue(GetFilledChipBackgroundColor, GetOutlinedChipBackgroundColor);
		object GetChipBorderColor() => GetBoxModeValue(GetFilledChipBorderColor, GetOutlinedChipBorderColor);
		object GetChipDisabledBackgroundColor() => GetBoxModeValue(GetFilledChipDisabledBackgroundColor, GetOutlinedChipDisabledBackgroundColor);
		object GetChipDisabledBorderColor() => GetBoxModeValue(GetFilledChipDisabledBorderColor, GetOutlinedChipDisabledBorderColor);
		object GetChipPressedBackgroundColor() => GetBoxModeValue(GetFilledChipPressedBackgroundColor, GetOutlinedChipPressedBackgroundColor);
		object GetChipPressedBorderColor() => GetBoxModeValue(GetFilledChipPressedBorderColor, GetOutlinedChipPressedBorderColor);
		object GetChipBorderThickness() => GetBoxModeValue(GetFilledChipBorderThickness, GetOutlinedChipBorderThickness);
	}
}
