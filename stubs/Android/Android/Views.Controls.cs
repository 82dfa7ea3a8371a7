// Stand-in for what the controls part (005) uses of Android.Views: View's alpha, background, measure, layout, click and touch
// listeners; ViewGroup's children and clipping; MotionEvent.
using System.Collections.Generic;

namespace Android.Views {
    public partial class ViewGroup : View {
        readonly List<View> children = new List<View>();
        public ViewGroup(Android.Content.Context context) : base(context) { }
        public int ChildCount => children.Count;
        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;
        public void AddView(View child) { (child.Parent as ViewGroup)?.RemoveView(child); children.Add(child); child.Parent = this; }
        public void RemoveAllViews() { children.ForEach(c => c.Parent = null); children.Clear(); }
        public bool ClipToPadding { get; private set; } = true;
        public bool ClipChildren { get; private set; } = true;
        public void SetClipToPadding(bool clipToPadding) { ClipToPadding = clipToPadding; }
        public void SetClipChildren(bool clipChildren) { ClipChildren = clipChildren; }
    }

    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3 }

    public partial class MotionEvent : Java.Lang.Object {
        MotionEvent(MotionEventActions action, float x, float y) { ActionMasked = action; RawX = X = x; RawY = Y = y; }
        public MotionEventActions ActionMasked { get; }
        public float RawX { get; }
        public float RawY { get; }
        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState) => new MotionEvent(action, x, y);
    }

    public partial class View {
        public virtual float Alpha { get; set; } = 1f;
        public Android.Graphics.Drawables.Drawable Background { get; set; }
        public int MeasuredWidth { get; private set; }
        public int MeasuredHeight { get; private set; }

        public virtual void SetBackgroundColor(Android.Graphics.Color color) { Background = new Android.Graphics.Drawables.ColorDrawable(color); }
        /// <summary>By default a view takes the size the spec offers (the low 30 bits hold the size).</summary>
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) {
            SetMeasuredDimension(widthMeasureSpec & 0x3FFFFFFF, heightMeasureSpec & 0x3FFFFFFF);
        }
        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight) {
            MeasuredWidth = measuredWidth;
            MeasuredHeight = measuredHeight;
        }
        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom) { }

        public interface IOnClickListener {
            void OnClick(View v);
        }
        public interface IOnTouchListener {
            bool OnTouch(View v, MotionEvent e);
        }
        IOnClickListener clickListener;
        IOnTouchListener touchListener;
        public void SetOnClickListener(IOnClickListener listener) { clickListener = listener; }
        public void SetOnTouchListener(IOnTouchListener listener) { touchListener = listener; }
        /// <summary>Calls the click listener, as a tap does; false when there is none.</summary>
        public bool PerformClick() {
            if(clickListener == null)
                return false;
            clickListener.OnClick(this);
            return true;
        }
        /// <summary>
        /// The touch listener sees the event first; unless it consumes it, the view's OnTouchEvent has it.
        /// </summary>
        public bool DispatchTouchEvent(MotionEvent e) {
            if(touchListener != null && touchListener.OnTouch(this, e))
                return true;
            return OnTouchEvent(e);
        }
    }
}
