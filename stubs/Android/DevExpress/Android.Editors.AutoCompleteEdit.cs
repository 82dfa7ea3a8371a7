// Stand-in for the vendor's native auto-complete editor (DevExpress.Android.Editors.AutoCompleteEdit, its text-changed,
// item-selected and query-submitted event arguments and DXAutoCompleteTextChangeReason). It keeps its settings and text;
// every new text goes to FilterTextChanged with its reason (typed, an item picked, set by code); typed text opens the
// drop-down with the list its owner hands it, a picked row's text replaces the typed one.
//
// How the host acts as the person at the phone (on the handler's PlatformView):
//   SimulateTextInput("mi")    typed text: FilterTextChanged hears it as user input and the suggestions drop down.
//   SimulatePickItem(index)    a tap on the row index of the open list (the list tells its own listener).
//   SimulateEditorAction()     the keyboard's search key: QuerySubmitted hears the text.
//   SimulateDismiss()          a tap outside: the drop-down closes.
// On the host's screen: "type NAME TEXT", "pick NAME ITEM" (a row by its text or number), "done NAME".
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Java.Lang;
using DevExpress.Android.Editors.Collections;

namespace DevExpress.Android.Editors {
    public enum DXAutoCompleteTextChangeReason { UserInput, ItemSelected, ProgrammaticChange }

    public partial class AutoCompleteEdit : ItemsEditBase, global::Android.Stubs.IScreenView {
        public sealed partial class TextChangedEventArgs : EventArgs {
            public TextChangedEventArgs(ICharSequence text, DXAutoCompleteTextChangeReason reason) { Text = text; Reason = reason; }
            public ICharSequence Text { get; }
            public DXAutoCompleteTextChangeReason Reason { get; }
        }
        public sealed partial class ItemSelectedEventArgs : EventArgs {
            public ItemSelectedEventArgs(object item) { Item = item; }
            public object Item { get; }
        }
        public sealed partial class QuerySubmittedEventArgs : EventArgs {
            public QuerySubmittedEventArgs(ICharSequence queryText) { QueryText = queryText; }
            public ICharSequence QueryText { get; }
        }

        DXAutoCompleteTextChangeReason reason = DXAutoCompleteTextChangeReason.ProgrammaticChange;
        View dropDownList;

        public AutoCompleteEdit(Context context) : base(context) {
            OnTextChangedListener = new TextForwarder(this);
        }

        public event EventHandler<TextChangedEventArgs> FilterTextChanged;
        public event EventHandler<DropDownStateChangedEventArgs> DropDownStateChanged;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        public event EventHandler<QuerySubmittedEventArgs> QuerySubmitted;

        public IItemFormatter Formatter { get; set; }
        public DXIconVisibility SubmitIconVisibility { get; set; }
        public Drawable SubmitIcon { get; set; }
        public global::Android.Graphics.Color SubmitIconColor { get; set; }
        public global::Android.Graphics.Color DisabledSubmitIconColor { get; set; }
        public string Prefix { get; set; }
        public string Suffix { get; set; }
        public Typeface AffixTypeface { get; set; } = Typeface.Default;
        public float AffixTextSize { get; private set; }
        public float AffixIndent { get; private set; }
        public global::Android.Graphics.Color AffixColor { get; set; }
        public global::Android.Graphics.Color DisabledAffixColor { get; set; }
        public bool ManageLoadingAutomatically { get; set; } = true;
        public bool LoadingInProcess { get; set; }
        public string NoResultsFoundText { get; set; }
        public ColorStateList NoResultsFoundTextTint { get; set; }
        public float? NoResultsFoundTextSize { get; set; }
        public Typeface NoResultsFoundTextTypeface { get; set; }
        public Rect NoResultsFoundTextPadding { get; private set; }
        public int WaitIndicatorColor { get; set; }
        public int DropDownBackgroundColor { get; set; }
        public bool IsDropDownShown => dropDownList != null;
        /// <summary>The native list shown in the open drop-down; null while closed.</summary>
        public View DropDownList => dropDownList;

        public void SetAffixTextSize(ComplexUnitType unit, float size) { AffixTextSize = ToPixels(size, unit); }
        public void SetAffixIndent(float value, ComplexUnitType unit) { AffixIndent = ToPixels(value, unit); }
        public void SetNoResultsFoundTextSize(ComplexUnitType unit, float size) { NoResultsFoundTextSize = ToPixels(size, unit); }
        public void SetNoResultsFoundTextPaddingRelative(ComplexUnitType unit, float start, float top, float end, float bottom) {
            NoResultsFoundTextPadding = new Rect((int)ToPixels(start, unit), (int)ToPixels(top, unit), (int)ToPixels(end, unit), (int)ToPixels(bottom, unit));
        }
        public void ResetNoResultsFoundTextPadding() { NoResultsFoundTextPadding = null; }
        public void SetSelection(int index) { SetSelection(index, index); }

