/*
 * Hosts a calendar in a pop-up dialog for a DateEdit and keeps the two in step. The wrapper owns
 * one dialog per owner edit and copies the owner's picker settings onto the calendar and dialog:
 * all of them when it is built and on each Show, and one at a time as the owner raises
 * PropertyChanged. The calendar's cell-appearance and date-disabling events are passed on to the
 * owner's Raise methods. OK copies the calendar's selected date into the owner's Date. Open and
 * close changes, whether from Show, Dismiss or the popup's own events, are written back to the
 * owner's IsPickerShown property.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Editors.Internal {
    /// <summary>
    /// Binds the generic dialog to a new DXCalendar, which then becomes the dialog's Picker.
    /// </summary>
    public class AdvancedDatePickerDialog : AdvancedPickerDialog<DXCalendar> {
        public AdvancedDatePickerDialog() : base(new DXCalendar()) {
        }
    }
    /// <summary>
    /// Glue between one DateEdit and its calendar dialog; Dispose must be called to remove the
    /// handlers the constructor adds to the dialog, the calendar and the owner.
    /// </summary>
    public class AdvancedDateEditPickerDialogWrapper {
        AdvancedDatePickerDialog Dialog { get; } = new AdvancedDatePickerDialog();
        DateEdit OwnerEdit { get; }
        /// <summary>
        /// The same DXCalendar instance given to the dialog's base constructor, so settings written
        /// here show up in the popup.
        /// </summary>
        internal DXCalendar Calendar => Dialog.Picker;
        public View Popup => Dialog.Popup;
        public bool IsDialogOpened => Dialog.IsOpen;
        public AdvancedDateEditPickerDialogWrapper(DateEdit owner) {
            OwnerEdit = owner;
            // Makes the owner edit the popup's parent element; Dispose sets it back to null.
            Popup.Parent = owner;
            // Runs before any handler is attached, so the footer and buttons are built and styled
            // before the dialog can open.
            UpdateCalendarProperties();
            Dialog.OkClicked += OnOkClicked;
            Dialog.CancelClicked += OnCancelClicked;
            Dialog.Opened += OnDialogOpened;
            Dialog.Closed += OnDialogClosed;
            Calendar.DisableDate += OnCalendarDisableDate;
            Calendar.CustomDayOfWeekCellAppearance += OnCalendarCustomDayOfWeekCellAppearance;
            Calendar.CustomDayCellAppearance += OnCalendarCustomDayCellAppearance;
            Calendar.CustomMonthCellAppearance += OnCalendarCustomMonthCellAppearance;
            Calendar.CustomYearCellAppearance += OnCalendarCustomYearCellAppearance;
            // Later changes to the owner's properties reach the calendar through
            // UpdateCalendarProperty, one property name at a time.
            OwnerEdit.PropertyChanged += OnDateEditPropertyChanged;
        }
        /// <summary>
        /// A second call while the dialog is open does nothing, so calendar state the user is
        /// editing is not reset.
        /// </summary>
        public void Show() {
            if (Dialog.IsOpen)
                return;
            // Settings are pushed again here, and before the dates are applied, so the calendar
            // opens with the owner's current appearance and limits.
            UpdateCalendarProperties();
            UpdatePickerProperties();
            Dialog.IsOpen = true;
            // Written after IsOpen changes so the owner reads the new state, not the old one.
            UpdateIsPickerShown();
        }
        /// <summary>
        /// Sets the selection and range from the owner, then resets the view. A date picked but
        /// cancelled earlier is replaced by the owner's Date here.
        /// </summary>
        public void UpdatePickerProperties() {
            Calendar.SelectedDate = OwnerEdit.Date;
            Calendar.MinDate = OwnerEdit.MinDate;
            Calendar.MaxDate = OwnerEdit.MaxDate;
            // Comes after the dates are set, so the reset view is based on the new selection and
            // range.
            Calendar.ResetToDefaultView();
        }
        public void Dismiss() {
            Dialog.IsOpen = false;
            UpdateIsPickerShown();
        }
        /// <summary>
        /// Removes each handler the constructor attached; it does not close an open dialog.
        /// </summary>
        public void Dispose() {
            Popup.Parent = null;
            Dialog.OkClicked -= OnOkClicked;
            Dialog.CancelClicked -= OnCancelClicked;
            Dialog.Opened -= OnDialogOpened;
            Dialog.Closed -= OnDialogClosed;
            Calendar.DisableDate -= OnCalendarDisableDate;
            Calendar.CustomDayOfWeekCellAppearance -= OnCalendarCustomDayOfWeekCellAppearance;
            Calendar.CustomDayCellAppearance -= OnCalendarCustomDayCellAppearance;
            Calendar.CustomMonthCellAppearance -= OnCalendarCustomMonthCellAppearance;
            Calendar.CustomYearCellAppearance -= OnCalendarCustomYearCellAppearance;
            OwnerEdit.PropertyChanged -= OnDateEditPropertyChanged;
        }
        void UpdateIsPickerShown() {
            // Reports the dialog's real open state into the owner's IsPickerShownProperty through
            // MauiReflection's SetValueFromRenderer.
            MauiReflection.Element.SetValueFromRenderer(OwnerEdit, DateEdit.IsPickerShownProperty, Dialog.IsOpen);
        }
        /// <summary>
        /// The only path that changes the owner's Date; the date is copied before Dismiss so it is
        /// set by the time IsPickerShown turns false.
        /// </summary>
        void OnOkClicked(object sender, EventArgs e) {
            OwnerEdit.Date = Calendar.SelectedDate;
            Dismiss();
        }
        /// <summary>
        /// Closes without touching the owner's Date, so the calendar's selection is dropped; the
        /// next Show reloads it from the owner.
        /// </summary>
        void OnCancelClicked(object sender, EventArgs e) {
            Dismiss();
        }
        /// <summary>
        /// The popup's own Opened and Closed events also refresh the flag, so it follows open and
        /// close changes that do not go through Show or Dismiss.
        /// </summary>
        void OnDialogOpened(object sender, EventArgs e) {
            UpdateIsPickerShown();
        }
        void OnDialogClosed(object sender, EventArgs e) {
            UpdateIsPickerShown();
        }
        /// <summary>
        /// Names not matched by the switch in UpdateCalendarProperty, such as Date, fall through
        /// and change nothing.
        /// </summary>
        void OnDateEditPropertyChanged(object sender, PropertyChangedEventArgs e) {
            UpdateCalendarProperty(e.PropertyName);
        }
        /// <summary>
        /// The same args object goes to the owner, so any values its subscribers set on it are what
        /// the calendar sees once the call returns.
        /// </summary>
        void OnCalendarCustomYearCellAppearance(object sender, CustomSelectableCellAppearanceEventArgs e) {
            OwnerEdit.RaiseCalendarCustomYearCellAppearance(e);
        }
        void OnCalendarCustomMonthCellAppearance(object sender, CustomSelectableCellAppearanceEventArgs e) {
            OwnerEdit.RaiseCalendarCustomMonthCellAppearance(e);
        }
        void OnCalendarCustomDayCellAppearance(object sender, CustomSelectableCellAppearanceEventArgs e) {
            OwnerEdit.RaiseCalendarCustomDayCellAppearance(e);
        }
        void OnCalendarCustomDayOfWeekCellAppearance(object sender, CustomDayOfWeekCellAppearanceEventArgs e) {
            OwnerEdit.RaiseCalendarCustomDayOfWeekCellAppearance(e);
        }
        void OnCalendarDisableDate(object sender, DisableDateEventArgs e) {
            OwnerEdit.RaiseCalendarDisableDate(e);
        }
        /// <summary>
        /// Maps one owner property name to the calendar or dialog setting it drives. Colors,
        /// spacings, sizes and first day of week come from ActualAppearance, while templates, view
        /// type and display date are read straight from the owner.
        /// </summary>
        void UpdateCalendarProperty([CallerMemberName] string propertyName = null) {
            switch (propertyName) {
            case nameof(OwnerEdit.PickerButtonAreaTemplate):
                // Rebuilds the whole dialog content: either the default OK/Cancel buttons or the
                // owner's template.
                Dialog.UpdateFooterContent(OwnerEdit);
                break;
            case nameof(OwnerEdit.PickerButtonBackgroundColor):
                Dialog.ButtonBackgroundColor = OwnerEdit.ActualAppearance.PickerButtonBackgroundColor;
                break;
            case nameof(OwnerEdit.PickerButtonPressedBackgroundColor):
                Dialog.ButtonPressedBackgroundColor = OwnerEdit.ActualAppearance.PickerButtonPressedBackgroundColor;
                break;
            case nameof(OwnerEdit.PickerButtonTextColor):
                Dialog.ButtonTextColor = OwnerEdit.ActualAppearance.PickerButtonTextColor;
                break;
            case nameof(OwnerEdit.PickerBackgroundColor):
                // Both the calendar and the dialog get the color, so the area around the calendar
                // matches it.
                Calendar.BackgroundColor = OwnerEdit.ActualAppearance.PickerBackgroundColor;
                Dialog.BackgroundColor = OwnerEdit.ActualAppearance.PickerBackgroundColor;
                break;
            case nameof(OwnerEdit.PickerActiveViewType):
                Calendar.ActiveViewType = OwnerEdit.PickerActiveViewType;
                break;
            case nameof(OwnerEdit.PickerDisplayDate):
                Calendar.DisplayDate = OwnerEdit.PickerDisplayDate;
                break;
            case nameof(OwnerEdit.PickerFirstDayOfWeek):
                Calendar.FirstDayOfWeek = OwnerEdit.ActualAppearance.PickerFirstDayOfWeek;
                break;
            case nameof(OwnerEdit.PickerShowTrailingDays):
                Calendar.ShowTrailingDays = OwnerEdit.ActualAppearance.PickerShowTrailingDays;
                break;
            case nameof(OwnerEdit.PickerHorizontalCellSpacing):
                Calendar.HorizontalCellSpacing = OwnerEdit.ActualAppearance.PickerHorizontalCellSpacing;
                break;
            case nameof(OwnerEdit.PickerVerticalCellSpacing):
                Calendar.VerticalCellSpacing = OwnerEdit.ActualAppearance.PickerVerticalCellSpacing;
                break;
            case nameof(OwnerEdit.PickerDayCellTemplate):
                Calendar.DayCellTemplate = OwnerEdit.PickerDayCellTemplate;
                break;
            case nameof(OwnerEdit.PickerDayOfWeekCellTemplate):
                Calendar.DayOfWeekCellTemplate = OwnerEdit.PickerDayOfWeekCellTemplate;
                break;
            case nameof(OwnerEdit.PickerMonthCellTemplate):
                Calendar.MonthCellTemplate = OwnerEdit.PickerMonthCellTemplate;
                break;
            case nameof(OwnerEdit.PickerYearCellTemplate):
                Calendar.YearCellTemplate = OwnerEdit.PickerYearCellTemplate;
                break;
            case nameof(OwnerEdit.PickerDayCellAppearance):
                // An appearance object is copied only if it was set on the owner; when it is unset
                // the calendar keeps the appearance it already has.
                if (!OwnerEdit.IsSet(DateEdit.PickerDayCellAppearanceProperty))
                    break;
                Calendar.DayCellAppearance = OwnerEdit.PickerDayCellAppearance;
                break;
            case nameof(OwnerEdit.PickerDayOfWeekCellAppearance):
                if (!OwnerEdit.IsSet(DateEdit.PickerDayOfWeekCellAppearanceProperty))
                    break;
                Calendar.DayOfWeekCellAppearance = OwnerEdit.PickerDayOfWeekCellAppearance;
                break;
            case nameof(OwnerEdit.PickerMonthCellAppearance):
                if (!OwnerEdit.IsSet(DateEdit.PickerMonthCellAppearanceProperty))
                    break;
                Calendar.MonthCellAppearance = OwnerEdit.PickerMonthCellAppearance;
                break;
            case nameof(OwnerEdit.PickerYearCellAppearance):
                if (!OwnerEdit.IsSet(DateEdit.PickerYearCellAppearanceProperty))
                    break;
                Calendar.YearCellAppearance = OwnerEdit.PickerYearCellAppearance;
                break;
            case nameof(OwnerEdit.PickerHeaderAppearance):
                if (!OwnerEdit.IsSet(DateEdit.PickerHeaderAppearanceProperty))
                    break;
                Calendar.HeaderAppearance = OwnerEdit.PickerHeaderAppearance;
                break;
            case nameof(OwnerEdit.PickerCellMinSize):
                Calendar.CellMinSize = OwnerEdit.ActualAppearance.PickerCellMinSize;
                break;
            }
        }
        /// <summary>
        /// Pushes every mapped property in one pass, used at construction and on each Show.
        /// </summary>
        void UpdateCalendarProperties() {
            // Must run first: it builds the dialog's layout and buttons, so the color calls after
            // it can apply to them and not just be stored.
            UpdateCalendarProperty(nameof(OwnerEdit.PickerButtonAreaTemplate));
            UpdateCalendarProperty(nameof(OwnerEdit.PickerActiveViewType));
            UpdateCalendarProperty(nameof(OwnerEdit.PickerDisplayDate));
            UpdateCalendarProperty(nameof(OwnerEdit.PickerBackgroundColor));
            UpdateCalendarProperty(nameof(OwnerEdit.PickerButtonBackgroundColor));
            UpdateCalendarProperty(nameof(OwnerEdit.PickerButtonPressedBackgroundColor));
            UpdateCalendarProperty(nameof(OwnerEdit.PickerButtonTextColor));
            UpdateCalendarProperty(nameof(OwnerEdit.PickerFirstDayOfWeek));
            UpdateCalendarProperty(nameof(OwnerEdit.PickerShowTrailingDays));
            UpdateCalendarProperty(nameof(OwnerEdit.PickerHorizontalCellSpacing));
            UpdateCalendarProperty(nameof(OwnerEdit.PickerVerticalCellSpacing));
            UpdateCalendarProperty(nameof(OwnerEdit.PickerDayCellTemplate));
            UpdateCalendarProperty(nameof(OwnerEdit.PickerDayOfWeekCellTemplate));
            UpdateCalendarProperty(nameof(OwnerEdit.PickerMonthCellTemplate));
            UpdateCalendarProperty(nameof(OwnerEdit.PickerYearCellTemplate));
            UpdateCalendarProperty(nameof(OwnerEdit.PickerDayCellAppearance));
            UpdateCalendarProperty(nameof(OwnerEdit.PickerDayOfWeekCellAppearance));
            UpdateCalendarProperty(nameof(OwnerEdit.PickerMonthCellAppearance));
            UpdateCalendarProperty(nameof(OwnerEdit.PickerYearCellAppearance));
            UpdateCalendarProperty(nameof(OwnerEdit.PickerHeaderAppearance));
            UpdateCalendarProperty(nameof(OwnerEdit.PickerCellMinSize));
        }
    }
}
