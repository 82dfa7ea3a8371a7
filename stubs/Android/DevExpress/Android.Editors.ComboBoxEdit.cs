// Stand-in for the vendor's native drop-down editors (DevExpress.Android.Editors.ItemsEditBase, ComboBoxEdit, its
// drop-down state and filter-text events, the item formatter of DevExpress.Android.Editors.Collections and the owner
// of the drop-down list of DevExpress.Android.Editors.Popupmanagers). The editor keeps its settings; told to open, it
// shows the list its owner hands it (the MAUI list's native view) until an item is picked or it is dismissed, and
// tells DropDownStateChange as the native popup would. Typed text while filtering is on goes to FilterTextChanged.
// With a content container controller (the page, popup and bottom-sheet show modes) the controller shows and closes
// the list instead of the drop-down.
//
// How the host acts as the person at the phone (on the handler's PlatformView), besides the text editor's actions:
//   SimulateTap()              a tap in the box opens the drop-down (closes it when open).
//   SimulateTextInput("mi")    typed text: with filtering on it opens the drop-down and tells FilterTextChanged.
//   SimulatePickItem(index)    a tap on the row index of the open list (the list tells its own listener).
//   SimulateDismiss()          a tap outside: the drop-down closes.
// On the host's screen: "tap NAME" opens and closes, "type NAME TEXT" filters, "pick NAME ITEM" picks a row by its
// text (or number).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Java.Lang;
using DevExpress.Android.Editors.Collections;
using DevExpress.Android.Editors.Popupmanagers;

namespace DevExpress.Android.Editors.Collections {
    /// <summary>Turns an item of the list into the text the editor shows for it.</summary>
    public interface IItemFormatter { string Format(object item); }
}

namespace DevExpress.Android.Editors.Popupmanagers {
    /// <summary>What the editor asks of its owner: the list shown in the drop-down, the selected item and whether there is a value.</summary>
    public interface ICollectionViewOwner {
        bool HasValue { get; }
        object SelectedItem { get; }
        /// <summary>The native view of the list to show in the drop-down; asked each time it opens.</summary>
        View RequestCollectionView();
    }
}

namespace DevExpress.Android.Editors {
    /// <summary>Shows the list in a page, popup or bottom sheet in place of the drop-down, and closes it; says whether it is open.</summary>
    public interface IContentContainerControllerListener {
        bool IsOpened { get; }
        void Show();
        bool Close(bool onLostFocus);
    }

    public partial class DropDownStateChangedEventArgs : EventArgs {
        public DropDownStateChangedEventArgs(bool isDropDownOpened) { IsDropDownOpened = isDropDownOpened; }
        public bool IsDropDownOpened { get; }
    }

    /// <summary>An editor with a list of items in a drop-down.</summary>
    public partial class ItemsEditBase : TextEditBase {
        readonly ImageView clearImage;
        public ItemsEditBase(Context context) : base(context) { clearImage = new ImageView(context); }

        public ICollectionViewOwner CollectionViewOwner { get; set; }
        public bool KeepFocusOnItemSelection { get; set; } = true;
        /// <summary>The clear icon's image, holding the editor's ClearIcon.</summary>
        public ImageView ClearImage {
            get {
                clearImage.SetImageDrawable(ClearIcon);
                return clearImage;
            }
        }
        /// <summary>What the box shows inside it on the host's screen: a custom editor (the token editors' tokens), then the open list's rows.</summary>
        protected static IEnumerable<object> ScreenContentOf(View customEditor, View dropDownList, bool isDropDownShown)
            => new[] { global::Android.Stubs.ScreenElements.Of(customEditor) }.Where(e => e != null)
                .Concat(isDropDownShown && dropDownList is global::DevExpress.Android.CollectionView.DXListViewNative list
                    ? list.ShownViews.Select(global::Android.Stubs.ScreenElements.Of).Where(e => e != null) : Enumerable.Empty<object>());
    }

    public partial class ComboBoxEdit : ItemsEditBase, global::Android.Stubs.IScreenView {
        public sealed partial class FilterTextChangedEventArgs : EventArgs {
            public FilterTextChangedEventArgs(ICharSequence filterText) { FilterText = filterText; }
            public ICharSequence FilterText { get; }
        }

        string selectedText = string.Empty;
        View dropDownList;

        public ComboBoxEdit(Context context) : base(context) { }

        public event EventHandler<DropDownStateChangedEventArgs> DropDownStateChange;
        public event EventHandler<FilterTextChangedEventArgs> FilterTextChanged;

        public IItemFormatter Formatter { get; set; }
        public bool FilterEnabled { get; set; }
        public bool DropDownIconVisible { get; set; } = true;
        public Drawable DropDownIcon { get; set; }
        public int DropDownIconColor { get; set; }
        public int DisabledDropDownIconColor { get; set; }
        public global::Android.Graphics.Color DropDownBackgroundColor { get; set; }
        public View CustomInternalEditor { get; set; }
        /// <summary>When set, the list opens through it (in a page, popup or bottom sheet) instead of in the drop-down.</summary>
        public IContentContainerControllerListener ContentContainerController { get; set; }
        public bool IsDropDownShown => dropDownList != null || ContentContainerController?.IsOpened == true;
        /// <summary>The native list shown in the open drop-down; null while closed.</summary>
        public View DropDownList => dropDownList;
        public bool IsReleased { get; private set; }

