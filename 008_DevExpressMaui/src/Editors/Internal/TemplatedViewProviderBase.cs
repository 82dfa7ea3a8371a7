/*
 * Creates, caches and tracks platform views built from a DataTemplate for data objects.
 * RequestView returns the cached view or builds a new one: the resolved template creates a
 * cross-platform view, which is disabled, bound to the data object, parented and then converted by
 * the subclass's GetNativeView. Both directions are stored, so EnableView can later re-enable the
 * view and GetXamarinViewByNative can map back. Dispose disposes every cached platform view and
 * clears both maps.
 */
using System;
using System.Collections.Generic;
using Microsoft.Maui.Controls;
using Microsoft.Maui;

namespace DevExpress.Maui.Editors.Internal {
    abstract class TemplatedViewProviderBase<TPlatformView> : IDisposable where TPlatformView : IDisposable {
        /// <summary>
        /// Stands in for a null data object because dictionary keys cannot be null, so every null
        /// request shares one view.
        /// </summary>
        static object nullKeySubstitute = typeof(object);
        readonly Dictionary<TPlatformView, VisualElement> templateToNativeCache = new Dictionary<TPlatformView, VisualElement>();
        readonly Dictionary<object, TPlatformView> templateCache = new Dictionary<object, TPlatformView>();
        readonly Element parent;
        readonly DataTemplate template;
        protected TemplatedViewProviderBase(Element parent, DataTemplate template, bool isContent) {
            IsContent = isContent;
            this.template = template;
            this.parent = parent;
        }
        protected bool IsContent { get; }
        VisualElement CreateContent(object dataObject) {
            var content = GetDataTemplate(template, dataObject).CreateContent();
            // A ViewCell contributes its View; any other content must be a VisualElement or the
            // cast throws.
            VisualElement view = content is ViewCell viewCell ? viewCell.View : (VisualElement)content;
            // New views start with platform state and enablement switched off until EnableView
            // switches them on.
            ToggleLayout(view, false);
            view.BindingContext = dataObject;
            view.Parent = parent;
            return view;
        }
        TPlatformView GetOrCreateView(object dataObject) {
            var key = dataObject ?? nullKeySubstitute;
            // Keys compare by the data object's equality, so equal objects share a single view.
            if(templateCache.TryGetValue(key, out TPlatformView cellHandler))
                return cellHandler;
            var view = CreateContent(dataObject);
            cellHandler = GetNativeView(view);
            templateCache[key] = cellHandler;
            templateToNativeCache[cellHandler] = view;
            return cellHandler;
        }
        public TPlatformView RequestView(object bindingContext) {
            return GetOrCreateView(bindingContext);
        }
        public void EnableViews(IList<TPlatformView> views) {
            foreach(var view in views)
                EnableView(view);
        }
        public void EnableView(TPlatformView view) {
            if(templateToNativeCache.TryGetValue(view, out var cell))
                ToggleLayout(cell, true);
        }
        public VisualElement GetXamarinViewByNative(TPlatformView nativeView) {
            templateToNativeCache.TryGetValue(nativeView, out var cell);
            return cell;
        }
        protected abstract TPlatformView GetNativeView(VisualElement view);
        DataTemplate GetDataTemplate(DataTemplate selector, object item) {
            if(!(selector is DataTemplateSelector dataTemplateSelector))
                return selector;
            // Recurses until the selector returns a plain template, so nested selectors are
            // resolved.
            return GetDataTemplate(dataTemplateSelector.SelectTemplate(item, parent), item);
        }
        void ToggleLayout(VisualElement element, bool value) {
            element.IsPlatformStateConsistent = value;
            element.IsPlatformEnabled = value;
            // Applies the same flags to every visual descendant.
            if(element is IVisualTreeElement groupElement)
                foreach(VisualElement child in groupElement.GetVisualChildren())
                    ToggleLayout(child, value);
        }
        public void Dispose() {
            foreach(var item in templateCache.Values)
                item.Dispose();
            templateCache.Clear();
            templateToNativeCache.Clear();
        }
    }
}
