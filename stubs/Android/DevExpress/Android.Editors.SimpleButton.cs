// Stand-in for the vendor's native button (DevExpress.Android.Editors.SimpleButton): it keeps its text, icon, colours and
// sizes (sizes in pixels); taps come through View's click and touch listeners.
using Android.Util;

namespace DevExpress.Android.Editors {
    public enum DXSimpleButtonContentAlignment { Start, Center, End }
    public enum DXSimpleButtonIconPosition { Start, End }
    public enum DXIconVisibility { Never, Always, Auto, HasText, WhileFocused }

    public partial class SimpleButton : global::Android.Widget.FrameLayout {
        public SimpleButton(global::Android.Content.Context context) : base(context) {
            TextSize = ToPixels(ComplexUnitType.Sp, 14);
        }
        public string Text { get; set; }
        public global::Android.Views.View ContentView { get; set; }
        public global::Android.Graphics.Drawables.Drawable Icon { get; set; }
        public DXSimpleButtonIconPosition IconPosition { get; set; }
        public DevExpress.Android.Editors.Buttons.DXCornerMode CornerMode { get; set; }
        public DXSimpleButtonContentAlignment HorizontalContentAlignment { get; set; } = DXSimpleButtonContentAlignment.Center;
        public DXSimpleButtonContentAlignment VerticalContentAlignment { get; set; } = DXSimpleButtonContentAlignment.Center;
        public global::Android.Graphics.Typeface Typeface { get; set; } = global::Android.Graphics.Typeface.Default;
        public float TextSize { get; private set; }
        public bool ShowShadow { get; set; }
        public bool UseRippleEffect { get; set; }
        public int TextColor { get; set; }
        public int PressedTextColor { get; set; }
        public int DisabledTextColor { get; set; }
        public int IconColor { get; set; }
        public int PressedIconColor { get; set; }
        public int DisabledIconColor { get; set; }
        public int BorderColor { get; set; }
        public int PressedBorderColor { get; set; }
        public int DisabledBorderColor { get; set; }
        public int PressedBackgroundColor { get; set; }
        public int DisabledBackgroundColor { get; set; }
        public float BorderThickness { get; private set; }
        public float IconIndent { get; private set; }
        /// <summary>Top-left, top-right, bottom-left, bottom-right.</summary>
        public float[] CornerRadii { get; } = new float[4];
        public global::Android.Graphics.Rect Padding { get; } = new global::Android.Graphics.Rect();

        public void SetTextSize(ComplexUnitType unit, float size) { TextSize = ToPixels(unit, size); }
        public void SetBorderThickness(ComplexUnitType unit, float value) { BorderThickness = ToPixels(unit, value); }
        public void SetIconIndent(ComplexUnitType unit, float value) { IconIndent = ToPixels(unit, value); }
        public void SetTopLeftCornerRadius(ComplexUnitType unit, float value) { CornerRadii[0] = ToPixels(unit, value); }
        public void SetTopRightCornerRadius(ComplexUnitType unit, float value) { CornerRadii[1] = ToPixels(unit, value); }
        public void SetBottomLeftCornerRadius(ComplexUnitType unit, float value) { CornerRadii[2] = ToPixels(unit, value); }
        public void SetBottomRightCornerRadius(ComplexUnitType unit, float value) { CornerRadii[3] = ToPixels(unit, value); }
        public void SetPadding(ComplexUnitType unit, float left, float top, float right, float bottom) {
            Padding.Left = (int)ToPixels(unit, left);
            Padding.Top = (int)ToPixels(unit, top);
            Padding.Right = (int)ToPixels(unit, right);
            Padding.Bottom = (int)ToPixels(unit, bottom);
        }
        /// <summary>Dip and Sp scale by the screen density (no separate font scale here).</summary>
        float ToPixels(ComplexUnitType unit, float value) => unit == ComplexUnitType.Px ? value : value * Context.Density;
    }
}

namespace DevExpress.Android.Editors.Buttons {
    public enum DXCornerMode { Round, Cut }
}
