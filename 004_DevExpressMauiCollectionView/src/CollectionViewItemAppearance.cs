/*
 * Defines the appearance settings that users set on a collection view's items, plus read-only
 * "actual appearance" classes that supply the values used for drawing. The settable classes keep
 * each style value in a bindable property created through a registrar for that class, and every
 * change to one of them runs through RaiseChanged. The actual-appearance classes expose typed
 * getters. Each getter passes the view's matching appearance object, a bindable property, and
 * either a string key or a value-producing delegate to the base GetValue, then casts the result.
 * Picker-related values are read by string key alone, through explicit interface members.
 */
using System.ComponentModel;
using DevExpress.Maui.CollectionView.Internal;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.CollectionView {
    public class CollectionViewItemAppearance : AppearanceBase {
        /// <summary>
        /// Registrar for this class. Each Create call below takes a lambda that selects the wrapper
        /// property, attaches RaiseChanged through WhenChanged and ends with AsProperty to produce
        /// the field's BindableProperty.
        /// </summary>
        static readonly BindableRegistrar<CollectionViewItemAppearance> registrar = BindableRegistrar.New<CollectionViewItemAppearance>();

        /// <summary>
        /// All eight properties are built the same way, so a change to any of them, on this class
        /// or a subclass, reaches RaiseChanged. A property added later needs
        /// WhenChanged(RaiseChanged) as well, or its changes will not be raised.
        /// </summary>
        public static readonly BindableProperty BackgroundColorProperty = registrar.Create(it => it.BackgroundColor).WhenChanged(RaiseChanged).AsProperty();
        public static readonly BindableProperty BorderColorProperty = registrar.Create(it => it.BorderColor).WhenChanged(RaiseChanged).AsProperty();
        public static readonly BindableProperty BorderThicknessProperty = registrar.Create(it => it.BorderThickness).WhenChanged(RaiseChanged).AsProperty();
        public static readonly BindableProperty ContentPaddingProperty = registrar.Create(it => it.ContentPadding).WhenChanged(RaiseChanged).AsProperty();
        public static readonly BindableProperty FontSizeProperty = registrar.Create(it => it.FontSize).WhenChanged(RaiseChanged).AsProperty();
        public static readonly BindableProperty TextColorProperty = registrar.Create(it => it.TextColor).WhenChanged(RaiseChanged).AsProperty();
        public static readonly BindableProperty FontFamilyProperty = registrar.Create(it => it.FontFamily).WhenChanged(RaiseChanged).AsProperty();
        public static readonly BindableProperty FontAttributesProperty = registrar.Create(it => it.FontAttributes).WhenChanged(RaiseChanged).AsProperty();

        internal static void Init() {
        }

        /// <summary>
        /// Each wrapper reads and writes through GetValue/SetValue on the bindable field above.
        /// Bindings, styles and direct assignment therefore share one stored value. Because the
        /// getter casts, the stored value must have the declared type.
        /// </summary>
        public Color BackgroundColor {
            get { return (Color)GetValue(BackgroundColorProperty); }
            set { SetValue(BackgroundColorProperty, value); }
        }
        public Color BorderColor {
            get { return (Color)GetValue(BorderColorProperty); }
            set { SetValue(BorderColorProperty, value); }
        }
        public double BorderThickness {
            get { return (double)GetValue(BorderThicknessProperty); }
            set { SetValue(BorderThicknessProperty, value); }
        }
        public Thickness ContentPadding {
            get { return (Thickness)GetValue(ContentPaddingProperty); }
            set { SetValue(ContentPaddingProperty, value); }
        }
        /// <summary>
        /// FontSizeConverter lets XAML give FontSize as a string, such as a plain number or a named
        /// size, and converts it to a double.
        /// </summary>
        [TypeConverter(typeof(FontSizeConverter))]
        public double FontSize {
            get { return (double)GetValue(FontSizeProperty); }
            set { SetValue(FontSizeProperty, value); }
        }
        public Color TextColor {
            get { return (Color)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }
        public string FontFamily {
            get { return (string)GetValue(FontFamilyProperty); }
            set { SetValue(FontFamilyProperty, value); }
        }
        public FontAttributes FontAttributes {
            get { return (FontAttributes)GetValue(FontAttributesProperty); }
            set { SetValue(FontAttributesProperty, value); }
        }
    }

    /// <summary>
    /// Adds no members and carries the same eight properties as its base. The actual appearance
    /// reads it through Element.SelectedItemAppearance.
    /// </summary>
    public class CollectionViewSelectedItemAppearance : CollectionViewItemAppearance {
    }

    public class CollectionViewGroupItemAppearance : CollectionViewItemAppearance {
        /// <summary>
        /// Needs its own registrar because the base registrar is private and typed to
        /// CollectionViewItemAppearance. CaptionMargin is the only property added here, and
        /// changing it also calls RaiseChanged.
        /// </summary>
        static readonly BindableRegistrar<CollectionViewGroupItemAppearance> registrar = BindableRegistrar.New<CollectionViewGroupItemAppearance>();
        public static readonly BindableProperty CaptionMarginProperty = registrar.Create(it => it.CaptionMargin).WhenChanged(RaiseChanged).AsProperty();
        public Thickness CaptionMargin {
            get { return (Thickness)GetValue(CaptionMarginProperty); }
            set { SetValue(CaptionMarginProperty, value); }
        }
    }

    /// <summary>
    /// Supplies the actual values for a DXCollectionView, its items, its selected items and its
    /// group items. Because every getter goes through the base GetValue, the result depends on the
    /// owner's appearance objects and on the key or delegate passed with each property.
    /// </summary>
    public class DXCollectionViewActualAppearance : CollectionViewActualAppearance, IPickerContainerActualAppearance {
        internal DXCollectionViewActualAppearance(DXCollectionView owner) : 
            base(owner) {
        }
        /// <summary>
        /// Narrows base.Element to DXCollectionView. The internal constructor only accepts a
        /// DXCollectionView, so the cast matches the owner passed in.
        /// </summary>
        protected override DXCollectionView Element { get { return (DXCollectionView)base.Element; } }
        /// <summary>
        /// BackgroundColor reads the view's own VisualElement.BackgroundColorProperty and passes a
        /// delegate that yields DXColor.Default instead of a string key. IndicatorColor reads the
        /// view's own property together with a key.
        /// </summary>
        public Color BackgroundColor { get { return (Color)GetValue(VisualElement.BackgroundColorProperty, () => DXColor.Default); } }
        public Color IndicatorColor { get { return (Color)GetValue(DXCollectionView.IndicatorColorProperty, "DXCollectionView_IndicatorColor"); } }

        /// <summary>
        /// Item getters read Element.ItemAppearance on every call, so replacing that object on the
        /// view affects the next read. Font family and font attributes pass delegates yielding null
        /// and FontAttributes.None. All the others pass string keys.
        /// </summary>
        public Color ItemBackgroundColor { get { return (Color)GetValue(Element.ItemAppearance, CollectionViewItemAppearance.BackgroundColorProperty, "DXCollectionView_Item_BackgroundColor"); } }
        public Color ItemBorderColor { get { return (Color)GetValue(Element.ItemAppearance, CollectionViewItemAppearance.BorderColorProperty, "DXCollectionView_Item_BorderColor"); } }
        public Color ItemTextColor { get { return (Color)GetValue(Element.ItemAppearance, CollectionViewItemAppearance.TextColorProperty, "DXCollectionView_Item_FontColor"); } }
        public string ItemFontFamily { get { return (string)GetValue(Element.ItemAppearance, CollectionViewItemAppearance.FontFamilyProperty, () => null); } }
        public double ItemFontSize { get { return (double)GetValue(Element.ItemAppearance, CollectionViewItemAppearance.FontSizeProperty, "DXCollectionView_Item_FontSize"); } }
        public FontAttributes ItemFontAttributes { get { return (FontAttributes)GetValue(Element.ItemAppearance, CollectionViewItemAppearance.FontAttributesProperty, () => FontAttributes.None); } }
        public double ItemBorderThickness { get { return (double)GetValue(Element.ItemAppearance, CollectionViewItemAppearance.BorderThicknessProperty, "DXCollectionView_Item_BorderThickness"); } }
        public Thickness ItemContentPadding { get { return (Thickness)GetValue(Element.ItemAppearance, CollectionViewItemAppearance.ContentPaddingProperty, "DXCollectionView_Item_ContentPadding"); } }

        /// <summary>
        /// Only the background color has a SelectedItem key of its own. Border color, border
        /// thickness, content padding, text color and font size reuse the same keys as the regular
        /// item getters above. The appearance object passed is Element.SelectedItemAppearance.
        /// </summary>
        public Color SelectedItemBackgroundColor { get { return (Color)GetValue(Element.SelectedItemAppearance, CollectionViewItemAppearance.BackgroundColorProperty, "DXCollectionView_SelectedItem_BackgroundColor"); } }
        public Color SelectedItemBorderColor { get { return (Color)GetValue(Element.SelectedItemAppearance, CollectionViewItemAppearance.BorderColorProperty, "DXCollectionView_Item_BorderColor"); } }
        public double SelectedItemBorderThickness { get { return (double)GetValue(Element.SelectedItemAppearance, CollectionViewItemAppearance.BorderThicknessProperty, "DXCollectionView_Item_BorderThickness"); } }
        public Thickness SelectedItemContentPadding { get { return (Thickness)GetValue(Element.SelectedItemAppearance, CollectionViewItemAppearance.ContentPaddingProperty, "DXCollectionView_Item_ContentPadding"); } }
        public Color SelectedItemTextColor { get { return (Color)GetValue(Element.SelectedItemAppearance, CollectionViewItemAppearance.TextColorProperty, "DXCollectionView_Item_FontColor"); } }
        public string SelectedItemFontFamily { get { return (string)GetValue(Element.SelectedItemAppearance, CollectionViewItemAppearance.FontFamilyProperty, () => null); } }
        public double SelectedItemFontSize { get { return (double)GetValue(Element.SelectedItemAppearance, CollectionViewItemAppearance.FontSizeProperty, "DXCollectionView_Item_FontSize"); } }
        public FontAttributes SelectedItemFontAttributes { get { return (FontAttributes)GetValue(Element.SelectedItemAppearance, CollectionViewItemAppearance.FontAttributesProperty, () => FontAttributes.None); } }

        /// <summary>
        /// Group getters read Element.GroupItemAppearance with GroupItem keys, except font size,
        /// which reuses the regular item font-size key.
        /// </summary>
        public Color GroupItemBackgroundColor { get { return (Color)GetValue(Element.GroupItemAppearance, CollectionViewItemAppearance.BackgroundColorProperty, "DXCollectionView_GroupItem_BackgroundColor"); } }
        public Color GroupItemBorderColor { get { return (Color)GetValue(Element.GroupItemAppearance, CollectionViewItemAppearance.BorderColorProperty, "DXCollectionView_GroupItem_BorderColor"); } }
        public double GroupItemBorderThickness { get { return (double)GetValue(Element.GroupItemAppearance, CollectionViewItemAppearance.BorderThicknessProperty, "DXCollectionView_GroupItem_BorderThickness"); } }
        public Color GroupItemTextColor { get { return (Color)GetValue(Element.GroupItemAppearance, CollectionViewItemAppearance.TextColorProperty, "DXCollectionView_GroupItem_FontColor"); } }
        public string GroupItemFontFamily { get { return (string)GetValue(Element.GroupItemAppearance, CollectionViewItemAppearance.FontFamilyProperty, () => null); } }
        public double GroupItemFontSize { get { return (double)GetValue(Element.GroupItemAppearance, CollectionViewItemAppearance.FontSizeProperty, "DXCollectionView_Item_FontSize"); } }
        public FontAttributes GroupItemFontAttributes { get { return (FontAttributes)GetValue(Element.GroupItemAppearance, CollectionViewItemAppearance.FontAttributesProperty, () => FontAttributes.None); } }
        public Thickness GroupItemContentPadding { get { return (Thickness)GetValue(Element.GroupItemAppearance, CollectionViewItemAppearance.ContentPaddingProperty, "DXCollectionView_GroupItem_ContentPadding"); } }
        /// <summary>
        /// The only getter in this class that passes a property declared on
        /// CollectionViewGroupItemAppearance rather than on the base item appearance class.
        /// </summary>
        public Thickness GroupItemCaptionMargin { get { return (Thickness)GetValue(Element.GroupItemAppearance, CollectionViewGroupItemAppearance.CaptionMarginProperty, "DXCollectionView_GroupItem_CaptionMargin"); } }

        /// <summary>
        /// Explicit interface members are reachable only through an
        /// IPickerContainerActualAppearance reference. They call the single-argument GetValue with
        /// a string key only, so no appearance object or bindable property takes part.
        /// </summary>
        Thickness IPickerContainerActualAppearance.ButtonPanelPadding { get { return (Thickness)GetValue("FilteringUIFormButtonPanelPadding"); } }
        Thickness IPickerContainerActualAppearance.ButtonPanelBoxModeNonePadding { get { return (Thickness)GetValue("FilteringUIFormButtonPanelBoxModeNonePadding"); } }
        Color IPickerContainerActualAppearance.PickerPopupBackgroundColor { get { return (Color)GetValue("FilteringUIPopupBackgroundColor"); } }
        /// <summary>
        /// PickerTitleColor, PickerItemTextColor and PickerSelectedItemTextColor all read the same
        /// "Default_Foreground" key, so they always resolve to the same value.
        /// </summary>
        Color IPickerContainerActualAppearance.PickerTitleColor { get { return (Color)GetValue("Default_Foreground"); } }
        Color IPickerContainerActualAppearance.PickerPageBackgroundColor { get { return (Color)GetValue("FilteringUIPageBackgroundColor"); } }
        Color IPickerContainerActualAppearance.PickerBottomSheetBackgroundColor { get { return (Color)GetValue("FilteringUIBottomSheetBackgroundColor"); } }
        Color IPickerContainerActualAppearance.PickerItemTextColor { get { return (Color)GetValue("Default_Foreground"); } }
        /// <summary>
        /// The normal and pressed outline button text colors read two separate accent keys. The
        /// border color comes from a filtering UI key instead.
        /// </summary>
        Color IPickerContainerActualAppearance.OutlineButtonTextColor { get { return (Color)GetValue("DXCollectionView_PrimaryAccent"); } }
        Color IPickerContainerActualAppearance.OutlineButtonPressedTextColor { get { return (Color)GetValue("DXCollectionView_PrimaryAccent_Pressed"); } }
        Color IPickerContainerActualAppearance.OutlineButtonBorderColor { get { return (Color)GetValue("FilteringUIEditorStroke"); } }
        double IPickerContainerActualAppearance.OutlineButtonFontSize { get { return (double)GetValue("FilteringUIFormButtonBoxModeNoneFontSize"); } }
        FontAttributes IPickerContainerActualAppearance.OutlineButtonFontAttributes { get { return (FontAttributes)GetValue("FilteringUIFormButtonBoxModeNoneFontAttributes"); } }
        double IPickerContainerActualAppearance.OutlineButtonBorderThickness { get { return (double)GetValue("FilteringUIFormButtonBorderThickness"); } }
        Thickness IPickerContainerActualAppearance.PickerItemPadding { get { return (Thickness)GetValue("FilteringUIPickerItemPadding"); } }
        double IPickerContainerActualAppearance.PickerItemFontSize { get { return (double)GetValue("FilteringUIFormPickerItemFontSize"); } }
        /// <summary>
        /// Uses the "DXCollectionView_Item_SelectionColor" key, which differs from the key
        /// SelectedItemBackgroundColor passes. The picker's selected background can therefore
        /// differ from the list's.
        /// </summary>
        Color IPickerContainerActualAppearance.PickerSelectedItemBackgroundColor { get { return (Color)GetValue("DXCollectionView_Item_SelectionColor"); } }
        Color IPickerContainerActualAppearance.PickerSelectedItemTextColor { get { return (Color)GetValue("Default_Foreground"); } }
    }
    
    /// <summary>
    /// Supplies the actual values for a single swipe item. Each getter passes a property of the
    /// owner and a string key or delegate to the base GetValue.
    /// </summary>
    public class SwipeItemActualAppearance : CollectionViewActualAppearance {
        internal SwipeItemActualAppearance(SwipeItemBase owner) :
            base(owner) {
        }
        /// <summary>
        /// Narrows base.Element to SwipeItemBase, which matches the type the internal constructor
        /// accepts.
        /// </summary>
        protected override SwipeItemBase Element { get { return (SwipeItemBase)base.Element; } }
        /// <summary>
        /// Background color and size use properties declared on SwipeItemBase. Text color, font
        /// size, font family and font attributes use properties declared on SwipeItem, even though
        /// the owner is typed as SwipeItemBase.
        /// </summary>
        public Color BackgroundColor { get { return (Color)GetValue(SwipeItemBase.BackgroundColorProperty, "DXCollectionView_SwipeItem_BackgroundColor"); } }
        /// <summary>
        /// TextColor is read from SwipeItem.FontColorProperty with the swipe item font-color key.
        /// </summary>
        public Color TextColor { get { return (Color)GetValue(SwipeItem.FontColorProperty, "DXCollectionView_SwipeItem_FontColor"); } }
        /// <summary>
        /// Font size reuses the regular item font-size key instead of a swipe-specific one.
        /// </summary>
        public double FontSize { get { return (double)GetValue(SwipeItem.FontSizeProperty, "DXCollectionView_Item_FontSize"); } }
        public double Size { get { return (double)GetValue(SwipeItemBase.SizeProperty, "DXCollectionView_SwipeItem_Size"); } }
        /// <summary>
        /// Font family and font attributes pass delegates yielding null and FontAttributes.None, as
        /// the item getters do.
        /// </summary>
        public string FontFamily { get { return (string)GetValue(SwipeItem.FontFamilyProperty, () => null); } }
        public FontAttributes FontAttributes { get { return (FontAttributes)GetValue(SwipeItem.FontAttributesProperty, () => FontAttributes.None); } }
    }
}
