/*
 * Extends a chip group with an embedded TextEdit, kept in InnerEditor, so the user can type next
 * to the chips. The editor bindable properties reach the editor through OnPropertyChanged and
 * UpdateAllColors. Those methods read resolved values from ActualAppearance rather than the raw
 * property values. Typing flows the other way: the editor's text is copied into EditorText, then
 * announced through the TextChanged event and TextChangedCommand. Completion in the editor raises
 * Completed and may clear the text. When HandleTaps is set, tapping chips moves or toggles a
 * single highlighted chip, whose colors are swapped for the highlighted ones.
 */
using System;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using IView = Microsoft.Maui.IView;
using Rectangle = Microsoft.Maui.Graphics.Rect;
using Size = Microsoft.Maui.Graphics.Size;

namespace DevExpress.Maui.Editors {
    public class InputChipGroup : ChipGroup {
        static readonly BindableRegistrar<InputChipGroup> builder = BindableRegistrar.New<InputChipGroup>();

        public static readonly BindableProperty EditorPlaceholderTextProperty = builder.Create(it => it.EditorPlaceholderText).WithDefaultValue(default(string)).AsProperty();
        /// <summary>
        /// Defaults to two-way binding, so text that OnInnerEditorTextChanged copies here from the
        /// editor is pushed back to a bound source without setting Mode.
        /// </summary>
        public static readonly BindableProperty EditorTextProperty = builder.Create(it => it.EditorText).WithDefaultValue(default(string)).WithDefaultBinding(BindingMode.TwoWay).AsProperty();
        public static readonly BindableProperty EditorCursorColorProperty = builder.Create(it => it.EditorCursorColor).WithDefaultValue(default(Color)).AsProperty();
        /// <summary>
        /// True by default, so the editor is emptied after each completion unless a Completed
        /// handler changes the decision.
        /// </summary>
        public static readonly BindableProperty ClearEditorTextOnCompletionProperty = builder.Create(it => it.ClearEditorTextOnCompletion).WithDefaultValue(true).AsProperty();
        public static readonly BindableProperty EditorMinimumWidthProperty = builder.Create(it => it.EditorMinimumWidth).WithDefaultValue(0d).AsProperty();
        public static readonly BindableProperty EditorMinimumHeightProperty = builder.Create(it => it.EditorMinimumHeight).WithDefaultValue(0d).AsProperty();

        public static readonly BindableProperty EditorFontAttributesProperty = builder.Create(it => it.EditorFontAttributes).WithDefaultValue(default(FontAttributes)).AsProperty();
        public static readonly BindableProperty EditorFontSizeProperty = builder.Create(it => it.EditorFontSize).WithDefaultValue(double.MinValue).AsProperty();
        public static readonly BindableProperty EditorFontFamilyProperty = builder.Create(it => it.EditorFontFamily).WithDefaultValue(default(string)).AsProperty();

        public static readonly BindableProperty EditorTextColorProperty = builder.Create(it => it.EditorTextColor).WithDefaultValue(DXColor.Default).AsProperty();
        public static readonly BindableProperty EditorBorderColorProperty = builder.Create(it => it.EditorBorderColor).WithDefaultValue(DXColor.Default).AsProperty();
        public static readonly BindableProperty EditorFocusedBorderColorProperty = builder.Create(it => it.EditorFocusedBorderColor).WithDefaultValue(DXColor.Default).AsProperty();
        public static readonly BindableProperty EditorBorderThicknessProperty = builder.Create(it => it.EditorBorderThickness).WithDefaultValue(0d).AsProperty();

        public static readonly BindableProperty TextChangedCommandProperty = builder.Create(t => t.TextChangedCommand).AsProperty();
        public static readonly BindableProperty TextChangedCommandParameterProperty = builder.Create(t => t.TextChangedCommandParameter).AsProperty();

        internal static void Init() { }
        /// <summary>
        /// Raised when the inner editor completes; OnInnerEditorCompleted shows how handlers decide
        /// whether the text is cleared.
        /// </summary>
        public event CompletedEventHandler Completed;

