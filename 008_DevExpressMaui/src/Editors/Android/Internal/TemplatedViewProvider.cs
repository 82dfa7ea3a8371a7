using System.Collections.Generic;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Platform;

namespace DevExpress.Maui.Editors.Android.Internal {
    /// <summary>
    /// Builds native views from a DataTemplate (a selector is resolved for the item) for an owner
    /// element, and remembers which MAUI view backs each native one. A view's platform state is
    /// held off while it is bound and parented, and turned on by EnableView.
    /// </summary>
    class TemplatedViewProvider {
        readonly Element parent;
        readonly DataTemplate template;
        readonly Dictionary<global::Android.Views.View, VisualElement> views = new Dictionary<global::Android.Views.View, VisualElement>();

        public TemplatedViewProvider(Element parent, DataTemplate template, bool isContent, global::Android.Content.Context context) {
            this.parent = parent;
            this.template = template;
        }

        public global::Android.Views.View RequestView(object bindingContext) {
            var actual = template is DataTemplateSelector selector ? selector.SelectTemplate(bindingContext, parent) : template;
            var content = (VisualElement)actual.CreateContent();
            content.IsPlatformEnabled = false;
            content.BindingContext = bindingContext;
            content.Parent = parent;
            var view = ViewHelper.ToHandler(content).PlatformView;
            views[view] = content;
            return view;
        }
        public void EnableView(global::Android.Views.View view) {
            if(view != null && views.TryGetValue(view, out var content))
                content.IsPlatformEnabled = true;
        }
        public VisualElement GetXamarinViewByNative(global::Android.Views.View view) =>
            view != null && views.TryGetValue(view, out var content) ? content : null;
    }
}
