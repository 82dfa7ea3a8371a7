/*
 * Connects a MAUI combo-box element to an Android ComboBoxEdit view, with property changes going
 * out to the view and dropdown and filter events coming back. Setup installs the item formatter
 * and subscribes to native dropdown-state and filter-text events. ConnectHandler adds element
 * subscriptions, and DisconnectHandler removes both sets and releases native resources.
 * UpdateValue applies one changed property by name, while UpdateAll pushes the whole state. Typed
 * filter text goes from the native view through PerformFiltering into the element's data provider
 * and back into FilterText. A shared locker pairs the two directions of dropdown open/close
 * syncing.
 */
namespace DevExpress.Maui.Editors.Internal
{
    using System;
    using DevExpress.Maui.Controls;
    using DevExpress.Maui.Controls.Android.Internal;
    using DevExpress.Maui.Core;
    using DevExpress.Maui.Core.Internal;
    using DevExpress.Maui.Editors.Android.Internal;
    using DXColorExtensions = DevExpress.Maui.Core.Android.Internal.DXColorExtensions;

    public abstract class ComboBoxEditBaseHandler<TVirtualView> : ItemsEditBaseHandler<TVirtualView, DevExpress.Android.Editors.ComboBoxEdit> where TVirtualView : ComboBoxEditBase {
        /// <summary>
        /// UpdateDropDownOpen (element to native) and OnDropDownStateChange (native to element)
        /// both run through this one locker. While one of them runs, a nested call from the other
        /// side is skipped instead of being written back again.
        /// </summary>
        Locker DropDownPropertyLocker { get; } = new Locker();

        protected override void Setup() {
            base.Setup();
            // OnElementItemFormatterChanged does not replace this wrapper. It only refreshes the
            // native display text and copies it back to the element.
            Control.Formatter = new ItemFormatterWrapper(Element.ItemFormatter);
            Control.DropDownStateChange += OnDropDownStateChange;
            Control.FilterTextChanged += OnFilterTextChanged;
        }

