// Stand-in for the vendor's native adapter of a combo box's or auto-complete editor's list (SimpleComboBoxAdapter):
// the items by position, their texts and views, and the list's redraw when the data set changes.
using System;
using Android.Content;
using Android.Views;

namespace DevExpress.Android.Editors {
    public abstract partial class SimpleComboBoxAdapter : Java.Lang.Object {
        protected SimpleComboBoxAdapter(Context context) {
            Context = context;
        }
        public Context Context { get; }
        public virtual int Count => 0;
        public virtual int GetPosition(Java.Lang.Object item) => -1;
        public virtual int GetSourcePosition(Java.Lang.Object item) => -1;
        public virtual Java.Lang.Object GetItem(int position) => null;
        public virtual Java.Lang.Object GetSourceItem(int position) => null;
        public virtual Java.Lang.ICharSequence GetTextFormatted(int position) => null;
        public virtual View GetView(int position, View convertView, ViewGroup parent) => null;
        /// <summary>The list that shows the adapter redraws its rows.</summary>
        public event EventHandler DataSetChanged;
        public void NotifyDataSetChanged() => DataSetChanged?.Invoke(this, EventArgs.Empty);
        /// <summary>A row's background: plain, the list draws the pressed state over it.</summary>
        protected global::Android.Graphics.Drawables.Drawable CreateItemBackground() => new global::Android.Graphics.Drawables.ColorDrawable(global::Android.Graphics.Color.Transparent);
    }
}
