/*
 * Serves as the base for per-tab controllers. Each one watches a single TabItem and keeps the
 * platform header model and content view built for it, so the data provider can reuse them instead
 * of rebuilding. The constructor subscribes to the item's PropertyChanged and
 * BindingContextChanged events, and Dispose removes both handlers and drops the item reference.
 * Subclasses react to property changes and call the Raise methods to tell the owning provider
 * which part changed.
 */
using System;
using System.ComponentModel;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Controls.Internal {
    public abstract class TabItemController<TNativeHeaderItemModel, TNativeView> : System.IDisposable
        where TNativeHeaderItemModel : class
        where TNativeView : class
    {

        protected TabItem xfTabItem;

        TNativeHeaderItemModel cachedNativeHeader;

        public event EventHandler ItemContentChanged;
        public event EventHandler ItemHeaderContentChanged;

        public TNativeHeaderItemModel CachedNativeHeader {
            get => cachedNativeHeader;
            // Every assignment, including the null from ClearCache, runs the subclass's
            // ApplySettings with the new value.
            set {
                cachedNativeHeader = value;
                ApplySettings(cachedNativeHeader);
            }
        }
        public TNativeView CachedNativeView { get; set; }
        public TabItem TabItem => xfTabItem;

        protected TabItemController(TabItem tabItem) {
            xfTabItem = tabItem;
            xfTabItem.PropertyChanged += TabItemPropertyChanged;
            xfTabItem.BindingContextChanged += TabItemBindingContextChanged;
        }

        /// <summary>
        /// Pushes a new binding context only into parts already built and cached; parts not yet
        /// built pick it up when they are created.
        /// </summary>
        void TabItemBindingContextChanged(object sender, EventArgs e) {
            if(CachedNativeHeader != null && xfTabItem != null)
                xfTabItem.UpdateHeadersBindingContext();
            if(CachedNativeView != null && xfTabItem != null)
                xfTabItem.UpdateContentsBindingContext();
        }
        protected abstract void ApplySettings(TNativeHeaderItemModel cachedNativeView);
        protected abstract void TabItemPropertyChanged(object sender, PropertyChangedEventArgs e);

        /// <summary>
        /// Clearing both caches forces the owner's next GetHeaderView or GetView for this tab to
        /// build fresh views.
        /// </summary>
        internal virtual void ClearCache() {
            CachedNativeHeader = null;
            CachedNativeView = null;
        }

        protected void RaiseItemContentChanged() {
            ItemContentChanged?.Invoke(this, EventArgs.Empty);
        }

        protected void RaiseItemHeaderContentChanged() {
            ItemHeaderContentChanged?.Invoke(this, EventArgs.Empty);
        }

        public virtual void Dispose() {
            if(xfTabItem != null) {
                xfTabItem.PropertyChanged -= TabItemPropertyChanged;
                xfTabItem.BindingContextChanged -= TabItemBindingContextChanged;
                xfTabItem = null;
            }
        }
    }
}
