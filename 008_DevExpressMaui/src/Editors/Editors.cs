/*
 * Computes the effective appearance values that selectable chip groups, text editors, time editors
 * and token editors expose for drawing. Each read-only property passes one bindable property of
 * the owner element, or for tokens of its TokenAppearance object, to GetValue together with a
 * fallback. The fallback is either a theme resource key string or a lambda, and a lambda's body
 * runs only if GetValue invokes it. Most lambdas call small FindResource wrappers. Colors that
 * differ between filled and outlined boxes go through GetBoxModeValue, which receives one getter
 * per mode. Each class narrows Element to its own editor type so the getters can read editor state
 * such as BoxMode or IconMember.
 */
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Editors.Internal;
using Microsoft.Maui.Controls;
using System;
using System.Linq.Expressions;
using Microsoft.Maui.Graphics;
using System.Runtime.CompilerServices;

namespace DevExpress.Maui.Editors
{
    /// <summary>
    /// Adds values for selected chips to the chip group appearance and overrides the base chip
    /// getters with SelectableChipGroup resource keys for normal, pressed and disabled chips.
    /// </summary>
    public class SelectableChipGroupActualAppearance : ChipGroupActualAppearance
    {
        /// <summary>
        /// Internal, so only code in this assembly can create one; the owner is handed to the base
        /// constructor.
        /// </summary>
        internal SelectableChipGroupActualAppearance(SelectableChipGroup owner) : base(owner) { }
        public Microsoft.Maui.Graphics.Color ChipSelectedTextColor
        {
            get
            {
                // The fallback key Alt_Foreground is the same one GetChipTextColor returns for
                // chips that are not selected.
                return (Microsoft.Maui.Graphics.Color)GetValue(DevExpress.Maui.Editors.SelectableChipGroup.ChipSelectedTextColorProperty, "Alt_Foreground"); ;
            }
        }
        public Microsoft.Maui.Graphics.Color ChipSelectedRemoveIconColor
        {
            get
            {
                return (Microsoft.Maui.Graphics.Color)GetValue(DevExpress.Maui.Editors.SelectableChipGroup.ChipSelectedRemoveIconColorProperty, "Alt_Foreground"); ;
            }
        }
        public Microsoft.Maui.Graphics.Color ChipSelectedDisabledTextColor
        {
            get
            {
                // Selected disabled text falls back to Filled_Disabled_Text, while
                // GetChipDisabledTextColor uses Disabled_Text for chips that are not selected.
                return (Microsoft.Maui.Graphics.Color)GetValue(DevExpress.Maui.Editors.SelectableChipGroup.ChipSelectedDisabledTextColorProperty, "Filled_Disabled_Text"); ;
            }
        }
        public Microsoft.Maui.Graphics.Color ChipSelectedDisabledRemoveIconColor
        {
            get
            {
                return (Microsoft.Maui.Graphics.Color)GetValue(DevExpress.Maui.Editors.SelectableChipGroup.ChipSelectedDisabledRemoveIconColorProperty, "Filled_Disabled_Text"); ;
            }
        }
        public Microsoft.Maui.Graphics.Color ChipSelectedBackgroundColor
        {
            get
            {
                // The lambda hands both per-mode getters to GetBoxModeValue. The filled getter
                // returns Filled_Pressed_Background, the key GetFilledChipPressedBackgroundColor
                // also returns. The outlined getter is the overridable
                // GetOutlinedChipSelectedBackgroundColor.
                return (Microsoft.Maui.Graphics.Color)GetValue(DevExpress.Maui.Editors.SelectableChipGroup.ChipSelectedBackgroundColorProperty, () => GetBoxModeValue(GetFilledChipSelectedBackgroundColor, GetOutlinedChipSelectedBackgroundColor)); ;
            }
        }
        public Microsoft.Maui.Graphics.Color ChipSelectedBorderColor
        {
            get
            {
                return (Microsoft.Maui.Graphics.Color)GetValue(DevExpress.Maui.Editors.SelectableChipGroup.ChipSelectedBorderColorProperty, () => GetBoxModeValue(GetFilledChipSelectedBorderColor, GetOutlinedChipSelectedBorderColor)); ;
            }
        }
        public Microsoft.Maui.Graphics.Color ChipSelectedIconColor
        {
            get
            {
                // Icon colors have no theme resource key; their fallback is DXColor.Default.
                return (Microsoft.Maui.Graphics.Color)GetValue(DevExpress.Maui.Editors.SelectableChipGroup.ChipSelectedIconColorProperty, () => DevExpress.Maui.Core.Internal.DXColor.Default); ;
            }
        }
        public Microsoft.Maui.Graphics.Color ChipSelectedDisabledBackgroundColor
        {
            get
            {
                return (Microsoft.Maui.Graphics.Color)GetValue(DevExpress.Maui.Editors.SelectableChipGroup.ChipSelectedDisabledBackgroundColorProperty, () => GetBoxModeValue(GetFilledChipSelectedDisabledBackgroundColor, GetOutlinedChipSelectedDisabledBackgroundColor)); ;
            }
        }
        public Microsoft.Maui.Graphics.Color ChipSelectedDisabledBorderColor
        {
            get
            {
                return (Microsoft.Maui.Graphics.Color)GetValue(DevExpress.Maui.Editors.SelectableChipGroup.ChipSelectedDisabledBorderColorProperty, () => GetBoxModeValue(GetFilledChipSelectedDisabledBorderColor, GetOutlinedChipSelectedDisabledBorderColor)); ;
            }
        }
        public Microsoft.Maui.Graphics.Color ChipSelectedDisabledIconColor
        {
            get
            {
                return (Microsoft.Maui.Graphics.Color)GetValue(DevExpress.Maui.Editors.SelectableChipGroup.ChipSelectedDisabledIconColorProperty, () => DevExpress.Maui.Core.Internal.DXColor.Default); ;
            }
        }
        /// <summary>
        /// Virtual, unlike the other selected-state getters in this class, so a subclass can
        /// replace the outlined selected background without touching the filled one.
        /// </summary>
        protected virtual object GetOutlinedChipSelectedBackgroundColor()
        {
            return FindResource("TransparentBrush");
        }
        /// <summary>
        /// Covariant override: callers get a SelectableChipGroup without casting, and the cast
        /// throws InvalidCastException if the stored element is of another type.
        /// </summary>
        protected override SelectableChipGroup Element
        {
            get { return (SelectableChipGroup)base.Element; }
        }
        /// <summary>
        /// Each override below returns the resource found under one fixed key for one chip state
        /// and, where the name says so, one box mode.
        /// </summary>
        protected override object GetChipTextColor()
        {
            return FindResource("Alt_Foreground");
        }
        protected override object GetChipRemoveIconColor()
        {
            return FindResource("Alt_Foreground");
        }
        /// <summary>
        /// Pressed text switches to Default_Foreground, while the pressed remove icon keeps
        /// Alt_Foreground like the normal one.
        /// </summary>
        protected override object GetChipPressedTextColor()
        {
            return FindResource("Default_Foreground");
        }
        protected override object GetChipPressedRemoveIconColor()
        {
            return FindResource("Alt_Foreground");
        }
        protected override object GetChipDisabledTextColor()
        {
            return FindResource("Disabled_Text");
        }
        protected override object GetChipDisabledRemoveIconColor()
        {
            return FindResource("Disabled_Text");
        }
        /// <summary>
        /// Filled chips read the same key for background and border, so both get the same value;
        /// outlined chips pair TransparentBrush with an EditorStroke border.
        /// </summary>
        protected override object GetFilledChipBackgroundColor()
        {
            return FindResource("FilledBackground");
        }
        protected override object GetFilledChipBorderColor()
        {
            return FindResource("FilledBackground");
        }
        protected override object GetOutlinedChipBackgroundColor()
        {
            return FindResource("TransparentBrush");
        }
        protected override object GetOutlinedChipBorderColor()
        {
            return FindResource("EditorStroke");
        }
        protected override object GetFilledChipDisabledBackgroundColor()
        {
            return FindResource("Filled_Disabled_Background");
        }
        protected override object GetFilledChipDisabledBorderColor()
        {
            return FindResource("Filled_Disabled_Background");
        }
        protected override object GetOutlinedChipDisabledBackgroundColor()
        {
            return FindResource("TransparentBrush");
        }
        protected override object GetOutlinedChipDisabledBorderColor()
        {
            return FindResource("Outlined_Disabled_Border");
        }
        protected override object GetFilledChipPressedBackgroundColor()
        {
            return FindResource("Filled_Pressed_Background");
        }
        protected override object GetFilledChipPressedBorderColor()
        {
            return FindResource("Filled_Pressed_Background");
        }
        protected override object GetOutlinedChipPressedBackgroundColor()
        {
            return FindResource("Outlined_Pressed_Background");
        }
        protected override object GetOutlinedChipPressedBorderColor()
        {
            return FindResource("EditorStroke");
        }
        /// <summary>
        /// Private getters used only by the selected-state properties above. Filled selected chips
        /// read the same keys as pressed filled chips.
        /// </summary>
        object GetFilledChipSelectedBackgroundColor()
        {
            return FindResource("Filled_Pressed_Background");
        }
        object GetFilledChipSelectedBorderColor()
        {
            return FindResource("Filled_Pressed_Background");
        }
        object GetOutlinedChipSelectedBorderColor()
        {
            return FindResource("EditorStroke");
        }
        /// <summary>
        /// These getters return Color, yet they can be passed as Func&lt;object&gt;: a method group
        /// whose return type is a reference type converts by return-type covariance. The resource
        /// must hold a Color, or null, for the explicit cast to succeed.
        /// </summary>
        Microsoft.Maui.Graphics.Color GetFilledChipSelectedDisabledBackgroundColor()
        {
            return (Microsoft.Maui.Graphics.Color)FindResource("Filled_Disabled_Background");
        }
        Microsoft.Maui.Graphics.Color GetFilledChipSelectedDisabledBorderColor()
        {
            return (Microsoft.Maui.Graphics.Color)FindResource("Filled_Disabled_Background");
        }
        Microsoft.Maui.Graphics.Color GetOutlinedChipSelectedDisabledBackgroundColor()
        {
            // The outlined selected disabled background is read through the TransparentBrush key
            // and cast to Color.
            return (Microsoft.Maui.Graphics.Color)FindResource("TransparentBrush");
        }
        Microsoft.Maui.Graphics.Color GetOutlinedChipSelectedDisabledBorderColor()
        {
            // Uses Filled_Disabled_Background even for outlined boxes, not the
            // Outlined_Disabled_Border key that GetOutlinedChipDisabledBorderColor returns for
            // chips that are not selected.
            return (Microsoft.Maui.Graphics.Color)FindResource("Filled_Disabled_Background");
        }
    }
    /// <summary>
    /// Adds affix color, indent and font size to the values shared by text editors.
    /// </summary>
    public class TextEditActualAppearance : TextEditBaseActualAppearance
    {
        internal TextEditActualAppearance(TextEdit owner) : base(owner) { }
        public Microsoft.Maui.Graphics.Color AffixColor
        {
            get
            {
                // Enabled and disabled affix colors fall back to the Alt_Foreground and
                // Disabled_Text keys.
                return (Microsoft.Maui.Graphics.Color)GetValue(DevExpress.Maui.Editors.TextEdit.AffixColorProperty, "Alt_Foreground"); ;
            }
        }
        public Microsoft.Maui.Graphics.Color DisabledAffixColor
        {
            get
            {
                return (Microsoft.Maui.Graphics.Color)GetValue(DevExpress.Maui.Editors.TextEdit.DisabledAffixColorProperty, "Disabled_Text"); ;
            }
        }
        public double AffixIndent
        {
            get
            {
                return (double)GetValue(DevExpress.Maui.Editors.TextEdit.AffixIndentProperty, "DXEditBaseAffixIndent"); ;
            }
        }
        public double AffixFontSize
        {
            get
            {
                // No resource key exists for affix size; the lambda reads the inherited
                // DefaultFontSize each time it is invoked, so the default affix size tracks that
                // value.
                return (double)GetValue(DevExpress.Maui.Editors.TextEdit.AffixFontSizeProperty, () => DefaultFontSize); ;
            }
        }
        /// <summary>
        /// Covariant override that narrows the element to TextEdit; another element type makes the
        /// cast throw InvalidCastException.
        /// </summary>
        protected override TextEdit Element
        {
            get { return (TextEdit)base.Element; }
        }
    }
    /// <summary>
    /// Abstract layer shared by text-based editors; it adds the character counter indent on top of
    /// the edit base values.
    /// </summary>
    public abstract class TextEditBaseActualAppearance : EditBaseActualAppearance
    {
        /// <summary>
        /// Protected, so only subclasses such as TextEditActualAppearance construct it.
        /// </summary>
        protected TextEditBaseActualAppearance(TextEditBase owner) : base(owner) { }
        public double CharacterCounterIndent
        {
            get
            {
                return (double)GetValue(DevExpress.Maui.Editors.TextEditBase.CharacterCounterIndentProperty, "DXTextEditBaseCharacterCounterIndent"); ;
            }
        }
        protected override TextEditBase Element
        {
            get { return (TextEditBase)base.Element; }
        }
    }
    /// <summary>
    /// Time editor appearance: adds the time icon color and changes the default for the clear icon.
    /// </summary>
    public class TimeEditActualAppearance : EditBaseActualAppearance
    {
        internal TimeEditActualAppearance(TimeEdit owner) : base(owner) { }
        public Microsoft.Maui.Graphics.Color TimeIconColor
        {
            get
            {
                // The fallback lambda reads the inherited IconColor property, so the default time
                // icon color tracks whatever IconColor resolves to.
                return (Microsoft.Maui.Graphics.Color)GetValue(DevExpress.Maui.Editors.TimeEdit.TimeIconColorProperty, () => IconColor); ;
            }
        }
        protected override TimeEdit Element
        {
            get { return (TimeEdit)base.Element; }
        }
        /// <summary>
        /// Overrides the base default so the clear icon visibility of a time editor defaults to
        /// IconVisibility.Never.
        /// </summary>
        protected override object GetClearVisibilityDefaultValue()
        {
            return IconVisibility.Never;
        }
    }
    /// <summary>
    /// Token editor appearance: resolves colors, thickness, fonts and padding of the tokens shown
    /// inside the editor.
    /// </summary>
    public class TokenEditActualAppearance : ComboBoxEditBaseActualAppearance
    {
        internal TokenEditActualAppearance(TokenEdit owner) : base(owner) { }
        public Microsoft.Maui.Graphics.Color TokenTextColor
        {
            get
            {
                // Token values are looked up on Element.TokenAppearance, passed as the first
                // argument of the three-argument GetValue, instead of on the editor itself.
                // Element.TokenAppearance is read again on every get, so assigning a new
                // TokenAppearance object affects later reads.
                return (Microsoft.Maui.Graphics.Color)GetValue(Element.TokenAppearance, DevExpress.Maui.Editors.TokenAppearance.TextColorProperty, () => GetTokenTextColor()); ;
            }
        }
        public Microsoft.Maui.Graphics.Color TokenBackgroundColor
        {
            get
            {
                return (Microsoft.Maui.Graphics.Color)GetValue(Element.TokenAppearance, DevExpress.Maui.Editors.TokenAppearance.BackgroundColorProperty, () => GetTokenBackgroundColor()); ;
            }
        }
        public Microsoft.Maui.Graphics.Color TokenBorderColor
        {
            get
            {
                return (Microsoft.Maui.Graphics.Color)GetValue(Element.TokenAppearance, DevExpress.Maui.Editors.TokenAppearance.BorderColorProperty, () => GetTokenBorderColor()); ;
            }
        }
        public Microsoft.Maui.Graphics.Color TokenPressedBackgroundColor
        {
            get
            {
                return (Microsoft.Maui.Graphics.Color)GetValue(Element.TokenAppearance, DevExpress.Maui.Editors.TokenAppearance.PressedBackgroundColorProperty, () => GetTokenPressedBackgroundColor()); ;
            }
        }
        public Microsoft.Maui.Graphics.Color TokenPressedBorderColor
        {
            get
            {
                return (Microsoft.Maui.Graphics.Color)GetValue(Element.TokenAppearance, DevExpress.Maui.Editors.TokenAppearance.PressedBorderColorProperty, () => GetTokenPressedBorderColor()); ;
            }
        }
        public double TokenBorderThickness
        {
            get
            {
                return (double)GetValue(Element.TokenAppearance, DevExpress.Maui.Editors.TokenAppearance.BorderThicknessProperty, () => GetTokenBorderThickness()); ;
            }
        }
        public Microsoft.Maui.Graphics.Color TokenPressedTextColor
        {
            get
            {
                return (Microsoft.Maui.Graphics.Color)GetValue(Element.TokenAppearance, DevExpress.Maui.Editors.TokenAppearance.PressedTextColorProperty, () => GetTokenPressedTextColor()); ;
            }
        }
        public Microsoft.Maui.CornerRadius TokenCornerRadius
        {
            get
            {
                // Corner radius uses a resource key rather than a lambda, so it does not depend on
                // box mode.
                return (Microsoft.Maui.CornerRadius)GetValue(Element.TokenAppearance, DevExpress.Maui.Editors.TokenAppearance.CornerRadiusProperty, "DXChipCornerRadius"); ;
            }
        }
        public double TokenFontSize
        {
            get
            {
                // The fallback reads the inherited DefaultChipFontSize, so tokens default to the
                // chip font size.
                return (double)GetValue(Element.TokenAppearance, DevExpress.Maui.Editors.TokenAppearance.FontSizeProperty, () => DefaultChipFontSize); ;
            }
        }
        public double TokenIconIndent
        {
            get
            {
                return (double)GetValue(Element.TokenAppearance, DevExpress.Maui.Editors.TokenAppearance.IconIndentProperty, "DXChipIconIndent"); ;
            }
        }
        public Microsoft.Maui.Graphics.Color TokenIconColor
        {
            get
            {
                return (Microsoft.Maui.Graphics.Color)GetValue(Element.TokenAppearance, DevExpress.Maui.Editors.TokenAppearance.IconColorProperty, () => DevExpress.Maui.Core.Internal.DXColor.Default); ;
            }
        }
        public Microsoft.Maui.Graphics.Color TokenPressedIconColor
        {
            get
            {
                return (Microsoft.Maui.Graphics.Color)GetValue(Element.TokenAppearance, DevExpress.Maui.Editors.TokenAppearance.PressedIconColorProperty, () => DevExpress.Maui.Core.Internal.DXColor.Default); ;
            }
        }
        public string TokenFontFamily
        {
            get
            {
                // The fallback returns null rather than a resource.
                return (string)GetValue(Element.TokenAppearance, DevExpress.Maui.Editors.TokenAppearance.FontFamilyProperty, () => null); ;
            }
        }
        public Microsoft.Maui.Controls.FontAttributes TokenFontAttributes
        {
            get
            {
                // Token text defaults to FontAttributes.Bold.
                return (Microsoft.Maui.Controls.FontAttributes)GetValue(Element.TokenAppearance, DevExpress.Maui.Editors.TokenAppearance.FontAttributesProperty, () => Microsoft.Maui.Controls.FontAttributes.Bold); ;
            }
        }
        public Microsoft.Maui.Thickness TokenPadding
        {
            get
            {
                // The fallback defers to GetPadding, which picks a padding resource from the icon
                // settings of the editor.
                return (Microsoft.Maui.Thickness)GetValue(Element.TokenAppearance, DevExpress.Maui.Editors.TokenAppearance.PaddingProperty, () => GetPadding()); ;
            }
        }
        /// <summary>
        /// Virtual per-mode getters: a subclass can override one to change a single state and box
        /// mode without affecting the rest.
        /// </summary>
        protected virtual object GetFilledTokenBackgroundColor()
        {
            return FindResource("DoubleFilled_Background");
        }
        protected virtual object GetFilledTokenBorderColor()
        {
            return FindResource("DoubleFilled_Background");
        }
        protected virtual object GetOutlinedTokenBackgroundColor()
        {
            return FindResource("TransparentBrush");
        }
        protected virtual object GetOutlinedTokenBorderColor()
        {
            return FindResource("EditorStroke");
        }
        /// <summary>
        /// Pressed filled tokens switch to the DoubleFilledSelectedChip keys; pressed outlined
        /// tokens use Outlined_Pressed_Background with the same EditorStroke border as normal
        /// outlined tokens.
        /// </summary>
        protected virtual object GetFilledTokenPressedBackgroundColor()
        {
            return FindResource("DoubleFilledSelectedChipBackgroundColor");
        }
        protected virtual object GetFilledTokenPressedBorderColor()
        {
            return FindResource("DoubleFilledSelectedChipBackgroundColor");
        }
        protected virtual object GetOutlinedTokenPressedBackgroundColor()
        {
            return FindResource("Outlined_Pressed_Background");
        }
        protected virtual object GetOutlinedTokenPressedBorderColor()
        {
            return FindResource("EditorStroke");
        }
        /// <summary>
        /// Border thickness also depends on box mode: DXChipFilledBorderThickness for filled and
        /// DXChipOutlinedBorderThickness otherwise.
        /// </summary>
        protected virtual object GetFilledTokenBorderThickness()
        {
            return FindResource("DXChipFilledBorderThickness");
        }
        protected virtual object GetOutlinedTokenBorderThickness()
        {
            return FindResource("DXChipOutlinedBorderThickness");
        }
        protected virtual object GetFilledTokenPressedTextColor()
        {
            return FindResource("DoubleFilledSelectedChipTextColor");
        }
        protected virtual object GetOutlinedTokenPressedTextColor()
        {
            return FindResource("Default_Foreground");
        }
        protected virtual object GetTokenTextColor()
        {
            return FindResource("Alt_Foreground");
        }
        protected virtual object GetTokenRemoveIconColor()
        {
            return FindResource("Alt_Foreground");
        }
        /// <summary>
        /// Only BoxMode.Filled selects the filled getter; every other BoxMode value selects the
        /// outlined one. Only the chosen delegate is invoked, so the other lookup never runs.
        /// Example: with Filled, GetTokenBackgroundColor calls GetFilledTokenBackgroundColor and
        /// gets DoubleFilled_Background; with any other mode it gets TransparentBrush.
        /// </summary>
        object GetBoxModeValue(Func<object> getFilledValue, Func<object> getOutlinedValue)
        {
            return (Element.BoxMode != BoxMode.Filled) ? getOutlinedValue() : getFilledValue();
        }
        /// <summary>
        /// Both padding properties look the resource up again on every read and unbox it; the
        /// resource must hold a boxed Thickness for the cast to succeed.
        /// </summary>
        Microsoft.Maui.Thickness PaddingWithoutIcons
        {
            get { return (Microsoft.Maui.Thickness)FindResource("DXChipPaddingWithoutIcons"); }
        }
        Microsoft.Maui.Thickness PaddingWithCheckIcon
        {
            get { return (Microsoft.Maui.Thickness)FindResource("DXChipPaddingWithCheckIcon"); }
        }
        /// <summary>
        /// Private adapters that pass each filled and outlined pair of virtual getters to
        /// GetBoxModeValue; the Token* properties above use them as fallback lambdas.
        /// </summary>
        object GetTokenBackgroundColor()
        {
            return GetBoxModeValue(GetFilledTokenBackgroundColor, GetOutlinedTokenBackgroundColor);
        }
        object GetTokenBorderColor()
        {
            return GetBoxModeValue(GetFilledTokenBorderColor, GetOutlinedTokenBorderColor);
        }
        object GetTokenPressedBackgroundColor()
        {
            return GetBoxModeValue(GetFilledTokenPressedBackgroundColor, GetOutlinedTokenPressedBackgroundColor);
        }
        object GetTokenPressedBorderColor()
        {
            return GetBoxModeValue(GetFilledTokenPressedBorderColor, GetOutlinedTokenPressedBorderColor);
        }
        object GetTokenPressedTextColor()
        {
            return GetBoxModeValue(GetFilledTokenPressedTextColor, GetOutlinedTokenPressedTextColor);
        }
        object GetTokenBorderThickness()
        {
            return GetBoxModeValue(GetFilledTokenBorderThickness, GetOutlinedTokenBorderThickness);
        }
        /// <summary>
        /// Icon padding is used only when the token icon is visible and IconMember is set. Example:
        /// IsTokenIconVisible true with IconMember empty gives PaddingWithoutIcons; true with a
        /// non-empty IconMember gives PaddingWithCheckIcon; false gives PaddingWithoutIcons
        /// whatever IconMember holds.
        /// </summary>
        object GetPadding()
        {
            return !Element.IsTokenIconVisible || string.IsNullOrEmpty(Element.IconMember)
                ? PaddingWithoutIcons : PaddingWithCheckIcon;
        }
        /// <summary>
        /// Covariant override that narrows the element to TokenEdit, which GetBoxModeValue and
        /// GetPadding need for BoxMode, IsTokenIconVisible and IconMember.
        /// </summary>
        protected override TokenEdit Element
        {
            get { return (TokenEdit)base.Element; }
        }
    }
}
