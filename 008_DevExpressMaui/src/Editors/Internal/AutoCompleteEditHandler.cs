/*
 * Connects a MAUI AutoCompleteEdit element to the native Android AutoCompleteEdit view. Element
 * property changes go through UpdateValue to one updater per property, and UpdateAll applies the
 * whole set. Caret and selection changes also flow back: native SelectionChanged events are
 * written to the element's CursorPosition, SelectionStart and SelectionLength inside the Locker,
 * and the element-to-native updaters run only when the Locker is free. Two pending flags stop
 * native selection events from overwriting element values that were explicitly set but not yet
 * applied. The native affix typeface and size are captured the first time a custom affix font is
 * applied, so they can be restored later.
 */
using System;
using DevExpress.Android.Editors;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Core.Android.Internal;
using DevExpress.Maui.Editors.Android.Internal;
using Microsoft.Maui;
using DevExpress.Maui.Controls.Internal;
using DevExpress.Maui.Controls.Android.Internal;
using ColorExtensions = DevExpress.Maui.Core.Android.Internal.DXColorExtensions;
using Constants = DevExpress.Maui.Core.Android.Internal.Constants;


namespace DevExpress.Maui.Editors.Internal {
    public class AutoCompleteEditHandler : AutoCompleteEditBaseHandler<AutoCompleteEdit> {
        /// <summary>
        /// Set by UpdateAll when CursorPosition was explicitly set on the element, and cleared only
        /// when UpdateCursorPosition's body runs. While it is true, OnControlSelectionChanged does
        /// not copy the native caret into CursorPosition.
        /// </summary>
        bool cursorPositionChangePending = false;
        /// <summary>
        /// Same role as cursorPositionChangePending, but for SelectionStart and SelectionLength. It
        /// is set when either property was explicitly set, and cleared by UpdateSelection.
        /// </summary>
        bool selectionChangePending = false;

        protected override bool RequiresInputModeChange => true;
        protected override global::Android.Views.InputMethods.ImeAction DefaultImeOptions => global::Android.Views.InputMethods.ImeAction.Search;

