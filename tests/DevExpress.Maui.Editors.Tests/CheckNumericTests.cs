/*
 * Tests the check and numeric editors against their Android views. Connect creates a handler and
 * casts the platform view to the native type named by the caller. Each test simulates taps, typing
 * or icon clicks on the native view and checks the editor's value, its events and the native
 * state.
 */
using System.ComponentModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Platform;
using Native = DevExpress.Android.Editors;

namespace DevExpress.Maui.Editors.Tests;

public class CheckNumericTests {
    /// <summary>
    /// The cast goes through object, so a type argument unrelated to the view type still compiles.
    /// </summary>
    static TNative Connect<TNative>(View editor) => (TNative)(object)editor.ToHandler(Host.Context).PlatformView;

    [Fact]
    public void CheckEditTapTogglesIsCheckedAndIndeterminateOnlyWhenAllowed() {
        var edit = new CheckEdit { Label = "Send" };
        var native = Connect<Native.CheckEdit>(edit);
        int changed = 0;
        edit.CheckedChanged += (s, e) => changed++;
        // A tap moves unchecked to checked, and a second tap moves it back, two changes in all.
        Assert.True(native.SimulateTap());
        Assert.Equal((true, 1), (edit.IsChecked, changed));
        native.SimulateTap();
        Assert.Equal(false, edit.IsChecked);

        // With indeterminate input allowed, taps cycle unchecked, checked, null, unchecked. After
        // two more taps IsChecked is null with four changes raised, and the next tap returns it to
        // false.
        edit.AllowIndeterminateInput = true;
        native.SimulateTap();
        native.SimulateTap();
        Assert.Equal((null, 4), (edit.IsChecked, changed));
        native.SimulateTap();
        Assert.Equal(false, edit.IsChecked);
    }

    [Fact]
    public void CheckEditValueAndBoxPositionReachTheNativeBox() {
        var edit = new CheckEdit { IsChecked = null, CheckBoxPosition = CheckBoxPosition.Top };
        var native = Connect<Native.CheckEdit>(edit);
        Assert.Equal((Native.DXCheckEditValue.Indeterminate, Native.DXCheckBoxPosition.Top), (native.Value, native.CheckboxPosition));
        // Top placement puts the box at the top, centered across the view.
        Assert.Equal(global::Android.Views.GravityFlags.Top | global::Android.Views.GravityFlags.CenterHorizontal, native.CheckboxGravity);
        edit.IsChecked = true;
        Assert.Equal(Native.DXCheckEditValue.Checked, native.Value);
    }

    [Fact]
    public void NumericEditTypedTextBecomesValueWithinMinAndMax() {
        var edit = new NumericEdit { MinValue = 1, MaxValue = 50, AllowLooping = false };
        var native = Connect<Native.NumericEdit>(edit);
        // Typed text within range becomes the value as it is.
        native.SimulateTextInput("12");
        Assert.Equal(12m, edit.Value);
        // Without looping, 75 above MaxValue 50 is clamped and the native text rewritten to 50.
        // With looping, the same input wraps to MinValue 1.
        native.SimulateTextInput("75");
        Assert.Equal((50m, "50"), (edit.Value, native.Text));
        edit.AllowLooping = true;
        native.SimulateTextInput("75");
        Assert.Equal(1m, edit.Value);
    }

    [Fact]
    public void NumericEditUpAndDownIconsStepTheValueUntilTheLimit() {
        var edit = new NumericEdit { Value = 9, MaxValue = 10, StepValue = 1, AllowLooping = false, IsUpDownIconVisible = true };
        var native = Connect<Native.NumericEdit>(edit);
        int changed = 0;
        edit.ValueChanged += (s, e) => changed++;
        // Up steps 9 to 10 by StepValue and raises ValueChanged once. At MaxValue, with no
        // looping, the next up click returns false.
        Assert.True(native.SimulateUpIconClick());
        Assert.Equal((10m, "10", 1), (edit.Value, native.Text, changed));
        Assert.False(native.SimulateUpIconClick());
        Assert.True(native.SimulateDownIconClick());
        Assert.Equal(9m, edit.Value);
    }

    [Fact]
    public void NumericEditHandledIconClickSkipsTheStep() {
        var edit = new NumericEdit { Value = 3, IsUpDownIconVisible = true };
        var native = Connect<Native.NumericEdit>(edit);
        // A handler that sets Handled stops the down icon's step, so the value stays 3.
        edit.DownIconClicked += (s, e) => e.Handled = true;
        native.SimulateDownIconClick();
        Assert.Equal(3m, edit.Value);
    }

    [Fact]
    public void NumericEditClearedTextGivesNullOnlyWhenAllowed() {
        var edit = new NumericEdit { Value = 5 };
        var native = Connect<Native.NumericEdit>(edit);
        // Clearing the text gives 0 while nulls are not allowed. With AllowNullValue set, clearing
        // gives null.
        native.SimulateTextInput("");
        Assert.Equal(0m, edit.Value);
        edit.AllowNullValue = true;
        native.SimulateTextInput("4");
        native.SimulateTextInput("");
        Assert.Null(edit.Value);
    }
}