        public string EditorPlaceholderText {
            get { return (string)GetValue(EditorPlaceholderTextProperty); }
            set { SetValue(EditorPlaceholderTextProperty, value); }
        }

        public string EditorText {
            get { return (string)GetValue(EditorTextProperty); }
            set { SetValue(EditorTextProperty, value); }
        }


        public bool ClearEditorTextOnCompletion {
            get { return (bool)GetValue(ClearEditorTextOnCompletionProperty); }
            set { SetValue(ClearEditorTextOnCompletionProperty, value); }
        }

        public double EditorMinimumWidth {
            get { return (double)GetValue(EditorMinimumWidthProperty); }
            set { SetValue(EditorMinimumWidthProperty, value); }
        }

        public double EditorMinimumHeight {
            get { return (double)GetValue(EditorMinimumHeightProperty); }
            set { SetValue(EditorMinimumHeightProperty, value); }
        }

        public FontAttributes EditorFontAttributes {
            get { return (FontAttributes)GetValue(EditorFontAttributesProperty); }
            set { SetValue(EditorFontAttributesProperty, value); }
        }

        /// <summary>
        /// FontSizeConverter lets XAML set this from named sizes as well as plain numbers.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(FontSizeConverter))]
        public double EditorFontSize {
            get { return (double)GetValue(EditorFontSizeProperty); }
            set { SetValue(EditorFontSizeProperty, value); }
        }

        public string EditorFontFamily {
            get { return (string)GetValue(EditorFontFamilyProperty); }
            set { SetValue(EditorFontFamilyProperty, value); }
        }

        public Color EditorTextColor {
            get { return (Color)GetValue(EditorTextColorProperty); }
            set { SetValue(EditorTextColorProperty, value); }
        }

        public Color EditorCursorColor {
            get { return (Color)GetValue(EditorCursorColorProperty); }
            set { SetValue(EditorCursorColorProperty, value); }
        }

        public Color EditorBorderColor {
            get { return (Color)GetValue(EditorBorderColorProperty); }
            set { SetValue(EditorBorderColorProperty, value); }
        }

        public Color EditorFocusedBorderColor {
            get { return (Color)GetValue(EditorFocusedBorderColorProperty); }
            set { SetValue(EditorFocusedBorderColorProperty, value); }
        }

        public double EditorBorderThickness {
            get { return (double)GetValue(EditorBorderThicknessProperty); }
            set { SetValue(EditorBorderThicknessProperty, value); }
        }

        public System.Windows.Input.ICommand TextChangedCommand {
            get { return (System.Windows.Input.ICommand)GetValue(TextChangedCommandProperty); }
            set { SetValue(TextChangedCommandProperty, value); }
        }

        public object TextChangedCommandParameter {
            get { return GetValue(TextChangedCommandParameterProperty); }
            set { SetValue(TextChangedCommandParameterProperty, value); }
        }

        /// <summary>
        /// Created by the field initializer, so it already exists when the constructor body wires
        /// its events; the private setter keeps other types from replacing it.
        /// </summary>
        internal TextEdit InnerEditor { get; private set; } = new TextEdit();

        /// <summary>
        /// Subscribes to the editor's text and completion events. It then gives the editor a
        /// transparent filled box with no clear icon, copies the resolved font, color and border
        /// values from ActualAppearance, and sets a 32-unit minimum box size.
        /// </summary>
        public InputChipGroup() {
            InnerEditor.TextChanged += OnInnerEditorTextChanged;
            InnerEditor.Completed += OnInnerEditorCompleted;
            InnerEditor.BoxMode = BoxMode.Filled;
            InnerEditor.BackgroundColor = DXColor.Transparent;
            InnerEditor.ClearIconVisibility = IconVisibility.Never;
            InnerEditor.TextFontAttributes = ActualAppearance.EditorFontAttributes;
            InnerEditor.TextFontSize = ActualAppearance.EditorFontSize;
            InnerEditor.TextFontFamily = ActualAppearance.EditorFontFamily;
            InnerEditor.TextColor = ActualAppearance.EditorTextColor;
            InnerEditor.CursorColor = ActualAppearance.EditorCursorColor;
            InnerEditor.BorderColor = ActualAppearance.EditorBorderColor;
            InnerEditor.FocusedBorderColor = ActualAppearance.EditorFocusedBorderColor;
            InnerEditor.BorderThickness = ActualAppearance.EditorBorderThickness;
            // One EditorBorderThickness value drives both the normal and the focused thickness;
            // there is no separate focused setting.
            InnerEditor.FocusedBorderThickness = ActualAppearance.EditorBorderThickness;
            InnerEditor.BoxMinHeight = 32;
            InnerEditor.BoxMinWidth = 32;
            InnerEditor.BoxPadding = new Thickness(double.NaN);
            // Mirrors the group's enabled state at construction; UpdateIsEnabled keeps it in step
            // afterwards.
            InnerEditor.IsEnabled = IsEnabled;
        }

