/*
 * A tab view control for .NET MAUI. It declares bindable properties for tab data, selection,
 * sizing and the look of the headers and the header panel, and each property's CLR wrapper only
 * reads or writes its BindableProperty. Each instance owns one TabItemCollection that holds the
 * tabs, whether they are added through Items (the XAML content property) or come from ItemsSource
 * through OnItemsSourceChanged. The static constructor asks DevExpressHandlers to add
 * TabViewHandler for this type. Appearance changes reach subscribers of the
 * IDXViewController.InvalidateView event, and a header tap goes through RaiseItemHeaderTapped,
 * which returns the handlers' cancel flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Maui.Controls.Internal;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
namespace DevExpress.Maui.Controls {
    /// <summary>
    /// Because Items is the content property, child elements written directly inside a TabView in
    /// XAML are added to the tab item collection without a property element.
    /// </summary>
    [ContentProperty(nameof(Items))]
    public class TabView : Microsoft.Maui.Controls.View, IDXViewController, IAppearanceOwner, IVisualTreeElement { 
        /// <summary>
        /// One-way by default, so the control does not write back to the source.
        /// OnItemsSourceChanged hands the new value, which may be null, to the tab item collection.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty = BindingUtils.Instance.CreateBindableProperty<TabView, IEnumerable>(o => o.ItemsSource, null, BindingMode.OneWay, null, OnItemsSourceChanged);
        public static readonly BindableProperty ItemHeaderTextDataMemberProperty = BindingUtils.Instance.CreateBindableProperty<TabView, string>(o => o.ItemHeaderTextDataMember);
        public static readonly BindableProperty ItemHeaderIconDataMemberProperty = BindingUtils.Instance.CreateBindableProperty<TabView, string>(o => o.ItemHeaderIconDataMember); 
        public static readonly BindableProperty ItemTemplateProperty = BindingUtils.Instance.CreateBindableProperty<TabView, DataTemplate>(o => o.ItemTemplate); 
        public static readonly BindableProperty ItemHeaderTemplateProperty = BindingUtils.Instance.CreateBindableProperty<TabView, DataTemplate>(o => o.ItemHeaderTemplate); 
        public static readonly BindableProperty ItemHeaderVisibleElementsProperty = BindingUtils.Instance.CreateBindableProperty<TabView, HeaderElements>(o => o.ItemHeaderVisibleElements, HeaderElements.TextAndIcon); 
        public static readonly BindableProperty ItemHeaderIconPositionProperty = BindingUtils.Instance.CreateBindableProperty<TabView, HeaderContentPosition>(o => o.ItemHeaderIconPosition, HeaderContentPosition.Left); 
        /// <summary>
        /// SelectedItem and SelectedItemIndex are both two-way, so a selection made in the control
        /// can flow back to a bound view model property.
        /// </summary>
        public static readonly BindableProperty SelectedItemProperty = BindingUtils.Instance.CreateBindableProperty<TabView, object>(o => o.SelectedItem, null, BindingMode.TwoWay);
        /// <summary>
        /// The default comes from the const DefaultSelectedItemIndex, which is 0, so the first tab
        /// is the initial selection index.
        /// </summary>
        public static readonly BindableProperty SelectedItemIndexProperty = BindingUtils.Instance.CreateBindableProperty<TabView, int>(o => o.SelectedItemIndex, DefaultSelectedItemIndex, BindingMode.TwoWay);
        public static readonly BindableProperty HeaderPanelPositionProperty = BindingUtils.Instance.CreateBindableProperty<TabView, HeaderContentPosition>(o => o.HeaderPanelPosition, HeaderContentPosition.Top); 
        public static readonly BindableProperty HeaderPanelContentAlignmentProperty = BindingUtils.Instance.CreateBindableProperty<TabView, HeaderContentAlignment>(o => o.HeaderPanelContentAlignment, HeaderContentAlignment.Start); 
        public static readonly BindableProperty ScrollAnimationEnabledProperty = BindingUtils.Instance.CreateBindableProperty<TabView, bool>(o => o.ScrollAnimationEnabled, true);
        public static readonly BindableProperty SwipeEnabledProperty = BindingUtils.Instance.CreateBindableProperty<TabView, bool>(o => o.SwipeEnabled, true);
        public static readonly BindableProperty ItemHeaderPlacementOnSelectionProperty = BindingUtils.Instance.CreateBindableProperty<TabView, ItemHeaderPlacement>(o => o.ItemHeaderPlacementOnSelection, ItemHeaderPlacement.Center);
        public static readonly BindableProperty ItemHeaderWidthProperty = BindingUtils.Instance.CreateBindableProperty<TabView, TabItemLength>(o => o.ItemHeaderWidth, TabItemLength.Auto);
        public static readonly BindableProperty ItemHeaderMinWidthProperty = BindingUtils.Instance.CreateBindableProperty<TabView, double>(o => o.ItemHeaderMinWidth, -1.0);
        public static readonly BindableProperty ItemHeaderMaxWidthProperty = BindingUtils.Instance.CreateBindableProperty<TabView, double>(o => o.ItemHeaderMaxWidth, -1.0);
        public static readonly BindableProperty ItemHeaderHeightProperty = BindingUtils.Instance.CreateBindableProperty<TabView, TabItemLength>(o => o.ItemHeaderHeight, TabItemLength.Auto); 
        public static readonly BindableProperty ItemHeaderMinHeightProperty = BindingUtils.Instance.CreateBindableProperty<TabView, double>(o => o.ItemHeaderMinHeight, -1.0);
        public static readonly BindableProperty ItemHeaderMaxHeightProperty = BindingUtils.Instance.CreateBindableProperty<TabView, double>(o => o.ItemHeaderMaxHeight, -1.0);
        public static readonly BindableProperty HeaderPanelHeightProperty = BindingUtils.Instance.CreateBindableProperty<TabView, TabHeaderLength>(o => o.HeaderPanelHeight, TabHeaderLength.Auto); 
        /// <summary>
        /// The header panel limits are written as float literals and widened to double. Whole
        /// numbers such as 48, 100 and 360 are exact in float, so the stored defaults are exactly
        /// 48.0, 100.0 and 360.0.
        /// </summary>
        public static readonly BindableProperty HeaderPanelMinHeightProperty = BindingUtils.Instance.CreateBindableProperty<TabView, double>(o => o.HeaderPanelMinHeight, 48.0f);
        public static readonly BindableProperty HeaderPanelMaxHeightProperty = BindingUtils.Instance.CreateBindableProperty<TabView, double>(o => o.HeaderPanelMaxHeight, 100.0f);
        public static readonly BindableProperty HeaderPanelWidthProperty = BindingUtils.Instance.CreateBindableProperty<TabView, TabHeaderLength>(o => o.HeaderPanelWidth, TabHeaderLength.Auto); 
        public static readonly BindableProperty HeaderPanelMinWidthProperty = BindingUtils.Instance.CreateBindableProperty<TabView, double>(o => o.HeaderPanelMinWidth, 48.0f);
        public static readonly BindableProperty HeaderPanelMaxWidthProperty = BindingUtils.Instance.CreateBindableProperty<TabView, double>(o => o.HeaderPanelMaxWidth, 360.0f);
        /// <summary>
        /// Static field initializers run in text order, so this color must stay above the property
        /// fields that use it as a default (item header text, selected header text and indicator).
        /// Moved below them, it would still be null when those properties are created.
        /// </summary>
        static Color defaultColor = Color.FromArgb("#6200ee");
        public static readonly BindableProperty ItemHeaderTextColorProperty = BindingUtils.Instance.CreateBindableProperty<TabView, Color>(o => o.ItemHeaderTextColor, defaultColor); 
        public static readonly BindableProperty ItemHeaderIconColorProperty = BindingUtils.Instance.CreateBindableProperty<TabView, Color>(o => o.ItemHeaderIconColor, DXColor.Default); 
        public static readonly BindableProperty ItemHeaderFontAttributesProperty = BindingUtils.Instance.CreateBindableProperty<TabView, FontAttributes>(o => o.ItemHeaderFontAttributes, FontAttributes.None); 
        public static readonly BindableProperty ItemHeaderFontFamilyProperty = BindingUtils.Instance.CreateBindableProperty<TabView, string>(o => o.ItemHeaderFontFamily); 
        public static readonly BindableProperty ItemHeaderFontSizeProperty = BindingUtils.Instance.CreateBindableProperty<TabView, double>(o => o.ItemHeaderFontSize, -1.0); 
        /// <summary>
        /// Thickness(16, 12) sets both horizontal sides and both vertical sides, so each item
        /// header defaults to 16 on the left and right and 12 on the top and bottom.
        /// </summary>
        public static readonly BindableProperty ItemHeaderPaddingProperty = BindingUtils.Instance.CreateBindableProperty<TabView, Thickness>(o => o.ItemHeaderPadding, new Thickness(16, 12));
        public static readonly BindableProperty ItemHeaderIconSpacingProperty = BindingUtils.Instance.CreateBindableProperty<TabView, double>(o => o.ItemHeaderIconSpacing, 0.0f);
        public static readonly BindableProperty HeaderPanelItemSpacingProperty = BindingUtils.Instance.CreateBindableProperty<TabView, double>(o => o.HeaderPanelItemSpacing, 0.0f);
        public static readonly BindableProperty SelectedItemHeaderTextColorProperty = BindingUtils.Instance.CreateBindableProperty<TabView, Color>(o => o.SelectedItemHeaderTextColor, defaultColor); 
        public static readonly BindableProperty SelectedItemHeaderIconColorProperty = BindingUtils.Instance.CreateBindableProperty<TabView, Color>(o => o.SelectedItemHeaderIconColor, DXColor.Default); 
        public static readonly BindableProperty SelectedItemHeaderBackgroundColorProperty = BindingUtils.Instance.CreateBindableProperty<TabView, Color>(o => o.SelectedItemHeaderBackgroundColor, DXColor.Default); 
        public static readonly BindableProperty SelectedItemIndicatorColorProperty = BindingUtils.Instance.CreateBindableProperty<TabView, Color>(o => o.SelectedItemIndicatorColor, defaultColor); 
        public static readonly BindableProperty SelectedItemIndicatorHeightProperty = BindingUtils.Instance.CreateBindableProperty<TabView, double>(o => o.SelectedItemIndicatorHeight, 2.0f); 
        public static readonly BindableProperty IsSelectedItemIndicatorVisibleProperty = BindingUtils.Instance.CreateBindableProperty<TabView, bool>(o => o.IsSelectedItemIndicatorVisible, true); 
        public static readonly BindableProperty HeaderPanelIndentProperty = BindingUtils.Instance.CreateBindableProperty<TabView, double>(o => o.HeaderPanelIndent, 52.0f);
        public static readonly BindableProperty HeaderPanelBackgroundColorProperty = BindingUtils.Instance.CreateBindableProperty<TabView, Color>(o => o.HeaderPanelBackgroundColor, DXColor.White);
        public static readonly BindableProperty HeaderPanelShadowHeightProperty = BindingUtils.Instance.CreateBindableProperty<TabView, double>(o => o.HeaderPanelShadowHeight, 1.0f);
        public static readonly BindableProperty HeaderPanelShadowColorProperty = BindingUtils.Instance.CreateBindableProperty<TabView, Color>(o => o.HeaderPanelShadowColor, DXColor.Gray);
        public static readonly BindableProperty HeaderPanelShadowRadiusProperty = BindingUtils.Instance.CreateBindableProperty<TabView, double>(o => o.HeaderPanelShadowRadius, 0.0f);
        public static readonly BindableProperty HeaderPanelPaddingProperty = BindingUtils.Instance.CreateBindableProperty<TabView, Thickness>(o => o.HeaderPanelPadding, Thickness.Zero);
        public static readonly BindableProperty IsHeaderPanelShadowVisibleProperty = BindingUtils.Instance.CreateBindableProperty<TabView, bool>(o => o.IsHeaderPanelShadowVisible, true);
        /// <summary>
        /// Being const, this value is fixed at compile time, so SelectedItemIndexProperty can use
        /// it as a default even though it is declared further down.
        /// </summary>
        internal const int DefaultSelectedItemIndex = 0;
        /// <summary>
        /// Reflection collects the PropertyName of every public static BindableProperty field of
        /// TabView. That includes data and selection properties such as ItemsSource and
        /// SelectedItem, not only colors and sizes. This initializer must stay after all those
        /// fields: an earlier one would read null from fields not yet initialized and throw on the
        /// cast or on PropertyName. ToList runs the reflection once, during static initialization,
        /// instead of on every enumeration.
        /// </summary>
        internal static readonly IEnumerable<string> AppearancePropertyNames = typeof(TabView).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public)
            .Where(x => x.FieldType == typeof(BindableProperty)).Select(x => ((BindableProperty)x.GetValue(null)).PropertyName).ToList();
        /// <summary>
        /// The single collection behind Items, the ItemsChanged event and the visual children. It
        /// is created in the constructor with this control as its owner and is never replaced.
        /// </summary>
        readonly TabItemCollection tabItemCollection;
        /// <summary>
        /// The body is empty. Because the class has an explicit static constructor, any call to
        /// Init first runs that constructor, which adds the handler registration.
        /// </summary>
        internal static void Init() {
        }
        /// <summary>
        /// Runs once per app domain, before the first instance is created or any static member is
        /// used. Every TabView therefore has its handler mapping attempted before it is built.
        /// </summary>
        static TabView() {
            DevExpressHandlers.TryAddHandler<TabView, TabViewHandler>();
        }
        /// <summary>
        /// The callback is static and shared by all instances, so it casts the sender back to
        /// TabView. It then forwards the new value to that instance's collection, which does the
        /// actual item population.
        /// </summary>
        static void OnItemsSourceChanged(BindableObject obj, object oldValue, object newValue) {
            ((TabView)obj).tabItemCollection.SetItemsSource(newValue);
        }
        /// <summary>
        /// Backing delegate for the public ItemHeaderTapped event. RaiseItemHeaderTapped reads it
        /// directly.
        /// </summary>
        ItemHeaderTappedEventHandler itemHeaderTapped;
        public TabView() {
            // The collection must be assigned before ItemsSource can be set, because
            // OnItemsSourceChanged dereferences tabItemCollection without a null check.
            tabItemCollection = new TabItemCollection(this);
            ActualAppearance = new TabViewActualAppearance(this);
        }
        /// <summary>
        /// Get-only and set once in the constructor, so each TabView keeps one appearance object
        /// for its whole lifetime.
        /// </summary>
        public TabViewActualAppearance ActualAppearance { get; }
        /// <summary>
        /// The CLR properties below only wrap GetValue and SetValue. Bindings, styles and code all
        /// share the one stored value, and any reaction to a change lies outside these accessors.
        /// </summary>
        public Color ItemHeaderIconColor {
            get { return (Color)GetValue(ItemHeaderIconColorProperty); }
            set { SetValue(ItemHeaderIconColorProperty, value); }
        }
        public Color ItemHeaderTextColor {
            get { return (Color)GetValue(ItemHeaderTextColorProperty); }
            set { SetValue(ItemHeaderTextColorProperty, value); }
        }
        public Thickness ItemHeaderPadding {
            get { return (Thickness)GetValue(ItemHeaderPaddingProperty); }
            set { SetValue(ItemHeaderPaddingProperty, value); }
        }
        public double ItemHeaderIconSpacing {
            get { return (double)GetValue(ItemHeaderIconSpacingProperty); }
            set { SetValue(ItemHeaderIconSpacingProperty, value); }
        }
        public double HeaderPanelItemSpacing {
            get { return (double)GetValue(HeaderPanelItemSpacingProperty); }
            set { SetValue(HeaderPanelItemSpacingProperty, value); }
        }
        public Color SelectedItemHeaderTextColor {
            get { return (Color)GetValue(SelectedItemHeaderTextColorProperty); }
            set { SetValue(SelectedItemHeaderTextColorProperty, value); }
        }
        public Color SelectedItemHeaderIconColor {
            get { return (Color)GetValue(SelectedItemHeaderIconColorProperty); }
            set { SetValue(SelectedItemHeaderIconColorProperty, value); }
        }
        public Color SelectedItemHeaderBackgroundColor {
            get { return (Color)GetValue(SelectedItemHeaderBackgroundColorProperty); }
            set { SetValue(SelectedItemHeaderBackgroundColorProperty, value); }
        }
        public Color SelectedItemIndicatorColor {
            get { return (Color)GetValue(SelectedItemIndicatorColorProperty); }
            set { SetValue(SelectedItemIndicatorColorProperty, value); }
        }
        public double SelectedItemIndicatorHeight {
            get { return (double)GetValue(SelectedItemIndicatorHeightProperty); }
            set { SetValue(SelectedItemIndicatorHeightProperty, value); }
        }
        public bool IsSelectedItemIndicatorVisible {
            get { return (bool)GetValue(IsSelectedItemIndicatorVisibleProperty); }
            set { SetValue(IsSelectedItemIndicatorVisibleProperty, value); }
        }
        public double HeaderPanelIndent {
            get { return (double)GetValue(HeaderPanelIndentProperty); }
            set { SetValue(HeaderPanelIndentProperty, value); }
        }
        public Color HeaderPanelBackgroundColor {
            get { return (Color)GetValue(HeaderPanelBackgroundColorProperty); }
            set { SetValue(HeaderPanelBackgroundColorProperty, value); }
        }
        public double HeaderPanelShadowHeight {
            get { return (double)GetValue(HeaderPanelShadowHeightProperty); }
            set { SetValue(HeaderPanelShadowHeightProperty, value); }
        }
        public Color HeaderPanelShadowColor {
            get { return (Color)GetValue(HeaderPanelShadowColorProperty); }
            set { SetValue(HeaderPanelShadowColorProperty, value); }
        }
        public double HeaderPanelShadowRadius {
            get { return (double)GetValue(HeaderPanelShadowRadiusProperty); }
            set { SetValue(HeaderPanelShadowRadiusProperty, value); }
        }
        public Thickness HeaderPanelPadding {
            get { return (Thickness)GetValue(HeaderPanelPaddingProperty); }
            set { SetValue(HeaderPanelPaddingProperty, value); }
        }
        public bool IsHeaderPanelShadowVisible {
            get { return (bool)GetValue(IsHeaderPanelShadowVisibleProperty); }
            set { SetValue(IsHeaderPanelShadowVisibleProperty, value); }
        }
        /// <summary>
        /// Returns the collection itself, not a copy. Adding or removing through Items changes the
        /// tabs directly and raises the collection's own change notifications.
        /// </summary>
        public IList<TabViewItem> Items { get { return tabItemCollection; } }
        /// <summary>
        /// ElementAtOrDefault returns null instead of throwing when the index is out of range. With
        /// three tabs, both GetTab(-1) and GetTab(3) give null, so callers must handle a missing
        /// tab.
        /// </summary>
        internal TabItem GetTab(int index) {
            return Items.ElementAtOrDefault(index);
        }
        /// <summary>
        /// The argument is cast to TabViewItem before the lookup, so a TabItem of any other
        /// concrete type makes this throw InvalidCastException instead of returning -1.
        /// </summary>
        internal int GetIndex(TabItem tab) {
            return Items.IndexOf((TabViewItem)tab);
        }
        /// <summary>
        /// Returns true only if a handler set Cancel. With no subscribers it returns false without
        /// allocating event args. All handlers share one args object, so a later handler can
        /// overwrite Cancel, and the value left after the last handler is returned. For example,
        /// tapping header 2 with one handler that sets Cancel = true returns true.
        /// </summary>
        internal bool RaiseItemHeaderTapped(int index) {
            if(itemHeaderTapped != null) {
                var e = new ItemHeaderTappedEventArgs(index);
                itemHeaderTapped(this, e);
                return e.Cancel;
            }
            return false;
        }
        /// <summary>
        /// Setting this, directly or through a binding, goes through SetValue. That is the only
        /// path that reaches OnItemsSourceChanged and repopulates the collection.
        /// </summary>
        public IEnumerable ItemsSource {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }
        public DataTemplate ItemTemplate {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }
        public DataTemplate ItemHeaderTemplate {
            get { return (DataTemplate)GetValue(ItemHeaderTemplateProperty); }
            set { SetValue(ItemHeaderTemplateProperty, value); }
        }
        public string ItemHeaderTextDataMember {
            get { return (string)GetValue(ItemHeaderTextDataMemberProperty); }
            set { SetValue(ItemHeaderTextDataMemberProperty, value); }
        }
        public string ItemHeaderIconDataMember {
            get { return (string)GetValue(ItemHeaderIconDataMemberProperty); }
            set { SetValue(ItemHeaderIconDataMemberProperty, value); }
        }
        public HeaderElements ItemHeaderVisibleElements {
            get { return (HeaderElements)GetValue(ItemHeaderVisibleElementsProperty); }
            set { SetValue(ItemHeaderVisibleElementsProperty, value); }
        }
        public HeaderContentPosition ItemHeaderIconPosition {
            get { return (HeaderContentPosition)GetValue(ItemHeaderIconPositionProperty); }
            set { SetValue(ItemHeaderIconPositionProperty, value); }
        }
        public object SelectedItem {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }
        public int SelectedItemIndex {
            get { return (int)GetValue(SelectedItemIndexProperty); }
            set { SetValue(SelectedItemIndexProperty, value); }
        }
        public HeaderContentPosition HeaderPanelPosition {
            get { return (HeaderContentPosition)GetValue(HeaderPanelPositionProperty); }
            set { SetValue(HeaderPanelPositionProperty, value); }
        }
        public HeaderContentAlignment HeaderPanelContentAlignment {
            get { return (HeaderContentAlignment)GetValue(HeaderPanelContentAlignmentProperty); }
            set { SetValue(HeaderPanelContentAlignmentProperty, value); }
        }
        public bool ScrollAnimationEnabled {
            get { return (bool)GetValue(ScrollAnimationEnabledProperty); }
            set { SetValue(ScrollAnimationEnabledProperty, value); }
        }
        public bool SwipeEnabled {
            get { return (bool)GetValue(SwipeEnabledProperty); }
            set { SetValue(SwipeEnabledProperty, value); }
        }
        public ItemHeaderPlacement ItemHeaderPlacementOnSelection {
            get { return (ItemHeaderPlacement)GetValue(ItemHeaderPlacementOnSelectionProperty); }
            set { SetValue(ItemHeaderPlacementOnSelectionProperty, value); }
        }
        public TabItemLength ItemHeaderWidth {
            get { return (TabItemLength)GetValue(ItemHeaderWidthProperty); }
            set { SetValue(ItemHeaderWidthProperty, value); }
        }
        public double ItemHeaderMinWidth {
            get { return (double)GetValue(ItemHeaderMinWidthProperty); }
            set { SetValue(ItemHeaderMinWidthProperty, value); }
        }
        public double ItemHeaderMaxWidth {
            get { return (double)GetValue(ItemHeaderMaxWidthProperty); }
            set { SetValue(ItemHeaderMaxWidthProperty, value); }
        }
        public TabItemLength ItemHeaderHeight {
            get { return (TabItemLength)GetValue(ItemHeaderHeightProperty); }
            set { SetValue(ItemHeaderHeightProperty, value); }
        }
        public double ItemHeaderMinHeight {
            get { return (double)GetValue(ItemHeaderMinHeightProperty); }
            set { SetValue(ItemHeaderMinHeightProperty, value); }
        }
        public double ItemHeaderMaxHeight {
            get { return (double)GetValue(ItemHeaderMaxHeightProperty); }
            set { SetValue(ItemHeaderMaxHeightProperty, value); }
        }
        public TabHeaderLength HeaderPanelHeight {
            get { return (TabHeaderLength)GetValue(HeaderPanelHeightProperty); }
            set { SetValue(HeaderPanelHeightProperty, value); }
        }
        public double HeaderPanelMinHeight {
            get { return (double)GetValue(HeaderPanelMinHeightProperty); }
            set { SetValue(HeaderPanelMinHeightProperty, value); }
        }
        public double HeaderPanelMaxHeight {
            get { return (double)GetValue(HeaderPanelMaxHeightProperty); }
            set { SetValue(HeaderPanelMaxHeightProperty, value); }
        }
        public TabHeaderLength HeaderPanelWidth {
            get { return (TabHeaderLength)GetValue(HeaderPanelWidthProperty); }
            set { SetValue(HeaderPanelWidthProperty, value); }
        }
        public double HeaderPanelMinWidth {
            get { return (double)GetValue(HeaderPanelMinWidthProperty); }
            set { SetValue(HeaderPanelMinWidthProperty, value); }
        }
        public double HeaderPanelMaxWidth {
            get { return (double)GetValue(HeaderPanelMaxWidthProperty); }
            set { SetValue(HeaderPanelMaxWidthProperty, value); }
        }
        public FontAttributes ItemHeaderFontAttributes {
            get { return (FontAttributes)GetValue(ItemHeaderFontAttributesProperty); }
            set { SetValue(ItemHeaderFontAttributesProperty, value); }
        }
        public string ItemHeaderFontFamily {
            get { return (string)GetValue(ItemHeaderFontFamilyProperty); }
            set { SetValue(ItemHeaderFontFamilyProperty, value); }
        }
        /// <summary>
        /// The type converter lets XAML give the font size as text, which MAUI's FontSizeConverter
        /// turns into a double. Code assigns the double directly.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(FontSizeConverter))]
        public double ItemHeaderFontSize {
            get { return (double)GetValue(ItemHeaderFontSizeProperty); }
            set { SetValue(ItemHeaderFontSizeProperty, value); }
        }
        /// <summary>
        /// Subscriptions go straight to the collection's CollectionChanged, and TabView stores no
        /// delegate of its own. Handlers therefore receive whatever sender and arguments the
        /// collection raises them with.
        /// </summary>
        internal event NotifyTabItemCollectionChangedEventHandler ItemsChanged {
            add { tabItemCollection.CollectionChanged += value; }
            remove { tabItemCollection.CollectionChanged -= value; }
        }
        /// <summary>
        /// Explicit add and remove accessors store handlers in itemHeaderTapped, so
        /// RaiseItemHeaderTapped can check for subscribers and read Cancel afterwards.
        /// </summary>
        public event ItemHeaderTappedEventHandler ItemHeaderTapped {
            add { itemHeaderTapped += value; }
            remove { itemHeaderTapped -= value; }
        }
        /// <summary>
        /// The base call runs first so this view's own context is updated. The new BindingContext
        /// is then given to every item currently in the collection as an inherited context, which
        /// in MAUI does not override a context set explicitly on an item.
        /// </summary>
        protected override void OnBindingContextChanged() {
            base.OnBindingContextChanged();
            foreach(TabViewItem i in Items)
                MauiReflection.BindableObject.SetInheritedBindingContext(i, BindingContext);
        }
        /// <summary>
        /// Private backing event. Outside code can subscribe to it only through the explicit
        /// IDXViewController.InvalidateView implementation below.
        /// </summary>
        event EventHandler<DXViewInvalidateEventArgs> invalidateView;
        event EventHandler<DXViewInvalidateEventArgs> IDXViewController.InvalidateView {
            add { invalidateView += value; }
            remove { invalidateView -= value; }
        }
        /// <summary>
        /// Forwards an appearance change as an invalidate request and passes on whether it came
        /// from a theme change. The null-conditional invoke makes this a no-op when no controller
        /// is subscribed.
        /// </summary>
        void IAppearanceOwner.OnAppearanceChanged(bool isThemeChanged) {
            invalidateView?.Invoke(this, new DXViewInvalidateEventArgs(isThemeChanged));
        }
        /// <summary>
        /// The visual tree sees the tab items themselves as this view's children, exposed as a
        /// read-only list so tree walkers cannot change the collection.
        /// </summary>
        IReadOnlyList<IVisualTreeElement> IVisualTreeElement.GetVisualChildren() {
            return tabItemCollection.AsReadOnlyList();
        }
        /// <summary>
        /// The explicit interface member reports the IsLoaded state that TabView inherits from
        /// View.
        /// </summary>
        bool IAppearanceOwner.IsLoaded => IsLoaded;
    }
}
