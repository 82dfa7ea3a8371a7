// Stand-in for the vendor's native Android editor views (DevExpress.Android.Editors: EditBase, TextEditBase,
// TextEdit, PasswordEdit, MultilineEdit, their listener interfaces and enums). Each view keeps what it is given and
// raises its listeners as the native view would.
//
// How the host acts as the person at the phone (call these on the handler's PlatformView):
//   SimulateTap()                   a tap in the box: the gesture listener hears it; unless it handles the
//                                   tap the editor takes focus and the soft keyboard opens.
//   SimulateTextInput("4600...")    the person replaces the text by typing: the editor takes focus, the
//                                   casing and character limit are applied, the cursor goes to the end and
//                                   the text-changed and selection listeners hear it (TextEditBase only).
//   SimulateEditorAction()          the keyboard's action key (the editor's ImeActionOptions, Done unless
//                                   set); SimulateEditorAction(ImeAction.Next) sends another action.
//   SimulateEndIconClick()          taps on the start and end icons; false when the icon has no click
//   SimulateStartIconClick()        listener (icon images load through MAUI's image services, which
//                                   plain net10.0 lacks, so the icons' shown state is not required).
//   SimulateClearIconClick()        a tap on the clear icon while it shows; unless a listener handles it,
//                                   the text is cleared.
//   SimulatePasswordIconClick()     shows or hides the password (PasswordEdit only).
//   RequestFocus() / ClearFocus()   move the focus into or out of the editor.
// On the host's screen (Android.Editors.Screen.cs) these are "type NAME TEXT", "done NAME", "tap NAME" and
// "tap NAME start|end|clear|password".
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Java.Lang;

namespace DevExpress.Android.Editors {
    public enum DXBorderMode { Outlined, Filled }
    public enum DXCharacterCasing { Normal, Upper, Lower }

    public interface IOnEditActionListener { bool OnEditorAction(ImeAction actionId); }
    public interface IOnTextChangedListener { void OnTextChanged(TextEditBase edit, ICharSequence text); }
    public interface IEditorGestureListener {
        bool OnDoubleTap();
        bool OnLongPress();
        bool OnSingleTapUp();
    }
    /// <summary>Formats the editor's text for display with the editor's format string.</summary>
    public interface IDisplayTextFormatter { string FormatDisplayText(string text, string format); }

    /// <summary>A click listener that reports whether it handled the click.</summary>
    public abstract partial class OnClickHandledListener : Java.Lang.Object, View.IOnClickListener {
        public abstract bool OnHandledClick(View v);
        public void OnClick(View v) { OnHandledClick(v); }
    }

    public partial class SelectionChangedEventArgs : EventArgs {
        public SelectionChangedEventArgs(int selStart, int selEnd) { SelStart = selStart; SelEnd = selEnd; }
        public int SelStart { get; }
        public int SelEnd { get; }
    }

    /// <summary>The editor box: label, help and error texts, icons, colours and sizes around an inner text editor.</summary>
    public partial class EditBase : ViewGroup {
        int suspendRenderCount;
        View.IOnClickListener startIconClickedListener, endIconClickedListener, clearIconClickedListener;

        public EditBase(Context context) : base(context) {
            InternalEditor = new EditText(context);
            AddView(InternalEditor);
            InternalEditor.OnFocusChangeListener = new FocusForwarder(this);
            TextSize = 16 * context.Density;
            LabelTextSize = 12 * context.Density;
            BottomTextSize = 12 * context.Density;
        }

        public EditText InternalEditor { get; }
        public virtual string DisplayText => InternalEditor.Text;
        public bool IsRenderSuspended => suspendRenderCount > 0;
        public bool HasFocusInside => InternalEditor.IsFocused;

        public IOnEditActionListener OnEditActionListener { get; set; }
        public View.IOnFocusChangeListener ContainsFocusChangeListener { get; set; }
        public IEditorGestureListener EditorGestureListener { get; set; }
        public Layout.OnBoxMarginChangedListener BoxMarginChangedListener { get; private set; }

        public bool AllowAnimations { get; set; }
        public bool HasError { get; set; }
        public bool LabelFloating { get; set; }
        public bool ReadOnly { get; set; }
        public bool ReserveBottomTextLine { get; set; }
        public DXCharacterCasing CharacterCasing { get; set; }
        public ImeAction ImeActionOptions { get; set; } = ImeAction.Done;
        public DXBorderMode BorderMode { get; set; }
        public Buttons.DXCornerMode CornerMode { get; set; }
        public string LabelText { get; set; }
        public string Placeholder { get; set; }
        public string HelpText { get; set; }
        public string ErrorText { get; set; }
        public GravityFlags TextGravity { get; set; }
        public TextUtils.TruncateAt Ellipsize { get; set; } = TextUtils.TruncateAt.End;

