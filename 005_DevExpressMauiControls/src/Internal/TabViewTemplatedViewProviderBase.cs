/*
 * Creates platform views from a DataTemplate for given data items and remembers which MAUI element
 * backs each platform view. RequestView inflates the template, resolving any DataTemplateSelector,
 * and keeps layout disabled while it sets the binding context and parent. It then asks the
 * subclass for the platform view. Layout on that element's tree stays off until EnableView is
 * called for the returned view, as TabViewDataProviderBase does right after each request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Controls.Internal {
    abstract class TabViewTemplatedViewProviderBase<TPlatformView, TVisualElementRenderer> : IDisposable {
        readonly Element parent;
        readonly bool isContent;
        readonly DataTemplate template;
        /// <summary>
        /// Keyed by platform view so EnableView can find the backing element; entries are removed
        /// only when Dispose clears the dictionary.
        /// </summary>
        readonly Dictionary<TPlatformView, VisualElement> templateToNativeCache = new Dictionary<TPlatformView, VisualElement>();

        protected TabViewTemplatedViewProviderBase(Element parent, DataTemplate template, bool isContent) {
            this.isContent = isContent;
            this.template = template;
            this.parent = parent;
        }

        protected bool IsContent => isContent;

        public TPlatformView RequestView(object bindingContext) {
            // Layout stays disabled for the element tree while the binding context and parent are
            // set, and stays so until EnableView.
            var contentCell = (VisualElement)GetDataTemplate(template, bindingContext).CreateContent();
            ToggleLayout(contentCell, false);
            contentCell.BindingContext = bindingContext;
            contentCell.Parent = parent;
            var view = CreatePlatformView(contentCell);
            templateToNativeCache[view] = contentCell;
            return view;
        }

        public void EnableViews(IList<TPlatformView> views) {
            foreach(var view in views) {
                EnableView(view);
            }
        }

        /// <summary>
        /// Views not created by this provider are ignored.
        /// </summary>
        public void EnableView(TPlatformView view) {
            if(templateToNativeCache.TryGetValue(view, out VisualElement templateCell)) {
                ToggleLayout(templateCell, true);
            }
        }

        /// <summary>
        /// Recurses because a selector may return another selector, and stops at the first template
        /// that is not a selector.
        /// </summary>
        DataTemplate GetDataTemplate(DataTemplate selector, object item) {
            if(!(selector is DataTemplateSelector templateSelector))
                return selector;
            return GetDataTemplate(templateSelector.SelectTemplate(item, parent), item);
        }

        /// <summary>
        /// Sets both flags on the element and then, depth-first, on each visual child that is a
        /// VisualElement.
        /// </summary>
        void ToggleLayout(VisualElement element, bool value) {
            element.IsPlatformStateConsistent = value;
            element.IsPlatformEnabled = value;

            if(element is IVisualTreeElement visualElement) {
                foreach(var child in visualElement.GetVisualChildren()
                                    .OfType<VisualElement>()) {
                    ToggleLayout(child, value);
                }
            }
        }
        protected abstract TPlatformView CreatePlatformView(VisualElement element);

        public void Dispose() {
            templateToNativeCache.Clear();
        }
    }
}
