/*
 * Defines a MAUI chip view whose state lives in bindable properties, and connects its gestures,
 * icons and selection to events and commands. It covers text or a content template, three optional
 * icons, and colour sets for the normal, disabled, pressed, selected and selected-disabled states.
 * Internal Raise methods are called by code outside this class: each one fires its event first,
 * then runs the matching command if CanExecute allows. The TapCommand's CanExecute result is
 * written into IsEnabled. Changes inside the icon ImageSource objects are forwarded through
 * IconPropertyChanged, and appearance changes are forwarded through
 * IDXViewController.InvalidateView.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Maui.Core.Internal;
using System.Windows.Input;
using DevExpress.Maui.Editors.Internal;

namespace DevExpress.Maui.Editors {
    /// <summary>
    /// A view that holds no platform drawing code of its own. It implements IDXViewController so
    /// listeners can subscribe to InvalidateView, and IAppearanceOwner so its ActualAppearance
    /// object can report changes back to the chip.
    /// </summary>
    public class Chip : View, IDXViewController, IAppearanceOwner {
        /// <summary>
        /// One shared registrar creates every BindableProperty below. Each Create call takes a
        /// lambda naming the CLR property, plus an optional default, change callback or binding
        /// mode, and AsProperty produces the final BindableProperty.
        /// </summary>
        static readonly BindableRegistrar<Chip> builder = BindableRegistrar.New<Chip>();
        /// <summary>
        /// The border thickness defaults to 1.0, so a border is drawn at one unit wide unless
        /// BorderThickness is set.
        /// </summary>
        public static readonly BindableProperty BorderThicknessProperty = builder.Create<double>(it => it.BorderThickness).WithDefaultValue(1.0).AsProperty();
        /// <summary>
        /// The default is DXCornerRadius.NullCornerRadius, not a concrete radius value.
        /// </summary>
        public static readonly BindableProperty CornerRadiusProperty = builder.Create<CornerRadius>(it => it.CornerRadius).WithDefaultValue(DXCornerRadius.NullCornerRadius).AsProperty();
        /// <summary>
        /// The base colours for text, border, the leading icon, the check icon and the remove icon.
        /// Every colour property in this class defaults to DXColor.Default.
        /// </summary>
        public static readonly BindableProperty TextColorProperty = builder.Create<Color>(it => it.TextColor).WithDefaultValue(DXColor.Default).AsProperty();
        public static readonly BindableProperty BorderColorProperty = builder.Create<Color>(it => it.BorderColor).WithDefaultValue(DXColor.Default).AsProperty();
        public static readonly BindableProperty IconColorProperty = builder.Create<Color>(it => it.IconColor).WithDefaultValue(DXColor.Default).AsProperty();
        public static readonly BindableProperty CheckIconColorProperty = builder.Create<Color>(it => it.CheckIconColor).WithDefaultValue(DXColor.Default).AsProperty();
        public static readonly BindableProperty RemoveIconColorProperty = builder.Create<Color>(it => it.RemoveIconColor).WithDefaultValue(DXColor.Default).AsProperty();
        /// <summary>
        /// The colour set used when the chip is disabled. It covers the background, text, border
        /// and all three icon kinds.
        /// </summary>
        public static readonly BindableProperty DisabledBackgroundColorProperty = builder.Create<Color>(it => it.DisabledBackgroundColor).WithDefaultValue(DXColor.Default).AsProperty();
        public static readonly BindableProperty DisabledTextColorProperty = builder.Create<Color>(it => it.DisabledTextColor).WithDefaultValue(DXColor.Default).AsProperty();
        public static readonly BindableProperty DisabledBorderColorProperty = builder.Create<Color>(it => it.DisabledBorderColor).WithDefaultValue(DXColor.Default).AsProperty();
        public static readonly BindableProperty DisabledIconColorProperty = builder.Create<Color>(it => it.DisabledIconColor).WithDefaultValue(DXColor.Default).AsProperty();
        public static readonly BindableProperty DisabledCheckIconColorProperty = builder.Create<Color>(it => it.DisabledCheckIconColor).WithDefaultValue(DXColor.Default).AsProperty();
        public static readonly BindableProperty DisabledRemoveIconColorProperty = builder.Create<Color>(it => it.DisabledRemoveIconColor).WithDefaultValue(DXColor.Default).AsProperty();
        /// <summary>
        /// The colour set used while the chip is pressed. It follows the same layout as the
        /// disabled set: background, text, border and three icon colours.
        /// </summary>
        public static readonly BindableProperty PressedBackgroundColorProperty = builder.Create<Color>(it => it.PressedBackgroundColor).WithDefaultValue(DXColor.Default).AsProperty();
        public static readonly BindableProperty PressedTextColorProperty = builder.Create<Color>(it => it.PressedTextColor).WithDefaultValue(DXColor.Default).AsProperty();
        public static readonly BindableProperty PressedBorderColorProperty = builder.Create<Color>(it => it.PressedBorderColor).WithDefaultValue(DXColor.Default).AsProperty();
        public static readonly BindableProperty PressedIconColorProperty = builder.Create<Color>(it => it.PressedIconColor).WithDefaultValue(DXColor.Default).AsProperty();
        public static readonly BindableProperty PressedCheckIconColorProperty = builder.Create<Color>(it => it.PressedCheckIconColor).WithDefaultValue(DXColor.Default).AsProperty();
        public static readonly BindableProperty PressedRemoveIconColorProperty = builder.Create<Color>(it => it.PressedRemoveIconColor).WithDefaultValue(DXColor.Default).AsProperty();
        /// <summary>
        /// The colour set used when IsSelected is true. It has background, text, border, leading
        /// icon and remove icon colours.
        /// </summary>
        public static readonly BindableProperty SelectedBackgroundColorProperty = builder.Create<Color>(it => it.SelectedBackgroundColor).WithDefaultValue(DXColor.Default).AsProperty();
        public static readonly BindableProperty SelectedTextColorProperty = builder.Create<Color>(it => it.SelectedTextColor).WithDefaultValue(DXColor.Default).AsProperty();
        public static readonly BindableProperty SelectedBorderColorProperty = builder.Create<Color>(it => it.SelectedBorderColor).WithDefaultValue(DXColor.Default).AsProperty();
        public static readonly BindableProperty SelectedIconColorProperty = builder.Create<Color>(it => it.SelectedIconColor).WithDefaultValue(DXColor.Default).AsProperty();
        public static readonly BindableProperty SelectedRemoveIconColorProperty = builder.Create<Color>(it => it.SelectedRemoveIconColor).WithDefaultValue(DXColor.Default).AsProperty();
        /// <summary>
        /// The colour set used when the chip is both selected and disabled. It has the same five
        /// colour slots as the selected set.
        /// </summary>
        public static readonly BindableProperty SelectedDisabledBackgroundColorProperty = builder.Create<Color>(it => it.SelectedDisabledBackgroundColor).WithDefaultValue(DXColor.Default).AsProperty();
        public static readonly BindableProperty SelectedDisabledTextColorProperty = builder.Create<Color>(it => it.SelectedDisabledTextColor).WithDefaultValue(DXColor.Default).AsProperty();
        public static readonly BindableProperty SelectedDisabledBorderColorProperty = builder.Create<Color>(it => it.SelectedDisabledBorderColor).WithDefaultValue(DXColor.Default).AsProperty();
        public static readonly BindableProperty SelectedDisabledIconColorProperty = builder.Create<Color>(it => it.SelectedDisabledIconColor).WithDefaultValue(DXColor.Default).AsProperty();
        public static readonly BindableProperty SelectedDisabledRemoveIconColorProperty = builder.Create<Color>(it => it.SelectedDisabledRemoveIconColor).WithDefaultValue(DXColor.Default).AsProperty();
        /// <summary>
        /// A null default means no font family has been assigned to the chip itself.
        /// </summary>
        public static readonly BindableProperty FontFamilyProperty = builder.Create<string>(it => it.FontFamily).WithDefaultValue(null).AsProperty();
        /// <summary>
        /// The font size defaults to double.MinValue rather than a positive size, so an unassigned
        /// value can be told apart from any real size a caller sets.
        /// </summary>
        public static readonly BindableProperty FontSizeProperty = builder.Create<double>(it => it.FontSize).WithDefaultValue(double.MinValue).AsProperty();
        public static readonly BindableProperty FontAttributesProperty = builder.Create<FontAttributes>(it => it.FontAttributes).WithDefaultValue(FontAttributes.None).AsProperty();
        /// <summary>
        /// The ripple effect is enabled by default. UseRippleEffect must be set to false to turn it
        /// off.
        /// </summary>
        public static readonly BindableProperty UseRippleEffectProperty = builder.Create<bool>(it => it.UseRippleEffect).WithDefaultValue(true).AsProperty();
        /// <summary>
        /// The default is DXThickness.NullThickness, not a concrete padding value.
        /// </summary>
        public static readonly BindableProperty PaddingProperty = builder.Create<Thickness>(it => it.Padding).WithDefaultValue(DXThickness.NullThickness).AsProperty();
        /// <summary>
        /// Text and ContentTemplate are separate properties, and both are null by default.
        /// </summary>
        public static readonly BindableProperty TextProperty = builder.Create<string>(it => it.Text).WithDefaultValue(null).AsProperty();
        public static readonly BindableProperty ContentTemplateProperty = builder.Create<DataTemplate>(it => it.ContentTemplate).WithDefaultValue(null).AsProperty();
        /// <summary>
        /// The icon indent defaults to 0.0.
        /// </summary>
        public static readonly BindableProperty IconIndentProperty = builder.Create<double>(it => it.IconIndent).WithDefaultValue(0.0).AsProperty();
        /// <summary>
        /// Each icon property goes through OnIconChanged when it changes. OnIconChanged moves the
        /// PropertyChanged subscription from the old ImageSource to the new one, and passes a
        /// handler that tags forwarded changes with this icon's IconType.
        /// </summary>
        public static readonly BindableProperty IconProperty = builder.Create<ImageSource>(it => it.Icon).WithDefaultValue(null)
            .WhenChanged((e, o, n) => e.OnIconChanged(o, n, e.OnIconPropertyChanged)).AsProperty();
        /// <summary>
        /// The remove icon is wired the same way as Icon, but its changes are tagged
        /// IconType.Remove.
        /// </summary>
        public static readonly BindableProperty RemoveIconProperty = builder.Create<ImageSource>(it => it.RemoveIcon).WithDefaultValue(null)
            .WhenChanged((e, o, n) => e.OnIconChanged(o, n, e.OnRemoveIconPropertyChanged)).AsProperty();
        /// <summary>
        /// The check icon is wired the same way as Icon, but its changes are tagged IconType.Check.
        /// </summary>
        public static readonly BindableProperty CheckIconProperty = builder.Create<ImageSource>(it => it.CheckIcon).WithDefaultValue(null)
            .WhenChanged((e, o, n) => e.OnIconChanged(o, n, e.OnCheckIconPropertyChanged)).AsProperty();
        /// <summary>
        /// IconSize is the only property created here without an explicit default.
        /// </summary>
        public static readonly BindableProperty IconSizeProperty = builder.Create<Size>(it => it.IconSize).AsProperty();
        /// <summary>
        /// IsSelected binds two-way by default, so a binding to it pushes user-driven changes back
        /// to the source. Every change runs RaiseSelectionChanged, which fires SelectionChanged and
        /// then SelectionChangedCommand. The Handled result that RaiseSelectionChanged returns is
        /// discarded here.
        /// </summary>
        public static readonly BindableProperty IsSelectedProperty = builder.Create<bool>(it => it.IsSelected).WithDefaultValue(false).WhenChanged(it => it.RaiseSelectionChanged()).WithDefaultBinding(BindingMode.TwoWay).AsProperty();
        /// <summary>
        /// RoundedIcon defaults to true.
        /// </summary>
        public static readonly BindableProperty RoundedIconProperty = builder.Create<bool>(it => it.RoundedIcon).WithDefaultValue(true).AsProperty();
        /// <summary>
        /// All three icon visibility flags default to false, so an assigned icon source is not
        /// shown until its matching Is...Visible flag is set.
        /// </summary>
        public static readonly BindableProperty IsIconVisibleProperty = builder.Create<bool>(it => it.IsIconVisible).WithDefaultValue(false).AsProperty();
        public static readonly BindableProperty IsRemoveIconVisibleProperty = builder.Create<bool>(it => it.IsRemoveIconVisible).WithDefaultValue(false).AsProperty();
        public static readonly BindableProperty IsCheckIconVisibleProperty = builder.Create<bool>(it => it.IsCheckIconVisible).WithDefaultValue(false).AsProperty();

        /// <summary>
        /// These two alignments are internal and have no public setter outside the assembly. Both
        /// default to TextAlignment.Center.
        /// </summary>
        internal static readonly BindableProperty VerticalContentAlignmentProperty =
            builder.Create<TextAlignment>(e => e.VerticalContentAlignment).WithDefaultValue(TextAlignment.Center).AsProperty();
        internal static readonly BindableProperty HorizontalContentAlignmentProperty =
            builder.Create<TextAlignment>(e => e.HorizontalContentAlignment).WithDefaultValue(TextAlignment.Center).AsProperty();

        /// <summary>
        /// Changing the command goes through OnTapCommandChanged. That method rewires
        /// CanExecuteChanged and recomputes IsEnabled from the new command.
        /// </summary>
        public static readonly BindableProperty TapCommandProperty = builder.Create<ICommand>(it => it.TapCommand).WithDefaultValue(null)
            .WhenChanged((e, o, n) => e.OnTapCommandChanged(o, n)).AsProperty();
        /// <summary>
        /// Changing the parameter calls OnTapCommandCanExecuteChanged directly, because CanExecute
        /// depends on the parameter. For example, a command that can only run for a non-null
        /// parameter disables the chip as soon as the parameter becomes null.
        /// </summary>
        public static readonly BindableProperty TapCommandParameterProperty = builder.Create<object>(it => it.TapCommandParameter).WithDefaultValue(null)
            .WhenChanged(it => it.OnTapCommandCanExecuteChanged(null, System.EventArgs.Empty)).AsProperty();
        /// <summary>
        /// The double-tap, long-press, remove-icon and selection commands have no change callbacks.
        /// Unlike TapCommand, they never affect IsEnabled and are only checked with CanExecute when
        /// their Raise method runs.
        /// </summary>
        public static readonly BindableProperty DoubleTapCommandProperty = builder.Create<ICommand>(it => it.DoubleTapCommand).WithDefaultValue(null).AsProperty();
        public static readonly BindableProperty DoubleTapCommandParameterProperty = builder.Create<object>(it => it.DoubleTapCommandParameter).WithDefaultValue(null).AsProperty();
        public static readonly BindableProperty LongPressCommandProperty = builder.Create<ICommand>(it => it.LongPressCommand).WithDefaultValue(null).AsProperty();
        public static readonly BindableProperty LongPressCommandParameterProperty = builder.Create<object>(it => it.LongPressCommandParameter).WithDefaultValue(null).AsProperty();
        public static readonly BindableProperty RemoveIconClickedCommandProperty = builder.Create<ICommand>(it => it.RemoveIconClickedCommand).WithDefaultValue(null).AsProperty();
        public static readonly BindableProperty RemoveIconClickedCommandParameterProperty = builder.Create<object>(it => it.RemoveIconClickedCommandParameter).WithDefaultValue(null).AsProperty();
        public static readonly BindableProperty SelectionChangedCommandProperty = builder.Create<ICommand>(it => it.SelectionChangedCommand).WithDefaultValue(null).AsProperty();
        public static readonly BindableProperty SelectionChangedCommandParameterProperty = builder.Create<object>(it => it.SelectionChangedCommandParameter).WithDefaultValue(null).AsProperty();

        /// <summary>
        /// The static constructor runs before the first use of Chip, so the editor handlers are
        /// registered before any chip is created or any of its static members are used.
        /// </summary>
        static Chip() {
            EditorsHandlersRegistrar.Init();
        }
        /// <summary>
        /// An empty static method. Calling it is enough to trigger the static constructor, and so
        /// the handler registration, without creating a Chip.
        /// </summary>
        internal static void Init() { }
        public double BorderThickness {
            get { return (double)GetValue(BorderThicknessProperty); }
            set { SetValue(BorderThicknessProperty, value); }
        }
        public CornerRadius CornerRadius {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }
        public Color TextColor {
            get { return (Color)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }
        public Color BorderColor {
            get { return (Color)GetValue(BorderColorProperty); }
            set { SetValue(BorderColorProperty, value); }
        }
        public Color IconColor {
            get { return (Color)GetValue(IconColorProperty); }
            set { SetValue(IconColorProperty, value); }
        }
        public Color CheckIconColor {
            get { return (Color)GetValue(CheckIconColorProperty); }
            set { SetValue(CheckIconColorProperty, value); }
        }
        public Color RemoveIconColor {
            get { return (Color)GetValue(RemoveIconColorProperty); }
            set { SetValue(RemoveIconColorProperty, value); }
        }
        public Color DisabledBackgroundColor {
            get { return (Color)GetValue(DisabledBackgroundColorProperty); }
            set { SetValue(DisabledBackgroundColorProperty, value); }
        }
        public Color DisabledTextColor {
            get { return (Color)GetValue(DisabledTextColorProperty); }
            set { SetValue(DisabledTextColorProperty, value); }
        }
        public Color DisabledBorderColor {
            get { return (Color)GetValue(DisabledBorderColorProperty); }
            set { SetValue(DisabledBorderColorProperty, value); }
        }
        public Color DisabledIconColor {
            get { return (Color)GetValue(DisabledIconColorProperty); }
            set { SetValue(DisabledIconColorProperty, value); }
        }
        public Color DisabledCheckIconColor {
            get { return (Color)GetValue(DisabledCheckIconColorProperty); }
            set { SetValue(DisabledCheckIconColorProperty, value); }
        }
        public Color DisabledRemoveIconColor {
            get { return (Color)GetValue(DisabledRemoveIconColorProperty); }
            set { SetValue(DisabledRemoveIconColorProperty, value); }
        }
        public Color PressedBackgroundColor {
            get { return (Color)GetValue(PressedBackgroundColorProperty); }
            set { SetValue(PressedBackgroundColorProperty, value); }
        }
        public Color PressedTextColor {
            get { return (Color)GetValue(PressedTextColorProperty); }
            set { SetValue(PressedTextColorProperty, value); }
        }
        public Color PressedBorderColor {
            get { return (Color)GetValue(PressedBorderColorProperty); }
            set { SetValue(PressedBorderColorProperty, value); }
        }
        public Color PressedIconColor {
            get { return (Color)GetValue(PressedIconColorProperty); }
            set { SetValue(PressedIconColorProperty, value); }
        }
        public Color PressedCheckIconColor {
            get { return (Color)GetValue(PressedCheckIconColorProperty); }
            set { SetValue(PressedCheckIconColorProperty, value); }
        }
        public Color PressedRemoveIconColor {
            get { return (Color)GetValue(PressedRemoveIconColorProperty); }
            set { SetValue(PressedRemoveIconColorProperty, value); }
        }
        public Color SelectedBackgroundColor {
            get { return (Color)GetValue(SelectedBackgroundColorProperty); }
            set { SetValue(SelectedBackgroundColorProperty, value); }
        }
        public Color SelectedTextColor {
            get { return (Color)GetValue(SelectedTextColorProperty); }
            set { SetValue(SelectedTextColorProperty, value); }
        }
        public Color SelectedBorderColor {
            get { return (Color)GetValue(SelectedBorderColorProperty); }
            set { SetValue(SelectedBorderColorProperty, value); }
        }
        public Color SelectedIconColor {
            get { return (Color)GetValue(SelectedIconColorProperty); }
            set { SetValue(SelectedIconColorProperty, value); }
        }
        public Color SelectedRemoveIconColor {
            get { return (Color)GetValue(SelectedRemoveIconColorProperty); }
            set { SetValue(SelectedRemoveIconColorProperty, value); }
        }
        public Color SelectedDisabledBackgroundColor {
            get { return (Color)GetValue(SelectedDisabledBackgroundColorProperty); }
            set { SetValue(SelectedDisabledBackgroundColorProperty, value); }
        }
        public Color SelectedDisabledTextColor {
            get { return (Color)GetValue(SelectedDisabledTextColorProperty); }
            set { SetValue(SelectedDisabledTextColorProperty, value); }
        }
        public Color SelectedDisabledBorderColor {
            get { return (Color)GetValue(SelectedDisabledBorderColorProperty); }
            set { SetValue(SelectedDisabledBorderColorProperty, value); }
        }
        public Color SelectedDisabledIconColor {
            get { return (Color)GetValue(SelectedDisabledIconColorProperty); }
            set { SetValue(SelectedDisabledIconColorProperty, value); }
        }
        public Color SelectedDisabledRemoveIconColor {
            get { return (Color)GetValue(SelectedDisabledRemoveIconColorProperty); }
            set { SetValue(SelectedDisabledRemoveIconColorProperty, value); }
        }
        public string FontFamily {
            get { return (string)GetValue(FontFamilyProperty); }
            set { SetValue(FontFamilyProperty, value); }
        }
        /// <summary>
        /// The FontSizeConverter attribute lets XAML give FontSize as a named size as well as a
        /// number.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(FontSizeConverter))]
        public double FontSize {
            get { return (double)GetValue(FontSizeProperty); }
            set { SetValue(FontSizeProperty, value); }
        }
        public FontAttributes FontAttributes {
            get { return (FontAttributes)GetValue(FontAttributesProperty); }
            set { SetValue(FontAttributesProperty, value); }
        }
        public bool UseRippleEffect {
            get { return (bool)GetValue(UseRippleEffectProperty); }
            set { SetValue(UseRippleEffectProperty, value); }
        }
        public Thickness Padding {
            get { return (Thickness)GetValue(PaddingProperty); }
            set { SetValue(PaddingProperty, value); }
        }
        public string Text {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
        public DataTemplate ContentTemplate {
            get { return (DataTemplate)GetValue(ContentTemplateProperty); }
            set { SetValue(ContentTemplateProperty, value); }
        }
        public double IconIndent {
            get { return (double)GetValue(IconIndentProperty); }
            set { SetValue(IconIndentProperty, value); }
        }
        public ImageSource Icon {
            get { return (ImageSource)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }
        public ImageSource RemoveIcon {
            get { return (ImageSource)GetValue(RemoveIconProperty); }
            set { SetValue(RemoveIconProperty, value); }
        }
        public ImageSource CheckIcon {
            get { return (ImageSource)GetValue(CheckIconProperty); }
            set { SetValue(CheckIconProperty, value); }
        }
        public Size IconSize {
            get { return (Size)GetValue(IconSizeProperty); }
            set { SetValue(IconSizeProperty, value); }
        }
        /// <summary>
        /// Setting IsSelected to a new value triggers SelectionChanged and SelectionChangedCommand
        /// through the property's change callback.
        /// </summary>
        public bool IsSelected {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }
        public bool IsIconVisible {
            get { return (bool)GetValue(IsIconVisibleProperty); }
            set { SetValue(IsIconVisibleProperty, value); }
        }
        public bool IsRemoveIconVisible {
            get { return (bool)GetValue(IsRemoveIconVisibleProperty); }
            set { SetValue(IsRemoveIconVisibleProperty, value); }
        }
        public bool IsCheckIconVisible {
            get { return (bool)GetValue(IsCheckIconVisibleProperty); }
            set { SetValue(IsCheckIconVisibleProperty, value); }
        }
        public bool RoundedIcon {
            get { return (bool)GetValue(RoundedIconProperty); }
            set { SetValue(RoundedIconProperty, value); }
        }

        internal TextAlignment VerticalContentAlignment {
            get { return (TextAlignment)GetValue(VerticalContentAlignmentProperty); }
            set { SetValue(VerticalContentAlignmentProperty, value); }
        }
        internal TextAlignment HorizontalContentAlignment {
            get { return (TextAlignment)GetValue(HorizontalContentAlignmentProperty); }
            set { SetValue(HorizontalContentAlignmentProperty, value); }
        }

        /// <summary>
        /// While this command is non-null, IsEnabled follows its CanExecute result. A value set
        /// directly on IsEnabled is overwritten on the next CanExecuteChanged or
        /// TapCommandParameter change.
        /// </summary>
        public ICommand TapCommand {
            get { return (ICommand)GetValue(TapCommandProperty); }
            set { SetValue(TapCommandProperty, value); }
        }
        public object TapCommandParameter {
            get { return GetValue(TapCommandParameterProperty); }
            set { SetValue(TapCommandParameterProperty, value); }
        }
        public ICommand DoubleTapCommand {
            get { return (ICommand)GetValue(DoubleTapCommandProperty); }
            set { SetValue(DoubleTapCommandProperty, value); }
        }
        public object DoubleTapCommandParameter {
            get { return GetValue(DoubleTapCommandParameterProperty); }
            set { SetValue(DoubleTapCommandParameterProperty, value); }
        }
        public ICommand LongPressCommand {
            get { return (ICommand)GetValue(LongPressCommandProperty); }
            set { SetValue(LongPressCommandProperty, value); }
        }
        public object LongPressCommandParameter {
            get { return GetValue(LongPressCommandParameterProperty); }
            set { SetValue(LongPressCommandParameterProperty, value); }
        }
        public ICommand RemoveIconClickedCommand {
            get { return (ICommand)GetValue(RemoveIconClickedCommandProperty); }
            set { SetValue(RemoveIconClickedCommandProperty, value); }
        }
        public object RemoveIconClickedCommandParameter {
            get { return GetValue(RemoveIconClickedCommandParameterProperty); }
            set { SetValue(RemoveIconClickedCommandParameterProperty, value); }
        }
        public ICommand SelectionChangedCommand {
            get { return (ICommand)GetValue(SelectionChangedCommandProperty); }
            set { SetValue(SelectionChangedCommandProperty, value); }
        }
        public object SelectionChangedCommandParameter {
            get { return GetValue(SelectionChangedCommandParameterProperty); }
            set { SetValue(SelectionChangedCommandParameterProperty, value); }
        }
        /// <summary>
        /// Tap, LongPress and DoubleTap receive HandledEventArgs. Whatever a handler sets on
        /// Handled is returned by the matching Raise method to its caller.
        /// </summary>
        public event HandledEventHandler Tap;
        public event HandledEventHandler LongPress;
        public event HandledEventHandler DoubleTap;
        /// <summary>
        /// These are declared as plain EventHandler. Even so, RaiseSelectionChanged and
        /// RaiseRemoveIconClicked pass a HandledEventArgs, and the Handled flag they return can
        /// only be set by a handler that casts the args.
        /// </summary>
        public event System.EventHandler SelectionChanged;
        public event System.EventHandler RemoveIconClicked;

        public Chip()
            : base() {
            // The appearance object is created once per chip, receives this chip as its owner, and
            // is never replaced afterwards.
            ActualAppearance = new ChipActualAppearance(this);
        }
        public ChipActualAppearance ActualAppearance { get; }
        /// <summary>
        /// Detaching the old source first stops a replaced ImageSource from raising
        /// IconPropertyChanged for an icon the chip no longer shows. A null old or new value skips
        /// that half of the rewiring.
        /// </summary>
        void OnIconChanged(ImageSource oldSource, ImageSource newSource, PropertyChangedEventHandler propertyChangedHandler) {
            if (oldSource != null)
                oldSource.PropertyChanged -= propertyChangedHandler;
            if (newSource != null) {
                newSource.PropertyChanged += propertyChangedHandler;
                // The new source gets the chip's current BindingContext, so bindings declared on
                // the ImageSource resolve against the same context as the chip.
                SetInheritedContext(newSource);
            }
        }
        /// <summary>
        /// This is a no-op for null. Otherwise it calls the MAUI inherited-binding-context setter
        /// through MauiReflection, supplying this chip's BindingContext as the inherited value.
        /// </summary>
        protected void SetInheritedContext(BindableObject bindableObject) {
            if (bindableObject != null)
                MauiReflection.BindableObject.SetInheritedBindingContext(bindableObject, this.BindingContext);
        }
        /// <summary>
        /// The three handlers below differ only in the IconType they attach. Each one forwards the
        /// changed property name unchanged, so a listener can tell which icon changed and which
        /// property on it changed.
        /// </summary>
        void OnIconPropertyChanged(object sender, PropertyChangedEventArgs e) {
            RaiseIconSourcePropertyChanged(IconType.Icon, e.PropertyName);
        }
        void OnRemoveIconPropertyChanged(object sender, PropertyChangedEventArgs e) {
            RaiseIconSourcePropertyChanged(IconType.Remove, e.PropertyName);
        }
        void OnCheckIconPropertyChanged(object sender, PropertyChangedEventArgs e) {
            RaiseIconSourcePropertyChanged(IconType.Check, e.PropertyName);
        }
        /// <summary>
        /// The unsubscribe step must come first. If it did not, a replaced command firing
        /// CanExecuteChanged would still toggle this chip's IsEnabled.
        /// </summary>
        void OnTapCommandChanged(ICommand oldCommand, ICommand newCommand) {
            if (oldCommand != null)
                oldCommand.CanExecuteChanged -= OnTapCommandCanExecuteChanged;
            if (newCommand == null) {
                // With no command, IsEnabled is reset to true through the renderer-style setter,
                // so a chip disabled by an earlier command becomes enabled again.
                MauiReflection.Element.SetValueFromRenderer(this, IsEnabledProperty, true);
                return;
            }
            // After subscribing, the handler is called once immediately, so IsEnabled reflects the
            // new command's current CanExecute without waiting for its first change notification.
            newCommand.CanExecuteChanged += OnTapCommandCanExecuteChanged;
            OnTapCommandCanExecuteChanged(this, EventArgs.Empty);
        }
        /// <summary>
        /// The sender and arguments are ignored, so any caller can use this to refresh the state.
        /// If TapCommand is null nothing happens; otherwise IsEnabled becomes
        /// CanExecute(TapCommandParameter).
        /// </summary>
        void OnTapCommandCanExecuteChanged(object sender, EventArgs e) {
            if (TapCommand != null)
                this.SetValue(IsEnabledProperty, TapCommand.CanExecute(TapCommandParameter));
        }
        /// <summary>
        /// Identifies which of the three icon properties a forwarded change came from.
        /// </summary>
        internal enum IconType {
            Icon,
            Remove,
            Check
        }
        /// <summary>
        /// An internal channel for changes inside the icon ImageSource objects. Outside code sees
        /// only the Icon, RemoveIcon and CheckIcon properties themselves.
        /// </summary>
        internal event EventHandler<IconPropertyChangedEventArgs<IconType>> IconPropertyChanged;
        internal void RaiseIconSourcePropertyChanged(IconType iconType, string propertyName) {
            IconPropertyChanged?.Invoke(this, new IconPropertyChangedEventArgs<IconType>(iconType, propertyName));
        }
        /// <summary>
        /// Both a null command and a command whose CanExecute returns false for this parameter are
        /// skipped silently. No exception is thrown and nothing is reported.
        /// </summary>
        protected void ExecuteCommand(ICommand command, object parameter) {
            if (command != null && command.CanExecute(parameter)) {
                command.Execute(parameter);
            }
        }
        /// <summary>
        /// The event handlers run before the command. Setting Handled in a handler does not stop
        /// TapCommand from running; the flag is only passed back to the caller.
        /// </summary>
        internal bool RaiseTap() {
            var args = new HandledEventArgs();
            Tap?.Invoke(this, args);
            ExecuteCommand(TapCommand, TapCommandParameter);
            return args.Handled;
        }
        /// <summary>
        /// This follows the same order as RaiseTap: the LongPress event, then LongPressCommand
        /// guarded by CanExecute, then the Handled flag.
        /// </summary>
        internal bool RaiseLongPress() {
            var args = new HandledEventArgs();
            LongPress?.Invoke(this, args);
            ExecuteCommand(LongPressCommand, LongPressCommandParameter);
            return args.Handled;
        }
        /// <summary>
        /// This follows the same pattern for double taps. The command's CanExecute is checked at
        /// the moment of the gesture, because no CanExecuteChanged subscription exists for it.
        /// </summary>
        internal bool RaiseDoubleTap() {
            var args = new HandledEventArgs();
            DoubleTap?.Invoke(this, args);
            ExecuteCommand(DoubleTapCommand, DoubleTapCommandParameter);
            return args.Handled;
        }
        /// <summary>
        /// This is called from the IsSelected change callback as well as from outside. Because the
        /// property system calls WhenChanged callbacks on changes, setting the same value twice
        /// should not raise it twice.
        /// </summary>
        internal bool RaiseSelectionChanged() {
            var args = new HandledEventArgs();
            SelectionChanged?.Invoke(this, args);
            ExecuteCommand(SelectionChangedCommand, SelectionChangedCommandParameter);
            return args.Handled;
        }
        /// <summary>
        /// This raises the remove-icon notification only. Nothing in this method removes the chip
        /// or clears any property, so any removal must be done by the event handler or the command.
        /// </summary>
        internal bool RaiseRemoveIconClicked() {
            var args = new HandledEventArgs();
            RemoveIconClicked?.Invoke(this, args);
            ExecuteCommand(RemoveIconClickedCommand, RemoveIconClickedCommandParameter);
            return args.Handled;
        }

        /// <summary>
        /// A private backing event, exposed only through the explicit
        /// IDXViewController.InvalidateView implementation below. Listeners must subscribe through
        /// the interface.
        /// </summary>
        event EventHandler<DXViewInvalidateEventArgs> invalidateView;
        event EventHandler<DXViewInvalidateEventArgs> IDXViewController.InvalidateView {
            add { invalidateView += value; }
            remove { invalidateView -= value; }
        }
        /// <summary>
        /// ActualAppearance calls this through IAppearanceOwner. The call is turned into an
        /// InvalidateView notification that keeps the isThemeChanged flag, so listeners can tell a
        /// theme switch from a normal appearance change.
        /// </summary>
        void IAppearanceOwner.OnAppearanceChanged(bool isThemeChanged) {
            invalidateView?.Invoke(this, new DXViewInvalidateEventArgs(isThemeChanged));
        }
        /// <summary>
        /// Exposes the view's own IsLoaded state to the appearance owner interface without adding
        /// any logic of its own.
        /// </summary>
        bool IAppearanceOwner.IsLoaded { get { return base.IsLoaded; } }
    }
}