        protected override void ConnectHandler(DevExpress.Android.Editors.ComboBoxEdit nativeView) {
            base.ConnectHandler(nativeView);
            Element.ItemFormatterChanged += OnElementItemFormatterChanged;
            Element.FilterTextChanged += OnVirtualFilterTextChanged;
        }
        protected override void DisconnectHandler(DevExpress.Android.Editors.ComboBoxEdit nativeView) {
            base.DisconnectHandler(nativeView);
            // Either side may already be null at teardown, so each unsubscription is guarded
            // separately.
            if(Control != null) {
                Control.DropDownStateChange -= OnDropDownStateChange;
                Control.FilterTextChanged -= OnFilterTextChanged;
                Control.ReleaseResources();
            }
            if(Element != null) {
                Element.ItemFormatterChanged -= OnElementItemFormatterChanged;
                Element.FilterTextChanged -= OnVirtualFilterTextChanged;
            }
        }
        protected override DevExpress.Android.Editors.ComboBoxEdit CreateNativeView() {
            return new DevExpress.Android.Editors.ComboBoxEdit(Context);
        }
        public override void UpdateValue(string property) {
            switch(property) {
                // UpdatePerformFiltering clears the filter with a null constraint only when
                // filtering is now off. After that, the native filter flag follows the new value.
                case nameof(ComboBoxEditBase.IsFilterEnabled):
                    UpdatePerformFiltering();
                    UpdateFilterEnabled();
                    break;
                case nameof(ComboBoxEditBase.IsDropDownIconVisible):
                    UpdateIsDropDownIconVisible();
                    break;
                case nameof(ComboBoxEditBase.DropDownIcon):
                    UpdateDropDownIcon();
                    break;
                case nameof(ComboBoxEditBase.DropDownIconColor):
                    UpdateDropDownIconColor();
                    break;
                case nameof(ComboBoxEditBase.DropDownBackgroundColor):
                    UpdateDropDownBackgroundColor();
                    break;
                case nameof(DevExpress.Maui.Editors.ComboBoxEdit.FilterText):
                    UpdateFilterText();
                    break;
                default:
                    base.UpdateValue(property);
                    break;
            }
        }
        protected override void UpdateAll() {
            base.UpdateAll();
            UpdateFilterEnabled();
            // A custom DropDownIcon hides the native icon here. UpdateDropDownIcon, called below,
            // assigns the icon and then reapplies IsDropDownIconVisible in its callback.
            if(Element.DropDownIcon != null) {
                Control.DropDownIconVisible = false;
            } else {
                UpdateIsDropDownIconVisible();
            }
            // Filter text is pushed only when filtering is active and FilterText was explicitly
            // set, so an unset default does not overwrite the native text. Inside this branch
            // filtering is enabled, so UpdatePerformFiltering does nothing.
            if(Element.ActualIsFilterEnabled && Element.IsSet(ComboBoxEditBase.FilterTextProperty)) {
                UpdatePerformFiltering();
                UpdateFilterText();
            }
            UpdateDropDownBackgroundColor();
            UpdateDropDownIcon();
        }
        internal override void OnIconPropertyChanged(object sender, IconPropertyChangedArgs e) {
            if(e.IconType == IconType.DropDown) {
                UpdateDropDownIcon();
                return;
            }
            base.OnIconPropertyChanged(sender, e);
        }
        protected override void UpdateIconsColors() {
            base.UpdateIconsColors();
            UpdateDropDownIconColor();
        }
        protected override void OnSelectionChanged(object sender, EventArgs e) {
            base.OnSelectionChanged(sender, e);
            Control.HandleSelectionChanged();
        }
        /// <summary>
        /// This is the native typing path. It refreshes the clear icon, then filters the data
        /// provider and stores the text in FilterText. A null char sequence stays null.
        /// </summary>
        protected virtual void OnFilterTextChanged(object sender, DevExpress.Android.Editors.ComboBoxEdit.FilterTextChangedEventArgs e) {
            UpdateClearIconVisibility();
            PerformFiltering(e.FilterText?.ToString());
        }
        /// <summary>
        /// Opening shows the native dropdown. Closing first restores the unfiltered items through
        /// ClearTextFilter and then dismisses the dropdown.
        /// </summary>
        protected void UpdateDropDownOpen() {
            DropDownPropertyLocker.DoLockedActionIfNotLocked(() => {
                if(Element.IsDropDownOpen) {
                    Control.ShowDropDown();
                } else {
                    ClearTextFilter();
                    Control.DismissDropDown(false);
                }
            });
        }
        /// <summary>
        /// The same constraint goes to the data provider and to FilterTextProperty. A null value,
        /// passed when filtering is disabled, removes the filter and clears FilterText.
        /// </summary>
        void PerformFiltering(string constraint) {
            Element.DataProvider.ApplyFilterText(constraint);
            MauiReflection.IElementController.SetValueFromRenderer(Controller, ComboBoxEditBase.FilterTextProperty, constraint);
        }
        void UpdateIsDropDownIconVisible() {
            Control.DropDownIconVisible = Element.IsDropDownIconVisible;
            // Showing or hiding the icon can change the native size, so the element is told that
            // its platform size changed.
            MauiReflection.VisualElement.PlatformSizeChanged(Element);
        }
        void UpdateDropDownIcon() {
            UpdateIconCore(Element.DropDownIcon, icon => {
                Control.DropDownIcon = icon;
                UpdateIsDropDownIconVisible();
            });
        }
        void UpdateDropDownIconColor() {
            Control.DropDownIconColor = DXColorExtensions.ToAndroidIconColorDX(Element.ActualAppearance.DropDownIconColor);
        }
        /// <summary>
        /// Element-side FilterText changes only refresh the clear icon here. The text itself
        /// reaches the native view through the FilterText case of UpdateValue.
        /// </summary>
        void OnVirtualFilterTextChanged(object sender, FilterTextChangedEventArgs e) {
            UpdateClearIconVisibility();
        }
        protected void UpdateFilterEnabled() {
            Control.FilterEnabled = Element.ActualIsFilterEnabled;
        }
        protected void UpdatePerformFiltering() {
            if(!Element.ActualIsFilterEnabled) {
                PerformFiltering(null);
            }
        }
        /// <summary>
        /// The native open/closed state is written back into IsDropDownOpen inside the shared
        /// locker.
        /// </summary>
        void OnDropDownStateChange(object sender, DevExpress.Android.Editors.DropDownStateChangedEventArgs e) {
            DropDownPropertyLocker.DoLockedActionIfNotLocked(() => {
                MauiReflection.IElementController.SetValueFromRenderer(Controller, ItemsEditBase.IsDropDownOpenProperty, e.IsDropDownOpened);
            });
        }
        /// <summary>
        /// Puts the wrapper's full collection back as the items source, which undoes filtering. It
        /// does nothing when no collection view exists yet.
        /// </summary>
        void ClearTextFilter() {
            var collectionView = Element.CollectionView;
            if(collectionView is null) {
                return;
            }
            collectionView.ItemsSource = Element.CollectionWrapper.Collection;
        }
        void UpdateFilterText() {
            Control.Text = Element.FilterText;
        }
        void OnElementItemFormatterChanged(object sender, EventArgs e) {
            Control.RefreshDisplayText();
            SetDisplayTextFromNative();
        }
        void UpdateDropDownBackgroundColor() {
            Control.DropDownBackgroundColor = DXColorExtensions.ToAndroidColor(Element.ActualAppearance.DropDownBackgroundColor);
        }
    }
}
