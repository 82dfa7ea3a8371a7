/*
 * Specializes the Android tab data provider for a TabView whose headers can come from data members
 * of bound items. When ItemHeaderTextDataMember or ItemHeaderIconDataMember changes, the headers
 * are refreshed through UpdateItemHeader with both current paths. When a header is requested
 * without a template, those paths are bound onto the item's HeaderText and HeaderIcon before the
 * header is read from the items.
 */
using System.ComponentModel;
using DevExpress.Android.Navigation;
using DevExpress.Android.Navigation.Tabcontrol;
using DevExpress.Android.Navigation.Tabs.Models;
using DevExpress.Maui.Controls.Internal;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using View = Microsoft.Maui.Controls.View;

namespace DevExpress.Maui.Controls.Android.Internal {
    class TabViewDataProviderAndroid : TabsDataProviderAndroid<View> {
        /// <summary>
        /// The same TabView is passed to the base as both the element and the tab control.
        /// </summary>
        public TabViewDataProviderAndroid(TabView tabView, global::Android.Content.Context nativeContext) : base(tabView, tabView, nativeContext) {
        }

        protected override void TabControlChanged(object sender, PropertyChangedEventArgs e) {
            // The base handler runs first, so its own property handling happens before the header
            // refresh below.
            base.TabControlChanged(sender, e);

            var tabControl = (TabView)sender;
            switch(e.PropertyName) {
                case nameof(tabControl.ItemHeaderTextDataMember):
                case nameof(tabControl.ItemHeaderIconDataMember):
                    UpdateItemHeader(tabControl.ItemHeaderTextDataMember, tabControl.ItemHeaderIconDataMember);
                    break;
            }
        }
        protected override HeaderItemModel GetHeaderFromItemsSourceWithoutTemplate(int index) {
            var tabcontrol = TabControl;
            bool hasItemHeaderTextDataMember = !string.IsNullOrEmpty(tabcontrol.ItemHeaderTextDataMember);
            bool hasItemHeaderIconDataMember = !string.IsNullOrEmpty(tabcontrol.ItemHeaderIconDataMember);
            if((hasItemHeaderTextDataMember || hasItemHeaderIconDataMember)) {
                // Bindings are set only when the item already has a binding context; otherwise the
                // header is read from the item unchanged, as it also is when neither member path
                // is set.
                if(tabcontrol.Items[index].BindingContext != null) {
                    if(hasItemHeaderTextDataMember) {
                        tabcontrol.Items[index].SetBinding(TabViewItem.HeaderTextProperty, tabcontrol.ItemHeaderTextDataMember);
                    }
                    if(hasItemHeaderIconDataMember) {
                        tabcontrol.Items[index].SetBinding(TabViewItem.HeaderIconProperty, tabcontrol.ItemHeaderIconDataMember);
                    }
                    return GetHeaderFromItems(index);
                }
            }
            return GetHeaderFromItems(index);
        }
    }
}
