/*
 * Supplies platform header models and content views for each tab of a TabView. It builds them on
 * demand and caches them in one controller per tab, held in cachedItems in the same order as
 * TabControl.Items. Views come either from each TabItem's own header and content, or, when
 * ItemsSource is set, from the item and header templates through templated-view providers created
 * lazily. Handlers on ItemsChanged and PropertyChanged keep the controller list in step and drop
 * caches and providers when the source or a template changes. Each change is then reported through
 * the virtual Raise hooks and to every registered listener, and subclasses supply the
 * platform-specific pieces.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using DevExpress.Maui.Core.Internal;

namespace DevExpress.Maui.Controls.Internal {
    abstract class TabViewDataProviderBase<TContent, TNativeTabView, TNativeItemHeaderModel, TNativeContentView, TVisualRenderer, TNativeTabControlItemsChangedListener> : IDisposable
            where TContent : VisualElement
            where TNativeItemHeaderModel : class
            where TNativeContentView : class
        {

        /// <summary>
        /// Holds one controller per tab, index-aligned with TabControl.Items. Each controller gets
        /// event handlers in GetTabItemController, and those handlers are detached when it is
        /// replaced, reset or disposed.
        /// </summary>
        readonly List<TabItemController<TNativeItemHeaderModel, TNativeContentView>> cachedItems = new List<TabItemController<TNativeItemHeaderModel, TNativeContentView>>();
        /// <summary>
        /// Records the last template applied, compared by reference so that assigning the same
        /// template again does nothing.
        /// </summary>
        DataTemplate contentTemplate;
        DataTemplate headerContentTemplate;
        /// <summary>
        /// Created on the first request in ItemsSource mode; disposed and set to null when the
        /// source or its matching template changes.
        /// </summary>
        TabViewTemplatedViewProviderBase<TNativeContentView, TVisualRenderer> dataProvider;
        TabViewTemplatedViewProviderBase<TNativeContentView, TVisualRenderer> headerDataProvider;

        protected readonly List<TNativeTabControlItemsChangedListener> listeners = new List<TNativeTabControlItemsChangedListener>();
        protected readonly Element parent;

        /// <summary>
        /// Subscribes to events and then fills the cache. TabItemsToCache calls the abstract
        /// CreateTabItemController, so subclass overrides run before the subclass constructor body.
        /// </summary>
        protected TabViewDataProviderBase(Element parent, TabView tabControl) {
            this.parent = parent;
            TabControl = tabControl;
            TabControl.ItemsChanged += TabItemCollectionChanged;
            TabControl.PropertyChanged += TabControlChanged;
            TabItemsToCache();
        }

        public int ItemsCount => TabControl.Items.Count;
        protected TabView TabControl { get; }
        bool UseItemsSource => TabControl.ItemsSource != null;

        void TabItemsToCache() {
            foreach(var item in TabControl.Items) {
                cachedItems.Add(GetTabItemController(item));
            }
        }

        public void AddListener(TNativeTabControlItemsChangedListener listener) {
            listeners.Add(listener);
        }

        /// <summary>
        /// Checks the cache first, and a cached header is returned until a cache clear removes it.
        /// On a miss, the builder methods store their result back into the tab's controller.
        /// </summary>
        public TNativeItemHeaderModel GetHeaderView(int index) {
            if(cachedItems.Count > index && cachedItems[index].CachedNativeHeader != null)
                return cachedItems[index].CachedNativeHeader;
            return UseItemsSource ? GetHeaderFromItemsSource(index) : GetHeaderFromItems(index);
        }

        public TNativeContentView GetView(int index) {
            if(cachedItems.Count > index && cachedItems[index].CachedNativeView != null)
                return cachedItems[index].CachedNativeView;
            return UseItemsSource ? GetViewFromItemsSource(index) : GetViewFromItems(index);
        }

        /// <summary>
        /// Builds or fetches a header for each tab in order, giving ItemsCount entries; an entry is
        /// default when a builder returns nothing.
        /// </summary>
        public IList<TNativeItemHeaderModel> GetHeaderViews() {
            List<TNativeItemHeaderModel> headers = new List<TNativeItemHeaderModel>();
            for(int i = 0; i < ItemsCount; i++) {
                headers.Add(GetHeaderView(i));
            }
            return headers;
        }

        /// <summary>
        /// Disposes both providers so that the next request in ItemsSource mode creates them
        /// against the new source; cached views stay until their caches are cleared.
        /// </summary>
        void UpdateItemsSource(System.Collections.IEnumerable itemsSource) {
            ResetDataProvider();
            ResetHeaderDataProvider();
        }


        /// <summary>
        /// Clears cached content views (only in ItemsSource mode) and disposes the content
        /// provider, so the next GetView builds from the new template. Listeners are notified
        /// first, then the template hook.
        /// </summary>
        void UpdateItemTemplate(DataTemplate template) {
            if(contentTemplate == template)
                return;
            contentTemplate = template;
            ClearItemCaches();
            ResetDataProvider();

            RaiseItemChanged();
            RaiseContentTemplateChanged();
        }

        void UpdateItemHeaderTemplate(DataTemplate template) {
            if(headerContentTemplate == template)
                return;
            headerContentTemplate = template;
            ClearHeaderItemCaches();
            ResetHeaderDataProvider();

            RaiseItemChanged();
            RaiseHeaderTemplateChanged();
        }

        /// <summary>
        /// Acts only when headers come from ItemsSource without a header template, the one case
        /// where headers are built without a template. Otherwise it returns without changes.
        /// </summary>
        protected void UpdateItemHeader(string itemHeaderTextFieldPath, string itemHeaderIconFieldPath) {
            if(headerContentTemplate != null || !UseItemsSource)
                return;
            ClearHeaderItemCaches();
            RaiseItemChanged();
        }

        /// <summary>
        /// Keeps cachedItems aligned with TabControl.Items for each action and reports the change
        /// to hot-reload diagnostics, the Raise hooks and the listeners.
        /// </summary>
        void TabItemCollectionChanged(object sender, NotifyTabItemCollectionChangedEventArgs e) {
            switch(e.Action) {
                case NotifyTabItemCollectionChangedAction.Add:
                        
                    HotReloadHelper.VisualDiagnosticsHelper.OnChildAdded(TabControl, e.NewItem);
                    // Appending at the end shifts nothing; inserting anywhere else moves every
                    // later controller up by one position.
                    if(e.NewIndex == cachedItems.Count)
                        cachedItems.Add(GetTabItemController(e.NewItem));
                    else {
                        cachedItems.Insert(e.NewIndex, GetTabItemController(e.NewItem));
                        // An insert at or before the selected tab moves that tab one place to the
                        // right, so the index is bumped to keep it selected. For example, with tab
                        // 2 selected and an insert at 1, the selection becomes 3. The bump runs
                        // later through the dispatcher, and on Android the content at both the new
                        // selection and the inserted position is then raised again.
                        if(TabControl.SelectedItemIndex >= e.NewIndex) {
                            TabControl.Dispatcher.Dispatch(() => {
                                TabControl.SelectedItemIndex++;
                                if(DeviceInfo.Platform == DevicePlatform.Android) {
                                    RaiseContentChanged(TabControl.SelectedItemIndex);
                                    RaiseContentChanged(e.NewIndex);
                                }
                            });
                        }
                    }

                    RaiseAddItem(e.NewIndex);
                    break;
                case NotifyTabItemCollectionChangedAction.Remove:

                    HotReloadHelper.VisualDiagnosticsHelper.OnChildRemoved(TabControl, e.OldItem, e.OldIndex);
                    // Skips positions the cache does not hold; for a held position, the
                    // controller's views are cleared before its slot is removed.
                    if(cachedItems.Count > e.OldIndex) {
                        cachedItems[e.OldIndex].ClearCache();
                        cachedItems.RemoveAt(e.OldIndex);
                        RaiseRemoveItem(e.OldIndex);
                    }
                    break;
                case NotifyTabItemCollectionChangedAction.Replace:

                    HotReloadHelper.VisualDiagnosticsHelper.OnChildRemoved(TabControl, e.OldItem, e.OldIndex);
                    HotReloadHelper.VisualDiagnosticsHelper.OnChildAdded(TabControl, e.NewItem);

                    // Before the slot gets a fresh controller for the new item, the replaced
                    // controller's cache is cleared and its handlers are detached, so it no longer
                    // reports changes here.
                    if(cachedItems.Count > e.NewIndex) {
                        cachedItems[e.NewIndex].ClearCache();
                        UnsubscribeControllerEvents(cachedItems[e.NewIndex]);
                        cachedItems[e.NewIndex] = GetTabItemController(e.NewItem);
                        RaiseReplaceItem(e.NewIndex);
                    }
                    break;
                case NotifyTabItemCollectionChangedAction.Reset:
                    // Reset reports every old tab as removed, using its position in the old list,
                    // and clears and detaches each controller. It then rebuilds the cache from the
                    // current Items.
                    int index = 0;
                    foreach(var item in cachedItems) {
                        HotReloadHelper.VisualDiagnosticsHelper.OnChildRemoved(TabControl, item.TabItem, index++);
                        UnsubscribeControllerEvents(item);
                        item.ClearCache();
                    }
                    cachedItems.Clear();
                    TabItemsToCache();
                    RaiseClearItems();
                    break;
            }
            // Every action ends here, including a Remove or Replace that the guard skipped, so
            // listeners always hear about the change.
            RaiseItemChanged();
        }

        /// <summary>
        /// These hooks have empty bodies here; subclasses override them to pass specific changes on
        /// to the platform control.
        /// </summary>
        internal virtual void RaiseClearItems() {
        }

        internal virtual void RaiseReplaceItem(int newIndex) {
        }

        internal virtual void RaiseRemoveItem(int oldIndex) {
        }

        internal virtual void RaiseAddItem(int newIndex) {
        }

        internal virtual void RaiseContentTemplateChanged() {
        }

        internal virtual void RaiseHeaderTemplateChanged() {
        }

        internal virtual void RaiseContentChanged(int index) {
        }

        internal virtual void RaiseHeaderContentChanged(int index) {
        }

        /// <summary>
        /// Only ItemsSource, ItemTemplate and ItemHeaderTemplate changes are handled; the sender is
        /// assumed to be a TabView.
        /// </summary>
        protected virtual void TabControlChanged(object sender, PropertyChangedEventArgs e) {
            var tabControl = (TabView)sender;
            switch(e.PropertyName) {
                case nameof(TabControl.ItemsSource):
                    UpdateItemsSource(tabControl.ItemsSource);
                    break;
                case nameof(TabControl.ItemTemplate):
                    UpdateItemTemplate(tabControl.ItemTemplate);
                    break;
                case nameof(TabControl.ItemHeaderTemplate):
                    UpdateItemHeaderTemplate(tabControl.ItemHeaderTemplate);
                    break;
            }
        }

        /// <summary>
        /// Every controller that enters cachedItems is created here, so its content and header
        /// events always reach this provider.
        /// </summary>
        TabItemController<TNativeItemHeaderModel, TNativeContentView> GetTabItemController(TabItem tabItem) {
            var controller = CreateTabItemController(tabItem);
            SubscribeControllerEvents(controller);
            return controller;
        }

        void SubscribeControllerEvents(TabItemController<TNativeItemHeaderModel, TNativeContentView> controller) {
            controller.ItemContentChanged += OnControllerItemContentChanged;
            controller.ItemHeaderContentChanged += OnControllerItemHeaderContentChanged;
        }

        void UnsubscribeControllerEvents(TabItemController<TNativeItemHeaderModel, TNativeContentView> controller) {
            controller.ItemContentChanged -= OnControllerItemContentChanged;
            controller.ItemHeaderContentChanged -= OnControllerItemHeaderContentChanged;
        }

        /// <summary>
        /// Finds the sender's tab position by searching cachedItems; a controller no longer in the
        /// list gives -1.
        /// </summary>
        void OnControllerItemHeaderContentChanged(object sender, EventArgs e) {
            RaiseHeaderContentChanged(cachedItems.IndexOf(sender as TabItemController<TNativeItemHeaderModel, TNativeContentView>));
        }

        void OnControllerItemContentChanged(object sender, EventArgs e) {
            RaiseContentChanged(cachedItems.IndexOf(sender as TabItemController<TNativeItemHeaderModel, TNativeContentView>));
        }

        void RaiseItemChanged() {
            foreach(var listener in listeners) {
                RaiseListenerChanged(listener);
            }
        }

        /// <summary>
        /// The tab's HeaderContent view takes precedence; without it, a header is built from the
        /// tab's text and icon. An index at or past the tab count returns default, and any other
        /// result is cached on the tab's controller.
        /// </summary>
        protected TNativeItemHeaderModel GetHeaderFromItems(int index) {
            if(ItemsCount <= index)
                return default;
            TNativeItemHeaderModel headerModel;
            if(TabControl.GetTab(index).HeaderContent != null) {
                var items = WrapInContainer(TabControl.GetTab(index).HeaderContent);
                headerModel = GetItemHeaderModel(items);
            } else {
                headerModel = GetItemHeaderModel(TabControl.GetTab(index).GetHeaderText(), TabControl.GetTab(index).GetHeaderIcon());
            }
            cachedItems[index].CachedNativeHeader = headerModel;
            return headerModel;
        }

        /// <summary>
        /// A tab without content returns default and caches nothing, so the next call tries again.
        /// </summary>
        TNativeContentView GetViewFromItems(int index) {
            if(ItemsCount <= index || TabControl.GetTab(index).GetContent() == null)
                return default;
            var container = WrapViewContentIntoContainer(TabControl.GetTab(index).GetContent());
            cachedItems[index].CachedNativeView = container;
            return container;
        }

        /// <summary>
        /// With no header template available, this falls back to the subclass's template-less
        /// header, which is not cached here. Otherwise a view is inflated from the template for the
        /// tab's BindingContext, its layout is enabled, and the view is wrapped into a header
        /// model.
        /// </summary>
        protected virtual TNativeItemHeaderModel GetHeaderFromItemsSource(int index) {
            if(headerDataProvider == null && !TryCreateHeaderDataProvider()) {
                return GetHeaderFromItemsSourceWithoutTemplate(index);
            }

            // Each call inflates a new template instance; reuse comes only from the controller
            // cache checked in GetHeaderView.
            var header = headerDataProvider.RequestView(TabControl.GetTab(index).BindingContext);
            headerDataProvider.EnableView(header);

            var itemHeader = GetItemHeaderModel(header);
            cachedItems[index].CachedNativeHeader = itemHeader;
            return itemHeader;
        }

        /// <summary>
        /// Returns default when there is no ItemsSource or item template, and nothing is cached in
        /// that case.
        /// </summary>
        TNativeContentView GetViewFromItemsSource(int index) {
            if(dataProvider == null && !TryCreateDataProvider()) {
                return default;
            }
            var view = dataProvider.RequestView(TabControl.GetTab(index).BindingContext);
            dataProvider.EnableView(view);
            cachedItems[index].CachedNativeView = view;
            return view;
        }

        /// <summary>
        /// Needs both ItemsSource and a header template; false marks the new provider as a header
        /// provider rather than a content provider.
        /// </summary>
        bool TryCreateHeaderDataProvider() {
            if(TabControl.ItemsSource == null || TabControl.ItemHeaderTemplate == null)
                return false;

            headerDataProvider = CreateDataProvider(parent, TabControl.ItemHeaderTemplate, false);
            return true;
        }

        bool TryCreateDataProvider() {
            if(TabControl.ItemsSource == null || TabControl.ItemTemplate == null)
                return false;
            dataProvider = CreateDataProvider(parent, TabControl.ItemTemplate, true);
            return true;
        }

        /// <summary>
        /// Clears only in ItemsSource mode, where views come from templates; tabs that supply their
        /// own content keep their cached views.
        /// </summary>
        void ClearItemCaches() {
            if(UseItemsSource) {
                foreach(var item in cachedItems) {
                    item.CachedNativeView = default;
                }
            }
        }

        void ClearHeaderItemCaches() {
            if(UseItemsSource) {
                foreach(var item in cachedItems) {
                    item.CachedNativeHeader = default;
                }
            }
        }

        void ResetDataProvider() {
            if(dataProvider != null) {
                dataProvider.Dispose();
                dataProvider = null;
            }
        }

        void ResetHeaderDataProvider() {
            if(headerDataProvider != null) {
                headerDataProvider.Dispose();
                headerDataProvider = null;
            }
        }

        #region Inheritor's Singnature
        protected abstract TabItemController<TNativeItemHeaderModel, TNativeContentView> CreateTabItemController(TabItem tabItem);

        protected abstract void RaiseListenerChanged(TNativeTabControlItemsChangedListener listener);

        protected abstract TNativeContentView WrapInContainer(VisualElement headerContent);

        protected abstract TNativeItemHeaderModel GetItemHeaderModel(TNativeContentView headerContent);

        protected abstract TNativeItemHeaderModel GetItemHeaderModel(string headerText, ImageSource headerIcon);

        protected abstract TNativeContentView WrapViewContentIntoContainer(VisualElement tabItemContent);

        protected abstract TNativeItemHeaderModel GetHeaderFromItemsSourceWithoutTemplate(int index);

        protected abstract TabViewTemplatedViewProviderBase<TNativeContentView, TVisualRenderer> CreateDataProvider(Element parent, DataTemplate contentTemplate, bool isContent);
        #endregion

        /// <summary>
        /// Detaches from the TabView and from every controller, disposes the controllers, clears
        /// caches in ItemsSource mode, and then disposes both providers.
        /// </summary>
        public virtual void Dispose() {
            TabControl.ItemsChanged -= TabItemCollectionChanged;
            TabControl.PropertyChanged -= TabControlChanged;
            foreach(TabItemController<TNativeItemHeaderModel, TNativeContentView> item in cachedItems) {
                UnsubscribeControllerEvents(item);
                item.Dispose();
            }
            ClearHeaderItemCaches();
            ClearItemCaches();
            dataProvider?.Dispose();
            headerDataProvider?.Dispose();
        }
    }
}