        public Drawable StartIcon { get; set; }
        public Drawable EndIcon { get; set; }
        public Drawable ErrorIcon { get; set; }
        public Drawable ClearIcon { get; set; }
        public bool StartIconVisible { get; set; } = true;
        public bool EndIconVisible { get; set; } = true;
        public bool ErrorIconVisible { get; set; } = true;
        public DXIconVisibility ClearIconVisibility { get; set; }
        public GravityFlags StartIconVerticalGravity { get; set; }
        public GravityFlags EndIconVerticalGravity { get; set; }

        public Typeface TextTypeface { get; set; } = Typeface.Default;
        public Typeface LabelTypeface { get; set; } = Typeface.Default;
        public Typeface BottomTextTypeface { get; set; } = Typeface.Default;
        /// <summary>Text sizes in pixels.</summary>
        public float TextSize { get; private set; }
        public float LabelTextSize { get; private set; }
        public float BottomTextSize { get; private set; }

        public int TextColor { get; set; }
        public int LabelColor { get; set; }
        public int PlaceholderColor { get; set; }
        public int HelpTextColor { get; set; }
        public int ErrorColor { get; set; }
        public int BorderColor { get; set; }
        public int FocusedLabelColor { get; set; }
        public int FocusedBorderColor { get; set; }
        public int BoxBackgroundColor { get; set; }
        public int CursorColor { get; set; }
        public int StartIconColor { get; set; }
        public int EndIconColor { get; set; }
        public int ErrorIconColor { get; set; }
        public int ClearIconColor { get; set; }
        public int DisabledBoxBackgroundColor { get; set; }
        public int DisabledTextColor { get; set; }
        public int DisabledLabelColor { get; set; }
        public int DisabledHelpTextColor { get; set; }
        public int DisabledBorderColor { get; set; }
        public int DisabledStartIconColor { get; set; }
        public int DisabledEndIconColor { get; set; }
        public int DisabledErrorIconColor { get; set; }
        public int DisabledClearIconColor { get; set; }

        /// <summary>Lengths in pixels; a box padding of null is the mode's own default.</summary>
        public float BoxHeight { get; private set; }
        public float MinBoxHeight { get; private set; }
        public float MinBoxWidth { get; private set; }
        public Rect BoxPadding { get; private set; }
        public float IconIndent { get; private set; }
        public float IconSpacing { get; private set; }
        public float BottomTextTopIndent { get; private set; }
        public float BorderThickness { get; private set; }
        public float FocusedBorderThickness { get; private set; }
        public float DisabledBorderThickness { get; private set; }
        public float[] CornerRadii { get; } = new float[4];

        protected float ToPixels(float value, ComplexUnitType unit) =>
            unit == ComplexUnitType.Px ? value : value * Context.Density;

        public void SuspendRender() { suspendRenderCount++; }
        public void ResumeRender() { if(suspendRenderCount > 0) suspendRenderCount--; }

        public void SetTextSize(ComplexUnitType unit, float size) { TextSize = ToPixels(size, unit); }
        public void SetLabelTextSize(ComplexUnitType unit, float size) { LabelTextSize = ToPixels(size, unit); }
        public void SetBottomTextSize(ComplexUnitType unit, float size) { BottomTextSize = ToPixels(size, unit); }
        public void SetBoxHeight(float value, ComplexUnitType unit) { BoxHeight = ToPixels(value, unit); }
        public void SetMinBoxHeight(float value, ComplexUnitType unit) { MinBoxHeight = ToPixels(value, unit); }
        public void SetMinBoxWidth(float value, ComplexUnitType unit) { MinBoxWidth = ToPixels(value, unit); }
        public void SetIconIndent(float value, ComplexUnitType unit) { IconIndent = ToPixels(value, unit); }
        public void SetIconSpacing(float value, ComplexUnitType unit) { IconSpacing = ToPixels(value, unit); }
        public void SetBottomTextTopIndent(float value, ComplexUnitType unit) { BottomTextTopIndent = ToPixels(value, unit); }
        public void SetBorderThickness(float value, ComplexUnitType unit) { BorderThickness = ToPixels(value, unit); }
        public void SetFocusedBorderThickness(float value, ComplexUnitType unit) { FocusedBorderThickness = ToPixels(value, unit); }
        public void SetDisabledBorderThickness(float value, ComplexUnitType unit) { DisabledBorderThickness = ToPixels(value, unit); }
        public void SetTopLeftCornerRadius(float value, ComplexUnitType unit) { CornerRadii[0] = ToPixels(value, unit); }
        public void SetTopRightCornerRadius(float value, ComplexUnitType unit) { CornerRadii[1] = ToPixels(value, unit); }
        public void SetBottomLeftCornerRadius(float value, ComplexUnitType unit) { CornerRadii[2] = ToPixels(value, unit); }
        public void SetBottomRightCornerRadius(float value, ComplexUnitType unit) { CornerRadii[3] = ToPixels(value, unit); }
        public void SetBoxPadding(ComplexUnitType unit, float left, float top, float right, float bottom) {
            BoxPadding = new Rect((int)ToPixels(left, unit), (int)ToPixels(top, unit), (int)ToPixels(right, unit), (int)ToPixels(bottom, unit));
        }
        public void ResetBoxPadding() { BoxPadding = null; }

