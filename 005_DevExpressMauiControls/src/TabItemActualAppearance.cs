/*
 * Resolves the effective header and panel appearance values for tab items and their tab view.
 * TabItemActualAppearance reads each value from its TabItem owner and gives GetValue a fallback
 * delegate that reads the matching value from the parent TabView's appearance. Attach sets that
 * parent and Detach clears it. TabViewActualAppearance supplies fallbacks either as delegates or
 * as key strings, and reads its sizing values straight from the TabView's bindable properties.
 * Header panel width and height turn an Auto length into -1.
 */
namespace DevExpress.Maui.Controls {
    using DevExpress.Maui.Controls.Internal;
    using DevExpress.Maui.Core;
    using DevExpress.Maui.Core.Internal;
    using Microsoft.Maui;
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Graphics;
    public class TabItemActualAppearance : ControlsActualAppearance {
        /// <summary>
        /// Null until Attach runs and again after Detach.
        /// </summary>
        TabView parent;
        internal TabItemActualAppearance(TabItem owner) : base(owner) { }
        /// <summary>
        /// Yields null when no parent is attached; the fallback delegates below dereference it
        /// without a check, so whenever a delegate runs the item must be attached.
        /// </summary>
        TabViewActualAppearance ParentActualAppearance { get => parent?.ActualAppearance; }
        /// <summary>
        /// Each item property pairs a TabItem bindable property with the same-named ItemHeader
        /// value on the parent appearance, so a per-item setting and the tab-view-wide setting
        /// share one lookup.
        /// </summary>
        public HeaderElements HeaderVisibleElements => (HeaderElements)GetValue(TabItem.HeaderVisibleElementsProperty, () => ParentActualAppearance.ItemHeaderVisibleElements);
        public HeaderContentPosition HeaderIconPosition => (HeaderContentPosition)GetValue(TabItem.HeaderIconPositionProperty, () => ParentActualAppearance.ItemHeaderIconPosition);
        public TabItemLength HeaderWidth => (TabItemLength)GetValue(TabItem.HeaderWidthProperty, () => ParentActualAppearance.ItemHeaderWidth);
        public double HeaderMinWidth => (double)GetValue(TabItem.HeaderMinWidthProperty, () => ParentActualAppearance.ItemHeaderMinWidth);
        public double HeaderMaxWidth => (double)GetValue(TabItem.HeaderMaxWidthProperty, () => ParentActualAppearance.ItemHeaderMaxWidth);
        public TabItemLength HeaderHeight => (TabItemLength)GetValue(TabItem.HeaderHeightProperty, () => ParentActualAppearance.ItemHeaderHeight);
        public double HeaderMinHeight => (double)GetValue(TabItem.HeaderMinHeightProperty, () => ParentActualAppearance.ItemHeaderMinHeight);
        public double HeaderMaxHeight => (double)GetValue(TabItem.HeaderMaxHeightProperty, () => ParentActualAppearance.ItemHeaderMaxHeight);
        public Color HeaderTextColor => (Color)GetValue(TabItem.HeaderTextColorProperty, () => ParentActualAppearance.ItemHeaderTextColor);
        public Color HeaderIconColor => (Color)GetValue(TabItem.HeaderIconColorProperty, () => ParentActualAppearance.ItemHeaderIconColor);
        public double HeaderIconSpacing => (double)GetValue(TabItem.HeaderIconSpacingProperty, () => ParentActualAppearance.ItemHeaderIconSpacing);
        public Thickness HeaderPadding => (Thickness)GetValue(TabItem.HeaderPaddingProperty, () => ParentActualAppearance.ItemHeaderPadding);
        /// <summary>
        /// Selected values fall back to the parent's SelectedItem-prefixed counterparts rather than
        /// to the plain header values.
        /// </summary>
        public Color SelectedHeaderTextColor => (Color)GetValue(TabItem.SelectedHeaderTextColorProperty, () => ParentActualAppearance.SelectedItemHeaderTextColor);
        public Color SelectedHeaderIconColor => (Color)GetValue(TabItem.SelectedHeaderIconColorProperty, () => ParentActualAppearance.SelectedItemHeaderIconColor);
        public Color SelectedHeaderBackgroundColor => (Color)GetValue(TabItem.SelectedHeaderBackgroundColorProperty, () => ParentActualAppearance.SelectedItemHeaderBackgroundColor);
        public FontAttributes HeaderFontAttributes => (FontAttributes)GetValue(TabItem.HeaderFontAttributesProperty, () => ParentActualAppearance.ItemHeaderFontAttributes);
        public string HeaderFontFamily => (string)GetValue(TabItem.HeaderFontFamilyProperty, () => ParentActualAppearance.ItemHeaderFontFamily);
        public double HeaderFontSize => (double)GetValue(TabItem.HeaderFontSizeProperty, () => ParentActualAppearance.ItemHeaderFontSize);
        /// <summary>
        /// Hides the base CornerRadius; its fallback is a constant 0, so unlike the other values it
        /// never needs the parent.
        /// </summary>
        public new double CornerRadius => (double)GetValue(TabItem.CornerRadiusProperty, () => 0d);
        /// <summary>
        /// Replaces any existing parent without detaching it first.
        /// </summary>
        internal void Attach(TabView parent) {
            this.parent = parent;
        }
        internal void Detach() {
            this.parent = null;
        }
    }
    public class TabViewActualAppearance : ControlsActualAppearance {
        internal TabViewActualAppearance(TabView owner) : base(owner) { }
        /// <summary>
        /// Narrows the base Element to TabView for the direct reads below; the constructor accepts
        /// only a TabView owner.
        /// </summary>
        protected override TabView Element => (TabView)base.Element;
        /// <summary>
        /// The fallback is transparent, used whenever GetValue falls back.
        /// </summary>
        public Color BackgroundColor => (Color)GetValue(VisualElement.BackgroundColorProperty, () => DXColor.Transparent);
        /// <summary>
        /// These overloads take a key string in place of a fallback delegate.
        /// </summary>
        public Color ItemHeaderTextColor => (Color)GetValue(TabView.ItemHeaderTextColorProperty, "Default_Foreground");
        public Color SelectedItemHeaderTextColor => (Color)GetValue(TabView.SelectedItemHeaderTextColorProperty, "Default_Foreground");
        public Color ItemHeaderIconColor => (Color)GetValue(TabView.ItemHeaderIconColorProperty, "Alt_Foreground");
        public FontAttributes ItemHeaderFontAttributes => (FontAttributes)GetValue(TabView.ItemHeaderFontAttributesProperty, "DXTabViewItemHeaderFontAttributes");
        /// <summary>
        /// The fallback is null, so an unset family stays null.
        /// </summary>
        public string ItemHeaderFontFamily => (string)GetValue(TabView.ItemHeaderFontFamilyProperty, () => null);
        public double ItemHeaderFontSize => (double)GetValue(TabView.ItemHeaderFontSizeProperty, "DXTabViewItemHeaderFontSize");
        public Thickness ItemHeaderPadding => (Thickness)GetValue(TabView.ItemHeaderPaddingProperty, "DXTabViewItemHeaderPadding");
        public double ItemHeaderIconSpacing => (double)GetValue(TabView.ItemHeaderIconSpacingProperty, "DXTabViewItemHeaderIconSpacing");
        public double HeaderPanelItemSpacing => (double)GetValue(TabView.HeaderPanelItemSpacingProperty, "DXTabViewHeaderPanelItemSpacing");
        public Color SelectedItemHeaderIconColor => (Color)GetValue(TabView.SelectedItemHeaderIconColorProperty, "PrimaryAccent");
        public Color SelectedItemHeaderBackgroundColor => (Color)GetValue(TabView.SelectedItemHeaderBackgroundColorProperty, "TransparentBrush");
        public Color SelectedItemIndicatorColor => (Color)GetValue(TabView.SelectedItemIndicatorColorProperty, "PrimaryAccent");
        public double HeaderPanelIndent => (double)GetValue(TabView.HeaderPanelIndentProperty, "DXTabViewHeaderPanelIndent");
        public Thickness HeaderPanelPadding => (Thickness)GetValue(TabView.HeaderPanelPaddingProperty, "DXTabViewHeaderPanelPadding");
        public Color HeaderPanelBackgroundColor => (Color)GetValue(TabView.HeaderPanelBackgroundColorProperty, "DXTabViewHeaderPanelBackgroundColor");
        public double HeaderPanelShadowHeight => (double)GetValue(TabView.HeaderPanelShadowHeightProperty, "DXTabViewHeaderPanelShadowHeight");
        public Color HeaderPanelShadowColor => (Color)GetValue(TabView.HeaderPanelShadowColorProperty, "DXTabViewHeaderPanelShadowColor");
        public double HeaderPanelShadowRadius => (double)GetValue(TabView.HeaderPanelShadowRadiusProperty, "DXTabViewHeaderPanelShadowRadius");
        /// <summary>
        /// From here on values come straight from the TabView's bindable properties with no
        /// fallback, giving their declared defaults when unset; these are the values
        /// TabItemActualAppearance falls back to.
        /// </summary>
        public HeaderElements ItemHeaderVisibleElements => (HeaderElements)Element.GetValue(TabView.ItemHeaderVisibleElementsProperty);
        public HeaderContentPosition ItemHeaderIconPosition => (HeaderContentPosition)Element.GetValue(TabView.ItemHeaderIconPositionProperty);
        public TabItemLength ItemHeaderWidth => (TabItemLength)Element.GetValue(TabView.ItemHeaderWidthProperty);
        public double ItemHeaderMaxWidth => (double)Element.GetValue(TabView.ItemHeaderMaxWidthProperty);
        public double ItemHeaderMinWidth => (double)Element.GetValue(TabView.ItemHeaderMinWidthProperty);
        public TabItemLength ItemHeaderHeight => (TabItemLength)Element.GetValue(TabView.ItemHeaderHeightProperty);
        public double ItemHeaderMinHeight => (double)Element.GetValue(TabView.ItemHeaderMinHeightProperty);
        public double ItemHeaderMaxHeight => (double)Element.GetValue(TabView.ItemHeaderMaxHeightProperty);
        public double HeaderPanelHeight {
            get {
                TabHeaderLength length = (TabHeaderLength)Element.GetValue(TabView.HeaderPanelHeightProperty);
                // Auto maps to -1 so callers get a plain double: Auto gives -1 (its stored 1 is
                // dropped), and an absolute 48 gives 48.
                return length.IsAuto ? -1 : length.Value;
            }
        }
        public double HeaderPanelMinHeight => (double)Element.GetValue(TabView.HeaderPanelMinHeightProperty);
        public double HeaderPanelMaxHeight => (double)Element.GetValue(TabView.HeaderPanelMaxHeightProperty);
        public double HeaderPanelWidth {
            get {
                // Same mapping as the height: Auto becomes -1, otherwise the stored value is
                // returned.
                TabHeaderLength length = (TabHeaderLength)Element.GetValue(TabView.HeaderPanelWidthProperty);
                return length.IsAuto ? -1 : length.Value;
            }
        }
        public double HeaderPanelMinWidth => (double)Element.GetValue(TabView.HeaderPanelMinWidthProperty);
        public double HeaderPanelMaxWidth => (double)Element.GetValue(TabView.HeaderPanelMaxWidthProperty);
    }
}
