/*
 * Defines a MAUI button control whose appearance, text, icon, optional custom content and command
 * binding are all bindable properties. A static constructor registers every property through one
 * registrar and registers the platform handler. The handler reports press, release and click
 * through IButtonController. Those calls update the read-only IsPressed state, which switches the
 * visual state, run the bound Command when it allows, and raise the public events. Command and
 * CommandParameter changes keep IsEnabled in step with CanExecute. Icon property changes and
 * appearance changes are forwarded to listeners as events.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using DevExpress.Maui.Controls.Internal;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Controls {
    /// <summary>
    /// A child view written directly inside the button in XAML is assigned to Content.
    /// </summary>
    [ContentProperty(nameof(Content))]
    public class SimpleButton : View, IButtonController, IDXViewController, IAppearanceOwner, IVisualTreeElement {
        /// <summary>
        /// Shared registrar for all bindable properties of this type; it only needs to exist while
        /// the static constructor runs.
        /// </summary>
        static readonly BindableRegistrar<SimpleButton> builder;
        /// <summary>
        /// Empty on purpose: calling any static member forces the static constructor to run, so
        /// calling Init is enough to register the properties and the handler.
        /// </summary>
        internal static void Init() { }

        /// <summary>
        /// The key is what permits writing IsPressed; public code gets only the read-only
        /// IsPressedProperty taken from it.
        /// </summary>
        public static readonly BindablePropertyKey IsPressedPropertyKey;
        public static readonly BindableProperty IsPressedProperty;
        public static readonly BindableProperty TextProperty;
        public static readonly BindableProperty IconProperty;
        public static readonly BindableProperty ContentProperty;

        public static readonly BindableProperty CornerModeProperty;
        public static readonly BindableProperty PressedBackgroundColorProperty;
        public static readonly BindableProperty DisabledBackgroundColorProperty;

        public static readonly BindableProperty TextColorProperty;
        public static readonly BindableProperty PressedTextColorProperty;
        public static readonly BindableProperty DisabledTextColorProperty;

        public static readonly BindableProperty IconColorProperty;
        public static readonly BindableProperty PressedIconColorProperty;
        public static readonly BindableProperty DisabledIconColorProperty;

        public static readonly BindableProperty BorderColorProperty;
        public static readonly BindableProperty PressedBorderColorProperty;
        public static readonly BindableProperty DisabledBorderColorProperty;

        public static readonly BindableProperty CornerRadiusProperty;
        public static readonly BindableProperty BorderThicknessProperty;
        public static readonly BindableProperty PaddingProperty;
        public static readonly BindableProperty IconVisibleProperty;
        public static readonly BindableProperty IconIndentProperty;
        public static readonly BindableProperty IconHorizontalPositionProperty;

        public static readonly BindableProperty CommandProperty;
        public static readonly BindableProperty CommandParameterProperty;

        public static readonly BindableProperty FontAttributesProperty;
        public static readonly BindableProperty FontFamilyProperty;
        public static readonly BindableProperty FontSizeProperty;

        public static readonly BindableProperty VerticalContentAlignmentProperty;
        public static readonly BindableProperty HorizontalContentAlignmentProperty;

        public static readonly BindableProperty ShowShadowProperty;
        public static readonly BindableProperty UseRippleEffectProperty;

        /// <summary>
        /// Tracks the Content child so GetVisualChildren can report it; it is updated in
        /// OnContentChanged.
        /// </summary>
        readonly HotReloadHelper hotReloadHelper;

        /// <summary>
        /// Fields are assigned in declaration order, so each BindableProperty exists before any
        /// instance can read or set it.
        /// </summary>
        static SimpleButton() {
            builder = BindableRegistrar.New<SimpleButton>();
            // Every change of IsPressed recomputes the visual state, so pressing and releasing
            // move the button in and out of the "Pressed" state.
            IsPressedPropertyKey = builder.Create<bool>(it => it.IsPressed).WithDefaultValue(false).WhenChanged(it => it.OnIsPressedChanged()).AsReadOnlyProperty();
            IsPressedProperty = IsPressedPropertyKey.BindableProperty;
            TextProperty = builder.Create<string>(it => it.Text).WithDefaultValue((string)null).AsProperty();
            // The old and new sources are both passed so the PropertyChanged subscription can move
            // from the previous ImageSource to the new one.
            IconProperty = builder.Create<ImageSource>(it => it.Icon).WithDefaultValue((ImageSource)null).WhenChanged((e, o, n) => e.OnIconChanged(o, n)).AsProperty();
            ContentProperty = builder.Create<View>(it => it.Content).WithDefaultValue((View)null).WhenChanged((s, o, n) => s.OnContentChanged(o, n)).AsProperty();
            CornerModeProperty = builder.Create<CornerMode>(it => it.CornerMode).WithDefaultValue(default(CornerMode)).AsProperty();
            PressedBackgroundColorProperty = builder.Create<Color>(it => it.PressedBackgroundColor).WithDefaultValue(DXColor.Default).AsProperty();
            DisabledBackgroundColorProperty = builder.Create<Color>(it => it.DisabledBackgroundColor).WithDefaultValue(DXColor.Default).AsProperty();
            TextColorProperty = builder.Create<Color>(it => it.TextColor).WithDefaultValue(DXColor.Default).AsProperty();
            PressedTextColorProperty = builder.Create<Color>(it => it.PressedTextColor).WithDefaultValue(DXColor.Default).AsProperty();
            DisabledTextColorProperty = builder.Create<Color>(it => it.DisabledTextColor).WithDefaultValue(DXColor.Default).AsProperty();
            // Unlike the other colors, IconColor does not default to DXColor.Default; its default
            // is a Color built from float.NaN.
            IconColorProperty = builder.Create<Color>(it => it.IconColor).WithDefaultValue(new Color(float.NaN)).AsProperty();
            PressedIconColorProperty = builder.Create<Color>(it => it.PressedIconColor).WithDefaultValue(DXColor.Default).AsProperty();
            DisabledIconColorProperty = builder.Create<Color>(it => it.DisabledIconColor).WithDefaultValue(DXColor.Default).AsProperty();
            BorderColorProperty = builder.Create<Color>(it => it.BorderColor).WithDefaultValue(DXColor.Default).AsProperty();
            PressedBorderColorProperty = builder.Create<Color>(it => it.PressedBorderColor).WithDefaultValue(DXColor.Default).AsProperty();
            DisabledBorderColorProperty = builder.Create<Color>(it => it.DisabledBorderColor).WithDefaultValue(DXColor.Default).AsProperty();
            CornerRadiusProperty = builder.Create<CornerRadius>(it => it.CornerRadius).WithDefaultValue(default(CornerRadius)).AsProperty();
            BorderThicknessProperty = builder.Create<double>(it => it.BorderThickness).WithDefaultValue(0d).AsProperty();
            PaddingProperty = builder.Create<Thickness>(it => it.Padding).WithDefaultValue(new Thickness(0)).AsProperty();
            IconVisibleProperty = builder.Create<bool>(it => it.IconVisible).WithDefaultValue(true).AsProperty();
            IconIndentProperty = builder.Create<double>(it => it.IconIndent).WithDefaultValue(0d).AsProperty();
            IconHorizontalPositionProperty = builder.Create<IconHorizontalPosition>(it => it.IconHorizontalPosition).WithDefaultValue(IconHorizontalPosition.Left).AsProperty();
            // WhenChanging runs while the old command is still the value, so its CanExecuteChanged
            // handler is detached; WhenChanged then attaches to the new one.
            CommandProperty = builder.Create<ICommand>(it => it.Command).WithDefaultValue((ICommand)null).WhenChanged(it => it.OnCommandChanged()).WhenChanging(it => it.OnCommandChanging()).AsProperty();
            // Changing the parameter re-runs CanExecute with the new value, because the same
            // command may be enabled for one parameter and disabled for another.
            CommandParameterProperty = builder.Create<object>(it => it.CommandParameter).WithDefaultValue((object)null).WhenChanged(it => it.OnCommandCanExecuteChanged(it, EventArgs.Empty)).AsProperty();
            FontAttributesProperty = builder.Create<FontAttributes>(it => it.FontAttributes).WithDefaultValue(FontAttributes.None).AsProperty();
            FontFamilyProperty = builder.Create<string>(it => it.FontFamily).WithDefaultValue((string)null).AsProperty();
            FontSizeProperty = builder.Create<double>(it => it.FontSize).WithDefaultValue(double.MinValue).AsProperty();
            VerticalContentAlignmentProperty = builder.Create<TextAlignment>(it => it.VerticalContentAlignment).WithDefaultValue(TextAlignment.Center).AsProperty();
            HorizontalContentAlignmentProperty = builder.Create<TextAlignment>(it => it.HorizontalContentAlignment).WithDefaultValue(TextAlignment.Center).AsProperty();
            ShowShadowProperty = builder.Create<bool>(it => it.ShowShadow).WithDefaultValue(false).AsProperty();
            UseRippleEffectProperty = builder.Create<bool>(it => it.UseRippleEffect).WithDefaultValue(true).AsProperty();
            // TryAddHandler suggests a repeated registration is not added a second time.
            DevExpressHandlers.TryAddHandler<SimpleButton, SimpleButtonHandler>();
        }
        /// <summary>
        /// Instance setup builds the appearance wrapper for this button and the helper that tracks
        /// the Content child.
        /// </summary>
        public SimpleButton() {
            ActualAppearance = new SimpleButtonActualAppearance(this);
            hotReloadHelper = new HotReloadHelper(this);
        }

        /// <summary>
        /// Created once in the constructor and never replaced, so it is safe to hold a reference to
        /// it.
        /// </summary>
        public SimpleButtonActualAppearance ActualAppearance { get; }
        public string Text {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }
        public View Content {
            get => (View)GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }
        public CornerMode CornerMode {
            get => (CornerMode)GetValue(CornerModeProperty);
            set => SetValue(CornerModeProperty, value);
        }
        public Color PressedBackgroundColor {
            get => (Color)GetValue(PressedBackgroundColorProperty);
            set => SetValue(PressedBackgroundColorProperty, value);
        }
        public Color DisabledBackgroundColor {
            get => (Color)GetValue(DisabledBackgroundColorProperty);
            set => SetValue(DisabledBackgroundColorProperty, value);
        }
        public Color TextColor {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }
        public Color PressedTextColor {
            get => (Color)GetValue(PressedTextColorProperty);
            set => SetValue(PressedTextColorProperty, value);
        }
        public Color DisabledTextColor {
            get => (Color)GetValue(DisabledTextColorProperty);
            set => SetValue(DisabledTextColorProperty, value);
        }
        public Color BorderColor {
            get => (Color)GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }
        public Color PressedBorderColor {
            get => (Color)GetValue(PressedBorderColorProperty);
            set => SetValue(PressedBorderColorProperty, value);
        }
        public Color DisabledBorderColor {
            get => (Color)GetValue(DisabledBorderColorProperty);
            set => SetValue(DisabledBorderColorProperty, value);
        }
        public CornerRadius CornerRadius {
            get => (CornerRadius)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }
        public double BorderThickness {
            get => (double)GetValue(BorderThicknessProperty);
            set => SetValue(BorderThicknessProperty, value);
        }
        public Thickness Padding {
            get => (Thickness)GetValue(PaddingProperty);
            set => SetValue(PaddingProperty, value);
        }
        public ImageSource Icon {
            get => (ImageSource)GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }
        public Color IconColor {
            get => (Color)GetValue(IconColorProperty);
            set => SetValue(IconColorProperty, value);
        }
        public Color PressedIconColor {
            get => (Color)GetValue(PressedIconColorProperty);
            set => SetValue(PressedIconColorProperty, value);
        }
        public Color DisabledIconColor {
            get => (Color)GetValue(DisabledIconColorProperty);
            set => SetValue(DisabledIconColorProperty, value);
        }
        public double IconIndent {
            get => (double)GetValue(IconIndentProperty);
            set => SetValue(IconIndentProperty, value);
        }
        public IconHorizontalPosition IconHorizontalPosition {
            get => (IconHorizontalPosition)GetValue(IconHorizontalPositionProperty);
            set => SetValue(IconHorizontalPositionProperty, value);
        }
        public bool IconVisible {
            get => (bool)GetValue(IconVisibleProperty);
            set => SetValue(IconVisibleProperty, value);
        }
        public ICommand Command {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }
        public object CommandParameter {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }
        public FontAttributes FontAttributes {
            get => (FontAttributes)GetValue(FontAttributesProperty);
            set => SetValue(FontAttributesProperty, value);
        }
        public string FontFamily {
            get => (string)GetValue(FontFamilyProperty);
            set => SetValue(FontFamilyProperty, value);
        }
        [System.ComponentModel.TypeConverter(typeof(FontSizeConverter))]
        public double FontSize {
            get => (double)GetValue(FontSizeProperty);
            set => SetValue(FontSizeProperty, value);
        }
        public bool ShowShadow {
            get => (bool)GetValue(ShowShadowProperty);
            set => SetValue(ShowShadowProperty, value);
        }
        public bool UseRippleEffect {
            get => (bool)GetValue(UseRippleEffectProperty);
            set => SetValue(UseRippleEffectProperty, value);
        }
        public bool IsPressed {
            get => (bool)GetValue(IsPressedProperty);
            // Only the press and release callbacks below change this value, through the key.
            private set => SetValue(IsPressedPropertyKey, value);
        }
        public TextAlignment VerticalContentAlignment {
            get => (TextAlignment)GetValue(VerticalContentAlignmentProperty);
            set => SetValue(VerticalContentAlignmentProperty, value);
        }
        public TextAlignment HorizontalContentAlignment {
            get => (TextAlignment)GetValue(HorizontalContentAlignmentProperty);
            set => SetValue(HorizontalContentAlignmentProperty, value);
        }
        public event EventHandler Pressed;
        public event EventHandler Released;
        public event EventHandler Clicked;
        /// <summary>
        /// Internal listeners use this to learn that a property of the current Icon source changed,
        /// without subscribing to each ImageSource themselves.
        /// </summary>
        internal event System.ComponentModel.PropertyChangedEventHandler IconPropertyChanged;
        /// <summary>
        /// Keeps the hot-reload helper's child list in sync when Content is replaced or cleared.
        /// </summary>
        protected virtual void OnContentChanged(View oldView, View newView) {
            hotReloadHelper.OnChildChanged(oldView, newView);
        }
        /// <summary>
        /// Content and Icon are not in the regular parent chain, so they are given this button's
        /// BindingContext by hand each time it changes.
        /// </summary>
        protected override void OnBindingContextChanged() {
            base.OnBindingContextChanged();
            SetInheritedContext(Content);
            SetInheritedContext(Icon);
        }
        /// <summary>
        /// The pressed state wins only while the button is enabled; a disabled button that is still
        /// pressed falls through to the base states.
        /// </summary>
        protected override void ChangeVisualState() {
            if (IsEnabled && IsPressed) {
                VisualStateManager.GoToState(this, "Pressed");
                return;
            }
            base.ChangeVisualState();
        }
        /// <summary>
        /// Detaching from the old source comes first, so a replaced ImageSource no longer forwards
        /// changes; the new source also receives the current BindingContext.
        /// </summary>
        protected void OnIconChanged(ImageSource oldSource, ImageSource newSource) {
            if (oldSource != null)
                oldSource.PropertyChanged -= OnIconPropertyChanged;
            if (newSource != null) {
                newSource.PropertyChanged += OnIconPropertyChanged;
                SetInheritedContext(newSource);
            }
        }
        /// <summary>
        /// A null value is skipped, so clearing Content or Icon never reaches the reflection call.
        /// </summary>
        protected void SetInheritedContext(BindableObject bindableObject) {
            if (bindableObject != null)
                MauiReflection.BindableObject.SetInheritedBindingContext(bindableObject, BindingContext);
        }
        internal void RaiseIconSourcePropertyChanged(string propertyName) {
            IconPropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Forwards only the property name from the ImageSource; the sender becomes this button.
        /// </summary>
        void OnIconPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            RaiseIconSourcePropertyChanged(e.PropertyName);
        }
        /// <summary>
        /// Runs for every IsPressed change, true or false.
        /// </summary>
        void OnIsPressedChanged() {
            ChangeVisualState();
        }
        /// <summary>
        /// With no command, the button is forced back to enabled, so a button disabled by a
        /// previous command does not stay disabled; otherwise the first CanExecute check runs at
        /// once.
        /// </summary>
        void OnCommandChanged() {
            if (Command == null) {
                MauiReflection.Element.SetValueFromRenderer(this, IsEnabledProperty, true);
                return;
            }
            Command.CanExecuteChanged += OnCommandCanExecuteChanged;
            OnCommandCanExecuteChanged(null, EventArgs.Empty);
        }
        /// <summary>
        /// Paired with OnCommandChanged so that at most the current command holds a handler
        /// pointing back to this button.
        /// </summary>
        void OnCommandChanging() {
            if (Command != null)
                Command.CanExecuteChanged -= OnCommandCanExecuteChanged;
        }

        /// <summary>
        /// Sets IsEnabled from CanExecute with the current CommandParameter. For example, if
        /// CanExecute returns false, IsEnabled becomes false and later clicks are ignored. With no
        /// command, the method leaves IsEnabled unchanged.
        /// </summary>
        void OnCommandCanExecuteChanged(object sender, EventArgs e) {
            if (Command != null)
                SetValue(IsEnabledProperty, Command.CanExecute(CommandParameter));
        }

        /// <summary>
        /// Does nothing while the button is disabled, including when a command's CanExecute has
        /// disabled it.
        /// </summary>
        void IButtonController.SendClicked() {
            if(!IsEnabled) return;
            // If there is no command, the expression is false and nothing runs. The command is
            // checked again right before it runs, since CanExecute may have changed after
            // IsEnabled was last updated.
            if (Command?.CanExecute(CommandParameter) ?? false)
                Command?.Execute(CommandParameter);
            // Clicked is raised even if no command ran, so event handlers work with or without a
            // Command.
            RaiseClicked();
        }

        /// <summary>
        /// Sets IsPressed before raising Pressed, so handlers already see the pressed state and the
        /// "Pressed" visual state.
        /// </summary>
        void IButtonController.SendPressed() {
            if (!IsEnabled) return;
            IsPressed = true;
            RaisePressed();
        }

        /// <summary>
        /// Also ignored while disabled, so a release that arrives after the button became disabled
        /// leaves IsPressed true until a later enabled release.
        /// </summary>
        void IButtonController.SendReleased() {
            if (!IsEnabled) return;
            IsPressed = false;
            RaiseReleased();
        }


        void RaiseClicked() {
            Clicked?.Invoke(this, EventArgs.Empty);
        }
        void RaisePressed() {
            Pressed?.Invoke(this, EventArgs.Empty);
        }
        void RaiseReleased() {
            Released?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Private backing field for the explicit IDXViewController event, so the event is
        /// reachable only through that interface.
        /// </summary>
        event EventHandler<DXViewInvalidateEventArgs> invalidateView;
        event EventHandler<DXViewInvalidateEventArgs> IDXViewController.InvalidateView {
            add {
                invalidateView += value;
            }
            remove {
                invalidateView -= value;
            }
        }
        /// <summary>
        /// Asks the view to redraw when the appearance changes; the flag tells listeners whether a
        /// theme change caused it.
        /// </summary>
        void IAppearanceOwner.OnAppearanceChanged(bool isThemeChanged) {
            invalidateView?.Invoke(this, new DXViewInvalidateEventArgs(isThemeChanged));
        }
        /// <summary>
        /// The visual tree sees the children tracked by the hot-reload helper, which come from
        /// Content, not from a layout's child list.
        /// </summary>
        IReadOnlyList<IVisualTreeElement> IVisualTreeElement.GetVisualChildren() {
            return hotReloadHelper.GetVisualChildren();
        }
        /// <summary>
        /// Exposes the element's own IsLoaded value to the appearance owner contract without
        /// changing it.
        /// </summary>
        bool IAppearanceOwner.IsLoaded { get => IsLoaded; }
    }
}
