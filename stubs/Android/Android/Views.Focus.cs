// Stand-in for the focus members of Android.Views.View of the Android runtime: the window (the top of a view's tree)
// has one focused view; a focus move tells the old and the new view's focus listeners.
namespace Android.Views {
    public partial class View {
        View focusHolder;
        IOnFocusChangeListener onFocusChangeListener;

        public interface IOnFocusChangeListener { void OnFocusChange(View v, bool hasFocus); }

        public bool Focusable { get; set; }
        public IOnFocusChangeListener OnFocusChangeListener { get => onFocusChangeListener; set => onFocusChangeListener = value; }

        /// <summary>The top of this view's tree: it stands for the window.</summary>
        protected View Root { get { View v = this; while(v.Parent is View p) v = p; return v; } }
        public bool IsFocused => Root.focusHolder == this;
        public virtual bool OnCheckIsTextEditor() => false;

        /// <summary>The focused view of the window if it is this view or one inside it.</summary>
        public View FindFocus() {
            for(View v = Root.focusHolder; v != null; v = v.Parent as View)
                if(v == this)
                    return Root.focusHolder;
            return null;
        }
        /// <summary>Moves the window's focus here: the view that had it hears false, this one true.</summary>
        public virtual bool RequestFocus() {
            if(!Enabled || !Focusable || Visibility != ViewStates.Visible)
                return false;
            var root = Root;
            var old = root.focusHolder;
            if(old == this)
                return true;
            root.focusHolder = this;
            old?.onFocusChangeListener?.OnFocusChange(old, false);
            onFocusChangeListener?.OnFocusChange(this, true);
            return true;
        }
        public virtual void ClearFocus() {
            var root = Root;
            if(root.focusHolder != this)
                return;
            root.focusHolder = null;
            onFocusChangeListener?.OnFocusChange(this, false);
        }
    }
}
