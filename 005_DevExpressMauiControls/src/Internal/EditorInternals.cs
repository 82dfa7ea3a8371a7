/*
 * Two Java listeners that pass Android click and touch events to a MAUI IButtonController, so a
 * native view can raise the button's Clicked, Pressed and Released events.
 */
using System;
using Android.Views;
using Android.Widget;
using DevExpress.Android.Editors;
using DevExpress.Maui.Controls.Android.Internal;

namespace DevExpress.Maui.Controls.Internal {
    class OnClickListener : Java.Lang.Object, View.IOnClickListener {
        Microsoft.Maui.Controls.IButtonController controller;
        public OnClickListener(Microsoft.Maui.Controls.IButtonController buttonController) {
            controller = buttonController;
        }
        void View.IOnClickListener.OnClick(View v) {
            controller.SendClicked();
        }
    }
    class OnTouchListener : Java.Lang.Object, View.IOnTouchListener {
        Microsoft.Maui.Controls.IButtonController controller;
        public OnTouchListener(Microsoft.Maui.Controls.IButtonController buttonController) {
            controller = buttonController;
        }
        /// <summary>
        /// Down reports pressed, while both Up and Cancel report released, so an interrupted
        /// gesture still ends the pressed state. Returning false leaves the event unconsumed, so
        /// normal click handling still runs.
        /// </summary>
        bool View.IOnTouchListener.OnTouch(View v, MotionEvent e) {
            switch(e.ActionMasked) {
                case MotionEventActions.Down:
                    controller.SendPressed();
                    break;
                case MotionEventActions.Up:
                    controller.SendReleased();
                    break;
                case MotionEventActions.Cancel:
                    controller.SendReleased();
                    break;
            }
            return false;
        }
    }
}
