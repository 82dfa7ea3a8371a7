/*
 * Resolves the effective look of an EditBase editor. Each public property asks GetValue for one of
 * the owner's bindable properties and also passes a fallback, which is either a theme resource key
 * or a delegate. Delegate fallbacks are computed at read time. That is how padding, background,
 * disabled background and disabled border thickness pick between filled and outlined resources
 * through GetBoxModeValue. Derived appearance classes change defaults by overriding the virtual
 * hooks for clear-icon visibility and text alignment, and they narrow Element to their own editor
 * type.
 */
namespace DevExpress.Maui.Editors {
    using System;
    using DevExpress.Maui.Core;
    using DevExpress.Maui.Editors.Internal;
    using Microsoft.Maui;
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Graphics;

    public abstract class EditBaseActualAppearance : EditorsActualAppearance {
        /// <summary>
        /// Fallback text size for this class. Derived appearances reuse it for drop-down item and
        /// affix sizes.
        /// </summary>
        protected const double DefaultFontSize = 16d;
        /// <summary>
        /// Used only for the label size fallback. It is private, so derived classes cannot reuse
        /// it.
        /// </summary>
        const double MicroFontSize = 12d;
        protected EditBaseActualAppearance(EditBase owner) : base(owner) { }
        /// <summary>
        /// These private getters look up the filled and outlined variants. Each key must resolve to
        /// a value of the cast type, either a double or a Color, because a value of another type
        /// makes the cast throw.
        /// </summary>
        double FilledDisabledBorderThickness { get { return (double)FindResource("DXEditBaseDisabledFilledBorderThickness"); } }
        double OutlinedDisabledBorderThickness { get { return (double)FindResource("DXEditBaseDisabledOutlinedBorderThickness"); } }
        Color FilledDisabledBackgroundColor { get { return (Color)FindResource("Filled_Disabled_Background"); } }
        /// <summary>
        /// The enabled and disabled outlined backgrounds both resolve the same TransparentBrush
        /// key.
        /// </summary>
        Color OutlinedDisabledBackgroundColor { get { return (Color)FindResource("TransparentBrush"); } }
        Color FilledBackgroundColor { get { return (Color)FindResource("FilledBackground"); } }
        Color OutlinedBackgroundColor { get { return (Color)FindResource("TransparentBrush"); } }
        /// <summary>
        /// Narrows Owner to EditBase. Derived appearances override this again with a narrower
        /// return type, so Owner must be an instance of the most-derived editor type or that cast
        /// throws.
        /// </summary>
        protected override EditBase Element { get { return (EditBase)Owner; } }
        /// <summary>
        /// Plain colors pass a theme resource key as their fallback. Several share a key: label,
        /// icon, placeholder and help text colors all pass Alt_Foreground.
        /// </summary>
        public Color TextColor {
            get {
                return (Color)GetValue(EditBase.TextColorProperty, "Default_Foreground");
            }
        }
        public Color LabelColor {
            get {
                return (Color)GetValue(EditBase.LabelColorProperty, "Alt_Foreground");
            }
        }
        public Color IconColor {
            get {
                return (Color)GetValue(EditBase.IconColorProperty, "Alt_Foreground");
            }
        }
        public Color PlaceholderColor {
            get {
                return (Color)GetValue(EditBase.PlaceholderColorProperty, "Alt_Foreground");
            }
        }
        public Color HelpTextColor {
            get {
                return (Color)GetValue(EditBase.HelpTextColorProperty, "Alt_Foreground");
            }
        }
        public Color ErrorColor {
            get {
                return (Color)GetValue(EditBase.ErrorColorProperty, "Validation_Error");
            }
        }
        public Color FocusedLabelColor {
            get {
                return (Color)GetValue(EditBase.FocusedLabelColorProperty, "PrimaryAccent");
            }
        }
        public Color BorderColor {
            get {
                return (Color)GetValue(EditBase.BorderColorProperty, "EditorStroke");
            }
        }
        public Color FocusedBorderColor {
            get {
                return (Color)GetValue(EditBase.FocusedBorderColorProperty, "PrimaryAccent");
            }
        }
        public Color DisabledTextColor {
            get {
                return (Color)GetValue(EditBase.DisabledTextColorProperty, "Disabled_Text");
            }
        }
        public Color DisabledLabelColor {
            get {
                return (Color)GetValue(EditBase.DisabledLabelColorProperty, "Disabled_Text");
            }
        }
        public Color DisabledIconColor {
            get {
                return (Color)GetValue(EditBase.DisabledIconColorProperty, "Disabled_Text");
            }
        }
        public Color DisabledHelpTextColor {
            get {
                return (Color)GetValue(EditBase.DisabledHelpTextColorProperty, "Disabled_Text");
            }
        }
        public Color DisabledBorderColor {
            get {
                return (Color)GetValue(EditBase.DisabledBorderColorProperty, "Outlined_Disabled_Border");
            }
        }
        public Color CursorColor {
            get {
                return (Color)GetValue(EditBase.CursorColorProperty, "PrimaryAccent");
            }
        }
        /// <summary>
        /// The fallback delegate reads IconColor when it runs, so the start, clear and end icons
        /// take whatever IconColor resolves to unless they are set individually.
        /// </summary>
        public Color StartIconColor {
            get {
                return (Color)GetValue(EditBase.StartIconColorProperty, () => IconColor);
            }
        }
        /// <summary>
        /// Falls back through ErrorColor rather than a resource, so by default the error icon
        /// matches the error color.
        /// </summary>
        public Color ErrorIconColor {
            get {
                return (Color)GetValue(EditBase.ErrorIconColorProperty, () => ErrorColor);
            }
        }
        public Color ClearIconColor {
            get {
                return (Color)GetValue(EditBase.ClearIconColorProperty, () => IconColor);
            }
        }
        public Color EndIconColor {
            get {
                return (Color)GetValue(EditBase.EndIconColorProperty, () => IconColor);
            }
        }
        /// <summary>
        /// The default padding depends on BoxMode. GetDefaultPadding reads BoxMode each time it is
        /// invoked, not once at construction.
        /// </summary>
        public Thickness BoxPadding {
            get {
                return (Thickness)GetValue(EditBase.BoxPaddingProperty, GetDefaultPadding);
            }
        }
        public double BoxMinHeight {
            get {
                return (double)GetValue(EditBase.BoxMinHeightProperty, "DXEditBaseBoxMinHeight");
            }
        }
        public double BorderThickness {
            get {
                return (double)GetValue(EditBase.BorderThicknessProperty, "DXEditBaseBorderThickness");
            }
        }
        public double FocusedBorderThickness {
            get {
                return (double)GetValue(EditBase.FocusedBorderThicknessProperty, "DXEditBaseFocusedBorderThickness");
            }
        }
        public CornerRadius CornerRadius {
            get {
                return (CornerRadius)GetValue(EditBase.CornerRadiusProperty, "DXEditBaseCornerRadius");
            }
        }
        public double IconIndent {
            get {
                return (double)GetValue(EditBase.IconIndentProperty, "DXEditBaseIconIndent");
            }
        }
        public double IconSpacing {
            get {
                return (double)GetValue(EditBase.IconSpacingProperty, "DXEditBaseIconSpacing");
            }
        }
        /// <summary>
        /// The default comes from a virtual hook, so numeric and password edits can supply their
        /// own resource key.
        /// </summary>
        public IconVisibility ClearIconVisibility {
            get {
                return (IconVisibility)GetValue(EditBase.ClearIconVisibilityProperty, GetClearVisibilityDefaultValue);
            }
        }
        public double BottomTextTopIndent {
            get {
                return (double)GetValue(EditBase.BottomTextTopIndentProperty, "DXEditBaseBottomTextTopIndent");
            }
        }
        public double BottomTextFontSize {
            get {
                return (double)GetValue(EditBase.BottomTextFontSizeProperty, "DXEditBaseBottomTextFontSize");
            }
        }
        /// <summary>
        /// Font size defaults are constants rather than resources: 16 for text and 12 for the
        /// label.
        /// </summary>
        public double TextFontSize {
            get {
                return (double)GetValue(EditBase.TextFontSizeProperty, () => DefaultFontSize);
            }
        }
        public double LabelFontSize {
            get {
                return (double)GetValue(EditBase.LabelFontSizeProperty, () => MicroFontSize);
            }
        }
        /// <summary>
        /// Layout defaults are Start vertically, so the editor is not stretched to the container
        /// height, and Fill horizontally.
        /// </summary>
        public LayoutOptions VerticalOptions {
            get {
                return (LayoutOptions)GetValue(View.VerticalOptionsProperty, () => LayoutOptions.Start);
            }
        }
        public LayoutOptions HorizontalOptions {
            get {
                return (LayoutOptions)GetValue(View.HorizontalOptionsProperty, () => LayoutOptions.Fill);
            }
        }
        /// <summary>
        /// Depends on BoxMode: filled and outlined editors use different disabled thickness and
        /// background resources.
        /// </summary>
        public double DisabledBorderThickness {
            get {
                return (double)GetValue(EditBase.DisabledBorderThicknessProperty, GetDefaultDisabledBorderThickness);
            }
        }
        public Color DisabledBackgroundColor {
            get {
                return (Color)GetValue(EditBase.DisabledBackgroundColorProperty, GetDefaultDisabledBackgroundColor);
            }
        }
        /// <summary>
        /// Reads the standard View.BackgroundColorProperty, but its default depends on BoxMode:
        /// FilledBackground when filled, the transparent resource otherwise.
        /// </summary>
        public Color BackgroundColor {
            get {
                return (Color)GetValue(View.BackgroundColorProperty, GetDefaultBackgroundColor);
            }
        }
        public TextAlignment TextHorizontalAlignment {
            get {
                return (TextAlignment)GetValue(EditBase.TextHorizontalAlignmentProperty, GetDefaultTextHorizontalAlignment);
            }
        }
        public TextAlignment TextVerticalAlignment {
            get {
                return (TextAlignment)GetValue(EditBase.TextVerticalAlignmentProperty, GetDefaultTextVerticalAlignment);
            }
        }
        /// <summary>
        /// Virtual hook for the clear-icon visibility default. Overrides return their own resource
        /// key.
        /// </summary>
        protected virtual object GetClearVisibilityDefaultValue() {
            return FindResource("DXTextEditBaseClearIconVisibility");
        }
        /// <summary>
        /// Both alignments default to Start. NumericEditActualAppearance overrides the horizontal
        /// one to End.
        /// </summary>
        protected virtual object GetDefaultTextHorizontalAlignment() { return TextAlignment.Start; }
        protected virtual object GetDefaultTextVerticalAlignment() { return TextAlignment.Start; }
        object GetDefaultDisabledBorderThickness() {
            return GetBoxModeValue(() => FilledDisabledBorderThickness, () => OutlinedDisabledBorderThickness);
        }
        object GetDefaultPadding() {
            return GetBoxModeValue(() => FindResource("DXEditBaseFilledBoxPadding"), () => FindResource("DXEditBaseOutlinedBoxPadding"));
        }
        object GetDefaultDisabledBackgroundColor() {
            return GetBoxModeValue(() => FilledDisabledBackgroundColor, () => OutlinedDisabledBackgroundColor);
        }
        object GetDefaultBackgroundColor() {
            return GetBoxModeValue(() => FilledBackgroundColor, () => OutlinedBackgroundColor);
        }
        /// <summary>
        /// Only the selected delegate runs, so only one resource is looked up. Any BoxMode other
        /// than Filled takes the outlined branch, so Outlined, or any other member, yields the
        /// outlined value.
        /// </summary>
        object GetBoxModeValue(Func<object> getFilledValue, Func<object> getOutlinedValue) {
            if(Element.BoxMode != BoxMode.Filled)
                return getOutlinedValue();
            return getFilledValue();
        }
        /// <summary>
        /// Internal read-only access to the private resource lookups. Each returns exactly what the
        /// matching private getter returns.
        /// </summary>
        internal double TestFilledDisabledBorderThicknessTest {
            get { return FilledDisabledBorderThickness; }
        }
        internal double TestOutlinedDisabledBorderThicknessTest {
            get { return OutlinedDisabledBorderThickness; }
        }
        internal Color TestFilledDisabledBackgroundColorTest {
            get { return FilledDisabledBackgroundColor; }
        }
        internal Color TestOutlinedDisabledBackgroundColorTest {
            get { return OutlinedDisabledBackgroundColor; }
        }
        internal Color TestFilledBackgroundColorTest {
            get { return FilledBackgroundColor; }
        }
        internal Color TestOutlinedBackgroundColorTest {
            get { return OutlinedBackgroundColor; }
        }
    }
}
