/*
 * A form item that adds a main content slot and an inline content slot to FormItemBase, each
 * pairing an object with an optional DataTemplate through its own template connector. AllowTap and
 * ShowArrow are handed to the base class through virtual property overrides, and the appearance
 * object comes from the CreateActualAppearance override.
 */
using System.Collections.Generic;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui.Controls;
using DevExpress.Maui.Editors.Internal;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Editors {
    /// <summary>
    /// Child content written in XAML is assigned to Content.
    /// </summary>
    [ContentProperty(nameof(Content))]
    public class FormItem : FormItemBase, FormItemBase.ContentTemplateConnector.IContentElement, FormItemBase.InlineContentTemplateConnector.IInlineContentElement {
        /// <summary>
        /// These four fields reuse the static properties declared on the connectors, so the item
        /// and its connectors share one property identity.
        /// </summary>
        public static readonly BindableProperty ContentProperty = ContentTemplateConnector.ContentProperty;
        public static readonly BindableProperty ContentTemplateProperty = ContentTemplateConnector.ContentTemplateProperty;
        public static readonly BindableProperty InlineContentProperty = InlineContentTemplateConnector.InlineContentProperty;
        public static readonly BindableProperty InlineContentTemplateProperty = InlineContentTemplateConnector.InlineContentTemplateProperty;
        /// <summary>
        /// Tapping and the arrow are both off by default.
        /// </summary>
        public static readonly BindableProperty AllowTapProperty = BindingUtils.Instance.CreateBindableProperty<FormItem, bool>(o => o.AllowTap, false);
        public static readonly BindableProperty ShowArrowProperty = BindingUtils.Instance.CreateBindableProperty<FormItem, bool>(o => o.ShowArrow, false);
        /// <summary>
        /// The default is null, meaning no inline text color is set.
        /// </summary>
        public static readonly BindableProperty InlineContentTextColorProperty = BindingUtils.Instance.CreateBindableProperty<FormItem, Color>(o => o.InlineContentTextColor, null);
        internal static void Init() { }

        /// <summary>
        /// The cast holds because CreateActualAppearance below returns a FormItemActualAppearance.
        /// </summary>
        public FormItemActualAppearance ActualAppearance { get { return (FormItemActualAppearance)base.ActualAppearance; } }
        public object Content { get { return GetValue(ContentProperty); } set { SetValue(ContentProperty, value); } }
        public DataTemplate ContentTemplate { get { return (DataTemplate)GetValue(ContentTemplateProperty); } set { SetValue(ContentTemplateProperty, value); } }
        public object InlineContent { get { return GetValue(InlineContentProperty); } set { SetValue(InlineContentProperty, value); } }
        public DataTemplate InlineContentTemplate { get { return (DataTemplate)GetValue(InlineContentTemplateProperty); } set { SetValue(InlineContentTemplateProperty, value); } }
        public Color InlineContentTextColor { get { return (Color)GetValue(InlineContentTextColorProperty); } set { SetValue(InlineContentTextColorProperty, value); } }
        /// <summary>
        /// These overrides expose this class's own AllowTap and ShowArrow properties to the base
        /// class.
        /// </summary>
        protected override BindableProperty AllowTapVirtualProperty => AllowTapProperty;
        protected override BindableProperty ShowArrowVirtualProperty => ShowArrowProperty;

        protected override FormItemBaseActualAppearance CreateActualAppearance() {
            return new FormItemActualAppearance(this);
        }
        protected override void CreateConnectors(IList<IFormItemConnector> connectors) {
            // The base connectors are added first, then the content and inline connectors are
            // appended after them.
            base.CreateConnectors(connectors);
            connectors.Add(new ContentTemplateConnector(this));
            connectors.Add(new InlineContentTemplateConnector(this));
        }
    }
}
