/*
 * Abstract Android provider that supplies tab headers and content to the native tab control as
 * native views. Collection and template changes arrive through the Raise overrides and are
 * forwarded to every registered IItemsChangedListener. MAUI content is given its Parent and then
 * placed inside a DXViewContainer. Templated content comes from a TabViewTemplatedViewProvider
 * that receives the native context captured at construction. Header models are built either from a
 * ready native view or from text plus an icon that is filled in later.
 */
using DevExpress.Android.Navigation;
using DevExpress.Android.Navigation.Tabcontrol;
using DevExpress.Android.Navigation.Tabs.Models;
using DevExpress.Android.Navigation.Tabs.Views;
using DevExpress.Maui.Controls.Internal;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using Microsoft.Maui.Platform;
using static DevExpress.Android.Navigation.Tabcontrol.ITabControlAdapter;
using View = Microsoft.Maui.Controls.View;

namespace DevExpress.Maui.Controls.Android.Internal {
    abstract class TabsDataProviderAndroid<TContent> : TabViewDataProviderBase<TContent, TabControl, HeaderItemModel, global::Android.Views.View, IVisualElementRenderer, IItemsChangedListener>, ITabViewDataProvider<HeaderItemModel, global::Android.Views.View, IItemsChangedListener> where TContent : VisualElement {
        /// <summary>
        /// Used only when creating the TabViewTemplatedViewProvider for content and header
        /// templates.
        /// </summary>
        readonly global::Android.Content.Context nativeContext;
        public TabsDataProviderAndroid(Element tabElement, TabView tabControl, global::Android.Content.Context nativeContext) : base(tabElement, tabControl) {
            this.nativeContext = nativeContext;
        }


        protected override TabItemController<HeaderItemModel, global::Android.Views.View> CreateTabItemController(TabItem tabItem) {
            return new TabItemController(tabItem);
        }
        protected override void RaiseListenerChanged(IItemsChangedListener listener) {
        }
        internal override void RaiseClearItems() {
            // Each Raise method forwards one change to all listeners; for example RaiseAddItem(2)
            // calls OnAddItem(2) on each listener in turn.
            foreach(var item in listeners) {
                item.OnClearItems();
            }
        }

        internal override void RaiseReplaceItem(int newIndex) {
            foreach(var item in listeners) {
                item.OnSetItem(newIndex);
            }
        }

        internal override void RaiseRemoveItem(int oldIndex) {
            foreach(var item in listeners) {
                item.OnRemoveItem(oldIndex);
            }
        }

        internal override void RaiseAddItem(int newIndex) {
            foreach(var item in listeners) {
                item.OnAddItem(newIndex);
            }
        }

        internal override void RaiseContentTemplateChanged() {
            foreach(var item in listeners) {
                item.OnContentTemplateChanged();
            }
        }

        internal override void RaiseHeaderTemplateChanged() {
            foreach(var item in listeners) {
                item.OnHeaderTemplateChanged();
            }
        }

        internal override void RaiseContentChanged(int index) {
            foreach(var item in listeners) {
                item.OnContentChanged(index);
            }
        }

        internal override void RaiseHeaderContentChanged(int index) {
            foreach(var item in listeners) {
                item.OnHeaderContentChanged(index);
            }
        }
        
        protected override global::Android.Views.View WrapInContainer(VisualElement view) {
            // The inherited parent is assigned before wrapping. The container is then created with
            // the view's own MAUI context rather than the stored nativeContext.
            view.Parent = parent;
            return new Core.Android.Internal.DXViewContainer(view.GetMauiContext().Context, view, null, null);
        }
        protected override HeaderItemModel GetItemHeaderModel(global::Android.Views.View headerContent) {
            // A header given as a native view gets empty text and no icon; the view itself is
            // carried in the model's View property.
            return new HeaderItemModel(string.Empty, null) { View = headerContent };
        }
        protected override HeaderItemModel GetItemHeaderModel(string headerText, Microsoft.Maui.Controls.ImageSource headerIcon) {
            HeaderItemModel resultModel = new HeaderItemModel(headerText, null);
            // The model is returned at once without an icon, and the callback assigns Icon once
            // the platform image is ready, so a caller can first see a header with no icon.
            ImageConverter.SetPlatformImageAsync(TabControl.Dispatcher, headerIcon, icon => resultModel.Icon = icon);
            return resultModel;
        }
        protected override global::Android.Views.View WrapViewContentIntoContainer(VisualElement view) {
            return WrapInContainer(view);
        }
        protected override TabViewTemplatedViewProviderBase<global::Android.Views.View, IVisualElementRenderer> CreateDataProvider(Element parent, DataTemplate contentTemplate, bool isContent) {
            return new TabViewTemplatedViewProvider(parent, contentTemplate, isContent, nativeContext);
        }
    }
}
