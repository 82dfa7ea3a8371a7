/*
 * Provides Android views for tab templates: CreatePlatformView turns a MAUI VisualElement into its
 * native view through the element's handler.
 */
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using Android.Views;
using Impl = DevExpress.Maui.Controls.TabView;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Platform;
using DevExpress.Maui.Controls.Internal;
using DevExpress.Maui.Core.Internal;

namespace DevExpress.Maui.Controls.Android.Internal {
    class TabViewTemplatedViewProvider : TabViewTemplatedViewProviderBase<global::Android.Views.View, IVisualElementRenderer> {
        readonly global::Android.Content.Context context;

        public TabViewTemplatedViewProvider(Element parent, DataTemplate template, bool isContent, global::Android.Content.Context context) : base(parent, template, isContent) {
            this.context = context;
        }
        /// <summary>
        /// Builds the element's handler with the MAUI context found for that element and returns
        /// the handler's platform view.
        /// </summary>
        protected override global::Android.Views.View CreatePlatformView(VisualElement view) {
            return view.ToHandler(ViewHelper.GetMauiContext(view)).PlatformView;
        }
    }
}
