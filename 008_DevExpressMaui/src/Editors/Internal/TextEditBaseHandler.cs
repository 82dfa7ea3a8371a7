/*
 * Android handler that keeps a text-based MAUI editor and its native DevExpress text edit in step
 * in both directions. Element property changes arrive through UpdateValue, or all at once through
 * UpdateAll, and are pushed to the native control. Native text and selection changes come back
 * through a Java text-changed listener and the SelectionChanged event and are written to the
 * element with SetValueFromRenderer. Three flags guard that round trip so a value moving one way
 * is not echoed back the other way.
 */
using DevExpress.Android.Editors;
using DevExpress.Maui.Controls;
using DevExpress.Maui.Core.Internal;
using Android.Views;
using Microsoft.Maui.Platform;
using MAUI = Microsoft.Maui;

namespace DevExpress.Maui.Editors.Internal {
    public abstract class TextEditBaseHandler<TVirtualView, TNativeView> : EditBaseHandler<TVirtualView, TNativeView>
         where TVirtualView : TextEditBase
         where TNativeView : DevExpress.Android.Editors.TextEditBase {
        /// <summary>
        /// Set in UpdateAll when the element has an explicit CursorPosition, and cleared by
        /// UpdateCursorPosition. While it is set, native selection changes do not write
        /// CursorPosition back, so they cannot overwrite the value before it is applied.
        /// </summary>
        bool cursorPositionChangePending;
        /// <summary>
        /// Same role as cursorPositionChangePending, but for SelectionStart and SelectionLength,
        /// and cleared by UpdateSelection.
        /// </summary>
        bool selectionChangePending;
        /// <summary>
        /// True only while OnSelectionChanged runs. UpdateCursorPosition and SetSelection then
        /// ignore the element changes it causes, so those values are not pushed straight back to
        /// the native control.
        /// </summary>
        bool isSelectionSettingFromNative; 
        protected override bool RequiresInputModeChange { get { return true; } }
        protected override void ConnectHandler(TNativeView nativeView) {
            // Native text edits reach the element through this listener. SelectionSet lets code on
            // the element request a selection directly.
            Control.OnTextChangedListener = new OnTextChangedListener(this);
            Control.SelectionChanged += OnSelectionChanged;
            Controller.IconClickedHandlerChanged += IconClickedHandlerChanged;
            Element.SelectionSet += OnSelectionSet;
            base.ConnectHandler(nativeView);
        }

        protected override void DisconnectHandler(TNativeView nativeView) {
            base.DisconnectHandler(nativeView);
            Control.SelectionChanged -= OnSelectionChanged;
            Control.OnEditActionListener = null;
            Control.OnTextChangedListener = null;
            Controller.IconClickedHandlerChanged -= IconClickedHandlerChanged;
            Element.SelectionSet -= OnSelectionSet;
        }
        /// <summary>
        /// Handles the property names listed here and returns. Any other name falls through to the
        /// base handler.
        /// </summary>
        public override void UpdateValue(string property) {
            switch (property) {
                case nameof(TextEditBase.Keyboard):
                    UpdateKeyboard();
                    return;
                case nameof(TextEditBase.MaxCharacterCountOverflowMode):
                    UpdateLimitTextByMaxCharacterCount();
                    return;
                case nameof(TextEditBase.CursorPosition):
                    UpdateCursorPosition();
                    return;
                case nameof(TextEditBase.SelectionStart):
                case nameof(TextEditBase.SelectionLength):
                    UpdateSelection();
                    return;
                case nameof(TextEditBase.Text):
                    UpdateText();
                    return;
                case nameof(TextEditBase.MaxCharacterCount):
                    UpdateMaxCharacterCount();
                    return;
                case nameof(TextEditBase.CharacterCounterIndent):
                    UpdateCharacterCounterIndent();
                    return;
                case nameof(TextEditBase.IsFocused):
                    UpdateIsFocused();
                    return;
            }
            base.UpdateValue(property);
        }
        void UpdateText() {
            // A null Text is shown as an empty string.
            Control.Text = Element.Text ?? string.Empty;
            // New text can change the native size, so the element is told to remeasure. The
            // counter and indent updates do the same.
            MauiReflection.VisualElement.PlatformSizeChanged(Element);
        }
        void UpdateMaxCharacterCount() {
            Control.CharactersCount = Element.MaxCharacterCount;
            MauiReflection.VisualElement.PlatformSizeChanged(Element);
        }
        void UpdateLimitTextByMaxCharacterCount() {
            // The native control truncates input at the character count only in LimitInput mode;
            // other overflow modes leave that limit off.
            Control.LimitTextByCharactersCount = Element.MaxCharacterCountOverflowMode == OverflowMode.LimitInput;
        }
        void UpdateCursorPosition() {
            // The change came from the native selection, so applying it again would only echo it
            // back.
            if(isSelectionSettingFromNative) {
                return;
            }
            try {
                // Read-only editors never get a cursor position pushed.
                if(Element != null && !Element.IsReadOnly) {
                    // Without SelectionOnFocus, the cursor is placed at once. With it, the cursor
                    // is placed only when the handler is not still connecting and the native
                    // control accepts focus.
                    if(!Element.SelectionOnFocus || (!isHandlerConnecting && Control.RequestFocus())) {
                        int value = Element.CursorPosition;
                        // A collapsed selection puts the caret at that index. For example, 5 gives
                        // SetSelection(5, 5).
                        Control.SetSelection(value, value);
                    }
                }
            }
            finally {
                // Cleared in finally, so a failure while focusing or selecting cannot leave native
                // CursorPosition updates blocked.
                cursorPositionChangePending = false;
            }
        }
        void UpdateSelection() {
            try {
                SetSelection(Element.SelectionStart, Element.SelectionLength);
            }
            finally {
                // Cleared in finally, so native SelectionStart and SelectionLength updates resume
                // even if SetSelection throws.
                selectionChangePending = false;
            }
        }
        void UpdateCharacterCounterIndent() {
            // The indent is passed in device-independent pixels.
            Control.SetCharacterCounterStartIndent((float)Element.ActualAppearance.CharacterCounterIndent, global::Android.Util.ComplexUnitType.Dip);
            MauiReflection.VisualElement.PlatformSizeChanged(Element);
        }
        void UpdateIsFocused() {
            if(Element.IsFocused && !Element.IsReadOnly) {
                // The keyboard is shown only for a focused, editable editor; losing focus does
                // nothing here.
                InputHelper.ShowKeyboardOnAndroid(VirtualView);
            }
        }
        protected override void UpdateAll() {
            base.UpdateAll();
            // Text is applied before the cursor and selection, so their indices refer to the new
            // text.
            UpdateText();
            UpdateKeyboard();
            UpdateLimitTextByMaxCharacterCount();
            // The cursor is pushed only if it was set explicitly on the element. The pending flag
            // stays raised during the push, so native echoes do not overwrite it.
            cursorPositionChangePending = Element.IsSet(TextEditBase.CursorPositionProperty);
            if (cursorPositionChangePending)
                UpdateCursorPosition();
            // Selection is pushed only if its start or its length was set explicitly on the
            // element.
            selectionChangePending = Element.IsSet(TextEditBase.SelectionStartProperty) || Element.IsSet(TextEditBase.SelectionLengthProperty);
            if (selectionChangePending)
                UpdateSelection();
            UpdateMaxCharacterCount();
            UpdateCharacterCounterIndent();
        }
        void OnSelectionChanged(object sender, SelectionChangedEventArgs e) {
            isSelectionSettingFromNative = true;
            try {
                var selStart = e.SelStart;
                // The native control reports a start and an end. For example, start 2 and end 7
                // give a length of 5.
                var selLength = e.SelEnd - selStart;
                // CursorPosition follows the selection start. This is skipped while a cursor
                // update from UpdateAll is pending, and in read-only editors.
                if(!cursorPositionChangePending && !Element.IsReadOnly && selStart != Element.CursorPosition) {
                    MauiReflection.IElementController.SetValueFromRenderer(Controller, TextEditBase.CursorPositionProperty, selStart);
                }
                if(!selectionChangePending) {
                    // In a read-only editor an empty selection is not written back, but a
                    // non-empty one still is.
                    if(!Element.IsReadOnly || selLength != 0) {
                        // Only values that differ are written, which avoids needless property
                        // changes on the element.
                        if(selStart != Element.SelectionStart) {
                            MauiReflection.IElementController.SetValueFromRenderer(Controller, TextEditBase.SelectionStartProperty, selStart);
                        }
                        if(selLength != Element.SelectionLength) {
                            MauiReflection.IElementController.SetValueFromRenderer(Controller, TextEditBase.SelectionLengthProperty, selLength);
                        }
                    }
                }
            }
            finally {
                isSelectionSettingFromNative = false;
            }
        }
        void OnSelectionSet(object sender, SelectionSetEventArgs e) {
            SetSelection(e.SelectionStart, e.SelectionLength);
        }
        void SetSelection(int start, int length) {
            if (isSelectionSettingFromNative) {
                return;
            }
            // A length of int.MaxValue means "to the end" and is passed to the native control as
            // -1. Otherwise the end is start + length; for example, start 3 and length 4 give end
            // 7.
            int end = length == int.MaxValue ? -1 : start + length;
            // If the native control already has this exact selection, it is not applied again.
            // Focus is requested only when SelectionOnFocus is set and the handler is not
            // connecting.
            if(Control.SelectionStart == start && Control.SelectionEnd == end) {
                if(Element.SelectionOnFocus && !isHandlerConnecting) {
                    Control.RequestFocus();
                }
                return;
            }

            // As with the cursor, a read-only editor gets no selection. With SelectionOnFocus, the
            // selection is applied only if the control accepts focus; unlike the cursor, there is
            // no check for connecting here.
            if (!Element.IsReadOnly && (!Element.SelectionOnFocus || Control.RequestFocus())) {
                Control.SetSelection(start, end);
            }
        }
        protected virtual void UpdateKeyboard() {
            // Maps the MAUI keyboard to Android input type flags. The method is virtual, so
            // subclasses can replace the mapping.
            Control.InputType = Element.Keyboard.ToInputType();
        }
        /// <summary>
        /// Java-callable listener that carries native text changes back to the handler.
        /// </summary>
        class OnTextChangedListener : Java.Lang.Object, IOnTextChangedListener {
            readonly TextEditBaseHandler<TVirtualView, TNativeView> handler;
            public OnTextChangedListener(TextEditBaseHandler<TVirtualView, TNativeView> handler) {
                this.handler = handler;
            }
            public void OnTextChanged(DevExpress.Android.Editors.TextEditBase edit, Java.Lang.ICharSequence text) {
                // Order: remeasure, refresh the display text from the native control, then write
                // the new text to Element.Text.
                MauiReflection.VisualElement.PlatformSizeChanged(handler.Element);
                handler.SetDisplayTextFromNative();
                MauiReflection.IElementController.SetValueFromRenderer(handler.Controller, TextEditBase.TextProperty, text.ToString());
            }
        }
    }
}
