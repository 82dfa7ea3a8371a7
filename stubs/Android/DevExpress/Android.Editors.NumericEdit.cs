// Stand-in for the vendor's native numeric editor (DevExpress.Android.Editors.NumericEdit, its text-changed event
// arguments and the DXNumericEditIconPosition enum): a text editor with up and down icons. It keeps its settings
// and text, raises TextChanged for every new text and UpClicked/DownClicked for the icon taps, ClearClicked for the
// clear icon.
//
// How the host acts as the person at the phone (on the handler's PlatformView), besides the text editor's
// SimulateTextInput, SimulateTap, SimulateClearIconClick...:
//   SimulateUpIconClick()     a tap on the up icon while it shows and is enabled; false otherwise.
//   SimulateDownIconClick()   the same for the down icon.
// On the host's screen: "tap NAME up" and "tap NAME down", besides the text editor's actions.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics.Drawables;
using Java.Lang;

namespace DevExpress.Android.Editors {
    public enum DXNumericEditIconPosition { DownStartUpStart, DownEndUpEnd, DownStartUpEnd }

    public partial class TextChangedEventArgs : EventArgs {
        public TextChangedEventArgs(ICharSequence text) { Text = text; }
        public ICharSequence Text { get; }
    }

    public partial class NumericEdit : TextEdit, global::Android.Stubs.IScreenView {
        public NumericEdit(Context context) : base(context) {
            OnTextChangedListener = new TextForwarder(this);
        }

        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler UpClicked;
        public event EventHandler DownClicked;
        public event EventHandler ClearClicked;

        public char DecimalSeparator { get; set; } = '.';
        public int MaxDecimalDigitCount { get; set; } = -1;
        public bool SelectAllOnFocus { get; private set; }
        public Drawable UpIcon { get; set; }
        public Drawable DownIcon { get; set; }
        public bool UpIconVisible { get; set; }
        public bool DownIconVisible { get; set; }
        public bool UpImageEnabled { get; set; } = true;
        public bool DownImageEnabled { get; set; } = true;
        public DXNumericEditIconPosition UpDownIconPosition { get; set; } = DXNumericEditIconPosition.DownEndUpEnd;
        public int UpIconColor { get; set; }
        public int DownIconColor { get; set; }
        public int DisabledUpIconColor { get; set; }
        public int DisabledDownIconColor { get; set; }

        public void SetSelectAllOnFocus(bool selectAllOnFocus) { SelectAllOnFocus = selectAllOnFocus; }
        public void SetSelection(int index) { SetSelection(index, index); }

        public bool SimulateUpIconClick() => ClickStepIcon(UpIconVisible && UpImageEnabled, UpClicked);
        public bool SimulateDownIconClick() => ClickStepIcon(DownIconVisible && DownImageEnabled, DownClicked);
        bool ClickStepIcon(bool available, EventHandler clicked) {
            if(!Enabled || ReadOnly || !available)
                return false;
            clicked?.Invoke(this, EventArgs.Empty);
            return true;
        }
        /// <summary>The clear icon's tap is told to ClearClicked before the text is cleared.</summary>
        protected override void OnClearText() {
            ClearClicked?.Invoke(this, EventArgs.Empty);
            base.OnClearText();
        }

        protected override IEnumerable<string> ExtraIcons {
            get {
                if(DownIconVisible)
                    yield return DownImageEnabled ? "[down]" : "[down (disabled)]";
                if(UpIconVisible)
                    yield return UpImageEnabled ? "[up]" : "[up (disabled)]";
            }
        }
        /// <summary>"tap up" and "tap down" tap the icons; the other actions are the text editor's.</summary>
        bool global::Android.Stubs.IScreenView.Act(string action, string[] words) {
            string word = words.Length == 1 ? words[0].ToLowerInvariant() : null;
            if(action == "tap" && word == "up")
                return SimulateUpIconClick();
            if(action == "tap" && word == "down")
                return SimulateDownIconClick();
            return Act(action, words);
        }

        sealed class TextForwarder : Java.Lang.Object, IOnTextChangedListener {
            readonly NumericEdit owner;
            public TextForwarder(NumericEdit owner) { this.owner = owner; }
            public void OnTextChanged(TextEditBase edit, ICharSequence text) { owner.TextChanged?.Invoke(owner, new TextChangedEventArgs(text)); }
        }
    }
}
