using System;
using System.Collections.Generic;

namespace DevExpress.Maui.Controls.Internal {
    /// <summary>
    /// Raised by a tab item collection (and a TabView's ItemsChanged) for each change of its tabs.
    /// </summary>
    delegate void NotifyTabItemCollectionChangedEventHandler(object sender, NotifyTabItemCollectionChangedEventArgs e);

    /// <summary>
    /// What the native tab adapter asks of a platform tab data provider: the tab count, each tab's
    /// native header model and content view, and the listeners told of the tabs' changes.
    /// </summary>
    interface ITabViewDataProvider<TNativeItemHeaderModel, TNativeContentView, TNativeTabControlItemsChangedListener> : IDisposable {
        int ItemsCount { get; }
        void AddListener(TNativeTabControlItemsChangedListener listener);
        TNativeItemHeaderModel GetHeaderView(int index);
        IList<TNativeItemHeaderModel> GetHeaderViews();
        TNativeContentView GetView(int index);
    }
}
