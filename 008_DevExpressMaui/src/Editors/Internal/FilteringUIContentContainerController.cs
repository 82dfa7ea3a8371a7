/*
 * Shows a filtering form for a data control through a PickerContainerTracker, serving as the
 * tracker's owner. The tracker creates the form from the owner's template and a
 * FilteringUIFormViewModel built here, and it asks this class for the title, buttons and
 * bottom-sheet settings. Before the form is shown, the view model gets the container, and the
 * owner's showing event decides whether it goes ahead. Show and Close only pass calls on to the
 * tracker.
 */
using System;
using System.Collections.Generic;
using DevExpress.Maui.Controls;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Editors.Internal {
    class FilteringUIContentContainerController : PickerContainerTracker.IPickerContainerTrackerOwner, IFilteringUIContentContainerController {
        public FilteringUIContentContainerController(IFilteringUIFormOwner formOwner) {
            Owner = formOwner;
            // The data control is cast to View for the tracker; a data control that is not a View
            // makes the cast throw.
            PickerTracker = new PickerContainerTracker(this, (View)formOwner.DataControl) {
                UseTemplateAsContent = true
            };
        }
        public bool IsOpened => PickerTracker.IsOpened;
        PickerContainerTracker PickerTracker { get; }
        IFilteringUIFormOwner Owner { get; }
        /// <summary>
        /// Reads the view model the tracker holds, cast to the type CreatePickerViewModel returns;
        /// it may be null before the tracker has asked for one.
        /// </summary>
        FilteringUIFormViewModel ViewModel => (FilteringUIFormViewModel)PickerTracker.ViewModel;
        string PickerContainerTracker.IPickerContainerTrackerOwner.PickerTitle => EditorLocalizer.GetString(EditorStringId.FilteringUIForm_PageTitle);
        PickerShowMode PickerContainerTracker.IPickerContainerTrackerOwner.DisplayContainer => Owner.PickerShowMode;
        INavigation PickerContainerTracker.IPickerContainerTrackerOwner.Navigation => Owner.Navigation;
        /// <summary>
        /// The bottom sheet always opens half expanded at a ratio of 0.5; both setters discard what
        /// the tracker writes.
        /// </summary>
        BottomSheetState PickerContainerTracker.IPickerContainerTrackerOwner.PickerBottomSheetState { get => BottomSheetState.HalfExpanded; set { } }
        double PickerContainerTracker.IPickerContainerTrackerOwner.PickerBottomSheetHalfExpandedRatio { get => 0.5; set { } }
        string PickerContainerTracker.IPickerContainerTrackerOwner.ClearButtonText => EditorLocalizer.GetString(EditorStringId.FormPickerItem_ClearButtonText);
        PickerPageButtonPosition PickerContainerTracker.IPickerContainerTrackerOwner.PickerPageButtonPosition => PickerPageButtonPosition.Bottom;
        View PickerContainerTracker.IPickerContainerTrackerOwner.GetPickerTitleView(out bool isSet) {
            isSet = false;
            return null;
        }
        ImageSource PickerContainerTracker.IPickerContainerTrackerOwner.ClearButtonIcon => null;
        IPickerContainerActualAppearance PickerContainerTracker.IPickerContainerTrackerOwner.ActualAppearance => Owner.ActualAppearance;
        /// <summary>
        /// The clear button is never shown for this form.
        /// </summary>
        public VisibilityState ClearButtonVisibility => VisibilityState.Never;
        public DataTemplate PickerContentTemplate => Owner.FilteringUITemplate;
        public void Show() {
            PickerTracker.Show();
        }
        /// <summary>
        /// A close caused by focus loss is refused while the form is open: it returns false and
        /// leaves the form up. In any other case the tracker's Close is called and true is
        /// returned, for example when the form is already closed and focus is lost.
        /// </summary>
        public bool Close(bool onLostFocus) {
            if (PickerTracker.IsOpened && onLostFocus)
                return false;
            PickerTracker.Close();
            return true;
        }
        IList<PickerContainerTracker.ButtonInfo> PickerContainerTracker.IPickerContainerTrackerOwner.GetButtonInfos() {
            // Pop-up mode shows the button without a box, other modes fill it.
            var mode = Owner.PickerShowMode == PickerShowMode.Popup ? PickerContainerTracker.ButtonInfoBoxMode.None : PickerContainerTracker.ButtonInfoBoxMode.Fill;
            // One OK button, bound to the view model's CloseCommand; the null-conditional leaves
            // the command null if no view model exists yet.
            return new PickerContainerTracker.ButtonInfo[] { new PickerContainerTracker.ButtonInfo(EditorLocalizer.GetString(EditorStringId.FormPickerItem_OkButtonText), ViewModel?.CloseCommand, mode) };
        }
        void PickerContainerTracker.IPickerContainerTrackerOwner.OnContainerClose() { }
        View PickerContainerTracker.IPickerContainerTrackerOwner.CreateContentLayout() {
            // The owner's template is resolved against its binding context and data control, and
            // the result must be a View or the cast throws.
            return (View)Owner.FilteringUITemplate.SelectTemplate(Owner.BindingContext, Owner.DataControl).CreateContent();
        }
        View PickerContainerTracker.IPickerContainerTrackerOwner.CreateSearchPanel() {
            return null;
        }
        /// <summary>
        /// The container is set on the view model before the owner's event runs, so handlers can
        /// reach the form; the event's result is returned to the tracker.
        /// </summary>
        bool PickerContainerTracker.IPickerContainerTrackerOwner.OnContainerShowing(PickerShowMode displayContainer, object container) {
            ViewModel.Form = container;
            return Owner.RaiseFilteringUIFormShowing(ViewModel);
        }
        IPickerContentViewModel PickerContainerTracker.IPickerContainerTrackerOwner.CreatePickerViewModel() {
            // Built from the owner's data control and filtering context, with null passed as the
            // third argument.
            return new FilteringUIFormViewModel(Owner.DataControl, Owner.FilteringContext, null);
        }
    }
}
