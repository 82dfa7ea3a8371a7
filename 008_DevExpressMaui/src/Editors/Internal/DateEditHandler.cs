/*
 * Connects a MAUI DateEdit to an Android DateEdit. It pushes the date range, date, icons, format,
 * picker mode and autofill hints to the native view. Native date, range and dialog-state changes
 * are written back through SetValueFromRenderer. Native months are zero-based, so months are
 * shifted by one in each direction. When the element does not use the native picker, an
 * AdvancedDatePickerListener that wraps a MAUI popup is installed as the native picker listener.
 * It is created on first need, reused, and disposed when switching back to the native picker or on
 * disconnect.
 */
namespace DevExpress.Maui.Editors.Internal
{
    using System;
    using global::Android.App;
    using global::Android.Content.Res;
    using global::Android.Graphics;
    using global::Android.Graphics.Drawables;
    using global::Android.Views;
    using global::Android.Widget;
    using AndroidX.Fragment.App;
    using DevExpress.Maui.Controls.Android.Internal;
    using DevExpress.Maui.Core;
    using DevExpress.Maui.Core.Internal;
    using DevExpress.Maui.Editors.Android.Internal;
    using Java.Lang;
    using Microsoft.Maui;
    using Microsoft.Maui.Controls;
    using Application = global::Android.App.Application;
    using AutofillContentType = DevExpress.Maui.Editors.AutofillContentType;
    using DXColorExtensions = DevExpress.Maui.Core.Android.Internal.DXColorExtensions;

    /// <summary>
    /// Acts as a native picker listener that shows and dismisses a MAUI popup dialog for the
    /// DateEdit. It derives from Java.Lang.Object so it can be handed to the Java-side view.
    /// </summary>
    class AdvancedDatePickerListener : Java.Lang.Object, DevExpress.Android.Editors.IDateEditPickerListener {
        readonly Microsoft.Maui.IPlatformViewHandler handler;

        public AdvancedDatePickerListener(global::Android.Content.Context context, DateEdit dateEdit) {
            DialogWrapper = new AdvancedDateEditPickerDialogWrapper(dateEdit);
            // The popup's platform handler is kept so that Dispose can disconnect it.
            handler = DialogWrapper.Popup.ToHandler();
        }

        internal AdvancedDateEditPickerDialogWrapper DialogWrapper { get; }