        /// <summary>Asks the owner for the list, shows it and tells DropDownStateChanged.</summary>
        public void ShowDropDown() {
            if(IsDropDownShown || CollectionViewOwner == null)
                return;
            dropDownList = CollectionViewOwner.RequestCollectionView();
            if(dropDownList != null)
                DropDownStateChanged?.Invoke(this, new DropDownStateChangedEventArgs(true));
        }
        public void DismissDropDown(bool animate) {
            if(!IsDropDownShown)
                return;
            dropDownList = null;
            DropDownStateChanged?.Invoke(this, new DropDownStateChangedEventArgs(false));
        }
        /// <summary>An item was picked: its text replaces the typed one, ItemSelected hears it and the drop-down closes.</summary>
        public void HandleSelectionChanged() {
            object item = CollectionViewOwner?.SelectedItem;
            if(item != null) {
                SetText(item == null ? string.Empty : Formatter?.Format(item) ?? item.ToString(), DXAutoCompleteTextChangeReason.ItemSelected);
                SetSelection(Text.Length, Text.Length);
                ItemSelected?.Invoke(this, new ItemSelectedEventArgs(item));
            }
            DismissDropDown(true);
        }
        void SetText(string text, DXAutoCompleteTextChangeReason changeReason) {
            reason = changeReason;
            try {
                Text = text;
            } finally {
                reason = DXAutoCompleteTextChangeReason.ProgrammaticChange;
            }
        }

        /// <summary>Typed text: the text-changed event hears it as user input; the suggestions drop down.</summary>
        public new bool SimulateTextInput(string typed) {
            if(!Enabled || ReadOnly || !RequestFocus())
                return false;
            SetText(typed ?? string.Empty, DXAutoCompleteTextChangeReason.UserInput);
            SetSelection(Text.Length, Text.Length);
            if(Text.Length > 0)
                ShowDropDown();
            else
                DismissDropDown(true);
            return true;
        }
        /// <summary>A tap on a row of the open list: the list passes it to its listener as a touch would.</summary>
        public bool SimulatePickItem(int index) {
            if(dropDownList is not global::DevExpress.Android.CollectionView.DXListViewNative list || index < 0 || index >= list.ShownViews.Count)
                return false;
            list.TapItem(index);
            return true;
        }
        /// <summary>The keyboard's search key: QuerySubmitted hears the text, the drop-down closes, then the action listener hears the key.</summary>
        public new bool SimulateEditorAction(global::Android.Views.InputMethods.ImeAction? action = null) {
            QuerySubmitted?.Invoke(this, new QuerySubmittedEventArgs(new Java.Lang.String(Text)));
            DismissDropDown(true);
            base.SimulateEditorAction(action);
            return true;
        }
        public bool SimulateDismiss() {
            if(!IsDropDownShown)
                return false;
            DismissDropDown(true);
            return true;
        }

        IEnumerable<string> global::Android.Stubs.IScreenView.ScreenLines => ScreenLines.Concat(IsDropDownShown ? new[] { "  (suggestions)" } : Enumerable.Empty<string>());
        /// <summary>A custom editor in the box (the token editors' tokens) shows inside it, the open list's rows below.</summary>
        bool global::Android.Stubs.IScreenView.ShowsContent => IsDropDownShown || CustomInternalEditor != null;
        IEnumerable<object> global::Android.Stubs.IScreenView.ScreenContent
            => ScreenContentOf(CustomInternalEditor, dropDownList, IsDropDownShown);
        /// <summary>"type TEXT" types, "pick ITEM" picks a suggestion by its text or number (from 1), the rest as a text editor.</summary>
        bool global::Android.Stubs.IScreenView.Act(string action, string[] words) {
            string text = string.Join(" ", words);
            switch(action) {
                case "type":
                    return SimulateTextInput(text);
                case "done":
                    return SimulateEditorAction();
                case "pick":
                    return dropDownList is global::Android.Stubs.IScreenView list && list.Act(action, words);
            }
            return Act(action, words);
        }

        sealed class TextForwarder : Java.Lang.Object, IOnTextChangedListener {
            readonly AutoCompleteEdit owner;
            public TextForwarder(AutoCompleteEdit owner) { this.owner = owner; }
            public void OnTextChanged(TextEditBase edit, ICharSequence text) { owner.FilterTextChanged?.Invoke(owner, new TextChangedEventArgs(text, owner.reason)); }
        }
    }
}
