/*
 * Tests the calendar against its Android date picker view. Connect creates the handler and returns
 * the native picker. Each test taps cells or picks dates there and checks the calendar's selected
 * date, view type and events.
 */
using System;
using Android.Widget;
using DevExpress.Android.Editors.Pickers;
using Microsoft.Maui.Platform;

namespace DevExpress.Maui.Editors.Tests;

public class CalendarTests {
    static DateEditPicker Connect(DXCalendar calendar) => (DateEditPicker)calendar.ToHandler(Host.Context).PlatformView;

    [Fact]
    public void TappingADayCellSelectsItsDateAndRaisesSelectedDateChanged() {
        var calendar = new DXCalendar { DisplayDate = new DateTime(2024, 5, 1), FirstDayOfWeek = DayOfWeek.Monday };
        var native = Connect(calendar);
        int changed = 0;
        calendar.SelectedDateChanged += (s, e) => changed++;
        // 1 May 2024 is a Wednesday: with Monday first, the 17th is cell 18.
        Assert.Equal("17", ((TextView)native.Cells[18]).Text);
        // A day cell tap selects that day and raises SelectedDateChanged once.
        Assert.True(native.SimulateDayCellTap(18));
        Assert.Equal((new DateTime(2024, 5, 17), 1), (calendar.SelectedDate, changed));
    }

    [Fact]
    public void DaysOutsideMinMaxOrDisabledByDisableDateAreNotSelectable() {
        // Selectable days run from the 10th to the 25th, and the DisableDate handler turns off
        // Sundays.
        var calendar = new DXCalendar { MinDate = new DateTime(2024, 5, 10), MaxDate = new DateTime(2024, 5, 25), DisplayDate = new DateTime(2024, 5, 10) };
        calendar.DisableDate += (s, e) => e.IsDisabled = e.Date.DayOfWeek == DayOfWeek.Sunday;
        var native = Connect(calendar);
        // Day 9 is before MinDate, day 26 is after MaxDate, and day 19 is a Sunday. Each pick is
        // refused and nothing gets selected.
        Assert.False(native.SimulatePick(new DateTime(2024, 5, 9)));
        Assert.False(native.SimulatePick(new DateTime(2024, 5, 26)));
        Assert.False(native.SimulatePick(new DateTime(2024, 5, 19)));
        Assert.Null(calendar.SelectedDate);
        // Day 20, a Monday in range, can be picked.
        Assert.True(native.SimulatePick(new DateTime(2024, 5, 20)));
        Assert.Equal(new DateTime(2024, 5, 20), calendar.SelectedDate);
    }

    [Fact]
    public void ViewTypeFollowsActiveViewTypeBothWays() {
        var calendar = new DXCalendar { DisplayDate = new DateTime(2024, 5, 1) };
        var native = Connect(calendar);
        // Setting ActiveViewType reaches the native view, whose year view shows twelve month
        // cells.
        calendar.ActiveViewType = DXCalendarViewType.Year;
        Assert.Equal((CalendarViewStates.StateYear, 12), (native.ViewState, native.Cells.Count));
        // Cell 7, counted from zero, is the eighth month. Tapping it opens that month's view at
        // its first day, and a header tap then returns to the year view.
        Assert.True(native.SimulateCellTap(7));
        Assert.Equal((DXCalendarViewType.Month, new DateTime(2024, 8, 1)), (calendar.ActiveViewType, calendar.DisplayDate));
        Assert.True(native.SimulateHeaderTap());
        Assert.Equal(DXCalendarViewType.Year, calendar.ActiveViewType);
    }
}