        /// <summary>While the person types a filter the typed text shows; otherwise the selected item's text.</summary>
        public override string DisplayText => FilterEnabled && IsDropDownShown && Text.Length > 0 ? Text : selectedText;

        /// <summary>Asks the owner for the list, shows it and tells DropDownStateChange.</summary>
        public void ShowDropDown() {
            if(IsDropDownShown || IsReleased || CollectionViewOwner == null)
                return;
            if(ContentContainerController != null) {
                ContentContainerController.Show();
                if(ContentContainerController.IsOpened)
                    DropDownStateChange?.Invoke(this, new DropDownStateChangedEventArgs(true));
                return;
            }
            dropDownList = CollectionViewOwner.RequestCollectionView();
            if(dropDownList == null)
                return;
            DropDownStateChange?.Invoke(this, new DropDownStateChangedEventArgs(true));
        }
        /// <summary>Closes the list and tells DropDownStateChange; the typed filter text is dropped.</summary>
        public void DismissDropDown(bool animate) {
            if(!IsDropDownShown)
                return;
            if(ContentContainerController?.IsOpened == true)
                ContentContainerController.Close(false);
            dropDownList = null;
            if(FilterEnabled && Text.Length > 0)
                Text = string.Empty;
            DropDownStateChange?.Invoke(this, new DropDownStateChangedEventArgs(false));
        }
        /// <summary>The owner's selection changed: the shown text follows it; the list closes unless focus is kept.</summary>
        public void HandleSelectionChanged() {
            RefreshDisplayText();
            if(!KeepFocusOnItemSelection)
                ClearFocus();
        }
        public void SelectedItemUpdated() { RefreshDisplayText(); }
        public void RefreshDisplayText() {
            object item = CollectionViewOwner?.SelectedItem;
            selectedText = item == null ? string.Empty : Formatter?.Format(item) ?? item.ToString();
            InternalEditor.Text = DisplayText;
        }
        public void ReleaseResources() {
            dropDownList = null;
            IsReleased = true;
        }

        /// <summary>A tap in the box opens the drop-down, or closes it when it is open.</summary>
        public new bool SimulateTap() {
            if(EditorGestureListener != null && EditorGestureListener.OnSingleTapUp())
                return true;
            if(!Enabled || ReadOnly)
                return false;
            if(IsDropDownShown)
                DismissDropDown(true);
            else
                ShowDropDown();
            return true;
        }
        /// <summary>Typed text: with filtering on, the drop-down opens and FilterTextChanged hears the text.</summary>
        public new bool SimulateTextInput(string typed) {
            if(!FilterEnabled || !Enabled || ReadOnly)
                return false;
            RequestFocus();
            ShowDropDown();
            Text = typed ?? string.Empty;
            SetSelection(Text.Length, Text.Length);
            FilterTextChanged?.Invoke(this, new FilterTextChangedEventArgs(new Java.Lang.String(Text)));
            return true;
        }
        /// <summary>A tap on a row of the open list: the list passes it to its listener as a touch would.</summary>
        public bool SimulatePickItem(int index) {
            if(dropDownList is not global::DevExpress.Android.CollectionView.DXListViewNative list || index < 0 || index >= list.ShownViews.Count)
                return false;
            list.TapItem(index);
            return true;
        }

        IEnumerable<string> global::Android.Stubs.IScreenView.ScreenLines => ScreenLines.Concat(IsDropDownShown ? new[] { "  (drop-down open)" } : Enumerable.Empty<string>());
        /// <summary>A custom editor in the box (the token editors' tokens) shows inside it, the open list's rows below.</summary>
        bool global::Android.Stubs.IScreenView.ShowsContent => IsDropDownShown || CustomInternalEditor != null;
        IEnumerable<object> global::Android.Stubs.IScreenView.ScreenContent
            => ScreenContentOf(CustomInternalEditor, dropDownList, IsDropDownShown);
        /// <summary>"tap" opens or closes the drop-down, "type TEXT" filters, "pick ITEM" picks a row by its text or number (from 1).</summary>
        bool global::Android.Stubs.IScreenView.Act(string action, string[] words) {
            string text = string.Join(" ", words);
            switch(action) {
                case "tap" when words.Length == 0:
                    return SimulateTap();
                case "type":
                    return SimulateTextInput(text);
                case "pick":
                    ShowDropDown();
                    return dropDownList is global::Android.Stubs.IScreenView list && list.Act(action, words);
            }
            return Act(action, words);
        }
        protected override IEnumerable<string> ExtraIcons {
            get {
                if(DropDownIconVisible)
                    yield return IsDropDownShown ? "[close]" : "[open]";
            }
        }

        /// <summary>A tap outside the open drop-down closes it.</summary>
        public bool SimulateDismiss() {
            if(!IsDropDownShown)
                return false;
            DismissDropDown(true);
            return true;
        }
    }
}
