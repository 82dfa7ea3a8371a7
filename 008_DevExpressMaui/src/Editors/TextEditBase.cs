/*
 * Holds the text, caret, selection, keyboard, character-limit and text-change command state that
 * text editors share, as bindable properties. Text, CursorPosition, SelectionStart and
 * SelectionLength bind TwoWay by default, so changes made in the editor flow back to bound
 * sources. A change to Text runs OnTextChanged, which notifies listeners and then the command.
 * Selection requests never write the selection properties; they only raise the internal
 * SelectionSet event for a subscriber to apply.
 */
using System;
using System.Windows.Input;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Editors.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Editors {
    public abstract class TextEditBase : EditBase {
        /// <summary>
        /// Two registration styles appear here: BindingUtils takes the default value and binding
        /// mode as arguments, while BindableRegistrar sets them through chained calls ending in
        /// AsProperty.
        /// </summary>
        public static readonly BindableProperty MaxCharacterCountOverflowModeProperty = BindingUtils.Instance.CreateBindableProperty<TextEditBase, OverflowMode>(t => t.MaxCharacterCountOverflowMode, OverflowMode.None, BindingMode.OneWay);
        public static readonly BindableProperty CursorPositionProperty = BindingUtils.Instance.CreateBindableProperty<TextEditBase, int>(t => t.CursorPosition, 0, BindingMode.TwoWay);
        public static readonly BindableProperty SelectionStartProperty = BindableRegistrar<TextEditBase>.Register(t => t.SelectionStart)
            .WithDefaultValue(0)
            .WithDefaultBinding(BindingMode.TwoWay)
            .AsProperty();
        public static readonly BindableProperty SelectionLengthProperty = BindableRegistrar<TextEditBase>.Register(t => t.SelectionLength)
            .WithDefaultValue(0)
            .WithDefaultBinding(BindingMode.TwoWay)
            .AsProperty();
        public static readonly BindableProperty KeyboardProperty = BindableRegistrar<TextEditBase>.Register(t => t.Keyboard)
            .WithDefaultValue(Microsoft.Maui.Keyboard.Text)
            .AsProperty();
        /// <summary>
        /// WhenChanged ties this property to OnTextChanged, the only place that raises TextChanged
        /// and runs TextChangedCommand.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableRegistrar<TextEditBase>.Register(t => t.Text)
            .WithDefaultBinding(BindingMode.TwoWay)
            .WhenChanged(t => t.OnTextChanged())
            .AsProperty();
        /// <summary>
        /// Defaults to 0, with OverflowMode.None as the overflow mode; CharacterCounterIndent also
        /// defaults to 0.
        /// </summary>
        public static readonly BindableProperty MaxCharacterCountProperty = BindingUtils.Instance.CreateBindableProperty<TextEditBase, int>(t => t.MaxCharacterCount, 0, BindingMode.OneWay);
        public static readonly BindableProperty CharacterCounterIndentProperty = BindingUtils.Instance.CreateBindableProperty<TextEditBase, double>(t => t.CharacterCounterIndent, 0d, BindingMode.OneWay);
        public static readonly BindableProperty TextChangedCommandProperty = BindableRegistrar<TextEditBase>.Register(t => t.TextChangedCommand).AsProperty();
        public static readonly BindableProperty TextChangedCommandParameterProperty = BindableRegistrar<TextEditBase>.Register(t => t.TextChangedCommandParameter).AsProperty();

        public OverflowMode MaxCharacterCountOverflowMode {
            get => (OverflowMode)GetValue(MaxCharacterCountOverflowModeProperty);
            set => SetValue(MaxCharacterCountOverflowModeProperty, value);
        }

        public int CursorPosition {
            get => (int)GetValue(CursorPositionProperty);
            set => SetValue(CursorPositionProperty, value);
        }

        public int SelectionStart {
            get => (int)GetValue(SelectionStartProperty);
            set => SetValue(SelectionStartProperty, value);
        }

        public int SelectionLength {
            get => (int)GetValue(SelectionLengthProperty);
            set => SetValue(SelectionLengthProperty, value);
        }

        public Microsoft.Maui.Keyboard Keyboard {
            get => (Microsoft.Maui.Keyboard)GetValue(KeyboardProperty);
            set => SetValue(KeyboardProperty, value);
        }

        public string Text {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public int MaxCharacterCount {
            get => (int)GetValue(MaxCharacterCountProperty);
            set => SetValue(MaxCharacterCountProperty, value);
        }

        public double CharacterCounterIndent {
            get => (double)GetValue(CharacterCounterIndentProperty);
            set => SetValue(CharacterCounterIndentProperty, value);
        }

        public ICommand TextChangedCommand {
            get => (ICommand)GetValue(TextChangedCommandProperty);
            set => SetValue(TextChangedCommandProperty, value);
        }

        public object TextChangedCommandParameter {
            get => GetValue(TextChangedCommandParameterProperty);
            set => SetValue(TextChangedCommandParameterProperty, value);
        }

        public new TextEditBaseActualAppearance ActualAppearance => (TextEditBaseActualAppearance)base.ActualAppearance;
        internal bool SelectionOnFocus { get; set; }

        public event EventHandler TextChanged; 
        internal event EventHandler<DevExpress.Maui.Editors.Internal.SelectionSetEventArgs> SelectionSet;

        /// <summary>
        /// Selection on focus starts enabled on every editor; the internal setter can turn it off
        /// per instance.
        /// </summary>
        public TextEditBase() {
            this.SelectionOnFocus = true;
        }

        /// <summary>
        /// Forwards the values unchanged, without checking them against the length of Text; with no
        /// SelectionSet subscriber, the call has no effect.
        /// </summary>
        public void SetSelection(int start, int length) {
            RaiseSelectionSet(start, length);
        }

        /// <summary>
        /// Passes int.MaxValue as the length instead of measuring Text, so start 3 raises
        /// SelectionSet(3, int.MaxValue); any limiting is left to the subscriber.
        /// </summary>
        public void SetSelection(int start) {
            RaiseSelectionSet(start, int.MaxValue);
        }

        /// <summary>
        /// Same request as SetSelection(0): (0, int.MaxValue).
        /// </summary>
        public void SelectAll() {
            RaiseSelectionSet(0, int.MaxValue);
        }

        /// <summary>
        /// The TextChanged event fires before the command runs, and an override that skips the base
        /// call raises neither.
        /// </summary>
        protected virtual void OnTextChanged() {
            TextChanged?.Invoke(this, EventArgs.Empty);
            ExecuteCommand(TextChangedCommand, TextChangedCommandParameter);
        }

        /// <summary>
        /// Builds new event args for each request and does nothing when there are no subscribers.
        /// </summary>
        void RaiseSelectionSet(int start, int length) {
            SelectionSet?.Invoke(this, new DevExpress.Maui.Editors.Internal.SelectionSetEventArgs(start, length));
        }
    }
}
