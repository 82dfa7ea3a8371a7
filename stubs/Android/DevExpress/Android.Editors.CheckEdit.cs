// Stand-in for the vendor's native check editor (DevExpress.Android.Editors.CheckEdit, its value listener, the
// DXCheckEditValue and DXCheckBoxPosition enums and the box's drawable states in Constants). The view keeps its value,
// label and settings; a tap moves the value on as the native box does and tells the listener.
//
// How the host acts as the person at the phone (on the handler's PlatformView):
//   SimulateTap()   a tap on the editor: unchecked -> checked -> indeterminate (only while
//                   IntermediateValueUserInputted) -> unchecked; the listener hears the new value.
// On the host's screen: "tap NAME".
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;

namespace DevExpress.Android.Editors {
    public enum DXCheckEditValue { Unchecked, Checked, Indeterminate }
    public enum DXCheckBoxPosition { Start, End, Top, Bottom }

    /// <summary>The drawable state sets of the check box: indeterminate, checked, and any state.</summary>
    public static partial class Constants {
        public const int StateIndeterminate = 0x7f0400b1;
        public static IList<int> IndeterminateState { get; } = new[] { StateIndeterminate };
        public static IList<int> CheckedState { get; } = new[] { 0x010100a0 };
        public static IList<int> DefaultState { get; } = new int[0];
    }

    public partial class CheckEdit : ViewGroup, global::Android.Stubs.IScreenView {
        public interface IListener { void OnValueChanged(DXCheckEditValue newValue); }

        int initCount;

        public CheckEdit(Context context) : base(context) {
            LabelTextSize = 16 * context.Density;
        }

        public IListener OnActionListener { get; set; }
        public DXCheckEditValue Value { get; private set; }
        public bool IsInitializing => initCount > 0;
        public string Label { get; set; }
        /// <summary>Whether a tap may lead to the indeterminate value.</summary>
        public bool IntermediateValueUserInputted { get; set; }
        public DXCheckBoxPosition CheckboxPosition { get; set; }
        public GravityFlags CheckboxGravity { get; set; }
        public GravityFlags LabelGravity { get; set; }
        /// <summary>The indent between the box and the label, in pixels.</summary>
        public float CheckboxIndent { get; private set; }
        /// <summary>The box's images by state; null is the default box.</summary>
        public Drawable CheckboxDrawable { get; set; }
        public int CheckBoxColor { get; set; }
        public int CheckedCheckBoxColor { get; set; }
        public int DisabledCheckBoxColor { get; set; }
        public int DisabledCheckedCheckBoxColor { get; set; }
        public int LabelTextColor { get; set; }
        public int DisabledLabelTextColor { get; set; }
        public Typeface LabelTypeface { get; set; } = Typeface.Default;
        /// <summary>The label's text size in pixels.</summary>
        public float LabelTextSize { get; set; }
        public PaintFlags LabelPaintFlags { get; set; } = PaintFlags.AntiAlias;

        public static Drawable GetDefaultCheckedCheckboxDrawable(Context context) => new Drawable();
        public static Drawable GetDefaultUncheckedCheckboxDrawable(Context context) => new Drawable();
        public static Drawable GetDefaultIndeterminateCheckboxDrawable(Context context) => new Drawable();

        /// <summary>Settings given between BeginInit and EndInit are applied together.</summary>
        public void BeginInit() { initCount++; }
        public void EndInit() { if(initCount > 0) initCount--; }

        /// <summary>Sets the value; the listener hears it only when notify is true.</summary>
        public void SetValue(DXCheckEditValue value, bool notify) {
            if(Value == value)
                return;
            Value = value;
            if(notify)
                OnActionListener?.OnValueChanged(value);
        }
        public void SetCheckboxIndent(ComplexUnitType unit, float value) {
            CheckboxIndent = TypedValue.ApplyDimension(unit, value, Context.Resources.DisplayMetrics);
        }
        public void SetLabelTextSize(ComplexUnitType unit, float size) {
            LabelTextSize = TypedValue.ApplyDimension(unit, size, Context.Resources.DisplayMetrics);
        }

        public bool SimulateTap() {
            if(!Enabled)
                return false;
            SetValue(Value switch {
                DXCheckEditValue.Unchecked => DXCheckEditValue.Checked,
                DXCheckEditValue.Checked when IntermediateValueUserInputted => DXCheckEditValue.Indeterminate,
                _ => DXCheckEditValue.Unchecked,
            }, true);
            return true;
        }

        public IEnumerable<string> ScreenLines {
            get {
                string box = Value switch { DXCheckEditValue.Checked => "[x]", DXCheckEditValue.Indeterminate => "[-]", _ => "[ ]" };
                yield return Enabled ? $"{box} {Label}" : $"{box} {Label} (disabled)";
            }
        }
        public bool ShowsContent => false;
        /// <summary>"tap": a tap on the editor.</summary>
        public bool Act(string action, string[] words) => action == "tap" && words.Length == 0 && SimulateTap();
    }
}