        public void Dismiss() {
            DialogWrapper.Dismiss();
        }
        public void Show() {
            DialogWrapper.Show();
        }
        /// <summary>
        /// When disposing is false, the method returns at once and touches neither the wrapper nor
        /// the handler.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(!disposing)
                return;
            DialogWrapper.Dispose();
            handler.DisconnectHandler();
            base.Dispose(disposing);
        }
    }
    public class DateEditHandler : EditBaseHandler<DateEdit, DevExpress.Android.Editors.DateEdit> {
        /// <summary>
        /// A single instance is reused. UpdateFormat changes its FormatString and Element in place.
        /// </summary>
        DateFormatter dateFormatter = new DateFormatter();
        AdvancedDatePickerListener advancedPickerListener;
        /// <summary>
        /// It is created once in Setup. UpdateDateIconClickListener attaches it or passes null.
        /// </summary>
        DevExpress.Android.Editors.OnClickHandledListener dateIconClickedListener;
        internal override IDateEditController Controller => Element;

        protected override DevExpress.Android.Editors.DateEdit CreateNativeView() {
            return new DevExpress.Android.Editors.DateEdit(Context);
        }

        protected override void Setup() {
            base.Setup();
            dateIconClickedListener = new IconClickedListener(() => Controller.SendDateIconClicked());
            // The fragment manager is used only when the activity is a FragmentActivity; otherwise
            // it is null.
            Control.FragmentManager = (Context.GetActivity() as FragmentActivity)?.SupportFragmentManager;
        }
        protected override void ConnectHandler(DevExpress.Android.Editors.DateEdit nativeView) {
            base.ConnectHandler(nativeView);
            Control.DateChanged += OnNativeDateChanged;
            Control.MinDateChanged += OnNativeMinDateChanged;
            Control.MaxDateChanged += OnNativeMaxDateChanged;
            Control.DialogStateChange += OnDialogStateChanged;
        }
        protected override void DisconnectHandler(DevExpress.Android.Editors.DateEdit nativeView) {
            // The listener is detached from the view before it is disposed. The field is then
            // cleared so a later UpdatePicker builds a fresh one.
            if(advancedPickerListener != null) {
                Control.DatePickerListener = null;
                advancedPickerListener.Dispose();
                advancedPickerListener = null;
            }
            Control.DateChanged -= OnNativeDateChanged;
            Control.MinDateChanged -= OnNativeMinDateChanged;
            Control.MaxDateChanged -= OnNativeMaxDateChanged;
            Control.DialogStateChange -= OnDialogStateChanged;
            base.DisconnectHandler(nativeView);
        }
        public override void UpdateValue(string property) {
            switch(property) {
                case nameof(DateEdit.Date):
                    UpdateDate();
                    break;
                case nameof(DateEdit.MinDate):
                    UpdateMinDate();
                    break;
                case nameof(DateEdit.MaxDate):
                    UpdateMaxDate();
                    break;
                case nameof(DateEdit.DateIcon):
                    UpdateDateIcon();
                    break;
                case nameof(DateEdit.IsDateIconVisible):
                    UpdateDateIconVisibility();
                    break;
                case nameof(DateEdit.DateIconColor):
                    UpdateDateIconColor();
                    break;
                case nameof(DateEdit.DisplayFormat):
                    // The formatter is updated first, and then the native display text is copied
                    // back to the element.
                    UpdateFormat();
                    SetDisplayTextFromNative();
                    break;
                case nameof(DateEdit.IsPickerShown):
                    UpdateDialogState();
                    break;
                case nameof(DateEdit.UseNativePicker):
                    UpdatePicker();
                    break;
                case nameof(DateEdit.AutofillContentType):
                    UpdateAutofillHints();
                    break;
                default:
                    base.UpdateValue(property);
                    break;
            }
        }
        void OnDialogStateChanged(object sender, DevExpress.Android.Editors.DialogStateChangedEventArgs e) {
            // Writes the native dialog visibility into IsPickerShown.
            MauiReflection.IElementController.SetValueFromRenderer(Controller, DateEdit.IsPickerShownProperty, e.IsDialogShown);
        }
        void OnNativeMaxDateChanged(object sender, DevExpress.Android.Editors.DateEdit.MaxDateChangedEventArgs e) {
            SetMaxDateFromNative(e.Year, e.Month, e.DayOfMonth);
        }
        void OnNativeMinDateChanged(object sender, DevExpress.Android.Editors.DateEdit.MinDateChangedEventArgs e) {
            SetMinDateFromNative(e.Year, e.Month, e.DayOfMonth);
        }
        void OnNativeDateChanged(object sender, DevExpress.Android.Editors.DateEdit.DateChangedEventArgs e) {
            SetDateFromNative(e.Year, e.Month, e.DayOfMonth);
        }
        internal override void OnIconPropertyChanged(object sender, IconPropertyChangedArgs e) {
            if(e.IconType == IconType.Date) {
                UpdateDateIcon();
                return;
            }
            base.OnIconPropertyChanged(sender, e);
        }
        protected override void UpdateAll() {
            base.UpdateAll();
            // The range and date are applied before the picker, icons and format.
            UpdateDatePropertiesInRightOrder();
            UpdatePicker();
            if(Element.DateIcon != null) {
                Control.DateIconVisible = false;
            } else {
                UpdateDateIconVisibility();
            }
            UpdateDateIcon();
            UpdateDateIconClickListener();
            UpdateFormat();
            // Both properties are applied only when explicitly set. An unset IsPickerShown
            // therefore does not call HideDateDialog, and an unset AutofillContentType leaves
            // autofill unchanged at connect.
            if(Element.IsSet(DateEdit.IsPickerShownProperty)) {
                UpdateDialogState();
            }
            if(Element.IsSet(DateEdit.AutofillContentTypeProperty)) {
                UpdateAutofillHints();
            }
        }
        /// <summary>
        /// MinDate and MaxDate are set before Date. Date is sent only when explicitly set, so an
        /// unset Date leaves the native current date as it is.
        /// </summary>
        void UpdateDatePropertiesInRightOrder() {
            UpdateMinDate();
            UpdateMaxDate();
            if(Element.IsSet(DateEdit.DateProperty)) {
                UpdateDate();
            }
        }
        protected override void UpdateIconsColors() {
            base.UpdateIconsColors();
            UpdateDateIconColor();
        }
        protected override void UpdateDisabledIconsColor() {
            base.UpdateDisabledIconsColor();
            Control.DisabledDateIconColor = DXColorExtensions.ToAndroidIconColorDX(ActualAppearance.DisabledIconColor);
        }

        /// <summary>
        /// Month 3 is sent as 2. A null Date clears the native date instead.
        /// </summary>
        void UpdateDate() {
            if(Element.Date.HasValue) {
                var date = Element.Date.Value;
                int month = date.Month - 1;
                Control.SetCurrentDate(date.Year, month, date.Day);
            } else {
                Control.ClearCurrentDate();
            }
        }
        void UpdateMinDate() {
            // Only year, month and day are sent, so the time of day in MinDate, and in MaxDate
            // below, does not reach the native view.
            int month = Element.MinDate.Month - 1;
            Control.SetMinDate(Element.MinDate.Year, month, Element.MinDate.Day);
        }
        void UpdateMaxDate() {
            int month = Element.MaxDate.Month - 1;
            Control.SetMaxDate(Element.MaxDate.Year, month, Element.MaxDate.Day);
        }
        void UpdateDateIcon() {
            UpdateIconCore(Element.DateIcon, d => {
                Control.DateIcon = d;
                UpdateDateIconVisibility();
            });
        }
        void UpdateDateIconClickListener() {
            // The native click listener is attached only when the element has date-icon-clicked
            // handlers. Otherwise it is removed with null.
            var listener = Controller.HasDateIconClickedHandler ? dateIconClickedListener : null;
            Control.SetDateIconClickedListener(listener);
        }
        void UpdateFormat() {
            // A null or empty format removes the formatter. In both cases RefreshDisplayDate
            // redraws the text.
            if(!string.IsNullOrEmpty(Element.DisplayFormat)) {
                this.dateFormatter.FormatString = Element.DisplayFormat;
                this.dateFormatter.Element = this.Element;
                Control.Formatter = dateFormatter;
            } else {
                Control.Formatter = null;
            }
            Control.RefreshDisplayDate();
        }
        void UpdateDateIconVisibility() {
            Control.DateIconVisible = Element.IsDateIconVisible;
        }
        void UpdateDialogState() {
            if(Element.IsPickerShown)
                Control.ShowDateDialog();
            else
                Control.HideDateDialog();
        }
        /// <summary>
        /// The display text is copied from the native view before the Date value is set.
        /// </summary>
        void SetDateFromNative(int year, int zeroBasedMonth, int day) {
            SetDisplayTextFromNative();
            // A year of -1 or less means the native date was cleared, so Date becomes null.
            if(year > -1) {
                int month = zeroBasedMonth + 1;
                // Only the day difference is added, so the time of day of the current value is
                // kept. For example, a value on day 10 at 14:30 and a native day of 12 give a
                // difference of 2 days, so the result is day 12 at 14:30. With no current Date,
                // the default DateTime is used and the time is 00:00.
                var currentDate = (Element.Date ?? new DateTime());
                TimeSpan diff = new DateTime(year, month, day).Date - currentDate.Date;
                DateTime newValue = currentDate + diff;
                // The clamp compares full DateTime values, time included, so a result beyond the
                // range becomes MaxDate or MinDate exactly.
                if(newValue > Element.MaxDate) {
                    newValue = Element.MaxDate;
                } else if(newValue < Element.MinDate) {
                    newValue = Element.MinDate;
                }
                MauiReflection.IElementController.SetValueFromRenderer(Controller, DateEdit.DateProperty, newValue);
            } else {
                MauiReflection.IElementController.SetValueFromRenderer(Controller, DateEdit.DateProperty, null);
            }
        }
        void SetMinDateFromNative(int year, int zeroBasedMonth, int day) {
            int month = zeroBasedMonth + 1;
            var newValue = Element.MinDate;
            // Keeps the time of day and Kind of the existing MinDate, and replaces only year,
            // month and day.
            newValue = new DateTime(year, month, day, newValue.Hour, newValue.Minute, newValue.Second, newValue.Millisecond, newValue.Kind);
            MauiReflection.IElementController.SetValueFromRenderer(Controller, DateEdit.MinDateProperty, newValue);
            // If MaxDate is now earlier, it is raised to the new minimum so the range stays
            // ordered.
            if(Element.MaxDate < newValue) {
                MauiReflection.IElementController.SetValueFromRenderer(Controller, DateEdit.MaxDateProperty, newValue);
            }
        }
        void SetMaxDateFromNative(int year, int zeroBasedMonth, int day) {
            int month = zeroBasedMonth + 1;
            var newValue = Element.MaxDate;
            newValue = new DateTime(year, month, day, newValue.Hour, newValue.Minute, newValue.Second, newValue.Millisecond, newValue.Kind);
            MauiReflection.IElementController.SetValueFromRenderer(Controller, DateEdit.MaxDateProperty, newValue);
            // If MinDate is now later, it is lowered to the new maximum, which mirrors the minimum
            // case.
            if(Element.MinDate > newValue) {
                MauiReflection.IElementController.SetValueFromRenderer(Controller, DateEdit.MinDateProperty, newValue);
            }
        }
        void UpdateDateIconColor() {
            Control.DateIconColor = DXColorExtensions.ToAndroidIconColorDX(Element.ActualAppearance.DateIconColor);
        }
        void UpdateAutofillHints() {
            // Autofill hints need Android 8.0 (API 26) or later. Before that, or with no control,
            // nothing changes.
            if(Control == null || global::Android.OS.Build.VERSION.SdkInt < global::Android.OS.BuildVersionCodes.O) {
                return;
            }
            var hints = Element.AutofillContentType.ToAutofillHints();
            Control.SetAutofillHints(new string[] { hints });
            // An empty hint string marks the view as not important for autofill.
            Control.ImportantForAutofill = string.IsNullOrEmpty(hints) ? ImportantForAutofill.No : ImportantForAutofill.Yes;
        }
        void UpdatePicker() {
            // Switching to the native picker detaches the listener and disposes it. Otherwise the
            // existing listener is reused, or one is created and stored.
            if(Element.UseNativePicker) {
                Control.DatePickerListener = null;
                advancedPickerListener?.Dispose();
                advancedPickerListener = null;
            } else {
                Control.DatePickerListener = advancedPickerListener ?? (advancedPickerListener = new AdvancedDatePickerListener(Context, Element));
            }
        }
    }
}
