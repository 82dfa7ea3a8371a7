/*
 * Hosts content in a view group that paints a ripple over its children and raises Tap when a touch
 * ends, if AllowTap is set. The ripple is a RippleDrawable drawn in the foreground pass, sized to
 * the view on each layout and redrawn whenever it invalidates itself.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Microsoft.Maui.Platform;
using AColor = Android.Graphics.Color;
using AResource = Android.Resource;
using DrawablesDrawable = Android.Graphics.Drawables.Drawable;
namespace DevExpress.Maui.Editors.Android.Internal {
	public class DXRippleEffectViewGroup : ContentViewGroup {
		AColor pressedColor = AColor.Transparent;
		public DXRippleEffectViewGroup(Context context) : base(context) {
			var colorStates = new global::Android.Content.Res.ColorStateList(new[] { new[] { AResource.Attribute.StatePressed }, System.Array.Empty<int>() }, new[] { (int)AColor.Red, (int)AColor.Transparent });
			ContentDrawable = new ColorDrawable(AColor.Yellow);
			// The arguments are color, content and mask. ContentDrawable is passed as the mask, so
			// it limits where the ripple shows. Setting Callback to this sends the ripple's
			// invalidations to InvalidateDrawable below.
			RippleDrawable = new RippleDrawable(colorStates, null, ContentDrawable) { Callback = this };
			// View groups skip their own drawing by default; without this call the ripple would
			// not be painted.
			SetWillNotDraw(false);
		}
		public AColor PressedColor {
			get { return pressedColor; }
			set {
				if(pressedColor == value)
					return;
				pressedColor = value;
				// The pressed state and the default state both get the new color.
				RippleDrawable.SetColor(new global::Android.Content.Res.ColorStateList(new[] { new[] { AResource.Attribute.StatePressed }, System.Array.Empty<int>() }, new[] { (int)pressedColor, (int)pressedColor }));
			}
		}
		internal RippleDrawable RippleDrawable { get; }
		DrawablesDrawable ContentDrawable { get; }
		public bool AllowTap { get; set; }
		public event System.EventHandler Tap;
		protected override void OnLayout(bool changed, int l, int t, int r, int b) {
			base.OnLayout(changed, l, t, r, b);
			// Bounds are in local coordinates: l=10 and r=110 give a width of 100 that starts at
			// 0.
			ContentDrawable.SetBounds(0, 0, r - l, b - t);
			RippleDrawable.SetBounds(0, 0, r - l, b - t);
		}
		public override void OnDrawForeground(Canvas canvas) {
			base.OnDrawForeground(canvas);
			RippleDrawable.Draw(canvas);
		}
		public override bool OnTouchEvent(MotionEvent e) {
			if(!AllowTap)
				return base.OnTouchEvent(e);
			var handled = base.OnTouchEvent(e);
			if(e.ActionMasked == MotionEventActions.Down) {
				RippleDrawable.SetHotspot(e.GetX(), e.GetY());
				RippleDrawable.SetState(new[] { AResource.Attribute.StatePressed, AResource.Attribute.StateEnabled });
				// Claiming Down keeps the later Move, Up and Cancel events coming to this view.
				handled = true;
			}
			else if(e.ActionMasked == MotionEventActions.Up || e.ActionMasked == MotionEventActions.Cancel)
				RippleDrawable.SetState(new[] { AResource.Attribute.StateEnabled });
			// Tap fires on Up only, never on Cancel.
			if(e.ActionMasked == MotionEventActions.Up)
				Tap?.Invoke(this, System.EventArgs.Empty);
			return handled;
		}
		public override void InvalidateDrawable(DrawablesDrawable who) {
			base.InvalidateDrawable(who);
			Invalidate();
		}
	}
}
