// Stand-in for Android's RippleDrawable (android.graphics.drawables), the drawable state and callback of Drawable, the
// View's side of that callback (invalidation, foreground drawing, touch events, layout and its size) and the pressed/enabled state
// attributes (Android.Resource.Attribute). The ripple keeps its colours, mask, bounds and hotspot; it shows while its state
// holds pressed and enabled, and tells its callback (the view) to redraw when that or its colour changes.
using System;
using System.Linq;
using Android.Content.Res;

namespace Android {
    public partial class Resource {
        public partial class Attribute {
            public const int StateEnabled = 0x0101009e;
            public const int StatePressed = 0x010100a7;
        }
    }
}

namespace Android.Graphics {
    public partial struct Color {
        public static Color Red => new Color(unchecked((int)0xFFFF0000));
        public static Color Yellow => new Color(unchecked((int)0xFFFFFF00));
    }
}

namespace Android.Graphics.Drawables {
    public partial class Drawable {
        int[] state = Array.Empty<int>();
        /// <summary>What the drawable asks to redraw it: the view it is drawn in.</summary>
        public interface ICallback { void InvalidateDrawable(Drawable who); }
        public ICallback Callback { get; set; }
        public int[] GetState() => state;
        /// <summary>Takes the new state set; true when the drawable's look changed with it.</summary>
        public bool SetState(int[] stateSet) {
            if(state.SequenceEqual(stateSet))
                return false;
            state = stateSet.ToArray();
            return OnStateChange(state);
        }
        protected virtual bool OnStateChange(int[] state) => false;
        public virtual void SetHotspot(float x, float y) { }
        public void InvalidateSelf() { Callback?.InvalidateDrawable(this); }
    }

    public partial class RippleDrawable : Drawable {
        public RippleDrawable(ColorStateList color, Drawable content, Drawable mask) { Color = color; Content = content; Mask = mask; }
        public ColorStateList Color { get; private set; }
        public Drawable Content { get; }
        public Drawable Mask { get; }
        public float HotspotX { get; private set; }
        public float HotspotY { get; private set; }
        /// <summary>Whether the ripple is showing: while the state holds pressed and enabled.</summary>
        public bool IsRippleShowing { get; private set; }
        /// <summary>The ripple's colour for the current state.</summary>
        public Color RippleColor => new Color(Color.GetColorForState(GetState(), 0));

        public void SetColor(ColorStateList color) {
            Color = color;
            InvalidateSelf();
        }
        public override void SetHotspot(float x, float y) { HotspotX = x; HotspotY = y; }
        protected override bool OnStateChange(int[] state) {
            bool showing = state.Contains(Android.Resource.Attribute.StatePressed) && state.Contains(Android.Resource.Attribute.StateEnabled);
            if(showing == IsRippleShowing)
                return false;
            IsRippleShowing = showing;
            InvalidateSelf();
            return true;
        }
        public override void Draw(Canvas canvas) {
            Content?.Draw(canvas);
            if(IsRippleShowing)
                canvas.DrawColor(RippleColor);
        }
    }
}

namespace Android.Views {
    public partial class View : Android.Graphics.Drawables.Drawable.ICallback {
        public bool WillNotDraw { get; private set; }
        /// <summary>How many redraws were asked for.</summary>
        public int InvalidateCount { get; private set; }
        public void SetWillNotDraw(bool willNotDraw) { WillNotDraw = willNotDraw; }
        public void Invalidate() { InvalidateCount++; }
        public virtual void InvalidateDrawable(Android.Graphics.Drawables.Drawable who) { }
        public virtual void OnDrawForeground(Android.Graphics.Canvas canvas) { }
        /// <summary>The width the last layout gave the view; 0 until it is laid out.</summary>
        public int Width { get; private set; }
        /// <summary>Places the view (coordinates in its parent), as the layout pass does.</summary>
        public void Layout(int left, int top, int right, int bottom) {
            Width = right - left;
            Height = bottom - top;
            OnLayout(true, left, top, right, bottom);
        }
        /// <summary>A touch the touch listener left: a lift on an enabled view is a click.</summary>
        public virtual bool OnTouchEvent(MotionEvent e) => e.ActionMasked == MotionEventActions.Up && Enabled && PerformClick();
    }
}