        public void SetStartIconClickedListener(View.IOnClickListener listener) { startIconClickedListener = listener; }
        public void SetEndIconClickedListener(View.IOnClickListener listener) { endIconClickedListener = listener; }
        public void SetClearIconClickedListener(View.IOnClickListener listener) { clearIconClickedListener = listener; }
        public void SetOnBoxMarginChangedListener(Layout.OnBoxMarginChangedListener listener) { BoxMarginChangedListener = listener; }

        /// <summary>The focus lives in the inner editor; the box reports it to its listener.</summary>
        public override bool RequestFocus() => InternalEditor.RequestFocus();
        public override void ClearFocus() { InternalEditor.ClearFocus(); }

        /// <summary>Whether the clear icon shows now: its visibility mode against the text and the focus.</summary>
        public bool IsClearIconShown => ClearIconVisibility switch {
            DXIconVisibility.Always => true,
            DXIconVisibility.HasText => !string.IsNullOrEmpty(DisplayText),
            DXIconVisibility.WhileFocused or DXIconVisibility.Auto => HasFocusInside && !string.IsNullOrEmpty(DisplayText),
            _ => false,
        };

        public bool SimulateTap() {
            if(EditorGestureListener != null && EditorGestureListener.OnSingleTapUp())
                return true;
            if(!Enabled || !RequestFocus())
                return false;
            if(!ReadOnly)
                (Context.GetSystemService(Context.InputMethodService) as InputMethodManager)?.ShowSoftInput(InternalEditor, ShowFlags.Implicit);
            return true;
        }
        public bool SimulateEditorAction(ImeAction? action = null) {
            return OnEditActionListener != null && OnEditActionListener.OnEditorAction(action ?? ImeActionOptions);
        }
        public bool SimulateStartIconClick() => ClickIcon(startIconClickedListener);
        public bool SimulateEndIconClick() => ClickIcon(endIconClickedListener);
        public bool SimulateClearIconClick() {
            if(!Enabled || !IsClearIconShown)
                return false;
            bool handled = false;
            if(clearIconClickedListener is OnClickHandledListener handledListener)
                handled = handledListener.OnHandledClick(this);
            else
                clearIconClickedListener?.OnClick(this);
            if(!handled)
                OnClearText();
            return true;
        }
        protected virtual void OnClearText() { }
        bool ClickIcon(View.IOnClickListener listener) {
            if(!Enabled || listener == null)
                return false;
            listener.OnClick(this);
            return true;
        }

        sealed class FocusForwarder : Java.Lang.Object, View.IOnFocusChangeListener {
            readonly EditBase owner;
            public FocusForwarder(EditBase owner) { this.owner = owner; }
            public void OnFocusChange(View v, bool hasFocus) { owner.ContainsFocusChangeListener?.OnFocusChange(owner, hasFocus); }
        }
    }

    /// <summary>An editor of a text: it keeps the text and the selection and reports their changes.</summary>
    public partial class TextEditBase : EditBase {
        string text = string.Empty;

        public TextEditBase(Context context) : base(context) { }

        public IOnTextChangedListener OnTextChangedListener { get; set; }
        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;
        public InputTypes InputType { get; set; } = InputTypes.ClassText;
        public int CharactersCount { get; set; }
        public bool LimitTextByCharactersCount { get; set; }
        public float CharacterCounterStartIndent { get; private set; }
        public int SelectionStart { get; private set; }
        public int SelectionEnd { get; private set; }

        /// <summary>Setting a different text tells the text-changed listener, as a text watcher would.</summary>
        public string Text {
            get => text;
            set {
                value ??= string.Empty;
                if(value == text)
                    return;
                text = value;
                InternalEditor.Text = DisplayText;
                SetSelection(System.Math.Min(SelectionStart, text.Length), System.Math.Min(SelectionEnd, text.Length));
                OnTextChangedListener?.OnTextChanged(this, new Java.Lang.String(text));
            }
        }
        public override string DisplayText => Text;

