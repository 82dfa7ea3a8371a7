// Stand-in for the vendor's native adapter of a combo box's or auto-complete editor's list (SimpleComboBoxAdapter):
// the items by position, their texts and views, and the notice that the data set changed.
using Android.Content;
using Android.Views;

namespace DevExpress.Android.Editors {
    public abstract partial class SimpleComboBoxAdapter : Java.Lang.Object {
        protected SimpleComboBoxAdapter(Context context) { }
        public virtual int Count => 0;
        public virtual int GetPosition(Java.Lang.Object item) => -1;
        public virtual int GetSourcePosition(Java.Lang.Object item) => -1;
        public virtual Java.Lang.Object GetItem(int position) => null;
        public virtual Java.Lang.Object GetSourceItem(int position) => null;
        public virtual Java.Lang.ICharSequence GetTextFormatted(int position) => null;
        public virtual View GetView(int position, View convertView, ViewGroup parent) => null;
        /// <summary>Tells the lists that show the adapter to redraw their rows; no list on this machine shows one.</summary>
        public void NotifyDataSetChanged() { }
        /// <summary>A row's background: a transparent one.</summary>
        protected global::Android.Graphics.Drawables.Drawable CreateItemBackground() => new global::Android.Graphics.Drawables.ColorDrawable(global::Android.Graphics.Color.Transparent);
    }
}
