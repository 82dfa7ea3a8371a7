/*
 * Connects a MAUI ChipGroup, or a subclass T, to the native DevExpress Android ChipGroup. Setup
 * creates a CGViewProvider, which wraps each Chip in a DXViewContainer and caches that container
 * per chip. ConnectHandler attaches the provider to the element's chip-collection events and to
 * the native view, then pushes all properties. When the chip collection changes, the provider
 * raises ViewChanged, the handler marks native items for update, and the containers of removed
 * chips are disposed. Native layout changes and chip gestures come back through small Java
 * callback objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DevExpress.Android.Editors;
using DevExpress.Maui.Core.Android.Internal;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Controls.Android.Internal;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Controls;
using AGravity = Android.Views.GravityFlags;

namespace DevExpress.Maui.Editors.Internal {
    using Android = global::Android;
    /// <summary>
    /// Native layout callback for the group: each OnLayoutChanged notifies the element of a
    /// platform size change, guarded by a locker that this object owns.
    /// </summary>
    internal class ChipGroupActionImplementation : Java.Lang.Object, IChipGroupAction {
        readonly ChipGroup chipGroup;
        readonly Locker layoutLocker = new Locker();

        public ChipGroupActionImplementation(ChipGroup chipGroup) {
            this.chipGroup = chipGroup;
        }

        public void OnLayoutChanged() =>
            layoutLocker.DoLockedActionIfNotLocked(() => MauiReflection.VisualElement.PlatformSizeChanged(chipGroup));
    }

    public class ChipGroupHandler<T> : DXViewHandler<T, DevExpress.Android.Editors.ChipGroup> where T : ChipGroup {
        /// <summary>
        /// Created in Setup, so it exists before ConnectHandler uses it.
        /// </summary>
        internal CGViewProvider<T> viewProvider;

        protected virtual ChipGroupActualAppearance ActualAppearance => Element.ActualAppearance;

        protected override void ConnectHandler(DevExpress.Android.Editors.ChipGroup nativeView) {
            base.ConnectHandler(nativeView);
            viewProvider.Connect();
            // The provider is assigned only when it differs, so reconnecting to the same native
            // view does not reassign it.
            if(Control.Provider != viewProvider) {
                Control.Provider = viewProvider;
            }
            AssignProperties();
        }

        protected override void DisconnectHandler(DevExpress.Android.Editors.ChipGroup nativeView) {
            base.DisconnectHandler(nativeView);
            viewProvider.Disconnect();
        }
        protected override DevExpress.Android.Editors.ChipGroup CreateNativeView() {
            // The layout callback is attached at creation, before any provider or property is set.
            var action = new ChipGroupActionImplementation(Element);
            return new DevExpress.Android.Editors.ChipGroup(Context) { ChipGroupAction = action };
        }

        protected override void Setup() {
            base.Setup();
            viewProvider = CreateViewProvider(Context);
            // Collection changes on the element reach the native view through this event.
            viewProvider.ViewChanged += OnViewProviderViewChanged;
        }

        protected override void UpdateAll() {
            base.UpdateAll();
            AssignProperties();
        }
        internal virtual CGViewProvider<T> CreateViewProvider(Android.Content.Context context) => new CGViewProvider<T>(this, context);

        void OnViewProviderViewChanged(object sender, EventArgs e) {
            // The null-conditional call tolerates a missing native view.
            Control?.SetItemsNeedUpdate();
        }

        public override void UpdateValue(string propertyName) {
            switch(propertyName) {
                case "BackgroundColor":
                AssignBackgroundColor();
                break;
                case "IsMultiline":
                AssignLayoutMode();
                break;
                case "Padding":
                AssignPadding();
                break;
                case "HorizontalSpacing":
                AssignHorizontalSpacing();
                break;
                case "VerticalSpacing":
                AssignVerticalSpacing();
                break;
                case "IsScrollBarVisible":
                AssignScrollBarVisible();
                break;
                case "IsEnabled":
                // IsEnabled is consumed here and is not passed to the base handler.
                break;
                default:
                base.UpdateValue(propertyName);
                break;
            }
        }

        void AssignProperties() {
            // Every public instance property name of T is routed through UpdateValue, so names
            // outside the switch reach base.UpdateValue as well. The order is whatever reflection
            // returns.
            var props = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach(var p in props) {
                this.UpdateValue(p.Name);
            }
        }
        void AssignBackgroundColor() => Control.SetBackgroundColor(ActualAppearance.BackgroundColor.ToAndroidColor());
        void AssignVerticalSpacing() {
            // Spacing is converted with DXToPixels and truncated by the int cast; padding below is
            // converted the same way.
            Control.VerticalItemSpacing = (int)ContextUtils.DXToPixels(Context, ActualAppearance.VerticalSpacing);
        }

        void AssignHorizontalSpacing() {
            Control.HorizontalItemSpacing = (int)ContextUtils.DXToPixels(Context, ActualAppearance.HorizontalSpacing);
        }
        void AssignPadding() {
            var padding = ActualAppearance.Padding;
            Control.SetPadding(
                (int)ContextUtils.DXToPixels(Context, padding.Left),
                (int)ContextUtils.DXToPixels(Context, padding.Top),
                (int)ContextUtils.DXToPixels(Context, padding.Right),
                (int)ContextUtils.DXToPixels(Context, padding.Bottom));
        }
        void AssignLayoutMode() => Control.Multiline = ActualAppearance.IsMultiline;

        void AssignScrollBarVisible() => Control.ScrollBarVisible = Element.IsScrollBarVisible;
    }

    /// <summary>
    /// Supplies native item views by index. One DXViewContainer per Chip is created on first
    /// request and reused until the chip leaves the collection.
    /// </summary>
    internal class CGViewProvider<T> : Java.Lang.Object, IChipItemViewProvider where T : ChipGroup {
        protected T chipGroup;
        readonly Dictionary<Chip, DXViewContainer> chipViews;
        readonly ChipGroupHandler<T> handler;
        readonly Android.Content.Context context;
        internal event EventHandler ViewChanged;

        /// <summary>
        /// Counts only non-null chips, and returns zero when the group or its Chips collection is
        /// null.
        /// </summary>
        public virtual int ItemCount => chipGroup?.Chips is { } item ? item.Count(it => it != null) : 0;
        public CGViewProvider(ChipGroupHandler<T> handler, Android.Content.Context context) {
            this.context = context;
            this.handler = handler;
            chipViews = new Dictionary<Chip, DXViewContainer>();
        }
        public void Connect() {
            // Uses the handler's current VirtualView; InitView stores it and subscribes to
            // collection changes.
            InitView(handler.VirtualView);
        }
        public void Disconnect() {
            UnsubscribeFromCGEvents(handler.VirtualView);
        }
        internal virtual void InitView(T inputChipGroup) {
            chipGroup = inputChipGroup;
            SubscribeOnCGEvents(chipGroup);
        }

        DXViewContainer GetContainerForChip(Chip chip) {
            var viewContainer = new DXViewContainer(context, chip, null, null);
            var androidView = viewContainer.PlatformView as Android.Views.ViewGroup;
            androidView.SetClipChildren(false);
            androidView.SetClipToPadding(false);
            viewContainer.SetClipChildren(false);
            viewContainer.SetClipToPadding(false);
            // Parenting the chip to the group places it in the group's element tree.
            chip.Parent = chipGroup;
            return viewContainer;
        }

        void SubscribeOnCGEvents(T chipGroup) {
            chipGroup.ChipsCollectionChanged += OnChipsCollectionChanged;
        }
        void UnsubscribeFromCGEvents(T chipGroup) {
            chipGroup.ChipsCollectionChanged -= OnChipsCollectionChanged;
        }
        void OnChipsCollectionChanged(object sender, EventArgs e) {
            // Native items are marked for update first; then the containers of chips no longer
            // present are disposed.
            ViewChanged?.Invoke(this, EventArgs.Empty);
            RemoveUnusedContainers();
        }
        void RemoveUnusedContainers() {
            // ToList takes a snapshot of the keys, so removing entries from the dictionary inside
            // the loop does not break the enumeration.
            foreach(var ci in chipViews.Keys.Where(it => !chipGroup.Chips.Contains(it)).ToList()) {
                var container = chipViews[ci];
                chipViews.Remove(ci);
                container?.Dispose();
            }
        }

        public virtual Android.Views.View GetViewByIndex(int index) {
            var chip = chipGroup.Chips[index];
            // Creates and caches a container on first request, so later requests for the same chip
            // return the same container.
            if(!chipViews.TryGetValue(chip, out var container)) {
                container = GetContainerForChip(chip);
                chipViews.Add(chip, container);
            }
            return container;
        }

        public virtual void UpdateView(Android.Views.View view, int index) {
            // Hidden chips use Gone, so they take no space in the layout.
            view.Visibility = ConvertToVisibility(chipGroup.Chips[index].IsVisible);
        }
        public virtual ChipItemsProviderViewType GetViewTypeByIndex(int index) {
            // Every item is reported as the Chip view type.
            return ChipItemsProviderViewType.Chip;
        }

        public void RecycleView(Android.Views.View view, int index, int viewType) {

        }

        protected Android.Views.ViewStates ConvertToVisibility(bool isVisible) =>
            isVisible ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;
    }

    /// <summary>
    /// Forwards native chip gestures to Chip events. Each handler returns true after raising its
    /// event; OnSingleTapConfirmed raises nothing and returns false, so taps surface through
    /// OnSingleTapUp.
    /// </summary>
    internal class ChipActionImplementation : Java.Lang.Object, IChipAction {
        readonly Chip chip;

        public ChipActionImplementation(Chip chip) {
            this.chip = chip;
        }

        public bool OnCloseIconTap() {
            chip.RaiseRemoveIconClicked();
            return true;
        }

        public bool OnSingleTapConfirmed() {
            return false;
        }

        public bool OnDoubleTap() {
            chip.RaiseDoubleTap();
            return true;
        }

        public bool OnLongPress() {
            chip.RaiseLongPress();
            return true;
        }

        public bool OnSingleTapUp() {
            chip.RaiseTap();
            return true;
        }

        public void OnLayoutChanged() {

        }
    }
}
