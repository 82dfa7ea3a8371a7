/*
 * Drives the date and time editors through their native Android counterparts. Each test builds a
 * MAUI editor, creates its handler against the shared test context, then simulates taps and picker
 * choices on the native view. It checks that values, events, limits and display text come back to
 * the MAUI side, or that values set from MAUI reach the native view.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Platform;
using Native = DevExpress.Android.Editors;

namespace DevExpress.Maui.Editors.Tests;

public class DateTimeEditTests {
    /// <summary>
    /// Creates the editor's handler against the shared test MAUI context and returns the Android
    /// view it made, cast to the expected native type; a wrong type argument fails with
    /// InvalidCastException.
    /// </summary>
    static TNative Connect<TNative>(View editor) => (TNative)(object)editor.ToHandler(Host.Context).PlatformView;

    [Fact]
    public void DateEditPickedDateSetsDateKeepingTheTimeAndRaisesDateChanged() {
        var edit = new DateEdit { UseNativePicker = true, Date = new DateTime(2024, 5, 3, 10, 30, 0), DisplayFormat = "yyyy-MM-dd" };
        var native = Connect<Native.DateEdit>(edit);
        int changed = 0;
        edit.DateChanged += (s, e) => changed++;
        Assert.True(native.SimulateTap());
        Assert.True(edit.IsPickerShown);
        // The native dialog takes a zero-based month, so month 4 is May: the pick gives 17 May
        // 2024, and the 10:30 time of the old date stays.
        Assert.True(native.PickerDialog.SimulatePick(2024, 4, 17));
        Assert.Equal((new DateTime(2024, 5, 17, 10, 30, 0), 1, false), (edit.Date, changed, edit.IsPickerShown));
        Assert.Equal("2024-05-17", edit.DisplayText);
    }

    [Fact]
    public void DateEditCancelledPickerLeavesTheDate() {
        var edit = new DateEdit { UseNativePicker = true, Date = new DateTime(2024, 5, 3) };
        var native = Connect<Native.DateEdit>(edit);
        edit.IsPickerShown = true;
        Assert.True(native.PickerDialog.IsShowing);
        Assert.True(native.PickerDialog.SimulateCancel());
        Assert.Equal((new DateTime(2024, 5, 3), false), (edit.Date, edit.IsPickerShown));
    }

    [Fact]
    public void DateEditMinAndMaxCoerceTheDateAndLimitThePicker() {
        var edit = new DateEdit { UseNativePicker = true, MinDate = new DateTime(2024, 1, 1), MaxDate = new DateTime(2024, 12, 31) };
        var native = Connect<Native.DateEdit>(edit);
        edit.Date = new DateTime(2023, 6, 1);
        Assert.Equal(edit.MinDate, edit.Date);
        native.SimulateTap();
        // Month 0 of 2025 is 1 January 2025, past MaxDate, so that pick is refused; month 9 of
        // 2024 is 1 October, inside the range, so it is taken.
        Assert.False(native.PickerDialog.SimulatePick(2025, 0, 1));
        Assert.True(native.PickerDialog.SimulatePick(2024, 9, 1));
        // Lowering MaxDate below the picked October date coerces Date down to the new limit, and
        // the limit also reaches the native picker.
        edit.MaxDate = new DateTime(2024, 6, 30);
        Assert.Equal((new DateTime(2024, 6, 30), new DateTime(2024, 6, 30)), (edit.Date, native.MaxDate));
    }

    [Fact]
    public void TimeEditPickedTimeSetsTimeAndTimeSpan() {
        var edit = new TimeEdit { TimeFormatMode = TimeFormatMode.HourFormat24 };
        var native = Connect<Native.TimeEdit>(edit);
        int changed = 0;
        edit.TimeChanged += (s, e) => changed++;
        Assert.True(native.SimulateTap());
        Assert.True(edit.IsPickerShown);
        Assert.True(native.PickerDialog.SimulatePick(14, 5));
        Assert.Equal((14, 5, new TimeSpan(14, 5, 0), 1, false), (edit.Time.Value.Hour, edit.Time.Value.Minute, edit.TimeSpan, changed, edit.IsPickerShown));
        Assert.Equal("14:05", edit.DisplayText);
    }

    [Fact]
    public void TimeEditTimeSpanReachesTheNativeEditorAndNullClearsIt() {
        var edit = new TimeEdit { TimeSpan = new TimeSpan(8, 15, 0) };
        var native = Connect<Native.TimeEdit>(edit);
        Assert.Equal(new TimeSpan(8, 15, 0), native.Time);
        edit.Time = null;
        Assert.Null(native.Time);
    }
}
