/*
 * Holds the drop-down item appearance values of an ItemsEditBaseActualAppearance as bindable
 * properties. The constructor stores the source and copies every value through Apply, which calls
 * one Update method per property. Each Update method copies a single value from the source into
 * its bindable property, so a caller can refresh one value after the source changes or all of them
 * with Apply. Nothing here watches the source: values stay as last copied until one of these
 * methods runs again.
 */
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Editors.Internal {
    public class DropDownItemsAppearanceContext : BindableObject {
        /// <summary>
        /// The registrar builds each property descriptor below from an expression naming the
        /// matching CLR property, so every field pairs with one property declared further down.
        /// </summary>
        static readonly BindableRegistrar<DropDownItemsAppearanceContext> builder = BindableRegistrar.New<DropDownItemsAppearanceContext>();
        /// <summary>
        /// Eight descriptors in all: selected-item background and text color, item text color,
        /// drop-down background, item padding, font size, font attributes and font family.
        /// </summary>
        public static readonly BindableProperty DropDownSelectedItemBackgroundColorProperty = builder.Create(it => it.DropDownSelectedItemBackgroundColor).AsProperty();
        public static readonly BindableProperty DropDownSelectedItemTextColorProperty = builder.Create(it => it.DropDownSelectedItemTextColor).AsProperty();
        public static readonly BindableProperty DropDownItemTextColorProperty = builder.Create(it => it.DropDownItemTextColor).AsProperty();
        public static readonly BindableProperty DropDownBackgroundColorProperty = builder.Create(it => it.DropDownBackgroundColor).AsProperty();
        public static readonly BindableProperty DropDownItemPaddingProperty = builder.Create(it => it.DropDownItemPadding).AsProperty();
        public static readonly BindableProperty DropDownItemFontSizeProperty = builder.Create(it => it.DropDownItemFontSize).AsProperty();
        public static readonly BindableProperty DropDownItemFontAttributesProperty = builder.Create(it => it.DropDownItemFontAttributes).AsProperty();
        public static readonly BindableProperty DropDownItemFontFamilyProperty = builder.Create(it => it.DropDownItemFontFamily).AsProperty();

        /// <summary>
        /// Each property is a typed wrapper over GetValue and SetValue, so bindings and direct
        /// assignments share the same stored value.
        /// </summary>
        public Microsoft.Maui.Graphics.Color DropDownSelectedItemBackgroundColor
        {
            get { return (Microsoft.Maui.Graphics.Color)GetValue(DropDownSelectedItemBackgroundColorProperty); }
            set { SetValue(DropDownSelectedItemBackgroundColorProperty, value); }
        }
        public Microsoft.Maui.Graphics.Color DropDownSelectedItemTextColor
        {
            get { return (Microsoft.Maui.Graphics.Color)GetValue(DropDownSelectedItemTextColorProperty); }
            set { SetValue(DropDownSelectedItemTextColorProperty, value); }
        }
        public Microsoft.Maui.Graphics.Color DropDownItemTextColor
        {
            get { return (Microsoft.Maui.Graphics.Color)GetValue(DropDownItemTextColorProperty); }
            set { SetValue(DropDownItemTextColorProperty, value); }
        }
        public Microsoft.Maui.Graphics.Color DropDownBackgroundColor
        {
            get { return (Microsoft.Maui.Graphics.Color)GetValue(DropDownBackgroundColorProperty); }
            set { SetValue(DropDownBackgroundColorProperty, value); }
        }
        public double DropDownItemFontSize
        {
            get { return (double)GetValue(DropDownItemFontSizeProperty); }
            set { SetValue(DropDownItemFontSizeProperty, value); }
        }
        public Thickness DropDownItemPadding
        {
            get { return (Thickness)GetValue(DropDownItemPaddingProperty); }
            set { SetValue(DropDownItemPaddingProperty, value); }
        }
        public FontAttributes DropDownItemFontAttributes
        {
            get { return (FontAttributes)GetValue(DropDownItemFontAttributesProperty); }
            set { SetValue(DropDownItemFontAttributesProperty, value); }
        }
        public string DropDownItemFontFamily
        {
            get { return (string)GetValue(DropDownItemFontFamilyProperty); }
            set { SetValue(DropDownItemFontFamilyProperty, value); }
        }
        /// <summary>
        /// Source of every value; assigned once in the constructor and never replaced.
        /// </summary>
        ItemsEditBaseActualAppearance ActualAppearance { get; }
        /// <summary>
        /// Apply runs at the end of construction, so a new context already matches its source.
        /// </summary>
        public DropDownItemsAppearanceContext(ItemsEditBaseActualAppearance actualAppearance) {
            this.ActualAppearance = actualAppearance;
            Apply();
        }
        /// <summary>
        /// Copies all eight values; each assignment goes through SetValue, so bound targets receive
        /// the new values.
        /// </summary>
        public void Apply() {
            UpdateDropDownSelectedItemTextColor();
            UpdateDropDownSelectedItemBackgroundColor();
            UpdateDropDownItemTextColor();
            UpdateDropDownBackgroundColor();
            UpdateDropDownItemFontSize();
            UpdateDropDownItemPadding();
            UpdateDropDownItemFontAttributes();
            UpdateDropDownItemFontFamily();
        }
        /// <summary>
        /// Refreshes only the item text color; the other Update methods follow the same
        /// one-property pattern.
        /// </summary>
        public void UpdateDropDownItemTextColor() {
            DropDownItemTextColor = ActualAppearance.DropDownItemTextColor;
        }
        public void UpdateDropDownSelectedItemBackgroundColor() {
            DropDownSelectedItemBackgroundColor = ActualAppearance.DropDownSelectedItemBackgroundColor;
        }
        public void UpdateDropDownBackgroundColor() {
            DropDownBackgroundColor = ActualAppearance.DropDownBackgroundColor;
        }
        public void UpdateDropDownItemFontSize() {
            DropDownItemFontSize = ActualAppearance.DropDownItemFontSize;
        }
        public void UpdateDropDownItemPadding() {
            DropDownItemPadding = ActualAppearance.DropDownItemPadding;
        }
        public void UpdateDropDownItemFontAttributes() {
            DropDownItemFontAttributes = ActualAppearance.DropDownItemFontAttributes;
        }
        public void UpdateDropDownItemFontFamily() {
            DropDownItemFontFamily = ActualAppearance.DropDownItemFontFamily;
        }
        public void UpdateDropDownSelectedItemTextColor() {
            DropDownSelectedItemTextColor = ActualAppearance.DropDownSelectedItemTextColor;
        }
        /// <summary>
        /// Empty body: a call does no work within this class.
        /// </summary>
        internal static void Init() {
        }
    }
}
