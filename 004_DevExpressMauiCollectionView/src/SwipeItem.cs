/*
 * A swipe button whose visual is an internal horizontal StackLayout holding an Image and a Label.
 * Each bindable property, registered in the static constructor, has a change callback that pushes
 * the new value onto the image or the label. The instance constructor seeds the label's font
 * settings from ActualAppearance. InternalView is parented to this item and receives its binding
 * context, so bindings inside it resolve against the same data as the item.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui.Platform;

namespace DevExpress.Maui.CollectionView {
    public class SwipeItem : SwipeItemBase {
        /// <summary>
        /// These fields are assigned in the static constructor at the end of the class rather than
        /// by inline initializers.
        /// </summary>
        public static readonly BindableProperty ImageProperty;
        public static readonly BindableProperty CaptionProperty;
        public static readonly BindableProperty FontColorProperty;
        public static readonly BindableProperty FontAttributesProperty;
        public static readonly BindableProperty FontFamilyProperty;
        public static readonly BindableProperty FontSizeProperty;

        /// <summary>
        /// The body is empty; calling Init forces the static constructor to run, which registers
        /// the bindable properties.
        /// </summary>
        internal static void Init() { }

        /// <summary>
        /// The image and label are created once per item and never replaced. Property changes only
        /// update their Source and text settings.
        /// </summary>
        Image image = new Image();
        Label label = new Label();
        internal StackLayout InternalView { get; } = new StackLayout();

        /// <summary>
        /// Layout settings come first, then the children are added, then the label's font is seeded
        /// from ActualAppearance. The seeding writes to the label directly and leaves the bindable
        /// properties at their defaults, so a later FontColor, FontSize or similar assignment
        /// overrides the appearance value through its change callback.
        /// </summary>
        public SwipeItem() {
            SetInternalViewSettings();
            InternalView.Children.Add(image);
            InternalView.Children.Add(label);
            UpdateFontColor(ActualAppearance.TextColor);
            UpdateFontAttributes(ActualAppearance.FontAttributes);
            UpdateFontFamily(ActualAppearance.FontFamily);
            UpdateFontSize(ActualAppearance.FontSize);
        }

        public string Caption {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        public ImageSource Image {
            get { return (ImageSource)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }

        public Color FontColor {
            get { return (Color)GetValue(FontColorProperty); }
            set { SetValue(FontColorProperty, value); }
        }

        public FontAttributes FontAttributes {
            get { return (FontAttributes)GetValue(FontAttributesProperty); }
            set { SetValue(FontAttributesProperty, value); }
        }

        public string FontFamily {
            get { return (string)GetValue(FontFamilyProperty); }
            set { SetValue(FontFamilyProperty, value); }
        }

        /// <summary>
        /// FontSizeConverter lets XAML give this property as a named size as well as a number. The
        /// registered default is -1.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(FontSizeConverter))]
        public double FontSize {
            get { return (double)GetValue(FontSizeProperty); }
            set { SetValue(FontSizeProperty, value); }
        }
        void UpdateText(string text) {
            label.Text = text;
        }
        void UpdateFontColor(Color color) {
            label.TextColor = color;
        }
        void UpdateFontSize(double size) {
            label.FontSize = size;
        }
        void UpdateFontAttributes(FontAttributes attributes) {
            label.FontAttributes = attributes;
        }
        void UpdateFontFamily(string fontFamily) {
            label.FontFamily = fontFamily;
        }
        void UpdateImage(ImageSource img) {
            image.Source = img;
        }

        /// <summary>
        /// The new text is read back through Caption rather than taken from newValue; both hold the
        /// same string.
        /// </summary>
        static void OnTextChanged(BindableObject bindable, object oldValue, object newValue) {
            var swipeItem = (SwipeItem)bindable;
            swipeItem.UpdateText(swipeItem.Caption);
        }
        /// <summary>
        /// The casts assume values of each property's type. A null ImageSource clears the image.
        /// </summary>
        static void OnImageChanged(BindableObject bindable, object oldValue, object newValue) {
            ((SwipeItem)bindable).UpdateImage((ImageSource)newValue);
        }
        static void OnFontColorChanged(BindableObject bindable, object oldValue, object newValue) {
            ((SwipeItem)bindable).UpdateFontColor((Color)newValue);
        }
        static void OnFontAttributesChanged(BindableObject bindable, object oldValue, object newValue) {
            ((SwipeItem)bindable).UpdateFontAttributes((FontAttributes)newValue);
        }
        static void OnFontSizeChanged(BindableObject bindable, object oldValue, object newValue) {
            ((SwipeItem)bindable).UpdateFontSize((double)newValue);
        }
        static void OnFontFamilyChanged(BindableObject bindable, object oldValue, object newValue) {
            ((SwipeItem)bindable).UpdateFontFamily((string)newValue);
        }
        /// <summary>
        /// The layout has 10 padding and 6 spacing between image and label. It is centred
        /// vertically and fills and expands horizontally, and the label is also centred vertically
        /// inside it.
        /// </summary>
        void SetInternalViewSettings() {
            InternalView.Padding = 10;
            InternalView.Orientation = StackOrientation.Horizontal;
            InternalView.Spacing = 6;
            LayoutOptions centerOptions = new LayoutOptions();
            centerOptions.Alignment = LayoutAlignment.Center;
            LayoutOptions fillExpandOptions = new LayoutOptions();
            fillExpandOptions.Alignment = LayoutAlignment.Fill;
            fillExpandOptions.Expands = true;

            InternalView.VerticalOptions = centerOptions;
            InternalView.HorizontalOptions = fillExpandOptions;
            label.VerticalOptions = centerOptions;
        }
        /// <summary>
        /// InternalView receives the item's binding context as an inherited context, so bindings
        /// set inside it follow the item's data.
        /// </summary>
        protected override void OnBindingContextChanged() {
            MauiReflection.BindableObject.SetInheritedBindingContext(InternalView, BindingContext);
            base.OnBindingContextChanged();
        }
        /// <summary>
        /// Setting Parent after the base call makes this item the logical parent of InternalView.
        /// </summary>
        protected override void OnParentSet() {
            base.OnParentSet();
            InternalView.Parent = this;
        }


        /// <summary>
        /// All six properties are OneWay. Their defaults are Image null, Caption null, FontColor
        /// DXColor.Default, FontAttributes None, FontFamily null and FontSize -1. Each property
        /// gets the change callback that updates the internal view.
        /// </summary>
        static SwipeItem() {
            ImageProperty = BindingUtils.Instance.CreateBindableProperty<SwipeItem, ImageSource>(o => o.Image, null, BindingMode.OneWay, null, OnImageChanged);
            CaptionProperty = BindingUtils.Instance.CreateBindableProperty<SwipeItem, string>(o => o.Caption, null, BindingMode.OneWay, null, OnTextChanged);
            FontColorProperty = BindingUtils.Instance.CreateBindableProperty<SwipeItem, Color>(o => o.FontColor, DXColor.Default, BindingMode.OneWay, null, OnFontColorChanged);
            FontAttributesProperty = BindingUtils.Instance.CreateBindableProperty<SwipeItem, FontAttributes>(o => o.FontAttributes, FontAttributes.None, BindingMode.OneWay, null, OnFontAttributesChanged);
            FontFamilyProperty = BindingUtils.Instance.CreateBindableProperty<SwipeItem, string>(o => o.FontFamily, null, BindingMode.OneWay, null, OnFontFamilyChanged);
            FontSizeProperty = BindingUtils.Instance.CreateBindableProperty<SwipeItem, double>(o => o.FontSize, -1d, BindingMode.OneWay, null, OnFontSizeChanged);
        }
    }
}
