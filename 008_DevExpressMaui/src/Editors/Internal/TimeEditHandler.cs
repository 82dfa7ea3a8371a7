/*
 * Android handler that connects the MAUI time editor to a native DevExpress time edit with a time
 * icon and a picker dialog. The time moves both ways. The element's TimeChanged pushes the time,
 * or a cleared time, to the native control, and the native TimeChanged refreshes the display text
 * and passes hour and minute back to the element. The picker's open state is also two-way:
 * IsPickerShown opens or closes the dialog, and the native dialog state event writes it back.
 * Setup builds the icon click listener and gives the native control the activity's fragment
 * manager.
 */
using System;
using DevExpress.Android.Editors;
using DevExpress.Maui.Controls.Android.Internal;
using DevExpress.Maui.Core.Android.Internal;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Editors.Android.Internal;
using Android.Graphics.Drawables;
using AndroidX.Fragment.App;
using Keyboard = Microsoft.Maui.Keyboard;
using DE = DevExpress.Android.Editors;

namespace DevExpress.Maui.Editors.Internal {
    public class TimeEditHandler : EditBaseHandler<TimeEdit, DevExpress.Android.Editors.TimeEdit> {
        /// <summary>
        /// A single formatter per handler, reconfigured by each UpdateFormat call.
        /// </summary>
        TimeFormatter timeFormatter = new TimeFormatter();
        OnClickHandledListener? timeIconClickedListener;
        /// <summary>
        /// The element itself acts as the controller.
        /// </summary>
        internal override ITimeEditController? Controller {
            get { return Element; }
        }
        protected override DevExpress.Android.Editors.TimeEdit CreateNativeView() {
            return new DevExpress.Android.Editors.TimeEdit(Context);
        }
        protected override void Setup()
        {
            base.Setup();
            // The listener reports the click to the controller and returns its result.
            timeIconClickedListener = new IconClickedListener(() => {
                return Controller.SendTimeIconClicked();
            });
            // The null-conditional leaves the fragment manager null when no activity is found.
            Control.FragmentManager = ((FragmentActivity)ContextUtils.GetActivity(Context))?.SupportFragmentManager;
        }

        protected override void ConnectHandler(DE.TimeEdit nativeView) {
            base.ConnectHandler(nativeView);
            Element.TimeChanged += OnElementTimeChanged;
            Control.TimeChanged += OnNativeTimeChanged;
            Control.DialogStateChange += OnDialogStateChanged;
        }

        protected override void DisconnectHandler(DE.TimeEdit nativeView) {
            base.DisconnectHandler(nativeView);
            Element.TimeChanged -= OnElementTimeChanged;
            Control.TimeChanged -= OnNativeTimeChanged;
            Control.DialogStateChange -= OnDialogStateChanged;
        }
        public override void UpdateValue(string property) {
            switch (property) {
                case nameof(TimeEdit.TimeIcon):
                    UpdateTimeIcon();
                    return;
                case nameof(TimeEdit.TimeFormatMode):
                    UpdateTimeFormatMode();
                    // Switching between 12-hour and 24-hour mode changes the displayed text, so it
                    // is refreshed.
                    SetDisplayTextFromNative();
                    return;
                case nameof(TimeEdit.IsTimeIconVisible):
                    UpdateTimeIconVisibility();
                    return;
                case nameof(TimeEdit.TimeIconColor):
                    UpdateTimeIconColor();
                    return;
                case nameof(TimeEdit.Format):
                    UpdateFormat();
                    return;
                case nameof(TimeEdit.IsPickerShown):
                    UpdateDialogState();
                    return;
            }
            base.UpdateValue(property);
        }
        internal override void OnIconPropertyChanged(object? sender, IconPropertyChangedArgs e)
        {
            // Only time icon changes are handled here; other icon types go to the base handler.
            if(e.IconType == IconType.Time)
            {
                UpdateTimeIcon();
            }
            else
            {
                base.OnIconPropertyChanged(sender, e);
            }
        }
        protected override void UpdateAll() {
            base.UpdateAll();
            SetTimeToNative();
            UpdateTimeFormatMode();
            // A custom TimeIcon starts hidden. The callback in UpdateTimeIcon applies
            // IsTimeIconVisible after it assigns the drawable.
            if(Element.TimeIcon != null)
                Control.TimeIconVisible = false;
            else
                UpdateTimeIconVisibility();
            UpdateTimeIcon();
            UpdateTimeIconClickListener();
            UpdateFormat();
            // During the full update, the dialog is opened or closed only if IsPickerShown was set
            // explicitly.
            if(Element.IsSet(TimeEdit.IsPickerShownProperty)) {
                UpdateDialogState();
            }
        }