        public void SetCharacterCounterStartIndent(float value, ComplexUnitType unit) { CharacterCounterStartIndent = ToPixels(value, unit); }

        /// <summary>An end of -1 selects to the end of the text; both ends are kept inside the text.</summary>
        public void SetSelection(int start, int end) {
            if(end < 0)
                end = text.Length;
            start = System.Math.Clamp(start, 0, text.Length);
            end = System.Math.Clamp(end, start, text.Length);
            if(start == SelectionStart && end == SelectionEnd)
                return;
            SelectionStart = start;
            SelectionEnd = end;
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(start, end));
        }

        public bool SimulateTextInput(string typed) {
            if(!Enabled || ReadOnly || !RequestFocus())
                return false;
            typed ??= string.Empty;
            typed = CharacterCasing switch {
                DXCharacterCasing.Upper => typed.ToUpperInvariant(),
                DXCharacterCasing.Lower => typed.ToLowerInvariant(),
                _ => typed,
            };
            if(LimitTextByCharactersCount && CharactersCount > 0 && typed.Length > CharactersCount)
                typed = typed.Substring(0, CharactersCount);
            Text = typed;
            SetSelection(typed.Length, typed.Length);
            return true;
        }
        protected override void OnClearText() { Text = string.Empty; }
    }

    /// <summary>A one-line text editor with a display format, a mask and a prefix and suffix.</summary>
    public partial class TextEdit : TextEditBase {
        public TextEdit(Context context) : base(context) { AffixTextSize = TextSize; }

        public string Mask { get; set; }
        public char MaskPlaceholderChar { get; set; }
        public IDisplayTextFormatter DisplayTextFormatter { get; set; }
        public string Format { get; set; }
        public string Prefix { get; set; }
        public string Suffix { get; set; }
        public Typeface AffixTypeface { get; set; } = Typeface.Default;
        public float AffixTextSize { get; private set; }
        public float AffixIndent { get; private set; }
        public int AffixColor { get; set; }
        public int DisabledAffixColor { get; set; }

        /// <summary>The text as the formatter shows it with the format, while a format is set.</summary>
        public override string DisplayText =>
            DisplayTextFormatter != null && !string.IsNullOrEmpty(Format) ? DisplayTextFormatter.FormatDisplayText(Text, Format) : Text;

        public void SetAffixTextSize(ComplexUnitType unit, float size) { AffixTextSize = ToPixels(size, unit); }
        public void SetAffixIndent(float value, ComplexUnitType unit) { AffixIndent = ToPixels(value, unit); }
    }

    /// <summary>A text editor that shows its text as dots until its password icon is tapped.</summary>
    public partial class PasswordEdit : TextEditBase {
        public PasswordEdit(Context context) : base(context) { }

        public DXIconVisibility PasswordIconVisibility { get; set; } = DXIconVisibility.HasText;
        public Drawable PasswordVisibilityIcon { get; set; }
        public int PasswordIconColor { get; set; }
        public int DisabledPasswordIconColor { get; set; }
        public bool IsPasswordVisible { get; private set; }

        public override string DisplayText => IsPasswordVisible ? Text : new string('\u2022', Text.Length);

        public bool IsPasswordIconShown => PasswordIconVisibility switch {
            DXIconVisibility.Always => true,
            DXIconVisibility.HasText or DXIconVisibility.Auto => Text.Length > 0,
            DXIconVisibility.WhileFocused => HasFocusInside,
            _ => false,
        };

        public bool SimulatePasswordIconClick() {
            if(!Enabled || !IsPasswordIconShown)
                return false;
            IsPasswordVisible = !IsPasswordVisible;
            InternalEditor.Text = DisplayText;
            return true;
        }
    }
}

namespace DevExpress.Android.Editors {
    /// <summary>A text editor of several lines; the return key adds a line unless an action is set.</summary>
    public partial class MultilineEdit : TextEditBase {
        public MultilineEdit(Context context) : base(context) { }
        public int MinLineCount { get; set; } = 1;
        public int MaxLineCount { get; set; } = int.MaxValue;
    }
}

namespace DevExpress.Android.Editors.Layout {
    /// <summary>Told when the margin around the editor's box changes (the room a floating label takes).</summary>
    public abstract partial class OnBoxMarginChangedListener : Java.Lang.Object {
        public abstract void OnChange(Rect margin);
    }
}
