/*
 * Shared Android handler for item-based editors. Setup builds a collection owner wrapper through
 * the subclass and hands it to the native editor, and ConnectHandler subscribes to selection
 * changes. DisconnectHandler detaches both. Item template, focus retention and keyboard changes
 * are handled here, and any other property goes to the base handler. UpdateAll reapplies the
 * keyboard and focus settings. Selection changes refresh the clear icon, whose visibility and
 * enabled state depend on whether the collection owner holds a value.
 */
using System;
using Android.Graphics;
using Android.Widget;
using DevExpress.Android.Editors;
using DevExpress.Android.Editors.Collections;
using DevExpress.Android.Editors.Popupmanagers;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Editors.Internal;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Platform;

namespace DevExpress.Maui.Editors {
    public abstract class ItemsEditBaseHandler<TVirtualView, TNativeView> : EditBaseHandler<TVirtualView, TNativeView> 
        where TVirtualView : ItemsEditBase 
        where TNativeView : DevExpress.Android.Editors.ItemsEditBase {
        /// <summary>
        /// Subclasses supply the owner object that the native editor uses for its items. It is
        /// created on each Setup and stored in CollectionViewOwner.
        /// </summary>
        protected abstract ICollectionViewOwner GetCollectionViewOwnerWrapper(TVirtualView element, Microsoft.Maui.IMauiContext context);
        protected VisualElement CustomInternalEditor { get; set; }
        protected global::Android.Views.View NativeCustomInternalEditor { get; set; }
        protected ICollectionViewOwner CollectionViewOwner { get; private set; }
        protected override void Setup() {
            base.Setup();
            CollectionViewOwner = GetCollectionViewOwnerWrapper(VirtualView, MauiContext);
            NativeView.CollectionViewOwner = CollectionViewOwner;
        }
        protected override void ConnectHandler(TNativeView nativeView) {
            base.ConnectHandler(nativeView);
            VirtualView.SelectionChanged += OnSelectionChanged;
        }
        protected override void DisconnectHandler(TNativeView nativeView) {
            // The owner reference is cleared before the base disconnect runs, so the native view
            // no longer points at the wrapper.
            NativeView.CollectionViewOwner = null;
            VirtualView.SelectionChanged -= OnSelectionChanged;
            base.DisconnectHandler(nativeView);
        }
        public override void UpdateValue(string property) {
            switch(property) {
            case nameof(VirtualView.ItemTemplate):
                OnItemTemplateChanged();
                break;
            case nameof(VirtualView.KeepFocusOnItemSelection):
                UpdateKeepFocusOnItemSelection();
                break;
            case nameof(VirtualView.Keyboard):
                UpdateKeyboard();
                break;
            default:
                base.UpdateValue(property);
                break;
            }
        }
        protected override void UpdateAll() {
            base.UpdateAll();
            UpdateKeyboard();
            UpdateKeepFocusOnItemSelection();
        }
        protected virtual void OnItemTemplateChanged() {
            VirtualView.UpdateCollectionViewItemTemplate(false);
        }
        protected virtual void OnSelectionChanged(object sender, EventArgs e) {
            UpdateClearIconVisibility();
        }
        protected void UpdateClearIconVisibility() {
            // Because && binds tighter than ||, the icon is visible when visibility is Always, or
            // when it is Auto and a value is present. Any other setting hides it.
            var visibility = VirtualView.ActualAppearance.ClearIconVisibility == Core.IconVisibility.Always ||
                VirtualView.ActualAppearance.ClearIconVisibility == Core.IconVisibility.Auto && CollectionViewOwner.HasValue;
            // Visibility is only changed when a clear drawable exists.
            if (NativeView?.ClearImage?.Drawable != null) {
                NativeView.ClearImage.Visibility = visibility ? global::Android.Views.ViewStates.Visible : global::Android.Views.ViewStates.Gone;
            }
            // The clear icon can be clicked only while the editor is enabled and a value is
            // present.
            NativeView.ClearImage.Enabled = NativeView.Enabled && CollectionViewOwner.HasValue;
        }
        void UpdateKeepFocusOnItemSelection() {
            NativeView.KeepFocusOnItemSelection = VirtualView.KeepFocusOnItemSelection;
        }
        void UpdateKeyboard() {
            NativeView.InputType = VirtualView.Keyboard.ToInputType();
        }
    }    
}
