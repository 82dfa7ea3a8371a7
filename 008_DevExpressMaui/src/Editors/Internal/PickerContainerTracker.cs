/*
 * Shows an editor's picker in one of three containers (a page pushed on the owner's navigation, a
 * popup, or a bottom sheet) and tears it down when the picker ends. Show creates and attaches a
 * view model and builds content from the owner's template or from a default layout with search
 * panel, title and button row. It then puts that content in the chosen container and lets the
 * owner veto it through OnContainerShowing. Close and the view model's CloseCommand only ask the
 * container to go away. Cleanup runs in OnContainerClose, which the container's navigation, closed
 * or state events trigger; it unhooks handlers, returns pooled buttons, notifies the owner and
 * detaches the view model, and IsOpened blocks a second Show until it has run.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Maui.Controls;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Editors.Internal {
    internal class PickerContainerTracker {

        /// <summary>
        /// Used as the popup's side margin, to narrow popup content in portrait (twice, once per
        /// side) and as the default popup title's left and bottom margin.
        /// </summary>
        const double PopupHorizontalMargin = 20;
        /// <summary>
        /// Index in the page toolbar where the clear item sits, recorded after the page is
        /// accepted; -1 means there is no slot, so UpdateToolbarItems does nothing.
        /// </summary>
        int ToolbarPosition { get; set; } = -1;
        /// <summary>
        /// Buttons freed by OnContainerClose, reused by CreateButtonsPanel before new ones are
        /// created.
        /// </summary>
        Stack<SimpleButton> ButtonsPool { get; } = new Stack<SimpleButton>();
        /// <summary>
        /// Buttons currently placed in a button panel; OnContainerClose drains them back into
        /// ButtonsPool.
        /// </summary>
        Stack<SimpleButton> UsedButtonsPool { get; } = new Stack<SimpleButton>();

        public PickerContainerTracker(IPickerContainerTrackerOwner owner, View ownerView) {
            Owner = owner;
            OwnerView = ownerView;
        }

        public bool IsOpened { get; set; }
        public IPickerContentViewModel ViewModel { get; private set; }
        public bool UseTemplateAsContent { get; set; }

        IPickerContainerTrackerOwner Owner { get; }
        View OwnerView { get; }
        PickerShowMode DisplayContainer => Owner.DisplayContainer;
        ContentPage CurrentPage { get; set; }
        Page CurrentParentPage { get; set; }
        DXPopup CurrentPopup { get; set; }
        BottomSheet CurrentBottomSheet { get; set; }
        ToolbarItem ToolbarClearButton { get; set; }
        /// <summary>
        /// Toolbar items built from button infos in page title mode, kept so OnContainerClose can
        /// remove them from the page.
        /// </summary>
        List<ToolbarItem> ToolbarItems { get; } = new List<ToolbarItem>();
        /// <summary>
        /// Subscription to orientation changes, held only while a popup is shown and disposed on
        /// close.
        /// </summary>
        IDisposable OrientationChangedHandle { get; set; }

        public void Show() {
            // A picker already open is left as is, so the view model and container are created
            // once per open.
            if(IsOpened) {
                return;
            }
            IsOpened = true;
            ViewModel = Owner.CreatePickerViewModel();
            // The view model is attached before content is built, because CreateMainContent
            // selects its template by the view model.
            ViewModel?.Attach();
            SubscribeViewModelEvents(ViewModel);
            bool result = true;
            switch(DisplayContainer) {
                case PickerShowMode.Page:
                    result = ShowPage(CreateMainContent);
                    break;
                case PickerShowMode.Popup:
                    result = ShowPopup(CreateMainContent);
                    break;
                case PickerShowMode.BottomSheet:
                    result = ShowBottomSheet(CreateMainContent);
                    break;
            }
            // A false result means the owner vetoed the container in OnContainerShowing;
            // OnContainerClose then rolls back the view model, subscriptions and state set above.
            if(!result) {
                OnContainerClose();
            }
        }

        public void Close() {
            CloseDropDownContainer();
        }

        public void Update() {}

        public void UpdateToolbarItems() {
            if(CurrentPage == null) {
                return;
            }
            if(ToolbarPosition == -1) {
                return;
            }

            // True unless the clear command exists and reports it cannot run: a null view model or
            // null command still shows the item. For example, CanExecute returning false gives
            // false == false, negated to false, and the item is removed.
            var hasClearButton = !(ViewModel?.ClearSelectionCommand?.CanExecute(null) == false);
            var isContainsClearButton = CurrentPage.ToolbarItems.IndexOf(ToolbarClearButton) != -1;
            if(hasClearButton && !isContainsClearButton) {
                // Inserting at the recorded index puts the item back in its original slot among
                // any title buttons added after it.
                CurrentPage.ToolbarItems.Insert(ToolbarPosition, ToolbarClearButton);
            }
            else if(!hasClearButton && isContainsClearButton) {
                CurrentPage.ToolbarItems.Remove(ToolbarClearButton);
            }
        }

        void SubscribeViewModelEvents(IPickerContentViewModel viewModel) {
            if(viewModel == null) {
                return;
            }
            if(viewModel.ClearSelectionCommand != null) {
                viewModel.ClearSelectionCommand.CanExecuteChanged += ClearSelectionCommandStateChanged;
            }
            // Lets picker content close the container; the command is cleared again in
            // UnsubscribeViewModelEvents.
            viewModel.CloseCommand = new Command(CloseDropDownContainer);
        }

        void UnsubscribeViewModelEvents(IPickerContentViewModel viewModel) {
            if(viewModel == null) {
                return;
            }
            if(viewModel.ClearSelectionCommand != null) {
                viewModel.ClearSelectionCommand.CanExecuteChanged -= ClearSelectionCommandStateChanged;
            }
            viewModel.CloseCommand = null;
        }

        void ClearSelectionCommandStateChanged(object sender, EventArgs e) {
            UpdateToolbarItems();
        }

        bool ShowPage(Func<object> createContent) {
            var content = createContent();
            bool useDefaultPageAsContent = false;
            // A template that already produced a ContentPage is used untouched; title, appearance,
            // clear item and toolbar buttons are applied only to the default page.
            if(content is ContentPage contentPage) {
                CurrentPage = contentPage;
            }
            else {
                useDefaultPageAsContent = true;
                if(CurrentPage == null) {
                    CurrentPage = new ContentPage();
                }
                CurrentPage.Title = Owner.PickerTitle;
                if(Owner.ActualAppearance.PickerTitleColor != null) {
                    Shell.SetTitleColor(CurrentPage, Owner.ActualAppearance.PickerTitleColor);
                }
                var pickerTitle = Owner.GetPickerTitleView(out var isSet);
                if(isSet) {
                    // The title view is set for both Shell and NavigationPage, so it shows under
                    // either navigation host.
                    Shell.SetTitleView(CurrentPage, pickerTitle);
                    NavigationPage.SetTitleView(CurrentPage, pickerTitle);
                }
                ApplyAppearance(CurrentPage);
                // Existing page content is kept; the created content is assigned only to an empty
                // page.
                if(CurrentPage.Content == null) {
                    CurrentPage.Content = (View)content;
                }
            }
            CurrentPage.BindingContext = ViewModel;
            if(useDefaultPageAsContent) {
                ToolbarClearButton = CreateClearToolbarItem();
                if(ToolbarClearButton != null) {
                    CurrentPage.ToolbarItems.Add(ToolbarClearButton);
                }
            }
            // In title mode, buttons become toolbar items instead of a bottom panel
            // (CreateDefaultMainContent skips the panel for this case); infos without an Icon are
            // skipped here.
            if(Owner.PickerPageButtonPosition == PickerPageButtonPosition.Title && useDefaultPageAsContent) {
                var buttons = Owner.GetButtonInfos();
                if(buttons != null) {
                    foreach(var button in buttons) {
                        if(button.Icon != null) {
                            var toolbarItem = CreateToolbarItem(button);
                            ToolbarItems.Add(toolbarItem);
                            CurrentPage.ToolbarItems.Add(toolbarItem);
                        }
                    }
                }
            }
            // The owner may reject the page; Show then calls OnContainerClose, so nothing below
            // runs or needs undoing.
            if(!OnContainerShowing(CurrentPage)) {
                return false;
            }
            // Recorded after all items are added; if no clear item was added this is -1 and
            // clear-item updates stay off.
            ToolbarPosition = CurrentPage.ToolbarItems.IndexOf(ToolbarClearButton);
            // Removes the clear item at once when the command starts out unable to run.
            UpdateToolbarItems();
            CurrentPage.NavigatedFrom += OnNavigateFromDropDownPage;
            if(Owner.Navigation != null && Owner.Navigation.NavigationStack.Count > 0) {
                // The page on top of the stack before the push is the parent; when it appears
                // again, the picker page has been left.
                CurrentParentPage = Owner.Navigation.NavigationStack[Owner.Navigation.NavigationStack.Count - 1];
                if(CurrentParentPage != null) {
                    CurrentParentPage.Appearing += OnParentPageAppearing;
                }
            }
            Owner.Navigation?.PushAsync(CurrentPage);
            return true;
        }
        ToolbarItem CreateToolbarItem(ButtonInfo buttonInfo) {
            var toolbarItem = new ToolbarItem() {
                Text = buttonInfo.Text,
                Command = buttonInfo.Command,
                IconImageSource = buttonInfo.Icon
            };
            return toolbarItem;

        }

        /// <summary>
        /// Same pattern as ShowPage: a DXPopup from the template is used as is, otherwise a default
        /// popup is configured and filled.
        /// </summary>
        bool ShowPopup(Func<object> createContent) {
            var content = createContent();
            if(content is DXPopup popup) {
                CurrentPopup = popup;
            }
            else {
                if(CurrentPopup == null) {
                    CurrentPopup = new DXPopup();
                }
                CurrentPopup.CloseOnScrimTap = true;
                ApplyAppearance(CurrentPopup);
                if(CurrentPopup.Content == null) {
                    CurrentPopup.Content = (View)content;
                }
            }
            CurrentPopup.BindingContext = ViewModel;
            if(!OnContainerShowing(CurrentPopup)) {
                return false;
            }
            // Sizing is applied only once the owner has accepted the popup, and is based on the
            // display size at this moment.
            SetPopupContentRestriction(CurrentPopup.Content);
            // Rotation invalidates the sizes just computed, so the popup is closed instead of
            // resized.
            OrientationChangedHandle = ON.OrientationChanged<PickerContainerTracker>(this, OnOrientationChanged);
            CurrentPopup.Opened += OnPopupOpened;
            CurrentPopup.Closed += OnPopupClosed;
            CurrentPopup.Show();
            return true;
        }

        bool ShowBottomSheet(Func<object> createContent) {
            var content = createContent();
            if(content is BottomSheet bottomSheet) {
                CurrentBottomSheet = bottomSheet;
            }
            else {
                if(CurrentBottomSheet == null) {
                    CurrentBottomSheet = new BottomSheet();
                }
                ApplyAppearance(CurrentBottomSheet);
                if(CurrentBottomSheet.Content == null) {
                    CurrentBottomSheet.Content = (View)content;
                }
                // The half-expanded ratio comes from the owner only for the default sheet; a sheet
                // from the template keeps its own.
                CurrentBottomSheet.HalfExpandedRatio = Owner.PickerBottomSheetHalfExpandedRatio;
            }
            CurrentBottomSheet.BindingContext = ViewModel;
            if(!OnContainerShowing(CurrentBottomSheet)) {
                return false;
            }
            CurrentBottomSheet.Show(Owner.PickerBottomSheetState, OwnerView);
            // Subscribed after Show; hiding the sheet is what triggers cleanup.
            CurrentBottomSheet.StateChanged += OnBottomSheetStateChanged;
            return true;
        }

        /// <summary>
        /// Fire-and-forget wrapper used by CloseCommand, Close and the orientation handler, which
        /// cannot await.
        /// </summary>
        async void CloseDropDownContainer() {
            await CloseDropDownContainerAsync();
        }
        /// <summary>
        /// Only asks the open container to go away; the cleanup in OnContainerClose runs from the
        /// NavigatedFrom, Closed and StateChanged handlers the Show methods subscribed.
        /// </summary>
        internal async Task CloseDropDownContainerAsync() {
            if(CurrentPage != null) {
                await CurrentPage?.Navigation?.PopAsync();
            }
            if(CurrentPopup != null) {
                CurrentPopup.IsOpen = false;
            }
            if(CurrentBottomSheet != null) {
                CurrentBottomSheet.State = BottomSheetState.Hidden;
            }
        }

        /// <summary>
        /// Reached from each way a picker ends: leaving the page, the parent page reappearing, the
        /// popup closing, the sheet becoming Hidden, or the owner vetoing in Show.
        /// </summary>
        protected virtual void OnContainerClose() {
            if(CurrentPage != null) {
                CurrentPage.NavigatedFrom -= OnNavigateFromDropDownPage;
                foreach(var item in ToolbarItems) {
                    CurrentPage.ToolbarItems.Remove(item);
                }
                ToolbarItems.Clear();
                // Focus goes back to the editor through the dispatcher, so it happens after the
                // current navigation or close has been processed.
                OwnerView.Dispatcher.Dispatch(() => {
                    OwnerView.Focus();
                });
                CurrentPage = null;
            }
            if(CurrentParentPage != null) {
                CurrentParentPage.Appearing -= OnParentPageAppearing;
                CurrentParentPage = null;
            }
            if(CurrentPopup != null) {
                CurrentPopup.Opened -= OnPopupOpened;
                CurrentPopup.Closed -= OnPopupClosed;
                if(OrientationChangedHandle != null) {
                    OrientationChangedHandle.Dispose();
                    OrientationChangedHandle = null;
                }
                // The popup reference is handed to a PopupDeferredDisposer and cleared here, so a
                // later Show creates a fresh popup.
                var deferredInstance = new PopupDeferredDisposer(CurrentPopup);
                CurrentPopup = null;
                deferredInstance.DisposePopupOrDefer();
            }
            if(CurrentBottomSheet != null) {
                CurrentBottomSheet.StateChanged -= OnBottomSheetStateChanged;
                CurrentBottomSheet = null;
            }
            // Pooled buttons lose their command and native handler before reuse, so a closed
            // picker's commands cannot run from a recycled button.
            while(UsedButtonsPool.Count > 0) {
                var button = UsedButtonsPool.Pop();
                button.Command = null;
                button.Handler?.DisconnectHandler();
                ButtonsPool.Push(button);
            }
            // The owner is notified before the view model is detached, while ViewModel is still
            // set.
            Owner.OnContainerClose();
            UnsubscribeViewModelEvents(ViewModel);
            ViewModel?.Detach();
            ViewModel = null;
            // Cleared last, so Show can open a new picker only after every step above.
            IsOpened = false;
        }
        bool OnContainerShowing(object container) {
            return Owner.OnContainerShowing(DisplayContainer, container);
        }
        void ApplyAppearance(ContentPage page) {
            page.BackgroundColor = Owner.ActualAppearance.PickerPageBackgroundColor;
        }
        void ApplyAppearance(DXPopup popup) {
            popup.AllowScrim = true;
            popup.BackgroundColor = Owner.ActualAppearance.PickerPopupBackgroundColor;
            var displayInfo = DeviceDisplay.Current.MainDisplayInfo;
            // Portrait (width less than height) gets the margin on the left and right; landscape
            // gets it on top and bottom.
            if(displayInfo.Width < displayInfo.Height) {
                popup.Margin = new Thickness(PopupHorizontalMargin, 0);
            }
            else {
                popup.Margin = new Thickness(0, PopupHorizontalMargin);
            }
        }

        /// <summary>
        /// Display sizes are in pixels and are divided by Density to get device-independent units.
        /// For example, portrait 1080x2400 at density 3 gives width 360, so WidthRequest is 360 -
        /// 40 = 320 and MaximumHeightRequest is 1200 / 3 = 400; landscape 2400x1080 at density 3
        /// caps width at 1200 / 3 = 400.
        /// </summary>
        void SetPopupContentRestriction(VisualElement content) {
            if(content == null) {
                return;
            }
            var displayInfo = DeviceDisplay.Current.MainDisplayInfo;
            if(displayInfo.Width < displayInfo.Height) {
                var width = displayInfo.Width / displayInfo.Density;
                content.WidthRequest = width - PopupHorizontalMargin * 2;
                content.MaximumHeightRequest = (displayInfo.Height / 2) / displayInfo.Density;
            }
            else {
                content.MaximumWidthRequest = (displayInfo.Width / 2) / displayInfo.Density;
            }
        }

        void ApplyAppearance(BottomSheet bottomSheet) {
            bottomSheet.BackgroundColor = Owner.ActualAppearance.PickerBottomSheetBackgroundColor;
        }

        /// <summary>
        /// NavigatedFrom also fires when another page is pushed over the picker; while the page is
        /// still in the navigation or modal stack, the picker is open and nothing is done.
        /// </summary>
        void OnNavigateFromDropDownPage(object sender, NavigatedFromEventArgs e) {
            if(Owner.Navigation.NavigationStack.DXIndexOf(CurrentPage) >= 0) {
                return;
            }
            if(CurrentPage.Navigation.ModalStack.DXIndexOf(CurrentPage) >= 0) {
                return;
            }
            OnContainerClose();
        }

        /// <summary>
        /// The handler detaches itself from the sender first; OnContainerClose also detaches from
        /// CurrentParentPage and clears it.
        /// </summary>
        void OnParentPageAppearing(object sender, EventArgs e) {
            if(sender is Page page) {
                page.Appearing -= OnParentPageAppearing;
            }
            OnContainerClose();
        }

        void OnPopupOpened(object sender, EventArgs e) {
            ((DXPopup)sender).IsLayoutFixed = true;
        }

        void OnPopupClosed(object sender, EventArgs e) {

            OnContainerClose();
        }

        void OnOrientationChanged(PickerContainerTracker obj) {
            CloseDropDownContainer();
        }

        void OnBottomSheetStateChanged(object sender, ValueChangedEventArgs<BottomSheetState> e) {
            // Only the Hidden state ends the picker; other state changes, such as expanding, are
            // ignored.
            if(e.NewValue == BottomSheetState.Hidden) {
                OnContainerClose();
            }
        }

        ToolbarItem CreateClearToolbarItem() {
            // No item is created without a page or when the owner sets the clear button to Never;
            // ShowPage then adds nothing and ToolbarPosition stays -1.
            if(CurrentPage == null || (Owner.ClearButtonVisibility == VisibilityState.Never)) {
                return null;
            }
            var item = new ToolbarItem() {
                Text = GetActualClearButtonText(),
                IconImageSource = Owner.ClearButtonIcon,
                Command = ViewModel?.ClearSelectionCommand
            };
            return item;
        }

        string GetActualClearButtonText() {
            // A null or empty owner text falls back to the localized default.
            if(string.IsNullOrEmpty(Owner.ClearButtonText)) {
                return EditorLocalizer.GetString(EditorStringId.FormPickerItem_ClearButtonText);
            }
            return Owner.ClearButtonText;
        }

        protected virtual object CreateMainContent() {
            // The owner's template is selected by the current view model and the editor view.
            var pickerContentTemplate = Owner.PickerContentTemplate.SelectTemplate(ViewModel, OwnerView);
            if(pickerContentTemplate == null) {
                // Without a template, the owner's own layout is wrapped in the default layout with
                // search panel, title and buttons.
                return CreateDefaultMainContent(Owner.CreateContentLayout());
            }
            var content = pickerContentTemplate.CreateContent();
            // Templates that produce a whole container are returned as is; the Show method for the
            // matching mode uses them directly.
            if(content is ContentPage || content is DXPopup || content is BottomSheet) {
                return content;
            }
            // Plain template content is returned bare unless UseTemplateAsContent is set, in which
            // case it is wrapped in the default layout.
            if(!UseTemplateAsContent) {
                return content;
            }
            return CreateDefaultMainContent((View)content);
        }

        View CreateDefaultMainContent(View content) {
            var pickerContentSearchPanel = Owner.CreateSearchPanel();
            // In page mode with title position, the buttons are already in the toolbar, so no
            // footer panel is built.
            var buttonInfos = (DisplayContainer == PickerShowMode.Page && Owner.PickerPageButtonPosition == PickerPageButtonPosition.Title) ? null : Owner.GetButtonInfos();
            var pickerContentButtonPanel = CreateButtonsPanel(buttonInfos);
            var result = new PickerContainerContentLayout();
            if(pickerContentSearchPanel != null) {
                pickerContentSearchPanel.VerticalOptions = LayoutOptions.Start;
            }
            if(Owner.DisplayContainer == PickerShowMode.Popup) {
                var pickerTitle = Owner.GetPickerTitleView(out var isSet);
                // A title view set by the owner wins; otherwise a default label is built, which is
                // null when the title is empty.
                result.TitleView = isSet ? pickerTitle : CreateTitleView(Owner.PickerTitle, Owner.DisplayContainer);
            }
            result.Content = content;
            result.Header = pickerContentSearchPanel;
            result.Footer = pickerContentButtonPanel;
            // Popups get 25 units of top padding, plus 25 at the bottom only when there is no
            // button panel to fill that space.
            if(DisplayContainer == PickerShowMode.Popup) {
                if(pickerContentButtonPanel != null) {
                    result.Padding = new Thickness(0, 25, 0, 0);
                }
                else {
                    result.Padding = new Thickness(0, 25);
                }
            }

            return result;
        }

        View CreateTitleView(string pickerTitle, PickerShowMode displayContainer) {
            // Returns null outside popup mode or for an empty title, so only popups get the
            // default title label.
            if(displayContainer != PickerShowMode.Popup || string.IsNullOrEmpty(pickerTitle)) {
                return null;
            }
            return new Label() {
                Margin = new Thickness(PopupHorizontalMargin, 0, 0, PopupHorizontalMargin),
                Text = pickerTitle,
                FontSize = 24,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                TextColor = Owner.ActualAppearance.PickerTitleColor
            };
        }

        /// <summary>
        /// Returns null for a null or empty list. Buttons are placed in reverse, with column =
        /// Count - 1 - i, so the last info lands in column 0: [Cancel, OK] puts OK at column 0 and
        /// Cancel at column 1.
        /// </summary>
        protected View CreateButtonsPanel(IList<ButtonInfo> buttons) {
            if(buttons == null || buttons.Count == 0) {
                return null;
            }
            // Popups right-align buttons at their natural width (Auto columns); other containers
            // share the full width equally (Star columns).
            bool isPopupMode = DisplayContainer == PickerShowMode.Popup;
            var container = new Grid() {
                ColumnSpacing = 12,
                RowSpacing = 0,
                Padding = isPopupMode ? Owner.ActualAppearance.ButtonPanelBoxModeNonePadding : Owner.ActualAppearance.ButtonPanelPadding,
                Margin = new Thickness(0),
                HorizontalOptions = isPopupMode ? LayoutOptions.End : LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
            };
            var colWidth = isPopupMode ? GridLength.Auto : GridLength.Star;
            for(var i = buttons.Count - 1; i >= 0; i--) {
                var buttonInfo = buttons[i];
                var button = WindowUtility.IsNullOrEmpty(ButtonsPool) ? new SimpleButton() : ButtonsPool.Pop();
                // Each placed button is tracked so OnContainerClose can return it to the pool.
                UsedButtonsPool.Push(button);
                button.Command = buttonInfo.Command;
                button.Text = buttonInfo.Text;
                ApplyContainerButtonAppearance(button, buttonInfo.BoxMode);
                container.ColumnDefinitions.Add(new ColumnDefinition() { Width = colWidth });
                container.Add(button, buttons.Count - 1 - i, 0);
            }
            return container;
        }

        void ApplyContainerButtonAppearance(SimpleButton button, ButtonInfoBoxMode boxMode) {
            // Because buttons are reused, each mode resets the look a previous mode may have set
            // on the same button.
            switch(boxMode) {
                case ButtonInfoBoxMode.None:
                    ApplyNoneBoxButtonAppearance(button);
                    break;
                case ButtonInfoBoxMode.Outline:
                    ApplyOutlineBoxButtonAppearance(button);
                    break;
                case ButtonInfoBoxMode.Fill:
                    ApplyFillBoxButtonAppearance(button);
                    break;
            }
        }

        /// <summary>
        /// Fill clears the local values so the button falls back to its style.
        /// </summary>
        void ApplyFillBoxButtonAppearance(SimpleButton button) {
            button.ClearValue(VisualElement.BackgroundColorProperty);
            button.ClearValue(SimpleButton.BorderThicknessProperty);
            button.ClearValue(SimpleButton.BorderColorProperty);
            button.ClearValue(SimpleButton.TextColorProperty);
            button.ClearValue(SimpleButton.FontSizeProperty);
            button.ClearValue(SimpleButton.FontAttributesProperty);
        }

        void ApplyOutlineBoxButtonAppearance(SimpleButton button) {
            button.BackgroundColor = Colors.Transparent;
            button.BorderThickness = Owner.ActualAppearance.OutlineButtonBorderThickness;
            button.BorderColor = Owner.ActualAppearance.OutlineButtonBorderColor;
            button.TextColor = Owner.ActualAppearance.OutlineButtonTextColor;
            button.PressedTextColor = Owner.ActualAppearance.OutlineButtonPressedTextColor;
            button.ClearValue(SimpleButton.FontSizeProperty);
            button.ClearValue(SimpleButton.FontAttributesProperty);
        }
        void ApplyNoneBoxButtonAppearance(SimpleButton button) {
            button.BackgroundColor = Colors.Transparent;
            button.BorderThickness = 0;
            button.TextColor = Owner.ActualAppearance.OutlineButtonTextColor;
            button.FontSize = Owner.ActualAppearance.OutlineButtonFontSize;
            button.FontAttributes = Owner.ActualAppearance.OutlineButtonFontAttributes;
        }

        /// <summary>
        /// Describes one picker button. Text, Command and BoxMode build panel buttons; Icon is
        /// needed only in page title mode, where infos without one get no toolbar item.
        /// </summary>
        internal class ButtonInfo {
            public ButtonInfo(string text, ICommand command, ButtonInfoBoxMode boxMode = ButtonInfoBoxMode.None) {
                Text = text;
                Command = command;
                BoxMode = boxMode;
            }
            public string Text { get; }
            public ICommand Command { get; }
            public ButtonInfoBoxMode BoxMode { get; }
            public ImageSource Icon { get; set; }
            public Color IconColor { get; set; }
        }

        internal enum ButtonInfoBoxMode {
            None,
            Fill,
            Outline,
        }

        /// <summary>
        /// Contract the tracker needs from its editor: settings and appearance, content factories,
        /// navigation, a veto over showing a container and a notice when it closes.
        /// </summary>
        public interface IPickerContainerTrackerOwner {
            string PickerTitle { get; }
            INavigation Navigation { get; }
            PickerShowMode DisplayContainer { get; }
            string ClearButtonText { get; }
            IPickerContainerActualAppearance ActualAppearance { get; }
            VisibilityState ClearButtonVisibility { get; }
            DataTemplate PickerContentTemplate { get; }
            ImageSource ClearButtonIcon { get; }
            PickerPageButtonPosition PickerPageButtonPosition { get; }
            View GetPickerTitleView(out bool isSet);
            BottomSheetState PickerBottomSheetState { get; set; }
            double PickerBottomSheetHalfExpandedRatio { get; set; }
            IList<ButtonInfo> GetButtonInfos();
            void OnContainerClose();
            bool OnContainerShowing(PickerShowMode displayContainer, object container);
            View CreateContentLayout();
            View CreateSearchPanel();
            IPickerContentViewModel CreatePickerViewModel();
        }
    }

    /// <summary>
    /// Holds a closed popup until its closing animation ends, then unhooks and drops it.
    /// </summary>
    internal class PopupDeferredDisposer {
        public PopupDeferredDisposer(DXPopup popup) {
            Popup = popup;
        }

        DXPopup Popup { get; set; }

        /// <summary>
        /// The handler is attached first; if animation is off, the reference is released at once
        /// and the handler removed, otherwise ClosingAnimationCompleted releases it.
        /// </summary>
        public void DisposePopupOrDefer() {
            Popup.ClosingAnimationCompleted += OnPopupClosingAnimationCompleted;
            if(!Popup.AllowAnimation) {
                DisposePopup();
            }
        }

        void OnPopupClosingAnimationCompleted(object sender, EventArgs e) {
            DisposePopup();
        }

        void DisposePopup() {
            // Unhooking the event lets the popup no longer reference this object after release.
            Popup.ClosingAnimationCompleted -= OnPopupClosingAnimationCompleted;
            Popup = null;
        }
    }

}
