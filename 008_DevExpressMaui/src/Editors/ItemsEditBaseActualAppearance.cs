/*
 * Adds drop-down list appearance for editors whose Element is an ItemsEditBase. Colors fall back
 * to theme resource keys, item font size reuses DefaultFontSize, and item padding uses a fixed
 * default. Font attributes and font family are read straight from the editor.
 */
namespace DevExpress.Maui.Editors {
    using Microsoft.Maui;
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Graphics;
    using DevExpress.Maui.Editors.Internal;

    public abstract class ItemsEditBaseActualAppearance : EditBaseActualAppearance {
        /// <summary>
        /// The Thickness arguments are left, top, right and bottom, so this gives 16 on the left
        /// and 8 on the other three sides. It is static, so every instance shares one value.
        /// </summary>
        static readonly Thickness DefaultDropDownItemPadding = new Thickness(16d, 8d, 8d, 8d);
        protected ItemsEditBaseActualAppearance(EditBase owner) : base(owner) { }
        /// <summary>
        /// The constructor accepts any EditBase, but this cast requires Owner to be an
        /// ItemsEditBase.
        /// </summary>
        protected override ItemsEditBase Element { get { return (ItemsEditBase)base.Element; } }
        public Color DropDownBackgroundColor {
            get {
                return (Color)GetValue(ItemsEditBase.DropDownBackgroundColorProperty, "Surface_Flyout_background");
            }
        }
        public Color DropDownItemTextColor {
            get {
                return (Color)GetValue(ItemsEditBase.DropDownItemTextColorProperty, "Default_Foreground");
            }
        }
        public Color DropDownSelectedItemBackgroundColor {
            get {
                return (Color)GetValue(ItemsEditBase.DropDownSelectedItemBackgroundColorProperty, "Item_Selection_Background");
            }
        }
        public Color DropDownSelectedItemTextColor {
            get {
                return (Color)GetValue(ItemsEditBase.DropDownSelectedItemTextColorProperty, "Default_Foreground");
            }
        }
        public double DropDownItemFontSize {
            get {
                return (double)GetValue(ItemsEditBase.DropDownItemFontSizeProperty, () => DefaultFontSize);
            }
        }
        public Thickness DropDownItemPadding {
            get {
                return (Thickness)GetValue(ItemsEditBase.DropDownItemPaddingProperty, () => DefaultDropDownItemPadding);
            }
        }
        /// <summary>
        /// These two bypass GetValue, so they return the editor's current values with no resource
        /// or delegate default.
        /// </summary>
        public FontAttributes DropDownItemFontAttributes { get { return Element.DropDownItemFontAttributes; } }
        public string DropDownItemFontFamily { get { return Element.DropDownItemFontFamily; } }
    }
}