        protected override void UpdateIconsColors()
        {
            base.UpdateIconsColors();
            UpdateTimeIconColor();
        }

        protected override void UpdateDisabledIconsColor()
        {
            base.UpdateDisabledIconsColor();
            // The disabled time icon uses the same disabled color as the other icons.
            Control.DisabledTimeIconColor = (int)ActualAppearance.DisabledIconColor.ToAndroidIconColorDX();
        }
        void OnDialogStateChanged(object? sender, DialogStateChangedEventArgs e)
        {
            // Native dialog opening and closing is written back to IsPickerShown.
            MauiReflection.IElementController.SetValueFromRenderer(Controller, TimeEdit.IsPickerShownProperty, e.IsDialogShown);
        }
        void OnNativeTimeChanged(object? sender, DE.TimeEdit.TimeChangedEventArgs e) {
            SetTimeFromNative(e.Hour, e.Minute);
        }
        void OnElementTimeChanged(object? sender, EventArgs e) {
            SetTimeToNative();
        }
        void SetTimeToNative() {
            // A null time clears the native value. Otherwise only the hour and minute are passed
            // on.
            if(Element.Time != null) {
                var time = Element.Time.Value;
                Control.SetTime(time.Hour, time.Minute);
            }
            else {
                Control.ClearTime();
            }
        }
        void SetTimeFromNative(int hour, int minute) {
            // The display text is refreshed before the element receives the new time.
            SetDisplayTextFromNative();
            Element.SetTimeFromNative(hour, minute);
        }
        void UpdateTimeFormatMode() {
            // A value other than these three cases leaves the native mode unchanged.
            switch(Element.TimeFormatMode) {
                case TimeFormatMode.Auto:
                    Control.TimeFormatMode = DevExpress.Android.Editors.DXTimeFormatMode.Auto;
                    break;
                case TimeFormatMode.HourFormat12:
                    Control.TimeFormatMode = DevExpress.Android.Editors.DXTimeFormatMode.H12;
                    break;
                case TimeFormatMode.HourFormat24:
                    Control.TimeFormatMode = DevExpress.Android.Editors.DXTimeFormatMode.H24;
                    break;
            }
        }
        void UpdateTimeIcon() {
            UpdateIconCore(Element.TimeIcon, d => {
                Control.TimeIcon = d;
                UpdateTimeIconVisibility();
            });
        }
        void UpdateTimeIconClickListener() {
            // The listener is attached only when the controller reports a handler for the time
            // icon click; otherwise null is set.
            var listener = Controller.HasTimeIconClickedHandler ? timeIconClickedListener : null;
            Control.SetTimeIconClickedListener(listener);
        }
        void UpdateFormat() {
            // A null or empty Format keeps the formatter's previous format string, while the
            // element reference is always refreshed.
            if(!string.IsNullOrEmpty(Element.Format))
                timeFormatter.FormatString = Element.Format;
            timeFormatter.Element = Element;
            Control.Formatter = timeFormatter;
        }
        void UpdateTimeIconVisibility() {
            Control.TimeIconVisible = Element.IsTimeIconVisible;
        }
        void UpdateDialogState() {
            if(Element.IsPickerShown) {
                Control.ShowTimeDialog();
            }
            else {
                Control.HideTimeDialog();
            }
        }
        void UpdateTimeIconColor() {
            Control.TimeIconColor = (int)Element.ActualAppearance.TimeIconColor.ToAndroidIconColorDX();
        }
    }
}
