// Stand-in for the Android.Widget text views of the Android runtime: a TextView keeps its text, an EditText is a focusable text editor.
namespace Android.Widget {
    public partial class TextView : Android.Views.View {
        public TextView(Android.Content.Context context) : base(context) { }
        public string Text { get; set; } = string.Empty;
    }

    public partial class EditText : TextView {
        public EditText(Android.Content.Context context) : base(context) { Focusable = true; }
        public override bool OnCheckIsTextEditor() => true;
    }
}
