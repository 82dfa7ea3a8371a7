/*
 * A tab item whose page is a View set through Content, with header text and icon, returned to the
 * TabItem base through internal overrides. A HotReloadHelper created in the constructor is told of
 * each Content change and supplies the item's visual children for the visual tree.
 * AppearancePropertyNames gathers once, by reflection, the property names of TabItem's public
 * static BindableProperty fields.
 */
namespace DevExpress.Maui.Controls {
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using DevExpress.Maui.Core;
    using DevExpress.Maui.Core.Internal;
    using Microsoft.Maui;
    using Microsoft.Maui.Controls;
    [ContentProperty(nameof(Content))]
    public class TabViewItem : TabItem, IVisualTreeElement {
        /// <summary>
        /// Two-way by default; ContentChanged sends each old and new view on to the hot reload
        /// helper.
        /// </summary>
        public static readonly BindableProperty ContentProperty = BindingUtils.Instance.CreateBindableProperty<TabViewItem, View>((o) => o.Content, defaultBindingMode: BindingMode.TwoWay, propertyChanged: ContentChanged);
        public static readonly BindableProperty HeaderTextProperty = BindingUtils.Instance.CreateBindableProperty<TabViewItem, string>((o) => o.HeaderText, defaultBindingMode: BindingMode.TwoWay);
        public static readonly BindableProperty HeaderIconProperty = BindingUtils.Instance.CreateBindableProperty<TabViewItem, ImageSource>((o) => o.HeaderIcon, defaultBindingMode: BindingMode.TwoWay);
        internal static void Init() { }
        /// <summary>
        /// Values that are not a View arrive as null through the as casts.
        /// </summary>
        static void ContentChanged(BindableObject bindable, object oldValue, object newValue) {
            ((TabViewItem)bindable).OnContentChanged(oldValue as View, newValue as View);
        }
        public string HeaderText {
            get => (string)GetValue(HeaderTextProperty);
            set => SetValue(HeaderTextProperty, value);
        }
        [TypeConverter(typeof(ImageSourceConverter))]
        public ImageSource HeaderIcon {
            get => (ImageSource)GetValue(HeaderIconProperty);
            set => SetValue(HeaderIconProperty, value);
        }
        public View Content {
            get => (View)GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }
        HotReloadHelper hotReloadHelper;
        /// <summary>
        /// The helper must exist before Content is first assigned, because ContentChanged calls
        /// into it.
        /// </summary>
        public TabViewItem() {
            this.hotReloadHelper = new HotReloadHelper(this);
        }
        void OnContentChanged(View oldView, View newView) {
            this.hotReloadHelper.OnChildChanged(oldView, newView);
        }
        internal override VisualElement GetContent() {
            return Content;
        }
        internal override string GetHeaderText() {
            return HeaderText;
        }
        internal override ImageSource GetHeaderIcon() {
            return HeaderIcon;
        }
        /// <summary>
        /// Explicit implementation, so the visual children are reached only through the interface
        /// and come from the helper rather than from Content directly.
        /// </summary>
        IReadOnlyList<IVisualTreeElement> IVisualTreeElement.GetVisualChildren() {
            return hotReloadHelper.GetVisualChildren();
        }
        /// <summary>
        /// GetFields on typeof(TabItem) without FlattenHierarchy returns only TabItem's own static
        /// fields, so the Content, HeaderText and HeaderIcon properties declared here are not
        /// included; ToList runs the query once at type initialization.
        /// </summary>
        internal static readonly IEnumerable<string> AppearancePropertyNames = typeof(TabItem).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static).Where(x => x.FieldType == typeof(BindableProperty)).Select(x => ((BindableProperty)x.GetValue(null)).PropertyName).ToList();
    }
}