        /// <summary>
        /// Hides the base property with a narrower type; the cast relies on CreateActualAppearance
        /// below returning an InputChipGroupActualAppearance.
        /// </summary>
        public new InputChipGroupActualAppearance ActualAppearance {
            get { return (InputChipGroupActualAppearance)base.ActualAppearance; }
        }
        protected override ChipGroupActualAppearance CreateActualAppearance() {
            return new InputChipGroupActualAppearance(this);
        }
        /// <summary>
        /// When false, chip taps still reach the base handler but leave the highlight untouched.
        /// </summary>
        internal bool HandleTaps { get; set; }
        /// <summary>
        /// Backing field for HighlightedChip; it holds at most one chip, or null.
        /// </summary>
        Chip highlightedChip;
        /// <summary>
        /// Chips built from data items in this group never show the check icon, whatever the base
        /// generator set.
        /// </summary>
        protected override Chip GenerateChipFromData(object item) {
            var chip = base.GenerateChipFromData(item);
            chip.IsCheckIconVisible = false;
            return chip;
        }

        /// <summary>
        /// Forwards editor property changes to InnerEditor before the base handling runs.
        /// Appearance properties are read back through ActualAppearance, so the editor gets the
        /// resolved value, while placeholder and text are copied as set. A thickness change updates
        /// both the normal and the focused thickness. Any other property name goes only to the
        /// base.
        /// </summary>
        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null) {
            switch (propertyName) {
                case nameof(EditorPlaceholderText):
                    if (InnerEditor == null)
                        break;
                    InnerEditor.PlaceholderText = EditorPlaceholderText;
                    break;
                case nameof(EditorText):
                    if (InnerEditor == null)
                        break;
                    // When the change comes from OnInnerEditorTextChanged, this writes the
                    // editor's own text back to it, so the two stay equal.
                    InnerEditor.Text = EditorText;
                    break;
                case nameof(EditorFontAttributes):
                    InnerEditor.TextFontAttributes = ActualAppearance.EditorFontAttributes;
                    break;
                case nameof(EditorFontSize):
                    InnerEditor.TextFontSize = ActualAppearance.EditorFontSize;
                    break;
                case nameof(EditorFontFamily):
                    InnerEditor.TextFontFamily = ActualAppearance.EditorFontFamily;
                    break;
                case nameof(EditorTextColor):
                    InnerEditor.TextColor = ActualAppearance.EditorTextColor;
                    break;
                case nameof(EditorCursorColor):
                    InnerEditor.CursorColor = ActualAppearance.EditorCursorColor;
                    break;
                case nameof(EditorBorderColor):
                    InnerEditor.BorderColor = ActualAppearance.EditorBorderColor;
                    break;
                case nameof(EditorFocusedBorderColor):
                    InnerEditor.FocusedBorderColor = ActualAppearance.EditorFocusedBorderColor;
                    break;
                case nameof(EditorBorderThickness):
                    InnerEditor.BorderThickness = ActualAppearance.EditorBorderThickness;
                    InnerEditor.FocusedBorderThickness = ActualAppearance.EditorBorderThickness;
                    break;
            }
            base.OnPropertyChanged(propertyName);
        }
        /// <summary>
        /// After the base recolors the group, this reapplies only the editor's four color values;
        /// fonts and thickness are left as they are.
        /// </summary>
        protected override void UpdateAllColors() {
            base.UpdateAllColors();
            InnerEditor.TextColor = ActualAppearance.EditorTextColor;
            InnerEditor.BorderColor = ActualAppearance.EditorBorderColor;
            InnerEditor.FocusedBorderColor = ActualAppearance.EditorFocusedBorderColor;
            InnerEditor.CursorColor = ActualAppearance.EditorCursorColor;
        }
        /// <summary>
        /// Keeps the editor's enabled state equal to the group's after each base update.
        /// </summary>
        protected override void UpdateIsEnabled() {
            base.UpdateIsEnabled();
            InnerEditor.IsEnabled = IsEnabled;
        }

