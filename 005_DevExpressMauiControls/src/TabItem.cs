namespace DevExpress.Maui.Controls {
    using System.Collections.Generic;
    using System.Linq;
    using DevExpress.Maui.Core.Internal;
    using Microsoft.Maui;
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Graphics;
    /// <summary>
    /// Base of a tab of a TabView: its header settings (unset ones fall back to the tab view's
    /// ItemHeader... settings through ActualAppearance) and its header content. A subclass supplies
    /// the content, the header text and the icon.
    /// </summary>
    public abstract class TabItem : Element, IAppearanceOwner {
        public static readonly BindableProperty HeaderContentProperty = BindingUtils.Instance.CreateBindableProperty<TabItem, View>(o => o.HeaderContent);
        public static readonly BindableProperty HeaderVisibleElementsProperty = BindingUtils.Instance.CreateBindableProperty<TabItem, HeaderElements>(o => o.HeaderVisibleElements, HeaderElements.Default);
        public static readonly BindableProperty HeaderIconPositionProperty = BindingUtils.Instance.CreateBindableProperty<TabItem, HeaderContentPosition>(o => o.HeaderIconPosition, HeaderContentPosition.Default);
        /// <summary>
        /// Unset sizes are TabItemLength.Default and NaN bounds, so the native header sizes itself.
        /// </summary>
        public static readonly BindableProperty HeaderWidthProperty = BindingUtils.Instance.CreateBindableProperty<TabItem, TabItemLength>(o => o.HeaderWidth, TabItemLength.Default);
        public static readonly BindableProperty HeaderMinWidthProperty = BindingUtils.Instance.CreateBindableProperty<TabItem, double>(o => o.HeaderMinWidth, double.NaN);
        public static readonly BindableProperty HeaderMaxWidthProperty = BindingUtils.Instance.CreateBindableProperty<TabItem, double>(o => o.HeaderMaxWidth, double.NaN);
        public static readonly BindableProperty HeaderHeightProperty = BindingUtils.Instance.CreateBindableProperty<TabItem, TabItemLength>(o => o.HeaderHeight, TabItemLength.Default);
        public static readonly BindableProperty HeaderMinHeightProperty = BindingUtils.Instance.CreateBindableProperty<TabItem, double>(o => o.HeaderMinHeight, double.NaN);
        public static readonly BindableProperty HeaderMaxHeightProperty = BindingUtils.Instance.CreateBindableProperty<TabItem, double>(o => o.HeaderMaxHeight, double.NaN);
        /// <summary>
        /// Null colors, NaN spacing, padding and radius, and a negative font size mean unset: the
        /// native header keeps the tab view's value.
        /// </summary>
        public static readonly BindableProperty HeaderTextColorProperty = BindingUtils.Instance.CreateBindableProperty<TabItem, Color>(o => o.HeaderTextColor);
        public static readonly BindableProperty HeaderIconColorProperty = BindingUtils.Instance.CreateBindableProperty<TabItem, Color>(o => o.HeaderIconColor);
        public static readonly BindableProperty HeaderIconSpacingProperty = BindingUtils.Instance.CreateBindableProperty<TabItem, double>(o => o.HeaderIconSpacing, double.NaN);
        public static readonly BindableProperty HeaderPaddingProperty = BindingUtils.Instance.CreateBindableProperty<TabItem, Thickness>(o => o.HeaderPadding, new Thickness(double.NaN));
        public static readonly BindableProperty SelectedHeaderTextColorProperty = BindingUtils.Instance.CreateBindableProperty<TabItem, Color>(o => o.SelectedHeaderTextColor);
        public static readonly BindableProperty SelectedHeaderIconColorProperty = BindingUtils.Instance.CreateBindableProperty<TabItem, Color>(o => o.SelectedHeaderIconColor);
        public static readonly BindableProperty SelectedHeaderBackgroundColorProperty = BindingUtils.Instance.CreateBindableProperty<TabItem, Color>(o => o.SelectedHeaderBackgroundColor);
        public static readonly BindableProperty HeaderFontAttributesProperty = BindingUtils.Instance.CreateBindableProperty<TabItem, FontAttributes>(o => o.HeaderFontAttributes, FontAttributes.None);
        public static readonly BindableProperty HeaderFontFamilyProperty = BindingUtils.Instance.CreateBindableProperty<TabItem, string>(o => o.HeaderFontFamily);
        public static readonly BindableProperty HeaderFontSizeProperty = BindingUtils.Instance.CreateBindableProperty<TabItem, double>(o => o.HeaderFontSize, -1.0);
        public static readonly BindableProperty CornerRadiusProperty = BindingUtils.Instance.CreateBindableProperty<TabItem, double>(o => o.CornerRadius, double.NaN);

        protected TabItem() {
            ActualAppearance = new TabItemActualAppearance(this);
        }
        public TabItemActualAppearance ActualAppearance { get; }

        public View HeaderContent { get => (View)GetValue(HeaderContentProperty); set => SetValue(HeaderContentProperty, value); }
        public HeaderElements HeaderVisibleElements { get => (HeaderElements)GetValue(HeaderVisibleElementsProperty); set => SetValue(HeaderVisibleElementsProperty, value); }
        public HeaderContentPosition HeaderIconPosition { get => (HeaderContentPosition)GetValue(HeaderIconPositionProperty); set => SetValue(HeaderIconPositionProperty, value); }
        public TabItemLength HeaderWidth { get => (TabItemLength)GetValue(HeaderWidthProperty); set => SetValue(HeaderWidthProperty, value); }
        public double HeaderMinWidth { get => (double)GetValue(HeaderMinWidthProperty); set => SetValue(HeaderMinWidthProperty, value); }
        public double HeaderMaxWidth { get => (double)GetValue(HeaderMaxWidthProperty); set => SetValue(HeaderMaxWidthProperty, value); }
        public TabItemLength HeaderHeight { get => (TabItemLength)GetValue(HeaderHeightProperty); set => SetValue(HeaderHeightProperty, value); }
        public double HeaderMinHeight { get => (double)GetValue(HeaderMinHeightProperty); set => SetValue(HeaderMinHeightProperty, value); }
        public double HeaderMaxHeight { get => (double)GetValue(HeaderMaxHeightProperty); set => SetValue(HeaderMaxHeightProperty, value); }
        public Color HeaderTextColor { get => (Color)GetValue(HeaderTextColorProperty); set => SetValue(HeaderTextColorProperty, value); }
        public Color HeaderIconColor { get => (Color)GetValue(HeaderIconColorProperty); set => SetValue(HeaderIconColorProperty, value); }
        public double HeaderIconSpacing { get => (double)GetValue(HeaderIconSpacingProperty); set => SetValue(HeaderIconSpacingProperty, value); }
        public Thickness HeaderPadding { get => (Thickness)GetValue(HeaderPaddingProperty); set => SetValue(HeaderPaddingProperty, value); }
        public Color SelectedHeaderTextColor { get => (Color)GetValue(SelectedHeaderTextColorProperty); set => SetValue(SelectedHeaderTextColorProperty, value); }
        public Color SelectedHeaderIconColor { get => (Color)GetValue(SelectedHeaderIconColorProperty); set => SetValue(SelectedHeaderIconColorProperty, value); }
        public Color SelectedHeaderBackgroundColor { get => (Color)GetValue(SelectedHeaderBackgroundColorProperty); set => SetValue(SelectedHeaderBackgroundColorProperty, value); }
        public FontAttributes HeaderFontAttributes { get => (FontAttributes)GetValue(HeaderFontAttributesProperty); set => SetValue(HeaderFontAttributesProperty, value); }
        public string HeaderFontFamily { get => (string)GetValue(HeaderFontFamilyProperty); set => SetValue(HeaderFontFamilyProperty, value); }
        [System.ComponentModel.TypeConverter(typeof(FontSizeConverter))]
        public double HeaderFontSize { get => (double)GetValue(HeaderFontSizeProperty); set => SetValue(HeaderFontSizeProperty, value); }
        public double CornerRadius { get => (double)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }

        /// <summary>
        /// The names under which a subclass raises changes of its content, header text and icon
        /// (the item controller reacts to them); read through the Get methods.
        /// </summary>
        internal VisualElement Content => GetContent();
        internal string HeaderText => GetHeaderText();
        internal ImageSource HeaderIcon => GetHeaderIcon();
        internal abstract VisualElement GetContent();
        internal abstract string GetHeaderText();
        internal abstract ImageSource GetHeaderIcon();

        static readonly HashSet<string> itemPropertyNames = typeof(TabItem).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static)
            .Where(x => x.FieldType == typeof(BindableProperty)).Select(x => ((BindableProperty)x.GetValue(null)).PropertyName).ToHashSet();
        /// <summary>
        /// The tab's own setting that a TabView setting is the default of: ItemHeaderTextColor gives
        /// HeaderTextColor, SelectedItemHeaderTextColor gives SelectedHeaderTextColor. Null when the
        /// tab has no such setting.
        /// </summary>
        internal static string ParentPropertyNameToItemPropertyName(string parentPropertyName) {
            string name = parentPropertyName;
            if(name == null)
                return null;
            if(name.StartsWith("SelectedItemHeader"))
                name = "SelectedHeader" + name.Substring("SelectedItemHeader".Length);
            else if(name.StartsWith("ItemHeader"))
                name = "Header" + name.Substring("ItemHeader".Length);
            else
                return null;
            return itemPropertyNames.Contains(name) ? name : null;
        }
        internal void RaisePropertyChanged(string propertyName) {
            OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Joins the tab to its tab view: it becomes the tab's parent and the source of its
        /// appearance defaults. Detach undoes both.
        /// </summary>
        internal void Attach(TabView parent) {
            ActualAppearance.Attach(parent);
            Parent = parent;
        }
        internal void Detach() {
            Parent = null;
            ActualAppearance.Detach();
        }

        /// <summary>
        /// The header content and the content take the tab's binding context (they are parented to
        /// the tab view when they are shown).
        /// </summary>
        internal void UpdateHeadersBindingContext() {
            if(HeaderContent != null)
                SetInheritedBindingContext(HeaderContent, BindingContext);
        }
        internal void UpdateContentsBindingContext() {
            if(GetContent() != null)
                SetInheritedBindingContext(GetContent(), BindingContext);
        }

        /// <summary>
        /// A theme change is passed to the native header as changes of every header setting.
        /// </summary>
        void IAppearanceOwner.OnAppearanceChanged(bool isThemeChanged) {
            foreach(string name in itemPropertyNames)
                OnPropertyChanged(name);
        }
        bool IAppearanceOwner.IsLoaded => (Parent as VisualElement)?.IsLoaded == true;
    }
}
