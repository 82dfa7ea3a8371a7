/*
 * Runs a ComboBoxEdit's Android drop-down through a PickerContainerTracker, with this controller
 * as the tracker's owner. The tracker calls back through the explicit interface members to get the
 * title, show mode, content and search panel, and to raise the edit's showing event. Content is
 * the edit's own collection view, detached from any earlier parent and restyled from the edit's
 * actual appearance; the filter editor is added only when filtering is on. Bottom-sheet state,
 * ratio, button position and the empty clear text, button list, title view and view model are
 * fixed values. Show, Close and Update forward to the tracker.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Widget;
using DevExpress.Android.Editors;
using DevExpress.Maui.CollectionView;
using DevExpress.Maui.Controls;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Animations;

namespace DevExpress.Maui.Editors.Internal {
    class ComboBoxContentContainerController : Java.Lang.Object, PickerContainerTracker.IPickerContainerTrackerOwner, IContentContainerControllerListener {
        public ComboBoxContentContainerController(ComboBoxEdit edit) {
            Owner = edit;
            // The tracker receives both this owner, for callbacks, and the edit itself.
            PickerTracker = new PickerContainerTracker(this, edit);
        }
        PickerContainerTracker PickerTracker { get; }
        public bool IsOpened { get => PickerTracker.IsOpened; }
        ComboBoxEdit Owner { get; }

        #region Owner IPickerContainerTrackerOwner
        string PickerContainerTracker.IPickerContainerTrackerOwner.PickerTitle { get => Owner.LabelText; }
        /// <summary>
        /// If the helper gives no mapping, GetValueOrDefault falls back to the enum's zero value.
        /// </summary>
        PickerShowMode PickerContainerTracker.IPickerContainerTrackerOwner.DisplayContainer { get => DropDownShowModeHelper.ToPickerShowMode(Owner.PickerShowMode).GetValueOrDefault(); }
        /// <summary>
        /// The setter discards writes, so the sheet state always reads as HalfExpanded; the ratio
        /// below likewise always reads 0.5.
        /// </summary>
        BottomSheetState PickerContainerTracker.IPickerContainerTrackerOwner.PickerBottomSheetState { get => BottomSheetState.HalfExpanded; set { } }
        double PickerContainerTracker.IPickerContainerTrackerOwner.PickerBottomSheetHalfExpandedRatio { get => .5d; set { } }
        INavigation PickerContainerTracker.IPickerContainerTrackerOwner.Navigation { get => Owner.Navigation; }
        string PickerContainerTracker.IPickerContainerTrackerOwner.ClearButtonText { get => null; }
        PickerPageButtonPosition PickerContainerTracker.IPickerContainerTrackerOwner.PickerPageButtonPosition { get => PickerPageButtonPosition.Bottom; }
        ImageSource PickerContainerTracker.IPickerContainerTrackerOwner.ClearButtonIcon { get => Owner.ClearIcon; }
        /// <summary>
        /// Reports that no custom title view is set, so the tracker gets null and isSet false.
        /// </summary>
        View PickerContainerTracker.IPickerContainerTrackerOwner.GetPickerTitleView(out bool isSet) {
            isSet = false;
            return null;
        }
        IPickerContainerActualAppearance PickerContainerTracker.IPickerContainerTrackerOwner.ActualAppearance { get => Owner.ActualAppearance; }
        #endregion OwnerIPickerContainerTrackerOwner

        public VisibilityState ClearButtonVisibility => VisibilityState.Never;
        public DataTemplate PickerContentTemplate {
            get {
                return null;
            }
        }

        public void Show() {
            PickerTracker.Show();
        }
        /// <summary>
        /// A focus-loss close is refused while the picker is open: the call returns false and the
        /// picker stays up. Any other close, or a focus loss while closed, calls the tracker and
        /// returns true.
        /// </summary>
        public bool Close(bool onLostFocus) {
            if(PickerTracker.IsOpened && onLostFocus)
                return false;
            PickerTracker.Close();
            return true;
        }
        public void Update() {
            PickerTracker.Update();
        }

        IList<PickerContainerTracker.ButtonInfo> PickerContainerTracker.IPickerContainerTrackerOwner.GetButtonInfos() {
            return null;
        }

        void PickerContainerTracker.IPickerContainerTrackerOwner.OnContainerClose() {
        }

        /// <summary>
        /// The collection view belongs to the edit and is reused on every opening, so it is
        /// detached and restyled each time before it is handed to the container.
        /// </summary>
        Microsoft.Maui.Controls.View PickerContainerTracker.IPickerContainerTrackerOwner.CreateContentLayout() {
            Owner.EnsureCollectionView();
            ReuseElement(Owner.CollectionView);
            ApplyCollectionViewAppearance(Owner.CollectionView);
            return Owner.CollectionView;
        }

        /// <summary>
        /// Creates the item and selected-item appearance objects only when missing, then overwrites
        /// their values: both get zero borders and the same padding, plain items get a transparent
        /// background, and colors and font size come from the edit's actual appearance.
        /// </summary>
        void ApplyCollectionViewAppearance(DXCollectionView collectionView) {
            var actualAppearance = (IPickerContainerActualAppearance)Owner.ActualAppearance;
            collectionView.ItemAppearance ??= new CollectionViewItemAppearance();
            collectionView.SelectedItemAppearance ??= new CollectionViewSelectedItemAppearance();
            collectionView.ItemAppearance.BorderThickness = 0.0;
            collectionView.ItemAppearance.ContentPadding = actualAppearance.PickerItemPadding;
            collectionView.ItemAppearance.BackgroundColor = Microsoft.Maui.Graphics.Colors.Transparent;
            collectionView.SelectedItemAppearance.BorderThickness = 0.0;
            collectionView.SelectedItemAppearance.ContentPadding = actualAppearance.PickerItemPadding;
            collectionView.ItemAppearance.TextColor = actualAppearance.PickerItemTextColor;
            collectionView.ItemAppearance.FontSize = actualAppearance.PickerItemFontSize;
            collectionView.SelectedItemAppearance.BackgroundColor = actualAppearance.PickerSelectedItemBackgroundColor;
            collectionView.SelectedItemAppearance.TextColor = actualAppearance.PickerSelectedItemTextColor;
        }

        /// <summary>
        /// A null result means the container shows no search panel; that happens whenever filtering
        /// is off.
        /// </summary>
        Microsoft.Maui.Controls.View PickerContainerTracker.IPickerContainerTrackerOwner.CreateSearchPanel() {
            if(!Owner.IsFilterEnabled)
                return null;
            Owner.EnsureFilterTextEditor();
            ReuseElement(Owner.FilterTextEditor);
            return Owner.FilterTextEditor;
        }

        /// <summary>
        /// Disconnects the platform handler and clears Parent so the same MAUI view can be placed
        /// in a newly created container.
        /// </summary>
        static void ReuseElement(View element) {                                           
            element.Handler?.DisconnectHandler(); 
            element.Parent = null; 
        }

        /// <summary>
        /// Passes through the boolean the edit returns from raising its picker-showing event.
        /// </summary>
        bool PickerContainerTracker.IPickerContainerTrackerOwner.OnContainerShowing(PickerShowMode displayContainer, object container) {
            return Owner.RaisePickerShowing(displayContainer, container);
        }
        IPickerContentViewModel PickerContainerTracker.IPickerContainerTrackerOwner.CreatePickerViewModel() {
            return null;
        }
    }
}
