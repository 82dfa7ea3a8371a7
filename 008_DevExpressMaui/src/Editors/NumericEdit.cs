/*
 * A numeric spin editor that keeps its working value and rules in a NumericEditManager and mirrors
 * them through bindable properties. The constructor copies the current property values into the
 * manager, then listens for the manager's value changes and for focus changes. When the manager's
 * value changes, it is written back to Value, after which the ValueChanged event and
 * ValueChangedCommand run. Clicks on the up and down icons raise their events and run their
 * commands, then step the manager's value unless a handler marked the click handled. Focus and
 * ValidateOnTextInput together decide whether the manager may validate input.
 */
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Editors.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Graphics;
using Color = Microsoft.Maui.Graphics.Color;
using System;
using System.ComponentModel;
using System.Windows.Input;

namespace DevExpress.Maui.Editors {
    public class NumericEdit : EditBase, INumericEditController {
        #region static
        /// <summary>
        /// Shared registrar for the properties that need change callbacks (UpIcon, DownIcon,
        /// ValidateOnTextInput); the other properties are registered through
        /// BindableRegistrar&lt;NumericEdit&gt;.Register directly.
        /// </summary>
        static readonly BindableRegistrar<NumericEdit> builder = BindableRegistrar.New<NumericEdit>();
        /// <summary>
        /// Nullable decimal with a null default and TwoWay default binding, so a value pushed back
        /// from the manager in OnManagerValueChanged reaches a bound source without an explicit
        /// binding mode.
        /// </summary>
        public static readonly BindableProperty ValueProperty = BindableRegistrar<NumericEdit>
           .Register(x => x.Value)
           .WithDefaultValue(null)
           .WithDefaultBinding(BindingMode.TwoWay)
           .AsProperty();

        /// <summary>
        /// Defaults to decimal.MinValue, and MaxValueProperty to decimal.MaxValue, so an
        /// unconfigured editor spans the whole decimal range; both are copied into Manager in the
        /// constructor.
        /// </summary>
        public static readonly BindableProperty MinValueProperty = BindableRegistrar<NumericEdit>
            .Register(x => x.MinValue)
            .WithDefaultValue(decimal.MinValue)
            .AsProperty();

        public static readonly BindableProperty MaxValueProperty = BindableRegistrar<NumericEdit>
            .Register(x => x.MaxValue)
            .WithDefaultValue(decimal.MaxValue)
            .AsProperty();

        /// <summary>
        /// Step size handed to Manager.IncreaseValue and DecreaseValue on icon clicks; with the
        /// default of one, an unhandled up click on 5 asks the manager to step toward 6.
        /// </summary>
        public static readonly BindableProperty StepValueProperty = BindableRegistrar<NumericEdit>
            .Register(x => x.StepValue)
            .WithDefaultValue(decimal.One)
            .AsProperty();

        /// <summary>
        /// Passed unchanged, together with StepValue, to the manager's step methods on each
        /// unhandled icon click.
        /// </summary>
        public static readonly BindableProperty MaxDecimalDigitCountProperty = BindableRegistrar<NumericEdit>
            .Register(x => x.MaxDecimalDigitCount)
            .WithDefaultValue(-1)
            .AsProperty();

        /// <summary>
        /// Default true; its value at construction is copied into Manager.AllowLooping.
        /// </summary>
        public static readonly BindableProperty AllowLoopingProperty = BindableRegistrar<NumericEdit>
            .Register(x => x.AllowLooping)
            .WithDefaultValue(true)
            .AsProperty();

        public static readonly BindableProperty SelectValueOnFocusProperty = BindableRegistrar<NumericEdit>
            .Register(x => x.SelectValueOnFocus)
            .AsProperty();

        public static readonly BindableProperty DisplayFormatProperty = BindableRegistrar<NumericEdit>
            .Register(t => t.DisplayFormat)
            .WithDefaultValue("")
            .AsProperty();