        /// <summary>
        /// With HandleTaps on, tapping chip A highlights it. Tapping B then restores A and
        /// highlights B. Tapping B again restores it and leaves no chip highlighted.
        /// </summary>
        protected override void OnChipTap(object sender, EventArgs e) {
            base.OnChipTap(sender, e);
            if (HandleTaps) {
                HighlightedChip = sender as Chip;
            }
        }
        /// <summary>
        /// Setting the current chip again acts as a toggle and clears the highlight. Setting a
        /// different chip first restores the previous chip's colors, then paints the new one with
        /// the highlighted colors.
        /// </summary>
        internal Chip HighlightedChip {
            get {
                return highlightedChip;
            }
            set {
                if (highlightedChip == value) {
                    RestoreChipDefaultAppearance(highlightedChip);
                    highlightedChip = null;
                    return;
                }
                if (highlightedChip != null) {
                    RestoreChipDefaultAppearance(highlightedChip);
                }
                highlightedChip = value;
                if (highlightedChip != null) {
                    HighlightChip(highlightedChip);
                }
            }
        }
        /// <summary>
        /// Exposes the protected InvalidateMeasure to other types in the assembly so they can ask
        /// the group to be measured again.
        /// </summary>
        internal void InvalidateMeasureInternal() {
            InvalidateMeasure();
        }
        /// <summary>
        /// The args start out with ClearEditorTextOnCompletion, and handlers run before the check.
        /// Whatever ClearEditorText holds after they return decides whether the editor is emptied.
        /// Handlers therefore still see the entered text.
        /// </summary>
        void OnInnerEditorCompleted(object sender, EventArgs e) {
            var args = new CompletedEventArgs(ClearEditorTextOnCompletion);
            Completed?.Invoke(this, args);
            if (args.ClearEditorText) {
                InnerEditor.Text = "";
            }
        }

        /// <summary>
        /// Colors come from ActualAppearance at call time; the chip keeps them until
        /// RestoreChipDefaultAppearance runs on it.
        /// </summary>
        void HighlightChip(Chip chip) {
            chip.BackgroundColor = ActualAppearance.HighlightedChipBackgroundColor;
            chip.TextColor = ActualAppearance.HighlightedChipTextColor;
        }

        /// <summary>
        /// Reapplies the group's normal chip colors, which undoes HighlightChip.
        /// </summary>
        void RestoreChipDefaultAppearance(Chip chip) {
            chip.BackgroundColor = ActualAppearance.ChipBackgroundColor;
            chip.TextColor = ActualAppearance.ChipTextColor;
        }


        /// <summary>
        /// Copies the editor text into EditorText first, so TextChanged handlers and the command
        /// read the new value. The command runs only when it is set and CanExecute accepts the
        /// parameter, and the same parameter is passed to both calls.
        /// </summary>
        void OnInnerEditorTextChanged(object sender, EventArgs e) {
            EditorText = InnerEditor.Text;
            TextChanged?.Invoke(this, EventArgs.Empty);
            if (TextChangedCommand != null && TextChangedCommand.CanExecute(TextChangedCommandParameter))
                TextChangedCommand.Execute(TextChangedCommandParameter);
        }
        /// <summary>
        /// Raised after EditorText has been updated from the editor and before TextChangedCommand
        /// runs.
        /// </summary>
        public event EventHandler TextChanged;
    }

}
