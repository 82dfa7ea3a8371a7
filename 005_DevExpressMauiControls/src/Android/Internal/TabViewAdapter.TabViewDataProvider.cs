/*
 * Adapts a TabView to the native ITabControlAdapter interface by forwarding item counts, header
 * models, tab views and listener registration to a TabViewDataProviderAndroid built from the same
 * TabView and context. Tabs are supplied as views rather than fragments, so IsFragmentAdapter is
 * false and GetFragment returns null. The support FragmentManager is looked up once from the
 * context's activity at construction and can later be replaced through the FragmentManager
 * property. Disposing with disposing true also disposes the inner provider before the Java object
 * is released.
 */
using DevExpress.Android.Navigation.Tabcontrol;
using DevExpress.Android.Navigation.Tabs.Models;
using DevExpress.Android.Navigation.Tabs.Views;
using DevExpress.Maui.Controls.Internal;
using System.Collections.Generic;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using static DevExpress.Android.Navigation.Tabcontrol.ITabControlAdapter;
using ViewHelper = DevExpress.Maui.Core.Internal.ViewHelper;

namespace DevExpress.Maui.Controls.Android.Internal {
    public class TabViewDataProvider : Java.Lang.Object, ITabControlAdapter {
        readonly ITabViewDataProvider<HeaderItemModel, global::Android.Views.View, IItemsChangedListener> xfProvider;
        AndroidX.Fragment.App.FragmentManager fm;
        public TabViewDataProvider(global::Android.Content.Context context, TabView tabControl) {
            this.xfProvider = new TabViewDataProviderAndroid(tabControl, context); 
            this.fm = GetFragmentManager(context);
        }
        AndroidX.Fragment.App.FragmentManager GetFragmentManager(global::Android.Content.Context context) {
            if(context == null)
                return null;
            // Only a FragmentActivity exposes SupportFragmentManager, so for a plain Activity, or
            // when no activity is found, the manager stays null.
            if((GetActivity(context) is AndroidX.Fragment.App.FragmentActivity activity))
                return activity.SupportFragmentManager;
            return null;
        }
        public global::Android.App.Activity GetActivity(global::Android.Content.Context context) {
            if(context == null)
                return null;
            if(context is global::Android.App.Activity activity)
                return activity;
            // Each ContextWrapper layer is peeled off through BaseContext until an Activity or a
            // non-wrapper context is reached, which yields null.
            if(context is global::Android.Content.ContextWrapper contextWrapper) {
                return GetActivity(contextWrapper.BaseContext);
            }
            return null;
        }
        public int ItemsCount => xfProvider.ItemsCount;
        public bool IsFragmentAdapter => false;
        public Java.Lang.Object FragmentManager {
            get => fm;
            // The as cast stores null for any value that is not an AndroidX FragmentManager, so a
            // wrong type clears the manager instead of throwing.
            set => fm = value as AndroidX.Fragment.App.FragmentManager;
        }
        public void AddItemsSetChangedListener(IItemsChangedListener listener) {
            xfProvider.AddListener(listener);
        }
        public void ClearItemsSetChangedListener() {
        }
        public Java.Lang.Object GetFragment(int index) {
            return null;
        }
        public HeaderItemModel GetHeaderView(global::Android.Views.ViewGroup container, int index) {
            return xfProvider.GetHeaderView(index);
        }
        public IList<HeaderItemModel> GetHeaderViews(global::Android.Views.ViewGroup container) {
            return xfProvider.GetHeaderViews();
        }

        public global::Android.Views.View GetView(global::Android.Views.ViewGroup container, int index) {
            return xfProvider.GetView(index);
        }
        protected override void Dispose(bool disposing) {
            if(disposing) {
                xfProvider.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