        /// <summary>
        /// Default false; its value at construction is copied into Manager.AllowNullValue.
        /// </summary>
        public static readonly BindableProperty AllowNullValueProperty = BindableRegistrar<NumericEdit>
            .Register(t => t.AllowNullValue)
            .WithDefaultValue(false)
            .AsProperty();

        public static readonly BindableProperty UpDownIconAlignmentProperty = BindableRegistrar<NumericEdit>
            .Register(x => x.UpDownIconAlignment).WithDefaultValue(UpDownIconAlignment.End)
            .AsProperty();

        /// <summary>
        /// A change is routed through OnIconChanged with OnUpIconPropertyChanged as the handler,
        /// which reports a property change inside the image source as an IncValue icon change.
        /// </summary>
        public static readonly BindableProperty UpIconProperty = builder.Create(t => t.UpIcon)
            .WithDefaultValue((ImageSource)null)
            .WhenChanged((e, o, n) => e.OnIconChanged(o, n, e.OnUpIconPropertyChanged))
            .AsProperty();

        /// <summary>
        /// Mirrors UpIconProperty, but OnDownIconPropertyChanged reports changes as a DecValue icon
        /// change.
        /// </summary>
        public static readonly BindableProperty DownIconProperty = builder.Create(t => t.DownIcon)
            .WithDefaultValue((ImageSource)null)
            .WhenChanged((e, o, n) => e.OnIconChanged(o, n, e.OnDownIconPropertyChanged))
            .AsProperty();

        public static readonly BindableProperty IsUpDownIconVisibleProperty = BindableRegistrar<NumericEdit>
            .Register(t => t.IsUpDownIconVisible)
            .WithDefaultValue(false)
            .AsProperty();

        public static readonly BindableProperty DownIconColorProperty = BindableRegistrar<NumericEdit>
            .Register(t => t.DownIconColor)
            .WithDefaultValue(DXColor.NullColor)
            .AsProperty();

        public static readonly BindableProperty UpIconColorProperty = BindableRegistrar<NumericEdit>
            .Register(t => t.UpIconColor)
            .WithDefaultValue(DXColor.NullColor)
            .AsProperty();

        /// <summary>
        /// Run by SendUpIconClicked after the UpIconClicked event, whether or not a handler marked
        /// the click handled.
        /// </summary>
        public static readonly BindableProperty UpIconCommandProperty = BindableRegistrar<NumericEdit>
                .Register(t => t.UpIconCommand)
                .AsProperty();

        public static readonly BindableProperty UpIconCommandParameterProperty = BindableRegistrar<NumericEdit>
                .Register(t => t.UpIconCommandParameter)
                .AsProperty();

        /// <summary>
        /// Run by SendDownIconClicked after the DownIconClicked event, whether or not a handler
        /// marked the click handled.
        /// </summary>
        public static readonly BindableProperty DownIconCommandProperty = BindableRegistrar<NumericEdit>
                .Register(t => t.DownIconCommand)
                .AsProperty();

        public static readonly BindableProperty DownIconCommandParameterProperty = BindableRegistrar<NumericEdit>
                .Register(t => t.DownIconCommandParameter)
                .AsProperty();

        /// <summary>
        /// Run by OnManagerValueChanged right after the ValueChanged event, with
        /// ValueChangedCommandParameter.
        /// </summary>
        public static readonly BindableProperty ValueChangedCommandProperty = BindableRegistrar<NumericEdit>
                .Register(t => t.ValueChangedCommand)
                .AsProperty();

        public static readonly BindableProperty ValueChangedCommandParameterProperty = BindableRegistrar<NumericEdit>
                .Register(t => t.ValueChangedCommandParameter)
                .AsProperty();
        #endregion

        internal static void Init() { }
        /// <summary>
        /// Per-instance manager that holds the working value, bounds and looping or null rules;
        /// icon clicks and focus loss change the value through it.
        /// </summary>
        internal NumericEditManager Manager { get; } = new NumericEditManager();

