/*
 * Defines the abstract base of the editor controls: a MAUI View that registers dozens of bindable
 * properties for text, label, icons, box geometry, fonts, colors, border thickness and commands,
 * and passes user actions on to subscribers. Code holding the IEditController interface asks
 * whether each icon has a click handler, calls the Send methods, which raise the public event
 * first and then run the bound command, and listens for IconClickedHandlerChanged and
 * IconPropertyChanged to learn when handlers or icon images change. Appearance changes arrive
 * through IAppearanceOwner and leave as the InvalidateView event. Derived editors must supply
 * CreateActualAppearance, which the constructor calls once.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Input;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Editors.Internal;

namespace DevExpress.Maui.Editors {
    /// <summary>
    /// Most members are thin wrappers over bindable properties; the logic lives in the explicit
    /// interface members and the icon and binding-context plumbing near the end. The interfaces are
    /// implemented partly explicitly, so the Has and Send members and the handler-changed and
    /// invalidate events are reachable only through an interface reference, not through an EditBase
    /// variable.
    /// </summary>
    public abstract class EditBase : View, IEditController, IDXViewController, IElementController, IAppearanceOwner {
        /// <summary>
        /// Holding the key, not just the property, is what permits writing DisplayText; the key is
        /// internal, so only code in this assembly can set the value, while outside code sees the
        /// read-only DisplayTextProperty.
        /// </summary>
        internal static readonly BindablePropertyKey DisplayTextPropertyKey;
        public static readonly BindableProperty DisplayTextProperty;
        public static readonly BindableProperty AllowAnimationProperty;
        public static readonly BindableProperty HasErrorProperty;
        public static readonly BindableProperty IsLabelFloatingProperty;
        public static readonly BindableProperty IsStartIconVisibleProperty;
        public static readonly BindableProperty IsEndIconVisibleProperty;
        public static readonly BindableProperty IsErrorIconVisibleProperty;
        public static readonly BindableProperty ClearIconVisibilityProperty;
        public static readonly BindableProperty ReturnTypeProperty;
        public static readonly BindableProperty CharacterCasingProperty;
        public static readonly BindableProperty LabelTextProperty;
        public static readonly BindableProperty PlaceholderTextProperty;
        public static readonly BindableProperty HelpTextProperty;
        public static readonly BindableProperty ErrorTextProperty;
        public static readonly BindableProperty StartIconProperty;
        public static readonly BindableProperty ErrorIconProperty;
        public static readonly BindableProperty EndIconProperty;
        public static readonly BindableProperty ClearIconProperty;
        public static readonly BindableProperty BoxHeightProperty;
        public static readonly BindableProperty BoxMinHeightProperty;
        public static readonly BindableProperty BoxMinWidthProperty;
        public static readonly BindableProperty BoxPaddingProperty;
        public static readonly BindableProperty IconIndentProperty;
        public static readonly BindableProperty IconSpacingProperty;
        public static readonly BindableProperty BottomTextTopIndentProperty;
        public static readonly BindableProperty IconVerticalAlignmentProperty;
        public static readonly BindableProperty TextVerticalAlignmentProperty;
        public static readonly BindableProperty TextHorizontalAlignmentProperty;
        public static readonly BindableProperty ReserveBottomTextLineProperty;
        /// <summary>
        /// Same read-only pattern as DisplayText: the internal key is the only way to write
        /// BoxMargin, which the internal setter of the BoxMargin property uses.
        /// </summary>
        internal static readonly BindablePropertyKey BoxMarginPropertyKey;
        public static readonly BindableProperty BoxMarginProperty;
        public static readonly BindableProperty BoxModeProperty;
        public static readonly BindableProperty CornerModeProperty;
        public static readonly BindableProperty TextFontAttributesProperty;
        public static readonly BindableProperty BottomTextFontAttributesProperty;
        public static readonly BindableProperty TextFontSizeProperty;
        public static readonly BindableProperty BottomTextFontSizeProperty;
        public static readonly BindableProperty LabelFontSizeProperty;
        public static readonly BindableProperty TextFontFamilyProperty;
        public static readonly BindableProperty BottomTextFontFamilyProperty;
        public static readonly BindableProperty CornerRadiusProperty;
        public static readonly BindableProperty TextColorProperty;
        public static readonly BindableProperty LabelColorProperty;
        public static readonly BindableProperty PlaceholderColorProperty;
        public static readonly BindableProperty HelpTextColorProperty;
        public static readonly BindableProperty BorderColorProperty;
        public static readonly BindableProperty ErrorColorProperty;
        public static readonly BindableProperty IconColorProperty;
        public static readonly BindableProperty ErrorIconColorProperty;
        public static readonly BindableProperty ClearIconColorProperty;
        public static readonly BindableProperty StartIconColorProperty;
        public static readonly BindableProperty EndIconColorProperty;
        public static readonly BindableProperty FocusedLabelColorProperty;
        public static readonly BindableProperty FocusedBorderColorProperty;
        public static readonly BindableProperty DisabledIconColorProperty;
        public static readonly BindableProperty DisabledBackgroundColorProperty;
        public static readonly BindableProperty DisabledTextColorProperty;
        public static readonly BindableProperty DisabledLabelColorProperty;
        public static readonly BindableProperty DisabledHelpTextColorProperty;
        public static readonly BindableProperty DisabledBorderColorProperty;
        public static readonly BindableProperty CursorColorProperty;
        public static readonly BindableProperty BorderThicknessProperty;
        public static readonly BindableProperty FocusedBorderThicknessProperty;
        public static readonly BindableProperty DisabledBorderThicknessProperty;
        public static readonly BindableProperty IsReadOnlyProperty;
        public static readonly BindableProperty ReturnCommandProperty;
        public static readonly BindableProperty ReturnCommandParameterProperty;
        public static readonly BindableProperty StartIconCommandProperty;
        public static readonly BindableProperty StartIconCommandParameterProperty;
        public static readonly BindableProperty EndIconCommandProperty;
        public static readonly BindableProperty EndIconCommandParameterProperty;
        public static readonly BindableProperty ErrorIconCommandProperty;
        public static readonly BindableProperty ErrorIconCommandParameterProperty;
        public static readonly BindableProperty ClearIconCommandProperty;
        public static readonly BindableProperty ClearIconCommandParameterProperty;

        /// <summary>
        /// Second registration helper used next to BindingUtils; its fluent form is used where a
        /// change callback or a non-literal default such as DXColor.NullColor is needed, though
        /// plain properties like ReturnType also use it.
        /// </summary>
        static readonly BindableRegistrar<EditBase> registrar;

        /// <summary>
        /// Runs once per process before any EditBase member is used; it fills every static property
        /// field, so each field is non-null by the time an instance constructor runs.
        /// </summary>
        static EditBase() {
            // The registrar has to be created first, because the ReturnType, icon, CornerRadius
            // and color registrations below call it; moving this line down would leave it null for
            // them.
            registrar = BindableRegistrar.New<EditBase>();
            // DisplayText is registered read-only and DisplayTextProperty is taken from the key,
            // so both fields name the same property.
            DisplayTextPropertyKey = BindingUtils.Instance.CreateBindablePropertyReadOnly<EditBase, string>(t => t.DisplayText);
            DisplayTextProperty = DisplayTextPropertyKey.BindableProperty;
            // AllowAnimation, IsLabelFloating and the three icon visibility flags default to true,
            // while HasError, ReserveBottomTextLine and IsReadOnly default to false; a fresh
            // editor therefore shows its start, end and error icons unless told otherwise.
            AllowAnimationProperty = BindingUtils.Instance.CreateBindableProperty<EditBase, bool>(t => t.AllowAnimation, true);
            HasErrorProperty = BindingUtils.Instance.CreateBindableProperty<EditBase, bool>(t => t.HasError, false);
            IsLabelFloatingProperty = BindingUtils.Instance.CreateBindableProperty<EditBase, bool>(t => t.IsLabelFloating, true);
            IsStartIconVisibleProperty = BindingUtils.Instance.CreateBindableProperty<EditBase, bool>(t => t.IsStartIconVisible, true);
            IsEndIconVisibleProperty = BindingUtils.Instance.CreateBindableProperty<EditBase, bool>(t => t.IsEndIconVisible, true);
            IsErrorIconVisibleProperty = BindingUtils.Instance.CreateBindableProperty<EditBase, bool>(t => t.IsErrorIconVisible, true);
            ClearIconVisibilityProperty = BindingUtils.Instance.CreateBindableProperty<TextEditBase, IconVisibility>(t => t.ClearIconVisibility, IconVisibility.Auto);
            // Created with the registrar rather than BindingUtils; the default ReturnType.Done is
            // what the ReturnType getter returns until a value is set.
            ReturnTypeProperty = registrar.Create(it => it.ReturnType).WithDefaultValue(ReturnType.Done).AsProperty();
            CharacterCasingProperty = BindingUtils.Instance.CreateBindableProperty<TextEditBase, CharacterCasing>(t => t.CharacterCasing, CharacterCasing.Normal);
            LabelTextProperty = BindingUtils.Instance.CreateBindableProperty<EditBase, string>(t => t.LabelText);
            PlaceholderTextProperty = BindingUtils.Instance.CreateBindableProperty<EditBase, string>(t => t.PlaceholderText);
            HelpTextProperty = BindingUtils.Instance.CreateBindableProperty<EditBase, string>(t => t.HelpText);
            ErrorTextProperty = BindingUtils.Instance.CreateBindableProperty<EditBase, string>(t => t.ErrorText);
            // Each icon property starts as null and, on change, hands the old and new sources plus
            // its own handler to OnIconChanged; this keeps exactly one subscription per current
            // source, for example replacing A with B detaches the handler from A and attaches it
            // to B.
            StartIconProperty = registrar.Create(t => t.StartIcon).WithDefaultValue(null)
                .WhenChanged((e, o, n) => e.OnIconChanged(o, n, e.OnStartIconPropertyChanged)).AsProperty();
            ErrorIconProperty = registrar.Create(t => t.ErrorIcon).WithDefaultValue(null)
                .WhenChanged((e, o, n) => e.OnIconChanged(o, n, e.OnErrorIconPropertyChanged)).AsProperty();
            EndIconProperty = registrar.Create(t => t.EndIcon).WithDefaultValue(null)
                .WhenChanged((e, o, n) => e.OnIconChanged(o, n, e.OnEndIconPropertyChanged)).AsProperty();
            ClearIconProperty = registrar.Create(t => t.ClearIcon).WithDefaultValue(null)
                .WhenChanged((e, o, n) => e.OnIconChanged(o, n, e.OnClearIconPropertyChanged)).AsProperty();
            // The three box size properties start at -1, not 0; these are the values read back
            // until something assigns them.
            BoxHeightProperty = BindingUtils.Instance.CreateBindableProperty<EditBase, double>(t => t.BoxHeight, -1);
            BoxMinHeightProperty = BindingUtils.Instance.CreateBindableProperty<EditBase, double>(t => t.BoxMinHeight, -1);
            BoxMinWidthProperty = BindingUtils.Instance.CreateBindableProperty<EditBase, double>(t => t.BoxMinWidth, -1);
            // BoxPadding defaults to a Thickness with NaN on all four sides, so each side reads as
            // NaN, not zero, until a padding is assigned.
            BoxPaddingProperty = BindingUtils.Instance.CreateBindableProperty<EditBase, Thickness>(t => t.BoxPadding, new Thickness(double.NaN));
            IconIndentProperty = BindingUtils.Instance.CreateBindableProperty<EditBase, double>(t => t.IconIndent, 0);
            IconSpacingProperty = BindingUtils.Instance.CreateBindableProperty<EditBase, double>(t => t.IconSpacing, 0);
            BottomTextTopIndentProperty = BindingUtils.Instance.CreateBindableProperty<EditBase, double>(t => t.BottomTextTopIndent, 0);
            IconVerticalAlignmentProperty = BindingUtils.Instance.CreateBindableProperty<EditBase, LayoutAlignment>(t => t.IconVerticalAlignment, LayoutAlignment.Start);
            // Both text alignment properties are nullable and created without a default, so they
            // read as null until set.
            TextVerticalAlignmentProperty = BindingUtils.Instance.CreateBindableProperty<EditBase, TextAlignment?>(t => t.TextVerticalAlignment);
            TextHorizontalAlignmentProperty = BindingUtils.Instance.CreateBindableProperty<EditBase, TextAlignment?>(t => t.TextHorizontalAlignment);
            ReserveBottomTextLineProperty = BindingUtils.Instance.CreateBindableProperty<EditBase, bool>(t => t.ReserveBottomTextLine, false);
            // BoxMargin has a read-only registration like DisplayText, so bindings can observe it
            // but only this assembly can write it.
            BoxMarginPropertyKey = BindingUtils.Instance.CreateBindablePropertyReadOnly<EditBase, Thickness>(t => t.BoxMargin);
            BoxMarginProperty = BoxMarginPropertyKey.BindableProperty;
            BoxModeProperty = BindingUtils.Instance.CreateBindableProperty<EditBase, BoxMode>(t => t.BoxMode, BoxMode.Outlined);
            CornerModeProperty = BindingUtils.Instance.CreateBindableProperty<EditBase, CornerMode>(t => t.CornerMode, CornerMode.Round);
            TextFontAttributesProperty = BindingUtils.Instance.CreateBindableProperty<EditBase, FontAttributes>(t => t.TextFontAttributes, FontAttributes.None);
            BottomTextFontAttributesProperty = BindingUtils.Instance.CreateBindableProperty<EditBase, FontAttributes>(t => t.BottomTextFontAttributes, FontAttributes.None);
            // The three font sizes default to 0; the FontSizeConverter attribute on their
            // properties lets markup supply them as text.
            TextFontSizeProperty = BindingUtils.Instance.CreateBindableProperty<EditBase, double>(t => t.TextFontSize, 0);
            BottomTextFontSizeProperty = BindingUtils.Instance.CreateBindableProperty<EditBase, double>(t => t.BottomTextFontSize, 0);
            LabelFontSizeProperty = BindingUtils.Instance.CreateBindableProperty<EditBase, double>(t => t.LabelFontSize, 0);
            TextFontFamilyProperty = BindingUtils.Instance.CreateBindableProperty<EditBase, string>(t => t.TextFontFamily);
            BottomTextFontFamilyProperty = BindingUtils.Instance.CreateBindableProperty<EditBase, string>(t => t.BottomTextFontFamily);
            // Unlike most properties here, a CornerRadius change calls the virtual
            // OnCornerRadiusChanged, so derived editors can react; the callback takes no old or
            // new value, so overrides read CornerRadius themselves.
            CornerRadiusProperty = registrar.Create(t => t.CornerRadius).WithDefaultValue(default(CornerRadius))
                .WhenChanged(t => t.OnCornerRadiusChanged()).AsProperty();
            // Every color property defaults to DXColor.NullColor rather than a concrete color; the
            // getters return that value until a color is assigned.
            TextColorProperty = registrar.Create(t => t.TextColor).WithDefaultValue(DXColor.NullColor).AsProperty();
            LabelColorProperty = registrar.Create(t => t.LabelColor).WithDefaultValue(DXColor.NullColor).AsProperty();
            PlaceholderColorProperty = registrar.Create(t => t.PlaceholderColor).WithDefaultValue(DXColor.NullColor).AsProperty();
            HelpTextColorProperty = registrar.Create(t => t.HelpTextColor).WithDefaultValue(DXColor.NullColor).AsProperty();
            BorderColorProperty = registrar.Create(t => t.BorderColor).WithDefaultValue(DXColor.NullColor).AsProperty();
            ErrorColorProperty = registrar.Create(t => t.ErrorColor).WithDefaultValue(DXColor.NullColor).AsProperty();
            IconColorProperty = registrar.Create(t => t.IconColor).WithDefaultValue(DXColor.NullColor).AsProperty();
            ErrorIconColorProperty = registrar.Create(t => t.ErrorIconColor).WithDefaultValue(DXColor.NullColor).AsProperty();
            ClearIconColorProperty = registrar.Create(t => t.ClearIconColor).WithDefaultValue(DXColor.NullColor).AsProperty();
            StartIconColorProperty = registrar.Create(t => t.StartIconColor).WithDefaultValue(DXColor.NullColor).AsProperty();
            EndIconColorProperty = registrar.Create(t => t.EndIconColor).WithDefaultValue(DXColor.NullColor).AsProperty();
            FocusedLabelColorProperty = registrar.Create(t => t.FocusedLabelColor).WithDefaultValue(DXColor.NullColor).AsProperty();
            FocusedBorderColorProperty = registrar.Create(t => t.FocusedBorderColor).WithDefaultValue(DXColor.NullColor).AsProperty();
            DisabledIconColorProperty = registrar.Create(t => t.DisabledIconColor).WithDefaultValue(DXColor.NullColor).AsProperty();
            DisabledBackgroundColorProperty = registrar.Create(t => t.DisabledBackgroundColor).WithDefaultValue(DXColor.NullColor).AsProperty();
            DisabledTextColorProperty = registrar.Create(t => t.DisabledTextColor).WithDefaultValue(DXColor.NullColor).AsProperty();
            DisabledLabelColorProperty = registrar.Create(t => t.DisabledLabelColor).WithDefaultValue(DXColor.NullColor).AsProperty();
            DisabledHelpTextColorProperty = registrar.Create(t => t.DisabledHelpTextColor).WithDefaultValue(DXColor.NullColor).AsProperty();
            DisabledBorderColorProperty = registrar.Create(t => t.DisabledBorderColor).WithDefaultValue(DXColor.NullColor).AsProperty();
            CursorColorProperty = registrar.Create(t => t.CursorColor).WithDefaultValue(DXColor.NullColor).AsProperty();
            // Border thickness defaults to 1, while the focused and disabled thicknesses both
            // default to 2.
            BorderThicknessProperty = BindingUtils.Instance.CreateBindableProperty<EditBase, double>(t => t.BorderThickness, 1);
            FocusedBorderThicknessProperty = BindingUtils.Instance.CreateBindableProperty<EditBase, double>(t => t.FocusedBorderThickness, 2);
            DisabledBorderThicknessProperty = BindingUtils.Instance.CreateBindableProperty<EditBase, double>(t => t.DisabledBorderThickness, 2);
            IsReadOnlyProperty = BindingUtils.Instance.CreateBindableProperty<EditBase, bool>(t => t.IsReadOnly, false);
            // The command and command parameter properties have no default and read as null until
            // bound; ExecuteCommand skips a null command, so an unbound command does nothing.
            ReturnCommandProperty = BindingUtils.Instance.CreateBindableProperty<EditBase, ICommand>(t => t.ReturnCommand);
            ReturnCommandParameterProperty = BindingUtils.Instance.CreateBindableProperty<EditBase, object>(t => t.ReturnCommandParameter);
            StartIconCommandProperty = BindingUtils.Instance.CreateBindableProperty<EditBase, ICommand>(t => t.StartIconCommand);
            StartIconCommandParameterProperty = BindingUtils.Instance.CreateBindableProperty<EditBase, object>(t => t.StartIconCommandParameter);
            EndIconCommandProperty = BindingUtils.Instance.CreateBindableProperty<EditBase, ICommand>(t => t.EndIconCommand);
            EndIconCommandParameterProperty = BindingUtils.Instance.CreateBindableProperty<EditBase, object>(t => t.EndIconCommandParameter);
            ErrorIconCommandProperty = BindingUtils.Instance.CreateBindableProperty<EditBase, ICommand>(t => t.ErrorIconCommand);
            ErrorIconCommandParameterProperty = BindingUtils.Instance.CreateBindableProperty<EditBase, object>(t => t.ErrorIconCommandParameter);
            ClearIconCommandProperty = BindingUtils.Instance.CreateBindableProperty<EditBase, ICommand>(t => t.ClearIconCommand);
            ClearIconCommandParameterProperty = BindingUtils.Instance.CreateBindableProperty<EditBase, object>(t => t.ClearIconCommandParameter);
            // Called last, after every property field is assigned.
            EditorsHandlersRegistrar.Init();
        }
        /// <summary>
        /// Protected, so only derived editors can construct one; the class is abstract in any case.
        /// </summary>
        protected EditBase() {
            // CreateActualAppearance is abstract and is called from this base constructor, so per
            // C# rules the override runs before the derived constructor body; it can rely on
            // derived field initializers and static state but not on values the derived
            // constructor sets.
            ActualAppearance = CreateActualAppearance();
        }
        public bool AllowAnimation {
            get { return (bool)GetValue(AllowAnimationProperty); }
            set { SetValue(AllowAnimationProperty, value); }
        }
        public bool HasError {
            get { return (bool)GetValue(HasErrorProperty); }
            set { SetValue(HasErrorProperty, value); }
        }
        public bool IsLabelFloating {
            get { return (bool)GetValue(IsLabelFloatingProperty); }
            set { SetValue(IsLabelFloatingProperty, value); }
        }
        public bool IsStartIconVisible {
            get { return (bool)GetValue(IsStartIconVisibleProperty); }
            set { SetValue(IsStartIconVisibleProperty, value); }
        }
        public bool IsEndIconVisible {
            get { return (bool)GetValue(IsEndIconVisibleProperty); }
            set { SetValue(IsEndIconVisibleProperty, value); }
        }
        public bool IsErrorIconVisible {
            get { return (bool)GetValue(IsErrorIconVisibleProperty); }
            set { SetValue(IsErrorIconVisibleProperty, value); }
        }
        public IconVisibility ClearIconVisibility {
            get { return (IconVisibility)GetValue(ClearIconVisibilityProperty); }
            set { SetValue(ClearIconVisibilityProperty, value); }
        }
        public ReturnType ReturnType {
            get { return (ReturnType)GetValue(ReturnTypeProperty); }
            set { SetValue(ReturnTypeProperty, value); }
        }
        public CharacterCasing CharacterCasing {
            get { return (CharacterCasing)GetValue(CharacterCasingProperty); }
            set { SetValue(CharacterCasingProperty, value); }
        }
        /// <summary>
        /// There is no setter here; the value changes only through DisplayTextPropertyKey, so a
        /// binding targeting DisplayText cannot write to it.
        /// </summary>
        public string DisplayText { get { return (string)GetValue(DisplayTextProperty); } }
        public string LabelText {
            get { return (string)GetValue(LabelTextProperty); }
            set { SetValue(LabelTextProperty, value); }
        }
        public string PlaceholderText {
            get { return (string)GetValue(PlaceholderTextProperty); }
            set { SetValue(PlaceholderTextProperty, value); }
        }
        public string HelpText {
            get { return (string)GetValue(HelpTextProperty); }
            set { SetValue(HelpTextProperty, value); }
        }
        public string ErrorText {
            get { return (string)GetValue(ErrorTextProperty); }
            set { SetValue(ErrorTextProperty, value); }
        }
        public ImageSource StartIcon {
            get { return (ImageSource)GetValue(StartIconProperty); }
            set { SetValue(StartIconProperty, value); }
        }
        public ImageSource EndIcon {
            get { return (ImageSource)GetValue(EndIconProperty); }
            set { SetValue(EndIconProperty, value); }
        }
        public ImageSource ErrorIcon {
            get { return (ImageSource)GetValue(ErrorIconProperty); }
            set { SetValue(ErrorIconProperty, value); }
        }
        public ImageSource ClearIcon {
            get { return (ImageSource)GetValue(ClearIconProperty); }
            set { SetValue(ClearIconProperty, value); }
        }
        public double BoxMinHeight {
            get { return (double)GetValue(BoxMinHeightProperty); }
            set { SetValue(BoxMinHeightProperty, value); }
        }
        public double BoxMinWidth {
            get { return (double)GetValue(BoxMinWidthProperty); }
            set { SetValue(BoxMinWidthProperty, value); }
        }
        public double BoxHeight {
            get { return (double)GetValue(BoxHeightProperty); }
            set { SetValue(BoxHeightProperty, value); }
        }
        public Thickness BoxPadding {
            get { return (Thickness)GetValue(BoxPaddingProperty); }
            set { SetValue(BoxPaddingProperty, value); }
        }
        /// <summary>
        /// Reading goes through the key's BindableProperty, the same object as BoxMarginProperty;
        /// writing needs the key, which is why the setter is internal.
        /// </summary>
        public Thickness BoxMargin {
            get { return (Thickness)GetValue(BoxMarginPropertyKey.BindableProperty); }
            internal set { SetValue(BoxMarginPropertyKey, value); }
        }
        public double IconIndent {
            get { return (double)GetValue(IconIndentProperty); }
            set { SetValue(IconIndentProperty, value); }
        }
        public double IconSpacing {
            get { return (double)GetValue(IconSpacingProperty); }
            set { SetValue(IconSpacingProperty, value); }
        }
        public double BottomTextTopIndent {
            get { return (double)GetValue(BottomTextTopIndentProperty); }
            set { SetValue(BottomTextTopIndentProperty, value); }
        }
        public LayoutAlignment IconVerticalAlignment {
            get { return (LayoutAlignment)GetValue(IconVerticalAlignmentProperty); }
            set { SetValue(IconVerticalAlignmentProperty, value); }
        }
        public TextAlignment? TextVerticalAlignment {
            get { return (TextAlignment?)GetValue(TextVerticalAlignmentProperty); }
            set { SetValue(TextVerticalAlignmentProperty, value); }
        }
        public TextAlignment? TextHorizontalAlignment {
            get { return (TextAlignment?)GetValue(TextHorizontalAlignmentProperty); }
            set { SetValue(TextHorizontalAlignmentProperty, value); }
        }
        public bool ReserveBottomTextLine {
            get { return (bool)GetValue(ReserveBottomTextLineProperty); }
            set { SetValue(ReserveBottomTextLineProperty, value); }
        }
        public BoxMode BoxMode {
            get { return (BoxMode)GetValue(BoxModeProperty); }
            set { SetValue(BoxModeProperty, value); }
        }
        public CornerMode CornerMode {
            get { return (CornerMode)GetValue(CornerModeProperty); }
            set { SetValue(CornerModeProperty, value); }
        }
        public FontAttributes TextFontAttributes {
            get { return (FontAttributes)GetValue(TextFontAttributesProperty); }
            set { SetValue(TextFontAttributesProperty, value); }
        }
        public FontAttributes BottomTextFontAttributes {
            get { return (FontAttributes)GetValue(BottomTextFontAttributesProperty); }
            set { SetValue(BottomTextFontAttributesProperty, value); }
        }
        /// <summary>
        /// The converter applies only to values converted from text, such as in markup; code that
        /// assigns a double directly bypasses it.
        /// </summary>
        [TypeConverter(typeof(FontSizeConverter))]
        public double TextFontSize {
            get { return (double)GetValue(TextFontSizeProperty); }
            set { SetValue(TextFontSizeProperty, value); }
        }
        [TypeConverter(typeof(FontSizeConverter))]
        public double BottomTextFontSize {
            get { return (double)GetValue(BottomTextFontSizeProperty); }
            set { SetValue(BottomTextFontSizeProperty, value); }
        }
        [TypeConverter(typeof(FontSizeConverter))]
        public double LabelFontSize {
            get { return (double)GetValue(LabelFontSizeProperty); }
            set { SetValue(LabelFontSizeProperty, value); }
        }
        public string TextFontFamily {
            get { return (string)GetValue(TextFontFamilyProperty); }
            set { SetValue(TextFontFamilyProperty, value); }
        }
        public string BottomTextFontFamily {
            get { return (string)GetValue(BottomTextFontFamilyProperty); }
            set { SetValue(BottomTextFontFamilyProperty, value); }
        }
        public CornerRadius CornerRadius {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }
        public Microsoft.Maui.Graphics.Color TextColor {
            get { return (Microsoft.Maui.Graphics.Color)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }
        public Microsoft.Maui.Graphics.Color LabelColor {
            get { return (Microsoft.Maui.Graphics.Color)GetValue(LabelColorProperty); }
            set { SetValue(LabelColorProperty, value); }
        }
        public Microsoft.Maui.Graphics.Color PlaceholderColor {
            get { return (Microsoft.Maui.Graphics.Color)GetValue(PlaceholderColorProperty); }
            set { SetValue(PlaceholderColorProperty, value); }
        }
        public Microsoft.Maui.Graphics.Color HelpTextColor {
            get { return (Microsoft.Maui.Graphics.Color)GetValue(HelpTextColorProperty); }
            set { SetValue(HelpTextColorProperty, value); }
        }
        public Microsoft.Maui.Graphics.Color BorderColor {
            get { return (Microsoft.Maui.Graphics.Color)GetValue(BorderColorProperty); }
            set { SetValue(BorderColorProperty, value); }
        }
        public Microsoft.Maui.Graphics.Color IconColor {
            get { return (Microsoft.Maui.Graphics.Color)GetValue(IconColorProperty); }
            set { SetValue(IconColorProperty, value); }
        }
        public Microsoft.Maui.Graphics.Color ErrorColor {
            get { return (Microsoft.Maui.Graphics.Color)GetValue(ErrorColorProperty); }
            set { SetValue(ErrorColorProperty, value); }
        }
        public Microsoft.Maui.Graphics.Color ErrorIconColor {
            get { return (Microsoft.Maui.Graphics.Color)GetValue(ErrorIconColorProperty); }
            set { SetValue(ErrorIconColorProperty, value); }
        }
        public Microsoft.Maui.Graphics.Color ClearIconColor {
            get { return (Microsoft.Maui.Graphics.Color)GetValue(ClearIconColorProperty); }
            set { SetValue(ClearIconColorProperty, value); }
        }
        public Microsoft.Maui.Graphics.Color StartIconColor {
            get { return (Microsoft.Maui.Graphics.Color)GetValue(StartIconColorProperty); }
            set { SetValue(StartIconColorProperty, value); }
        }
        public Microsoft.Maui.Graphics.Color EndIconColor {
            get { return (Microsoft.Maui.Graphics.Color)GetValue(EndIconColorProperty); }
            set { SetValue(EndIconColorProperty, value); }
        }
        public Microsoft.Maui.Graphics.Color FocusedLabelColor {
            get { return (Microsoft.Maui.Graphics.Color)GetValue(FocusedLabelColorProperty); }
            set { SetValue(FocusedLabelColorProperty, value); }
        }
        public Microsoft.Maui.Graphics.Color FocusedBorderColor {
            get { return (Microsoft.Maui.Graphics.Color)GetValue(FocusedBorderColorProperty); }
            set { SetValue(FocusedBorderColorProperty, value); }
        }
        public Microsoft.Maui.Graphics.Color DisabledBackgroundColor {
            get { return (Microsoft.Maui.Graphics.Color)GetValue(DisabledBackgroundColorProperty); }
            set { SetValue(DisabledBackgroundColorProperty, value); }
        }
        public Microsoft.Maui.Graphics.Color DisabledTextColor {
            get { return (Microsoft.Maui.Graphics.Color)GetValue(DisabledTextColorProperty); }
            set { SetValue(DisabledTextColorProperty, value); }
        }
        public Microsoft.Maui.Graphics.Color DisabledLabelColor {
            get { return (Microsoft.Maui.Graphics.Color)GetValue(DisabledLabelColorProperty); }
            set { SetValue(DisabledLabelColorProperty, value); }
        }
        public Microsoft.Maui.Graphics.Color DisabledHelpTextColor {
            get { return (Microsoft.Maui.Graphics.Color)GetValue(DisabledHelpTextColorProperty); }
            set { SetValue(DisabledHelpTextColorProperty, value); }
        }
        public Microsoft.Maui.Graphics.Color DisabledBorderColor {
            get { return (Microsoft.Maui.Graphics.Color)GetValue(DisabledBorderColorProperty); }
            set { SetValue(DisabledBorderColorProperty, value); }
        }
        public Microsoft.Maui.Graphics.Color DisabledIconColor {
            get { return (Microsoft.Maui.Graphics.Color)GetValue(DisabledIconColorProperty); }
            set { SetValue(DisabledIconColorProperty, value); }
        }
        public Microsoft.Maui.Graphics.Color CursorColor {
            get { return (Microsoft.Maui.Graphics.Color)GetValue(CursorColorProperty); }
            set { SetValue(CursorColorProperty, value); }
        }
        public double BorderThickness {
            get { return (double)GetValue(BorderThicknessProperty); }
            set { SetValue(BorderThicknessProperty, value); }
        }
        public double FocusedBorderThickness {
            get { return (double)GetValue(FocusedBorderThicknessProperty); }
            set { SetValue(FocusedBorderThicknessProperty, value); }
        }
        public double DisabledBorderThickness {
            get { return (double)GetValue(DisabledBorderThicknessProperty); }
            set { SetValue(DisabledBorderThicknessProperty, value); }
        }
        public bool IsReadOnly {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }
        public ICommand ReturnCommand {
            get { return (ICommand)GetValue(ReturnCommandProperty); }
            set { SetValue(ReturnCommandProperty, value); }
        }
        public object ReturnCommandParameter {
            get { return GetValue(ReturnCommandParameterProperty); }
            set { SetValue(ReturnCommandParameterProperty, value); }
        }
        public ICommand StartIconCommand {
            get { return (ICommand)GetValue(StartIconCommandProperty); }
            set { SetValue(StartIconCommandProperty, value); }
        }
        public object StartIconCommandParameter {
            get { return GetValue(StartIconCommandParameterProperty); }
            set { SetValue(StartIconCommandParameterProperty, value); }
        }
        public ICommand EndIconCommand {
            get { return (ICommand)GetValue(EndIconCommandProperty); }
            set { SetValue(EndIconCommandProperty, value); }
        }
        public object EndIconCommandParameter {
            get { return GetValue(EndIconCommandParameterProperty); }
            set { SetValue(EndIconCommandParameterProperty, value); }
        }
        public ICommand ErrorIconCommand {
            get { return (ICommand)GetValue(ErrorIconCommandProperty); }
            set { SetValue(ErrorIconCommandProperty, value); }
        }
        public object ErrorIconCommandParameter {
            get { return GetValue(ErrorIconCommandParameterProperty); }
            set { SetValue(ErrorIconCommandParameterProperty, value); }
        }
        public ICommand ClearIconCommand {
            get { return (ICommand)GetValue(ClearIconCommandProperty); }
            set { SetValue(ClearIconCommandProperty, value); }
        }
        public object ClearIconCommandParameter {
            get { return GetValue(ClearIconCommandParameterProperty); }
            set { SetValue(ClearIconCommandParameterProperty, value); }
        }

        /// <summary>
        /// Set once in the constructor from CreateActualAppearance and never reassigned, so it
        /// holds the same object for the editor's whole life.
        /// </summary>
        public EditBaseActualAppearance ActualAppearance { get; }
        protected abstract EditBaseActualAppearance CreateActualAppearance();
        internal IEditorLayout EditorLayoutWrapper { get; set; }

        /// <summary>
        /// Custom accessors store subscribers in the private startIconClicked field and, after each
        /// add or remove, raise IconClickedHandlerChanged with IconType.Start so the listener can
        /// re-read HasStartIconClickedHandler, which becomes true once a handler or
        /// StartIconCommand is present.
        /// </summary>
        public event EventHandler StartIconClicked {
            add {
                startIconClicked += value;
                RaiseIconClickedHandledChanged(IconType.Start);
            }
            remove {
                startIconClicked -= value;
                RaiseIconClickedHandledChanged(IconType.Start);
            }
        }
        /// <summary>
        /// Same pattern as StartIconClicked, storing into endIconClicked and signalling
        /// IconType.End after every add or remove.
        /// </summary>
        public event EventHandler EndIconClicked {
            add {
                endIconClicked += value;
                RaiseIconClickedHandledChanged(IconType.End);
            }
            remove {
                endIconClicked -= value;
                RaiseIconClickedHandledChanged(IconType.End);
            }
        }
        /// <summary>
        /// Same pattern, storing into errorIconClicked and signalling IconType.Error.
        /// </summary>
        public event EventHandler ErrorIconClicked {
            add {
                errorIconClicked += value;
                RaiseIconClickedHandledChanged(IconType.Error);
            }
            remove {
                errorIconClicked -= value;
                RaiseIconClickedHandledChanged(IconType.Error);
            }
        }

        /// <summary>
        /// Unlike the other icon events this one takes HandledEventArgs, so a subscriber can report
        /// that it handled the clear; SendClearIconClicked returns that flag.
        /// </summary>
        public event HandledEventHandler ClearIconClicked {
            add {
                clearIconClicked += value;
                RaiseIconClickedHandledChanged(IconType.Clear);
            }
            remove {
                clearIconClicked -= value;
                RaiseIconClickedHandledChanged(IconType.Clear);
            }
        }

        /// <summary>
        /// Explicit so these notifications stay off the public surface; they forward to the private
        /// events declared below, which the Raise methods invoke.
        /// </summary>
        event EventHandler<IconClickedEventArgs> IEditController.IconClickedHandlerChanged {
            add { iconsClickedHandlerChanged += value; }
            remove { iconsClickedHandlerChanged -= value; }
        }
        event EventHandler<IconPropertyChangedArgs> IEditController.IconPropertyChanged {
            add { iconPropertyChanged += value; }
            remove { iconPropertyChanged -= value; }
        }

        /// <summary>
        /// Each of these gets a fresh HandledEventArgs from its Raise method, which returns whether
        /// any subscriber set Handled.
        /// </summary>
        public event HandledEventHandler Tap;
        public event HandledEventHandler DoubleTap;
        public event HandledEventHandler LongPress;
        /// <summary>
        /// Raised by SendCompleted just before ReturnCommand runs.
        /// </summary>
        public event EventHandler Completed;

        /// <summary>
        /// Private backing events for the explicit interface events; they are invoked only inside
        /// this class.
        /// </summary>
        event EventHandler<IconClickedEventArgs> iconsClickedHandlerChanged;
        event EventHandler<IconPropertyChangedArgs> iconPropertyChanged;
        event EventHandler<DXViewInvalidateEventArgs> invalidateView;

        /// <summary>
        /// Plain delegate fields rather than field-like events, because the public events use
        /// custom accessors that must also raise a notification.
        /// </summary>
        EventHandler startIconClicked;
        EventHandler endIconClicked;
        EventHandler errorIconClicked;
        HandledEventHandler clearIconClicked;
        event EventHandler<DXViewInvalidateEventArgs> IDXViewController.InvalidateView {
            add { invalidateView += value; }
            remove { invalidateView -= value; }
        }


        /// <summary>
        /// A handler counts as present when either the event has a subscriber or the matching
        /// command property is non-null; with only EndIconCommand bound and no subscribers, this
        /// still returns true.
        /// </summary>
        bool IEditController.HasEndIconClickedHandler { get { return endIconClicked != null || EndIconCommand != null; } }
        bool IEditController.HasStartIconClickedHandler { get { return startIconClicked != null || StartIconCommand != null; } }
        bool IEditController.HasErrorIconClickedHandler { get { return errorIconClicked != null || ErrorIconCommand != null; } }
        bool IEditController.HasClearIconClickedHandler { get { return clearIconClicked != null || ClearIconCommand != null; } }

        /// <summary>
        /// The event subscribers run first, then the command, and the command runs whether or not
        /// any subscriber exists; a command whose CanExecute returns false is skipped by
        /// ExecuteCommand.
        /// </summary>
        void IEditController.SendStartIconClicked() {
            if(startIconClicked != null)
                startIconClicked(this, EventArgs.Empty);
            ExecuteCommand(StartIconCommand, StartIconCommandParameter);
        }
        /// <summary>
        /// Same order as the start icon: EndIconClicked subscribers, then EndIconCommand with its
        /// parameter.
        /// </summary>
        void IEditController.SendEndIconClicked() {
            if(endIconClicked != null)
                endIconClicked(this, EventArgs.Empty);
            ExecuteCommand(EndIconCommand, EndIconCommandParameter);
        }
        /// <summary>
        /// Same order: ErrorIconClicked subscribers, then ErrorIconCommand with its parameter.
        /// </summary>
        void IEditController.SendErrorIconClicked() {
            if(errorIconClicked != null)
                errorIconClicked(this, EventArgs.Empty);
            ExecuteCommand(ErrorIconCommand, ErrorIconCommandParameter);
        }
        /// <summary>
        /// The args start with Handled false; a subscriber can set it to true, and that value is
        /// returned so the caller can tell whether a subscriber took care of the clear.
        /// </summary>
        bool IEditController.SendClearIconClicked() {
            HandledEventArgs args = new HandledEventArgs(false);
            if(clearIconClicked != null)
                clearIconClicked(this, args);
            // The command runs regardless of what subscribers set in Handled; for example, with
            // Handled set to true and a command whose CanExecute is true, the command still
            // executes and the method returns true.
            ExecuteCommand(ClearIconCommand, ClearIconCommandParameter);
            return args.Handled;
        }
        /// <summary>
        /// Fires Completed and then runs ReturnCommand with ReturnCommandParameter, with the same
        /// event-then-command order as the icon Send methods.
        /// </summary>
        void IEditController.SendCompleted() {
            if(Completed != null)
                Completed(this, EventArgs.Empty);
            ExecuteCommand(ReturnCommand, ReturnCommandParameter);
        }

        /// <summary>
        /// Turns an appearance change into an InvalidateView notification, passing along whether
        /// the change came from a theme switch; with no subscriber it does nothing.
        /// </summary>
        void IAppearanceOwner.OnAppearanceChanged(bool isThemeChanged) {
            if(invalidateView != null)
                invalidateView(this, new DXViewInvalidateEventArgs(isThemeChanged));
        }
        /// <summary>
        /// Exposes the View's own IsLoaded through the interface so appearance code can ask without
        /// referencing View.
        /// </summary>
        bool IAppearanceOwner.IsLoaded { get { return IsLoaded; } }

        /// <summary>
        /// Declared with new, not override, so the keyboard step below happens only when Focus is
        /// called through an EditBase reference; a call through a VisualElement reference runs only
        /// the base method.
        /// </summary>
        public new bool Focus() {
            var res = base.Focus();
            // The keyboard is requested only when focus succeeded and the editor is editable; a
            // read-only editor gets focus but no keyboard, and the base result is returned either
            // way.
            if(res && !IsReadOnly) {
                InputHelper.ShowKeyboardOnAndroid(this);
            }
            return res;
        }
        /// <summary>
        /// Notifies the listener that the handler set for one icon changed; the listener learns
        /// only which icon changed and must call the matching Has property to get the new state.
        /// </summary>
        internal void RaiseIconClickedHandledChanged(IconType iconType) {
            if(iconsClickedHandlerChanged != null)
                iconsClickedHandlerChanged(this, new IconClickedEventArgs(iconType));
        }
        /// <summary>
        /// Empty here; derived editors override it to commit pending input.
        /// </summary>
        internal virtual void FinishEdit() { }
        /// <summary>
        /// Returns false when there are no subscribers, because the args start unhandled and
        /// nothing changes them; the same holds for RaiseDoubleTap and RaiseLongPress.
        /// </summary>
        internal bool RaiseTap() {
            HandledEventArgs args = new HandledEventArgs(false);
            Tap?.Invoke(this, args);
            return args.Handled;
        }
        internal bool RaiseDoubleTap() {
            HandledEventArgs args = new HandledEventArgs(false);
            DoubleTap?.Invoke(this, args);
            return args.Handled;
        }
        internal bool RaiseLongPress() {
            HandledEventArgs args = new HandledEventArgs(false);
            LongPress?.Invoke(this, args);
            return args.Handled;
        }
        /// <summary>
        /// Used by the four icon PropertyChanged handlers; the listener receives which icon slot
        /// changed and the name of the property that changed on its ImageSource.
        /// </summary>
        internal void RaiseIconPropertyChanged(IconType iconType, string propertyName) {
            iconPropertyChanged?.Invoke(this, new IconPropertyChangedArgs(iconType, propertyName));
        }

        /// <summary>
        /// Hook called by the CornerRadius change callback registered in the static constructor;
        /// empty here.
        /// </summary>
        protected virtual void OnCornerRadiusChanged() { }
        /// <summary>
        /// Pushes the editor's new BindingContext to each of the four icon sources so bindings set
        /// on them resolve against the same context; OnIconChanged covers icons assigned after the
        /// context, so both orders leave the icon with the current context.
        /// </summary>
        protected override void OnBindingContextChanged() {
            base.OnBindingContextChanged();
            SetInheritedContext(StartIcon);
            SetInheritedContext(EndIcon);
            SetInheritedContext(ErrorIcon);
            SetInheritedContext(ClearIcon);
        }
        /// <summary>
        /// Null-safe: an unset icon is skipped. The assignment goes through MauiReflection's
        /// inherited-context setter, not the BindingContext property, so it passes the editor's
        /// context along as inherited.
        /// </summary>
        protected void SetInheritedContext(BindableObject bindable) {
            if(bindable != null)
                MauiReflection.BindableObject.SetInheritedBindingContext(bindable, BindingContext);
        }
        /// <summary>
        /// Keeps one PropertyChanged subscription per icon slot; the handler is detached from the
        /// old source before attaching to the new one, so the replaced source can no longer raise
        /// events for this editor. Null on either side just skips that half, so clearing an icon
        /// only detaches.
        /// </summary>
        protected void OnIconChanged(ImageSource oldSource, ImageSource newSource, PropertyChangedEventHandler propertyChangedHandler) {
            if(oldSource != null)
                oldSource.PropertyChanged -= propertyChangedHandler;
            if(newSource != null) {
                newSource.PropertyChanged += propertyChangedHandler;
                // A newly assigned source receives the current BindingContext at once instead of
                // waiting for the next OnBindingContextChanged.
                SetInheritedContext(newSource);
            }
        }
        /// <summary>
        /// CanExecute is checked with the same parameter that Execute receives; when it returns
        /// false, or the command is null, nothing runs and no error is raised.
        /// </summary>
        protected void ExecuteCommand(ICommand command, object parameter) {
            if(command != null && command.CanExecute(parameter)) {
                command.Execute(parameter);
            }
        }
        /// <summary>
        /// Each of these four handlers tags the forwarded change with its own IconType, so one
        /// listener can tell which icon slot changed; the sender is ignored because the slot, not
        /// the source object, identifies the icon.
        /// </summary>
        void OnStartIconPropertyChanged(object sender, PropertyChangedEventArgs e) {
            RaiseIconPropertyChanged(IconType.Start, e.PropertyName);
        }
        void OnEndIconPropertyChanged(object sender, PropertyChangedEventArgs e) {
            RaiseIconPropertyChanged(IconType.End, e.PropertyName);
        }
        void OnErrorIconPropertyChanged(object sender, PropertyChangedEventArgs e) {
            RaiseIconPropertyChanged(IconType.Error, e.PropertyName);
        }
        void OnClearIconPropertyChanged(object sender, PropertyChangedEventArgs e) {
            RaiseIconPropertyChanged(IconType.Clear, e.PropertyName);
        }
    }
}
