/*
 * Connects a DXCollectionView to the Android DXListViewNative control. On connect it pushes every
 * public property to the native view and builds one ViewProvider that serves both regular and
 * swipe items. It then registers itself with the virtual view and attaches the item and swipe
 * listeners; disconnect undoes these steps and disposes the provider. Later property changes go
 * through ApplyPropertyChange, which maps a property name to native setters and ignores names it
 * has no case for. The INativeCollectionView members let the virtual view drive refreshes,
 * rebuilds, scrolling and item moves on the native control.
 */
using System;
using System.Reflection;
using DevExpress.Android.CollectionView;
using DevExpress.Maui.CollectionView.Android.Internal;
using DevExpress.Maui.Core.Android.Internal;
using DevExpress.Maui.Core.Internal;

namespace DevExpress.Maui.CollectionView.Internal {
    public class DXCollectionViewHandler : DXViewHandler<DXCollectionView, DXListViewNative>, INativeCollectionView, IDisposable {
        /// <summary>
        /// Set in ConnectHandler and set to null in DisconnectHandler, so it is only usable while
        /// the handler is connected.
        /// </summary>
        internal ViewProvider viewProvider;

        protected override DXListViewNative CreateNativeView() {
            return new DXListViewNative(Context);
        }

        protected override void ConnectHandler(DXListViewNative nativeView) {
            base.ConnectHandler(nativeView);
            AssignProperties();
            // The data adapter comes from the virtual view, so items are served from the
            // collection view's own data.
            viewProvider = new ViewProvider(Context, VirtualView, VirtualView.DataAdapter);
            nativeView.ItemsViewProvider = viewProvider;
            nativeView.SwipeItemsViewProvider = viewProvider;
            // Registers the handler only after both providers are assigned, so calls back through
            // INativeCollectionView reach a native view that can already supply items.
            VirtualView.SetNativeView(this);
            nativeView.NativeListener = new ListViewDelegate(Context, VirtualView);
            nativeView.SwipeViewListener = new SwipeViewDelegate(VirtualView, viewProvider);
        }

        protected override void DisconnectHandler(DXListViewNative nativeView) {
            // Unregisters first, so the virtual view stops calling into this handler while
            // listeners and the provider are torn down.
            VirtualView.SetNativeView(null);
            nativeView.NativeListener = null;
            nativeView.SwipeViewListener = null;
            // Requires a preceding ConnectHandler, since viewProvider is null otherwise.
            viewProvider.Dispose();
            viewProvider = null;
            base.DisconnectHandler(nativeView);
        }

        public override void UpdateValue(string property) {
            base.UpdateValue(property);
            // Runs after the base update; a name with no case in ApplyPropertyChange changes
            // nothing here.
            ApplyPropertyChange(property);
        }

        protected override void UpdateAll() {
            base.UpdateAll();
            // A full update re-sends every mapped property, not only those that changed.
            AssignProperties();
        }

        void AssignProperties() {
            // Lists DXCollectionView's public instance properties, inherited ones such as
            // BackgroundColor and IsEnabled included. Each name passes through the switch, so only
            // those with a case take effect.
            var propertyInfrormation = typeof(DXCollectionView).GetProperties(BindingFlags.Instance | BindingFlags.Public);
            foreach (var info in propertyInfrormation)
                ApplyPropertyChange(info.Name);
        }

        void ApplyPropertyChange(string propertyName) {
            switch(propertyName) {
                case nameof(DXCollectionView.BackgroundColor):
                    // Reads the resolved ActualAppearance value, not the raw property, so a
                    // theme-supplied color applies when none is set.
                    PlatformView.SetBackgroundColor(VirtualView.ActualAppearance.BackgroundColor.ToAndroidColor());
                    break;
                case nameof(DXCollectionView.AllowCascadeUpdate):
                    PlatformView.AllowCascadeUpdate = VirtualView.AllowCascadeUpdate;
                    break;
                case nameof(DXCollectionView.Orientation):
                    PlatformView.Orientation = VirtualView.Orientation.ToNative();
                    break;
                case nameof(DXCollectionView.ReduceSizeToContent):
                    PlatformView.ReduceSizeToContent = VirtualView.ReduceSizeToContent;
                    break;
                case nameof(DXCollectionView.MinItemSize):
                    PlatformView.MinItemSize = VirtualView.MinItemSize.ToNative(Context);
                    break;
                case nameof(DXCollectionView.ItemSize):
                    PlatformView.ItemSize = VirtualView.ItemSize.ToNative(Context);
                    break;
                case nameof(DXCollectionView.ItemSpacing):
                    // One spacing value drives both item spacing and group item spacing.
                    PlatformView.ItemSpacing = VirtualView.ItemSpacing.ToNative(Context);
                    PlatformView.GroupItemSpacing = VirtualView.ItemSpacing.ToNative(Context);
                    break;
                case nameof(DXCollectionView.MinGroupHeaderSize):
                    PlatformView.MinGroupItemSize = VirtualView.MinGroupHeaderSize.ToNative(Context);
                    break;
                case nameof(DXCollectionView.GroupHeaderSize):
                    PlatformView.GroupItemSize = VirtualView.GroupHeaderSize.ToNative(Context);
                    break;
                case nameof(DXCollectionView.IndicatorColor):
                    PlatformView.IndicatorColor = VirtualView.ActualAppearance.IndicatorColor.ToAndroidColor();
                    break;
                case nameof(DXCollectionView.IsPullToRefreshEnabled):
                    PlatformView.PullToRefreshEnabled = VirtualView.IsPullToRefreshEnabled;
                    break;
                case nameof(DXCollectionView.IsLoadMoreEnabled):
                    PlatformView.LoadMoreEnabled = VirtualView.IsLoadMoreEnabled;
                    break;
                case nameof(DXCollectionView.IsRefreshing):
                    PlatformView.Refreshing = VirtualView.IsRefreshing;
                    break;
                case nameof(DXCollectionView.IsScrollBarVisible):
                    PlatformView.ScrollBarVisible = VirtualView.IsScrollBarVisible;
                    break;
                case nameof(DXCollectionView.SelectedIndexes):
                    // Selection has no native setter; the items are only redrawn.
                    PlatformView.UpdateItems();
                    break;
                case nameof(DXCollectionView.IsEnabled):
                    PlatformView.Enabled = VirtualView.IsEnabled;
                    // Redraws the items after the native Enabled flag changes.
                    PlatformView.UpdateItems();
                    break;
            }
        }

        void INativeCollectionView.UpdateItems() => PlatformView.UpdateItems();
        void INativeCollectionView.Rebuild() => PlatformView.Rebuild();
        void INativeCollectionView.ScrollTo(int index) => PlatformView.ScrollToItem(index);
        void INativeCollectionView.MoveItem(int fromVisibleIndex, int toVisibleIndex, Action updateSource, Action completeAction, bool animate) {
            // Wraps both .NET delegates in Java Runnables, so the native move can call them.
            PlatformView.MoveItem(fromVisibleIndex, toVisibleIndex, new Java.Lang.Runnable(updateSource), new Java.Lang.Runnable(completeAction), animate);
        }
        bool INativeCollectionView.IsDisposed() => PlatformView.IsDisposed();

        /// <summary>
        /// Releases nothing; the provider and the listeners are released in DisconnectHandler.
        /// </summary>
        void IDisposable.Dispose() { }
    }
}
