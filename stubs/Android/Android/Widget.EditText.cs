// Stand-in for Android.Widget.EditText's editor-action event and input type (what CameraPage hooks on its entries).
using System;
using Android.Text;

namespace Android.Widget {
    public partial class TextView {
        public partial class EditorActionEventArgs : EventArgs {
            public bool Handled { get; set; }
        }
    }

    public partial class EditText {
        public event EventHandler<TextView.EditorActionEventArgs> EditorAction;
        public InputTypes InputType { get; set; } = InputTypes.ClassText;
    }
}