        protected override void ConnectHandler(DevExpress.Android.Editors.AutoCompleteEdit nativeView) {
            base.ConnectHandler(nativeView);
            // The element's ItemFormatter is read only here, when the wrapper is built at connect
            // time.
            this.Control.Formatter = new ItemFormatterWrapper(Element.ItemFormatter);
            this.Control.SelectionChanged += OnControlSelectionChanged;
            // When the element's selected item changes, the native control is told to handle the
            // selection change as well.
            Element.SelectedItemChanged += OnElementCommitSuggestion;
        }
        protected override void DisconnectHandler(DevExpress.Android.Editors.AutoCompleteEdit nativeView) {
            base.DisconnectHandler(nativeView);
            this.Control.SelectionChanged -= OnControlSelectionChanged;
            // Clears the native control's reference to the collection view owner before the
            // handler lets go of the view.
            this.Control.CollectionViewOwner = null;
            Element.SelectedItemChanged -= OnElementCommitSuggestion;
        }
        /// <summary>
        /// Routes one changed property name to its updater. Both drop-down text colors rebuild the
        /// same tint list, SelectionStart and SelectionLength share UpdateSelection, and the three
        /// affix font properties rebuild one font. Any other name goes to the base handler.
        /// </summary>
        public override void UpdateValue(string property) {
            switch (property) {
                case nameof(Element.DropDownItemTextColor):
                case nameof(Element.DropDownSelectedItemTextColor):
                    UpdateItemTextTint();
                    break;
                case nameof(AutoCompleteEdit.SubmitIcon):
                    UpdateSubmitIcon();
                    break;
                case nameof(AutoCompleteEdit.SubmitIconVisibility):
                    UpdateSubmitIconVisibility();
                    break;
                case nameof(AutoCompleteEdit.SubmitIconColor):
                    UpdateSubmitIconColor();
                    break;
                case nameof(AutoCompleteEdit.CursorPosition):
                    UpdateCursorPosition();
                    break;
                case nameof(AutoCompleteEdit.SelectionLength):
                case nameof(AutoCompleteEdit.SelectionStart):
                    UpdateSelection();
                    break;
                case nameof(AutoCompleteEdit.Prefix):
                    UpdatePrefix();
                    break;
                case nameof(AutoCompleteEdit.Suffix):
                    UpdateSuffix();
                    break;
                case nameof(AutoCompleteEdit.AffixIndent):
                    UpdateAffixIndent();
                    break;
                case nameof(AutoCompleteEdit.AffixColor):
                    UpdateAffixColor();
                    break;
                case nameof(AutoCompleteEdit.DisabledAffixColor):
                    UpdateDisabledAffixColor();
                    break;
                case nameof(AutoCompleteEdit.AffixFontFamily):
                case nameof(AutoCompleteEdit.AffixFontAttributes):
                case nameof(AutoCompleteEdit.AffixFontSize):
                    UpdateAffixFont();
                    break;
                default:
                    base.UpdateValue(property);
                    break;
            }
        }
        /// <summary>
        /// When a custom SubmitIcon exists, visibility is forced to Never first. The UpdateIconCore
        /// callback then assigns the drawable and reapplies the element's SubmitIconVisibility, so
        /// the icon stays hidden until its drawable is set.
        /// </summary>
        protected override void UpdateAll() {
            base.UpdateAll();
            if (Element.SubmitIcon != null) {
                Control.SubmitIconVisibility = DevExpress.Android.Editors.DXIconVisibility.Never;
            } else {
                UpdateSubmitIconVisibility();
            }
            UpdateSubmitIcon();
            // Only an explicitly set CursorPosition is pushed, so a default value does not move
            // the native caret. If the Locker is held, UpdateCursorPosition skips its body and the
            // flag stays true.
            cursorPositionChangePending = Element.IsSet(AutoCompleteEdit.CursorPositionProperty);
            if (cursorPositionChangePending) {
                UpdateCursorPosition();
            }
            selectionChangePending = Element.IsSet(AutoCompleteEdit.SelectionStartProperty) || Element.IsSet(AutoCompleteEdit.SelectionLengthProperty);
            if(selectionChangePending)
                UpdateSelection();
            UpdatePrefix();
            UpdateSuffix();
            UpdateAffixFont();
            UpdateAffixIndent();
            UpdateAffixColor();
            UpdateDisabledAffixColor();
        }
        /// <summary>
        /// Adds the submit icon color to the colors the base class applies.
        /// </summary>
        protected override void UpdateIconsColors() {
            base.UpdateIconsColors();
            UpdateSubmitIconColor();
        }
        protected override void UpdateDisabledIconsColor() {
            base.UpdateDisabledIconsColor();
            // Disabled submit icon color comes from the same appearance value as the other
            // disabled icons.
            Control.DisabledSubmitIconColor = ActualAppearance.DisabledIconColor.ToAndroidIconColorDX();
        }
        protected override void OnItemTemplateChanged() {
            base.OnItemTemplateChanged();
            // A new item template reapplies the appearance, which also rebuilds the item text
            // tint.
            UpdateAppearance();
        }
        protected override DevExpress.Android.Editors.Popupmanagers.ICollectionViewOwner GetCollectionViewOwnerWrapper(AutoCompleteEdit element, IMauiContext context) {
            return new AutoCompleteCollectionViewOwnerWrapper(element, context);
        }
        protected override void UpdateAppearance() {
            base.UpdateAppearance();
            UpdateItemTextTint();
        }
        internal override void OnIconPropertyChanged(object sender, IconPropertyChangedArgs e) {
            if (e.IconType == IconType.Submit) {
                UpdateSubmitIcon();
            } else {
                base.OnIconPropertyChanged(sender, e);
            }
        }
        void UpdateAffixColor() {
            Control.AffixColor = ColorExtensions.ToAndroidColor(Element.ActualAppearance.AffixColor);
        }
        /// <summary>
        /// A value of 0 means the native defaults have not been captured yet. Once captured, it
        /// holds the native affix size in pixels.
        /// </summary>
        float defaultAffixFontTextSize = 0f;
        global::Android.Graphics.Typeface? defaultAffixTextTypeface;
        /// <summary>
        /// Trace: while the font is Default and nothing has been captured, the method returns and
        /// leaves the native affix untouched. The first non-default font stores the native typeface
        /// and pixel size, then applies the custom font in Sp. A later Default restores the stored
        /// values in Px. Every path that changes the font notifies the element of a possible size
        /// change.
        /// </summary>
        void UpdateAffixFont() {
            Font font = FontBuilder.CreateFont(Element.AffixFontAttributes, Element.AffixFontFamily, Element.ActualAppearance.AffixFontSize);
            if (font == Font.Default && defaultAffixFontTextSize == 0)
                return;
            if (defaultAffixFontTextSize == 0f) {
                defaultAffixTextTypeface = Control.AffixTypeface;
                defaultAffixFontTextSize = Control.AffixTextSize;
            }
            if (font == Font.Default) {
                Control.AffixTypeface = defaultAffixTextTypeface;
                Control.SetAffixTextSize(global::Android.Util.ComplexUnitType.Px, defaultAffixFontTextSize);
            } else {
                Control.AffixTypeface = font.ConvertToTypeface(Element);
                Control.SetAffixTextSize(global::Android.Util.ComplexUnitType.Sp, font.GetSize());
            }
            Element.PlatformSizeChanged();
        }
        void UpdateAffixIndent() {
            // The indent is interpreted in density-independent pixels.
            Control.SetAffixIndent((float)Element.ActualAppearance.AffixIndent, global::Android.Util.ComplexUnitType.Dip);
            Element.PlatformSizeChanged();
        }
        void UpdateDisabledAffixColor() {
            Control.DisabledAffixColor = Element.ActualAppearance.DisabledAffixColor.ToAndroidColor();
        }
        /// <summary>
        /// The native selection can run backward, with the end before the start. For example,
        /// SelStart 7 and SelEnd 3 become start 3 and length 4. Each element property is written
        /// only if it differs and is not pending. The writes happen inside DoLockedAction, so if
        /// they lead back into UpdateCursorPosition or UpdateSelection, the DoIfNotLocked bodies
        /// there are skipped.
        /// </summary>
        void OnControlSelectionChanged(object sender, SelectionChangedEventArgs e) {
            Locker.DoLockedAction(() => {
                int currentElementCursorPosition = Element.CursorPosition;
                int newSelectionStart = e.SelStart;
                int newSelectionEnd = e.SelEnd;
                int newSelectionLength;
                if(newSelectionEnd < newSelectionStart) {
                    newSelectionLength = newSelectionStart - newSelectionEnd;
                    newSelectionStart = newSelectionEnd;
                } else {
                    newSelectionLength = newSelectionEnd - newSelectionStart;
                }
                // The cursor position is taken as the normalized start of the selection.
                if(!cursorPositionChangePending && newSelectionStart != currentElementCursorPosition)
                    Controller.SetValueFromRenderer(AutoCompleteEdit.CursorPositionProperty, newSelectionStart);
                if(!selectionChangePending && newSelectionStart != Element.SelectionStart)
                    Controller.SetValueFromRenderer(AutoCompleteEdit.SelectionStartProperty, newSelectionStart);
                if(!selectionChangePending && newSelectionLength != Element.SelectionLength)
                    Controller.SetValueFromRenderer(AutoCompleteEdit.SelectionLengthProperty, newSelectionLength);
            });
        }
        /// <summary>
        /// The native caret moves only if the control accepts focus. The pending flag is cleared in
        /// finally, even when focus is refused or SetSelection throws.
        /// </summary>
        void UpdateCursorPosition() {
            Locker.DoIfNotLocked(() => {
                try {
                    if(Element != null && Control.RequestFocus()) {
                        int newCursorPosition = Element.CursorPosition;
                        Control.SetSelection(newCursorPosition);
                    }
                }
                finally {
                    cursorPositionChangePending = false;
                }
            });
        }
        void UpdateSelection() {
            Locker.DoIfNotLocked(() => {
                try {
                    SetSelection(Element.SelectionStart, Element.SelectionLength);
                } finally {
                    selectionChangePending = false;
                }
            });
        }
        void SetSelection(int start, int length) {
            // int.MaxValue as the length is passed as a stop of -1. Otherwise the stop is start
            // plus length; for example, start 2 and length 5 give SetSelection(2, 7).
            int stop = (length != int.MaxValue) ? start + length : -1;
            // A read-only element leaves the native selection unchanged.
            if(!Element.IsReadOnly)
                Control.SetSelection(start, stop);
        }
        /// <summary>
        /// The two arrays are parallel: the activated state pairs with the selected-item color, and
        /// the default state with the normal item color.
        /// </summary>
        void UpdateItemTextTint() {
            global::Android.Content.Res.ColorStateList tintColorStateList = new(
                new int[][]{
                    Constants.ActivatedState,
                    Constants.DefaultState
                },
                new int[] { 
                    (int)Element.ActualAppearance.DropDownSelectedItemTextColor.ToAndroidColor(),
                    (int)Element.ActualAppearance.DropDownItemTextColor.ToAndroidColor()
                }
            );
            Control.NoResultsFoundTextTint = tintColorStateList;
        }
        /// <summary>
        /// The callback assigns the resolved drawable and then reapplies visibility, because
        /// UpdateAll may have forced it to Never.
        /// </summary>
        void UpdateSubmitIcon() => UpdateIconCore(Element.SubmitIcon, (d) => {
            Control.SubmitIcon = d;
            UpdateSubmitIconVisibility();
        });
        void OnElementCommitSuggestion(object sender, EventArgs e) {
            Control.HandleSelectionChanged();
        }
        void UpdateSubmitIconVisibility() {
            Control.SubmitIconVisibility = Element.SubmitIconVisibility.ToAndroid();
            // Showing or hiding the icon can change the editor's measured size, so the element is
            // notified.
            Element.PlatformSizeChanged();
        }
        void UpdateSubmitIconColor() {
            Control.SubmitIconColor = Element.ActualAppearance.SubmitIconColor.ToAndroidIconColorDX();
        }
        /// <summary>
        /// Prefix and suffix text take up room in the editor, so each change notifies the element
        /// of a possible size change.
        /// </summary>
        void UpdatePrefix() {
            Control.Prefix = Element.Prefix;
            Element.PlatformSizeChanged();
        }
        void UpdateSuffix() {
            Control.Suffix = Element.Suffix;
            Element.PlatformSizeChanged();
        }
    }
}