        /// <summary>
        /// Copies the current property values, which are still the defaults here, into the manager
        /// and computes AllowValidate. ValueChanged is subscribed only after these assignments, so
        /// setting Manager.Value during construction cannot call OnManagerValueChanged.
        /// </summary>
        public NumericEdit() {
            Manager.AllowNullValue = AllowNullValue;
            Manager.AllowLooping = AllowLooping;
            Manager.Value = Value;
            Manager.MinValue = MinValue;
            Manager.MaxValue = MaxValue;
            UpdateActualAllowValidation();
            Manager.ValueChanged += OnManagerValueChanged;
            Focused += OnFocusChanged;
            Unfocused += OnFocusChanged;
        }


        public decimal? Value {
            get { return (decimal?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public decimal MinValue {
            get { return (decimal)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }

        public decimal MaxValue {
            get { return (decimal)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        public decimal StepValue {
            get { return (decimal)GetValue(StepValueProperty); }
            set { SetValue(StepValueProperty, value); }
        }

        public int MaxDecimalDigitCount {
            get { return (int)GetValue(MaxDecimalDigitCountProperty); }
            set { SetValue(MaxDecimalDigitCountProperty, value); }
        }

        public bool AllowLooping {
            get { return (bool)GetValue(AllowLoopingProperty); }
            set { SetValue(AllowLoopingProperty, value); }
        }

        public bool SelectValueOnFocus {
            get { return (bool)GetValue(SelectValueOnFocusProperty); }
            set { SetValue(SelectValueOnFocusProperty, value); }
        }

        public string DisplayFormat {
            get { return (string)GetValue(DisplayFormatProperty); }
            set { SetValue(DisplayFormatProperty, value); }
        }

        public bool AllowNullValue {
            get { return (bool)GetValue(AllowNullValueProperty); }
            set { SetValue(AllowNullValueProperty, value); }
        }

        public string Suffix {
            get { return (string)GetValue(SuffixProperty); }
            set { SetValue(SuffixProperty, value); }
        }
        /// <summary>
        /// Suffix and Prefix default to empty strings and are registered through BindingUtils
        /// instead of the registrar.
        /// </summary>
        public static readonly BindableProperty SuffixProperty = BindingUtils.Instance.CreateBindableProperty<NumericEdit, string>(t => t.Suffix, string.Empty);

        public string Prefix {
            get { return (string)GetValue(PrefixProperty); }
            set { SetValue(PrefixProperty, value); }
        }
        public static readonly BindableProperty PrefixProperty = BindingUtils.Instance.CreateBindableProperty<NumericEdit, string>(t => t.Prefix, string.Empty);

        public double AffixIndent {
            get { return (double)GetValue(AffixIndentProperty); }
            set { SetValue(AffixIndentProperty, value); }
        }
        public static readonly BindableProperty AffixIndentProperty = BindingUtils.Instance.CreateBindableProperty<NumericEdit, double>(t => t.AffixIndent, 0d);

        public FontAttributes AffixFontAttributes {
            get { return (FontAttributes)GetValue(AffixFontAttributesProperty); }
            set { SetValue(AffixFontAttributesProperty, value); }
        }
        public static readonly BindableProperty AffixFontAttributesProperty = BindingUtils.Instance.CreateBindableProperty<NumericEdit, FontAttributes>(t => t.AffixFontAttributes, FontAttributes.None);

        /// <summary>
        /// FontSizeConverter lets XAML set this property from a named font size as well as a
        /// number.
        /// </summary>
        [TypeConverter(typeof(FontSizeConverter))]
        public double AffixFontSize {
            get { return (double)GetValue(AffixFontSizeProperty); }
            set { SetValue(AffixFontSizeProperty, value); }
        }
        public static readonly BindableProperty AffixFontSizeProperty = BindingUtils.Instance.CreateBindableProperty<NumericEdit, double>(t => t.AffixFontSize, 0d);

        public string AffixFontFamily {
            get { return (string)GetValue(AffixFontFamilyProperty); }
            set { SetValue(AffixFontFamilyProperty, value); }
        }
        public static readonly BindableProperty AffixFontFamilyProperty = BindingUtils.Instance.CreateBindableProperty<NumericEdit, string>(t => t.AffixFontFamily, null);

        public Color AffixColor {
            get { return (Color)GetValue(AffixColorProperty); }
            set { SetValue(AffixColorProperty, value); }
        }
        public static readonly BindableProperty AffixColorProperty = BindingUtils.Instance.CreateBindableProperty<NumericEdit, Color>(t => t.AffixColor, DXColor.Transparent);

        public Color DisabledAffixColor {
            get { return (Color)GetValue(DisabledAffixColorProperty); }
            set { SetValue(DisabledAffixColorProperty, value); }
        }
        public static readonly BindableProperty DisabledAffixColorProperty = BindingUtils.Instance.CreateBindableProperty<NumericEdit, Color>(t => t.DisabledAffixColor, DXColor.Transparent);

        public UpDownIconAlignment UpDownIconAlignment {
            get { return (UpDownIconAlignment)GetValue(UpDownIconAlignmentProperty); }
            set { SetValue(UpDownIconAlignmentProperty, value); }
        }
        public bool IsUpDownIconVisible {
            get { return (bool)GetValue(IsUpDownIconVisibleProperty); }
            set { SetValue(IsUpDownIconVisibleProperty, value); }
        }

        public ImageSource UpIcon {
            get { return (ImageSource)GetValue(UpIconProperty); }
            set { SetValue(UpIconProperty, value); }
        }

        public ImageSource DownIcon {
            get { return (ImageSource)GetValue(DownIconProperty); }
            set { SetValue(DownIconProperty, value); }
        }

        public Color DownIconColor {
            get { return (Color)GetValue(DownIconColorProperty); }
            set { SetValue(DownIconColorProperty, value); }
        }

        public Color UpIconColor {
            get { return (Color)GetValue(UpIconColorProperty); }
            set { SetValue(UpIconColorProperty, value); }
        }

        public ICommand UpIconCommand {
            get { return (ICommand)GetValue(UpIconCommandProperty); }
            set { SetValue(UpIconCommandProperty, value); }
        }

        public object UpIconCommandParameter {
            get { return GetValue(UpIconCommandParameterProperty); }
            set { SetValue(UpIconCommandParameterProperty, value); }
        }

        public ICommand DownIconCommand {
            get { return (ICommand)GetValue(DownIconCommandProperty); }
            set { SetValue(DownIconCommandProperty, value); }
        }

        public object DownIconCommandParameter {
            get { return GetValue(DownIconCommandParameterProperty); }
            set { SetValue(DownIconCommandParameterProperty, value); }
        }

        public ICommand ValueChangedCommand {
            get { return (ICommand)GetValue(ValueChangedCommandProperty); }
            set { SetValue(ValueChangedCommandProperty, value); }
        }

        public object ValueChangedCommandParameter {
            get { return GetValue(ValueChangedCommandParameterProperty); }
            set { SetValue(ValueChangedCommandParameterProperty, value); }
        }

        /// <summary>
        /// Hidden from the editor's member lists. When true, validation stays on while the editor
        /// has focus; when false, validation waits until focus is lost.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ValidateOnTextInput {
            get { return (bool)GetValue(ValidateOnTextInputProperty); }
            set { SetValue(ValidateOnTextInputProperty, value); }
        }
        /// <summary>
        /// Default true; every change recomputes Manager.AllowValidate.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ValidateOnTextInputProperty = builder.Create(t => t.ValidateOnTextInput)
            .WithDefaultValue(true).WhenChanged(e => e.UpdateActualAllowValidation())
            .AsProperty();

        /// <summary>
        /// The cast holds because CreateActualAppearance supplies a NumericEditActualAppearance.
        /// </summary>
        public new NumericEditActualAppearance ActualAppearance { get { return (NumericEditActualAppearance)base.ActualAppearance; } }


        /// <summary>
        /// Raised from OnManagerValueChanged, even when Value already equalled the manager's value.
        /// </summary>
        public event EventHandler ValueChanged;
        /// <summary>
        /// HandledEventHandler lets a subscriber set Handled to stop the default step for that
        /// click.
        /// </summary>
        public event HandledEventHandler UpIconClicked;
        public event HandledEventHandler DownIconClicked;

        /// <summary>
        /// Passes the editor's binding context to both icon image sources, so bindings declared on
        /// the icons resolve against the same context as the editor.
        /// </summary>
        protected override void OnBindingContextChanged() {
            base.OnBindingContextChanged();
            SetInheritedContext(UpIcon);
            SetInheritedContext(DownIcon);
        }

        protected override EditBaseActualAppearance CreateActualAppearance() {
            return new NumericEditActualAppearance(this);
        }

        /// <summary>
        /// Writes Value only when it differs from Manager.Value and does so through
        /// SetValueFromRenderer, the path a platform renderer uses, so a TwoWay binding keeps
        /// flowing to its source. The event and the command then run on every manager change,
        /// including ones where Value was already in sync.
        /// </summary>
        void OnManagerValueChanged(object sender, EventArgs e) {
            if (Value != Manager.Value) {
                MauiReflection.Element.SetValueFromRenderer(this, ValueProperty, Manager.Value);
            }
            ValueChanged?.Invoke(this, EventArgs.Empty);
            ExecuteCommand(ValueChangedCommand, ValueChangedCommandParameter);
        }

        /// <summary>
        /// Handles both Focused and Unfocused. It first recomputes AllowValidate, then, only on
        /// focus loss with ValidateOnTextInput false, stores ValidateValue(Value, true) in the
        /// manager. If that result differs, OnManagerValueChanged can fire and update Value.
        /// </summary>
        void OnFocusChanged(object sender, FocusEventArgs e) {
            UpdateActualAllowValidation();
            if (!e.IsFocused && !ValidateOnTextInput)
                Manager.Value = Manager.ValidateValue(Value, true);
        }

        void OnUpIconPropertyChanged(object sender, PropertyChangedEventArgs e) {
            RaiseIconPropertyChanged(IconType.IncValue, e.PropertyName);
        }

        void OnDownIconPropertyChanged(object sender, PropertyChangedEventArgs e) {
            RaiseIconPropertyChanged(IconType.DecValue, e.PropertyName);
        }
        /// <summary>
        /// Allows validation when input validation is on or the editor has no focus. For example,
        /// ValidateOnTextInput false while focused gives false; after focus loss it gives true.
        /// </summary>
        void UpdateActualAllowValidation() {
            Manager.AllowValidate = ValidateOnTextInput || !IsFocused;
        }

        /// <summary>
        /// Raises UpIconClicked with Handled initially false and always runs UpIconCommand, then
        /// steps up only if no handler set Handled. The Handled flag is returned to the caller. For
        /// example, a handler that sets Handled leaves the value untouched and makes the method
        /// return true.
        /// </summary>
        bool INumericEditController.SendUpIconClicked() {
            var e = new HandledEventArgs(false);
            UpIconClicked?.Invoke(this, e);
            ExecuteCommand(UpIconCommand, UpIconCommandParameter);
            if (!e.Handled)
                Manager.IncreaseValue(StepValue, MaxDecimalDigitCount);
            return e.Handled;
        }

        /// <summary>
        /// Mirrors SendUpIconClicked for the down icon: it raises the event, runs DownIconCommand,
        /// steps down with StepValue and MaxDecimalDigitCount only when the click was not handled,
        /// and returns the Handled flag.
        /// </summary>
        bool INumericEditController.SendDownIconClicked() {
            var e = new HandledEventArgs(false);
            DownIconClicked?.Invoke(this, e);
            ExecuteCommand(DownIconCommand, DownIconCommandParameter);
            if (!e.Handled)
                Manager.DecreaseValue(StepValue, MaxDecimalDigitCount);
            return e.Handled;
        }
    }
}
