/*
 * Builds an abstract form row with a caption, a detail line, a leading image and a trailing arrow
 * above an optional separator, and turns taps into an event and a command. CreateDefaultView wraps
 * a FormItemLayout in a ripple view. CreateConnectors registers one connector per visual part,
 * pairing a setter that drops its view into a FormItemLayout slot with a dictionary of
 * per-property mappers that copy settings onto that view. Row-level settings such as padding,
 * spacing, colors and separator state are pushed onto the layout or ripple view by
 * UpdateAppearance and OnPropertyChanged. A tap travels from the ripple view through OnTapped and
 * RaiseTap to the Tap event and, unless a handler marks it handled, to TapCommand.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using DevExpress.Maui.Controls;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Editors.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;

namespace DevExpress.Maui.Editors {
    /// <summary>
    /// Derived types supply the resolved appearance object through CreateActualAppearance and the
    /// bindable properties behind AllowTap and ShowArrow. If either of those properties is null,
    /// the matching CLR property reads false and ignores writes. IPaddingElement lets the padding
    /// default come from the resolved appearance instead of a fixed value.
    /// </summary>
    public abstract class FormItemBase : BaseFormItem, IPaddingElement {
        /// <summary>
        /// All of these bindable properties are one-way. Colors, fonts and margins reach the views
        /// through ActualAppearance in the mappers below. Text, Detail, line-break modes and line
        /// counts are copied from these properties directly.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindingUtils.Instance.CreateBindableProperty<FormItemBase, string>(o => o.Text, null, BindingMode.OneWay);
        public static readonly BindableProperty TextColorProperty = BindingUtils.Instance.CreateBindableProperty<FormItemBase, Color>(o => o.TextColor, null, BindingMode.OneWay);
        public static readonly BindableProperty TextMarginProperty = BindingUtils.Instance.CreateBindableProperty<FormItemBase, Thickness>(o => o.TextMargin, DXThickness.NullThickness, BindingMode.OneWay);
        public static readonly BindableProperty TextFontSizeProperty = BindingUtils.Instance.CreateBindableProperty<FormItemBase, double>(o => o.TextFontSize, 0d, BindingMode.OneWay);
        public static readonly BindableProperty TextFontAttributesProperty = BindingUtils.Instance.CreateBindableProperty<FormItemBase, FontAttributes>(o => o.TextFontAttributes, FontAttributes.None, BindingMode.OneWay);
        public static readonly BindableProperty TextFontFamilyProperty = BindingUtils.Instance.CreateBindableProperty<FormItemBase, string>(o => o.TextFontFamily, null, BindingMode.OneWay);
        public static readonly BindableProperty TextLineBreakModeProperty = BindingUtils.Instance.CreateBindableProperty<FormItemBase, LineBreakMode>(o => o.TextLineBreakMode, LineBreakMode.WordWrap, BindingMode.OneWay);
        public static readonly BindableProperty TextMaxLineCountProperty = BindingUtils.Instance.CreateBindableProperty<FormItemBase, int>(o => o.TextMaxLineCount, 0, BindingMode.OneWay);
        public static readonly BindableProperty DetailProperty = BindingUtils.Instance.CreateBindableProperty<FormItemBase, string>(o => o.Detail, null, BindingMode.OneWay);
        public static readonly BindableProperty DetailColorProperty = BindingUtils.Instance.CreateBindableProperty<FormItemBase, Color>(o => o.DetailColor, null, BindingMode.OneWay);
        public static readonly BindableProperty DetailMarginProperty = BindingUtils.Instance.CreateBindableProperty<FormItemBase, Thickness>(o => o.DetailMargin, DXThickness.NullThickness, BindingMode.OneWay);
        public static readonly BindableProperty ImageSourceProperty = BindingUtils.Instance.CreateBindableProperty<FormItemBase, ImageSource>(o => o.ImageSource, null, BindingMode.OneWay);
        public static readonly BindableProperty ImageTemplateProperty = BindingUtils.Instance.CreateBindableProperty<FormItemBase, DataTemplate>(o => o.ImageTemplate, null, BindingMode.OneWay);
        public static readonly BindableProperty ImageColorProperty = BindingUtils.Instance.CreateBindableProperty<FormItemBase, Color>(o => o.ImageColor, null, BindingMode.OneWay);
        /// <summary>
        /// A negative value, including this -1 default, counts as unset for the image size mappers;
        /// ImageHeight uses the same default.
        /// </summary>
        public static readonly BindableProperty ImageWidthProperty = BindingUtils.Instance.CreateBindableProperty<FormItemBase, double>(o => o.ImageWidth, -1d, BindingMode.OneWay);
        public static readonly BindableProperty ImageHeightProperty = BindingUtils.Instance.CreateBindableProperty<FormItemBase, double>(o => o.ImageHeight, -1d, BindingMode.OneWay);
        public static readonly BindableProperty ImageVerticalOptionsProperty = BindingUtils.Instance.CreateBindableProperty<FormItemBase, LayoutOptions>(o => o.ImageVerticalOptions, LayoutOptions.Center, BindingMode.OneWay);
        public static readonly BindableProperty ImageMarginProperty = BindingUtils.Instance.CreateBindableProperty<FormItemBase, Thickness>(o => o.ImageMargin, DXThickness.NullThickness, BindingMode.OneWay);
        /// <summary>
        /// Pushed to FormItemLayout by UpdateImageAlignToText. It defaults to false, while the
        /// arrow counterpart below defaults to true.
        /// </summary>
        internal static readonly BindableProperty ImageAlignToTextProperty = BindingUtils.Instance.CreateBindableProperty<FormItemBase, bool>(o => o.ImageAlignToText, false, BindingMode.OneWay);
        public static readonly BindableProperty ArrowVerticalOptionsProperty = BindingUtils.Instance.CreateBindableProperty<FormItemBase, LayoutOptions>(o => o.ArrowVerticalOptions, LayoutOptions.Fill, BindingMode.OneWay);
        public static readonly BindableProperty ArrowTemplateProperty = BindingUtils.Instance.CreateBindableProperty<FormItemBase, DataTemplate>(o => o.ArrowTemplate, null, BindingMode.OneWay);
        public static readonly BindableProperty ArrowMarginProperty = BindingUtils.Instance.CreateBindableProperty<FormItemBase, Thickness>(o => o.ArrowMargin, DXThickness.NullThickness, BindingMode.OneWay);
        public static readonly BindableProperty ArrowColorProperty = BindingUtils.Instance.CreateBindableProperty<FormItemBase, Color>(o => o.ArrowColor, null, BindingMode.OneWay);
        internal static readonly BindableProperty ArrowAlignToTextProperty = BindingUtils.Instance.CreateBindableProperty<FormItemBase, bool>(o => o.ArrowAlignToText, true, BindingMode.OneWay);
        public static readonly BindableProperty ShowSeparatorProperty = BindingUtils.Instance.CreateBindableProperty<FormItemBase, bool>(o => o.ShowSeparator, true, BindingMode.OneWay);
        public static readonly BindableProperty SeparatorColorProperty = BindingUtils.Instance.CreateBindableProperty<FormItemBase, Color>(o => o.SeparatorColor, null, BindingMode.OneWay);
        public static readonly BindableProperty SeparatorThicknessProperty = BindingUtils.Instance.CreateBindableProperty<FormItemBase, double>(o => o.SeparatorThickness, 1.0, BindingMode.OneWay);
        public static readonly BindableProperty SeparatorMarginProperty = BindingUtils.Instance.CreateBindableProperty<FormItemBase, Thickness>(o => o.SeparatorMargin, Thickness.Zero, BindingMode.OneWay);
        public static readonly BindableProperty DetailFontSizeProperty = BindingUtils.Instance.CreateBindableProperty<FormItemBase, double>(o => o.DetailFontSize, 0d, BindingMode.OneWay);
        public static readonly BindableProperty DetailFontAttributesProperty = BindingUtils.Instance.CreateBindableProperty<FormItemBase, FontAttributes>(o => o.DetailFontAttributes, FontAttributes.None, BindingMode.OneWay);
        public static readonly BindableProperty DetailFontFamilyProperty = BindingUtils.Instance.CreateBindableProperty<FormItemBase, string>(o => o.DetailFontFamily, null, BindingMode.OneWay);
        public static readonly BindableProperty TapCommandProperty = BindingUtils.Instance.CreateBindableProperty<FormItemBase, ICommand>(o => o.TapCommand, null, BindingMode.OneWay);
        public static readonly BindableProperty TapCommandParameterProperty = BindingUtils.Instance.CreateBindableProperty<FormItemBase, object>(o => o.TapCommandParameter, null, BindingMode.OneWay);
        public static readonly BindableProperty DetailLineBreakModeProperty = BindingUtils.Instance.CreateBindableProperty<FormItemBase, LineBreakMode>(o => o.DetailLineBreakMode, LineBreakMode.WordWrap, BindingMode.OneWay);
        public static readonly BindableProperty DetailMaxLineCountProperty = BindingUtils.Instance.CreateBindableProperty<FormItemBase, int>(o => o.DetailMaxLineCount, 0, BindingMode.OneWay);
        /// <summary>
        /// The ripple view receives ActualAppearance.PressedColor, not this raw value, so this
        /// default is only one input to the resolved color.
        /// </summary>
        public static readonly BindableProperty PressedColorProperty = BindingUtils.Instance.CreateBindableProperty<FormItemBase, Color>(o => o.PressedColor, Colors.Transparent, BindingMode.OneWay);
        /// <summary>
        /// Both spacing defaults are double.MinValue. The layout indents are taken from
        /// ActualAppearance.VerticalSpacing and HorizontalSpacing rather than from these
        /// properties.
        /// </summary>
        public static readonly BindableProperty VerticalSpacingProperty = BindingUtils.Instance.CreateBindableProperty<FormItemBase, double>(o => o.VerticalSpacing, double.MinValue, BindingMode.OneWay);
        public static readonly BindableProperty HorizontalSpacingProperty = BindingUtils.Instance.CreateBindableProperty<FormItemBase, double>(o => o.HorizontalSpacing, double.MinValue, BindingMode.OneWay);
        /// <summary>
        /// Keyed by the name of the item property the mapper reacts to; each entry copies one
        /// setting from the item onto the caption label. It is protected so a subclass that
        /// overrides CreateTextConnector can reuse or extend these entries.
        /// </summary>
        protected static readonly Dictionary<string, Action<Label, FormItemBase>> TextConnectorMappers = new Dictionary<string, Action<Label, FormItemBase>>() {
            {  nameof(TextColor), (label, x) => label.TextColor = x.ActualAppearance.TextColor },
            {  nameof(TextFontFamily), (label, x) => label.FontFamily = x.ActualAppearance.TextFontFamily },
            {  nameof(TextMargin), (label, x) => label.Margin = x.ActualAppearance.TextMargin },
            {  nameof(TextLineBreakMode), (label, x) => label.LineBreakMode = x.TextLineBreakMode },
            {  nameof(TextMaxLineCount), (label, x) => label.MaxLines = x.TextMaxLineCount },
            {  nameof(TextFontAttributes), (label, x) => label.FontAttributes = x.ActualAppearance.TextFontAttributes },
            {  nameof(TextFontSize), (label, x) => label.FontSize = x.ActualAppearance.TextFontSize },
            {  nameof(Text), (label, x) => {
                // Setting text also forces vertical centering and visibility in one step, so the
                // label state stays consistent whenever Text changes.
                label.Text = x.Text;
                label.VerticalTextAlignment = TextAlignment.Center;
                // A null or empty caption hides the label rather than leaving a blank one; for
                // example, Text = "" gives IsVisible = false.
                label.IsVisible = !string.IsNullOrEmpty(x.Text);
            }},
        };
        /// <summary>
        /// Same shape as the caption mappers but applied to the detail label. The Detail entry sets
        /// no vertical alignment.
        /// </summary>
        static readonly Dictionary<string, Action<Label, FormItemBase>> DetailConnectorMappers = new Dictionary<string, Action<Label, FormItemBase>>() {
            {  nameof(DetailColor), (label, x) => label.TextColor = x.ActualAppearance.DetailColor },
            {  nameof(DetailFontFamily), (label, x) => label.FontFamily = x.ActualAppearance.DetailFontFamily },
            {  nameof(DetailMargin), (label, x) => label.Margin = x.ActualAppearance.DetailMargin },
            {  nameof(DetailLineBreakMode), (label, x) => label.LineBreakMode = x.DetailLineBreakMode },
            {  nameof(DetailMaxLineCount), (label, x) => label.MaxLines = x.DetailMaxLineCount },
            {  nameof(DetailFontAttributes), (label, x) => label.FontAttributes = x.ActualAppearance.DetailFontAttributes },
            {  nameof(DetailFontSize), (label, x) => label.FontSize = x.ActualAppearance.DetailFontSize },
            {  nameof(Detail), (label, x) => {
                label.Text = x.Detail;
                // As with the caption, a null or empty Detail hides the detail label.
                label.IsVisible = !string.IsNullOrEmpty(x.Detail);
                }
            },
        };

        /// <summary>
        /// Mappers for the leading image. The arrow uses its own dictionary below, so image
        /// settings never leak onto the arrow.
        /// </summary>
        static readonly Dictionary<string, Action<DXImage, FormItemBase>> ImageConnectorMappers = new Dictionary<string, Action<DXImage, FormItemBase>>() {
            {  nameof(ImageSource), (image, x) => {
                // Every source change also hides the image when the source is null and reapplies
                // AspectFit scaling.
                image.Source = x.ImageSource;
                image.IsVisible = x.ImageSource != null;
                image.Aspect = Aspect.AspectFit;
                }},
            {  nameof(ImageColor), (image, x) => image.TintColor = x.ImageColor },
            {  nameof(ImageWidth), (image, x) => {
                // Both sizes are re-resolved together whichever one changed, and the ImageHeight
                // entry repeats this logic. For example, width -1 and height -1 give 24 by 24.
                // Width 40 and height -1 set WidthRequest 40 and clear HeightRequest. Width 0
                // counts as set because 0 >= 0.
                if(x.ImageWidth >= 0 || x.ImageHeight >= 0) {
                    if (x.ImageHeight >= 0)
                        image.HeightRequest = x.ImageHeight;
                    else
                        image.ClearValue(VisualElement.HeightRequestProperty);
                    if (x.ImageWidth >= 0)
                        image.WidthRequest = x.ImageWidth;
                    else
                        image.ClearValue(VisualElement.WidthRequestProperty);
                } else {
                    // Neither dimension is set, so the image gets a fixed ImageDefaultSize square
                    // instead of sizing to its source.
                    image.WidthRequest = ImageDefaultSize;
                    image.HeightRequest = ImageDefaultSize;
                }
                }},
            {  nameof(ImageHeight), (image, x) => {
                // Identical to the ImageWidth entry so that a change to either property yields the
                // same pair of requests.
                if(x.ImageWidth >= 0 || x.ImageHeight >= 0) {
                    if (x.ImageHeight >= 0)
                        image.HeightRequest = x.ImageHeight;
                    else
                        image.ClearValue(VisualElement.HeightRequestProperty);
                    if (x.ImageWidth >= 0)
                        image.WidthRequest = x.ImageWidth;
                    else
                        image.ClearValue(VisualElement.WidthRequestProperty);
                } else {
                    // Same fallback as in the ImageWidth entry: 24 by 24 when both sizes are
                    // negative.
                    image.WidthRequest = ImageDefaultSize;
                    image.HeightRequest = ImageDefaultSize;
                }
                }},
            {  nameof(ImageVerticalOptions), (image, x) => image.VerticalOptions = x.ImageVerticalOptions },
            {  nameof(ImageMargin), (image, x) => image.Margin = x.ActualAppearance.ImageMargin },
        };
        /// <summary>
        /// The arrow has no source mapper; its image comes from the init action passed in
        /// CreateConnectors. ShowArrow drives its visibility.
        /// </summary>
        static readonly Dictionary<string, Action<DXImage, FormItemBase>> ArrowConnectorMappers = new Dictionary<string, Action<DXImage, FormItemBase>>() {
            {  nameof(ArrowColor), (image, x) => image.TintColor = x.ActualAppearance.ArrowColor },
            {  nameof(ArrowVerticalOptions), (image, x) => image.VerticalOptions = x.ArrowVerticalOptions },
            {  nameof(ArrowMargin), (image, x) => image.Margin = x.ActualAppearance.ArrowMargin },
            {  nameof(ShowArrow), (image, x) => image.IsVisible = x.ShowArrow },
        };

        /// <summary>
        /// Assigned as the arrow image source by the arrow connector's init action.
        /// </summary>
        const string NavigateNextImageName = "dxe_navigate_next";
        /// <summary>
        /// Applied to both width and height when ImageWidth and ImageHeight are both negative.
        /// </summary>
        const double ImageDefaultSize = 24;
        /// <summary>
        /// Plain field rather than a bindable property, so it changes only through the internal
        /// LastInGroup setter.
        /// </summary>
        bool lastInGroup;

        public double VerticalSpacing {
            get { return (double)GetValue(VerticalSpacingProperty); }
            set { SetValue(VerticalSpacingProperty, value); }
        }
        public double HorizontalSpacing {
            get { return (double)GetValue(HorizontalSpacingProperty); }
            set { SetValue(HorizontalSpacingProperty, value); }
        }
        public string Text {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
        [System.ComponentModel.TypeConverter(typeof(Microsoft.Maui.Controls.FontSizeConverter))]
        public double TextFontSize {
            get { return (double)GetValue(TextFontSizeProperty); }
            set { SetValue(TextFontSizeProperty, value); }
        }
        public FontAttributes TextFontAttributes {
            get { return (FontAttributes)GetValue(TextFontAttributesProperty); }
            set { SetValue(TextFontAttributesProperty, value); }
        }
        public string TextFontFamily {
            get { return (string)GetValue(TextFontFamilyProperty); }
            set { SetValue(TextFontFamilyProperty, value); }
        }
        public Color TextColor {
            get { return (Color)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }
        public Thickness TextMargin {
            get { return (Thickness)GetValue(TextMarginProperty); }
            set { SetValue(TextMarginProperty, value); }
        }
        public LineBreakMode TextLineBreakMode {
            get { return (LineBreakMode)GetValue(TextLineBreakModeProperty); }
            set { SetValue(TextLineBreakModeProperty, value); }
        }
        public int TextMaxLineCount {
            get { return (int)GetValue(TextMaxLineCountProperty); }
            set { SetValue(TextMaxLineCountProperty, value); }
        }
        public string Detail {
            get { return (string)GetValue(DetailProperty); }
            set { SetValue(DetailProperty, value); }
        }
        [System.ComponentModel.TypeConverter(typeof(Microsoft.Maui.Controls.FontSizeConverter))]
        public double DetailFontSize {
            get { return (double)GetValue(DetailFontSizeProperty); }
            set { SetValue(DetailFontSizeProperty, value); }
        }
        public FontAttributes DetailFontAttributes {
            get { return (FontAttributes)GetValue(DetailFontAttributesProperty); }
            set { SetValue(DetailFontAttributesProperty, value); }
        }
        public string DetailFontFamily {
            get { return (string)GetValue(DetailFontFamilyProperty); }
            set { SetValue(DetailFontFamilyProperty, value); }
        }
        public Color DetailColor {
            get { return (Color)GetValue(DetailColorProperty); }
            set { SetValue(DetailColorProperty, value); }
        }
        public Thickness DetailMargin {
            get { return (Thickness)GetValue(DetailMarginProperty); }
            set { SetValue(DetailMarginProperty, value); }
        }
        public LineBreakMode DetailLineBreakMode {
            get { return (LineBreakMode)GetValue(DetailLineBreakModeProperty); }
            set { SetValue(DetailLineBreakModeProperty, value); }
        }
        public int DetailMaxLineCount {
            get { return (int)GetValue(DetailMaxLineCountProperty); }
            set { SetValue(DetailMaxLineCountProperty, value); }
        }
        public ImageSource ImageSource {
            get { return (ImageSource)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }
        public Color ImageColor {
            get { return (Color)GetValue(ImageColorProperty); }
            set { SetValue(ImageColorProperty, value); }
        }
        public double ImageWidth {
            get { return (double)GetValue(ImageWidthProperty); }
            set { SetValue(ImageWidthProperty, value); }
        }
        public double ImageHeight {
            get { return (double)GetValue(ImageHeightProperty); }
            set { SetValue(ImageHeightProperty, value); }
        }
        public LayoutOptions ImageVerticalOptions {
            get { return (LayoutOptions)GetValue(ImageVerticalOptionsProperty); }
            set { SetValue(ImageVerticalOptionsProperty, value); }
        }
        public Thickness ImageMargin {
            get { return (Thickness)GetValue(ImageMarginProperty); }
            set { SetValue(ImageMarginProperty, value); }
        }
        internal bool ImageAlignToText {
            get { return (bool)GetValue(ImageAlignToTextProperty); }
            set { SetValue(ImageAlignToTextProperty, value); }
        }
        public LayoutOptions ArrowVerticalOptions {
            get { return (LayoutOptions)GetValue(ArrowVerticalOptionsProperty); }
            set { SetValue(ArrowVerticalOptionsProperty, value); }
        }
        public DataTemplate ArrowTemplate {
            get { return (DataTemplate)GetValue(ArrowTemplateProperty); }
            set { SetValue(ArrowTemplateProperty, value); }
        }
        public Thickness ArrowMargin {
            get { return (Thickness)GetValue(ArrowMarginProperty); }
            set { SetValue(ArrowMarginProperty, value); }
        }
        public Color ArrowColor {
            get { return (Color)GetValue(ArrowColorProperty); }
            set { SetValue(ArrowColorProperty, value); }
        }
        internal bool ArrowAlignToText {
            get { return (bool)GetValue(ArrowAlignToTextProperty); }
            set { SetValue(ArrowAlignToTextProperty, value); }
        }
        /// <summary>
        /// Reads false when the subclass supplies no ShowArrowVirtualProperty.
        /// </summary>
        public bool ShowArrow {
            get { return ShowArrowVirtualProperty != null && (bool)GetValue(ShowArrowVirtualProperty); }
            set {
                // Without a backing property the write is silently dropped, so ShowArrow keeps
                // reading false.
                if (ShowArrowVirtualProperty != null)
                    SetValue(ShowArrowVirtualProperty, value);
            }
        }
        public bool ShowSeparator {
            get { return (bool)GetValue(ShowSeparatorProperty); }
            set { SetValue(ShowSeparatorProperty, value); }
        }
        public Color SeparatorColor {
            get { return (Color)GetValue(SeparatorColorProperty); }
            set { SetValue(SeparatorColorProperty, value); }
        }
        public double SeparatorThickness {
            get { return (double)GetValue(SeparatorThicknessProperty); }
            set { SetValue(SeparatorThicknessProperty, value); }
        }
        public Thickness SeparatorMargin {
            get { return (Thickness)GetValue(SeparatorMarginProperty); }
            set { SetValue(SeparatorMarginProperty, value); }
        }
        /// <summary>
        /// Assigned once per CreateActualAppearanceInstance call from the subclass factory. The
        /// mappers and Update methods read resolved values from it, so it must exist before any of
        /// them run.
        /// </summary>
        public virtual FormItemBaseActualAppearance ActualAppearance { get; private set; }
        public ICommand TapCommand {
            get { return (ICommand)GetValue(TapCommandProperty); }
            set { SetValue(TapCommandProperty, value); }
        }
        public object TapCommandParameter {
            get { return GetValue(TapCommandParameterProperty); }
            set { SetValue(TapCommandParameterProperty, value); }
        }
        public bool AllowTap {
            // Like ShowArrow, this reads false and drops writes when the subclass returns no
            // AllowTapVirtualProperty.
            get { return AllowTapVirtualProperty != null && (bool)GetValue(AllowTapVirtualProperty); }
            set {
                if (AllowTapVirtualProperty != null)
                    SetValue(AllowTapVirtualProperty, value);
            }
        }
        public Color PressedColor {
            get { return (Color)GetValue(PressedColorProperty); }
            set { SetValue(PressedColorProperty, value); }
        }

        public DataTemplate ImageTemplate {
            get { return (DataTemplate)GetValue(ImageTemplateProperty); }
            set { SetValue(ImageTemplateProperty, value); }
        }
        internal bool LastInGroup {
            get { return lastInGroup; }
            set {
                // Skipping equal values avoids re-pushing separator state to the layout.
                if (LastInGroup == value)
                    return;
                lastInGroup = value;
                // Recomputes the separator, because being last in a group suppresses it regardless
                // of ShowSeparator.
                UpdateShowSeparator();
            }
        }
        /// <summary>
        /// Holds whatever CreateTextConnector returned, so subclasses can reach the caption
        /// connector even when they replaced it.
        /// </summary>
        protected IFormItemConnector TextConnector { get; private set; }
        /// <summary>
        /// Created in CreateDefaultView; UpdatePressedColor and UpdateAllowTap dereference it, so
        /// they need that method to have run.
        /// </summary>
        protected Internal.RippleEffectView RippleEffectView { get; set; }
        /// <summary>
        /// Created in CreateDefaultView. The connector setters and most Update methods write into
        /// it, so it must be assigned before they run.
        /// </summary>
        internal Internal.FormItemLayout FormItemLayout { get; set; }
        /// <summary>
        /// The subclass chooses which bindable property backs AllowTap; returning null disables
        /// tapping through this property.
        /// </summary>
        protected abstract BindableProperty AllowTapVirtualProperty { get; }
        protected abstract BindableProperty ShowArrowVirtualProperty { get; }

        /// <summary>
        /// Raised before TapCommand. A handler that sets Handled to true stops the command from
        /// running.
        /// </summary>
        public event EventHandler<HandledEventArgs> Tap;

        protected override ILayoutManager CreateLayoutManager() {
            // Replaces the default layout logic with one that stacks children over the same
            // bounds.
            return new FormItemBaseLayoutManager(this);
        }
        /// <summary>
        /// Adds connectors in the order caption, detail, image, arrow. Each setter lambda places
        /// the created view into its own FormItemLayout slot.
        /// </summary>
        protected override void CreateConnectors(IList<IFormItemConnector> connectors) {
            // Goes through the virtual factory so a subclass can swap the caption connector, and
            // the result is kept in TextConnector.
            TextConnector = CreateTextConnector();
            connectors.Add(TextConnector);;
            connectors.Add(new TextFormItemBaseConnector(this, (owner, x) => owner.FormItemLayout.DetailLabel = (Label)x, DetailConnectorMappers));
            connectors.Add(new ImageFormItemBaseConnector(this, (owner, x) => owner.FormItemLayout.ImageContent = x, ImageConnectorMappers, ImageTemplateProperty));
            // The arrow connector also takes ShowArrowVirtualProperty as its show property. Its
            // init action assigns the default arrow image as the source.
            connectors.Add(new ImageFormItemBaseConnector(this, (owner, x) => owner.FormItemLayout.ArrowContent = x, ArrowConnectorMappers, ArrowTemplateProperty, ShowArrowVirtualProperty, (x) => x.Source = NavigateNextImageName));
        }
        protected sealed override void CreateActualAppearanceInstance() {
            // Sealed so every subclass still gets ActualAppearance set here; subclasses only
            // provide the object through CreateActualAppearance.
            this.ActualAppearance = CreateActualAppearance();
        }
        protected virtual IFormItemConnector CreateTextConnector() {
            return new TextFormItemBaseConnector(this, (owner, x) => owner.FormItemLayout.TextLabel = (Label)x, TextConnectorMappers);
        }
        protected abstract FormItemBaseActualAppearance CreateActualAppearance();
        protected override void CreateDefaultView() {
            // Clearing first means a repeated call ends with exactly the one ripple view this
            // method adds.
            Clear();
            RippleEffectView = new RippleEffectView();
            FormItemLayout = new FormItemLayout();
            // The tap handler is attached as soon as the ripple view exists, before it is given
            // content or added to the item.
            SubscribeRippleEffectViewEvents();
            RippleEffectView.Content = FormItemLayout;
            Add(RippleEffectView);
        }
        /// <summary>
        /// Binds the Label control type and this owner type so the caption and detail connectors
        /// can be built from a setter and a mapper dictionary.
        /// </summary>
        protected class TextFormItemBaseConnector : FormItemConnector<Label, FormItemBase> {
            public TextFormItemBaseConnector(FormItemBase owner, Action<FormItemBase, View> setControl, Dictionary<string, Action<Label, FormItemBase>> mapper, Action<Label> init = null) :
                base(owner, setControl, mapper, init) { }
        }
        /// <summary>
        /// Private templated connector for DXImage parts. It receives the template property and an
        /// optional show property, for example ShowArrowVirtualProperty for the arrow.
        /// </summary>
        class ImageFormItemBaseConnector : FormItemBaseTemplatedConnector<DXImage, FormItemBase> {
            public ImageFormItemBaseConnector(FormItemBase owner, Action<FormItemBase, View> setControl, Dictionary<string, Action<DXImage, FormItemBase>> mapper, BindableProperty templateProperty, BindableProperty showProperty = null, Action<DXImage> init = null)
                : base(owner, setControl, mapper, templateProperty, showProperty, init) { }
        }
        /// <summary>
        /// Label-based content connector exposed to subclasses with explicit template, content and
        /// show properties.
        /// </summary>
        protected class FormItemBaseContentTemplatedConnector : FormItemBaseContentTemplatedConnector<Label, FormItemBase> {
            public FormItemBaseContentTemplatedConnector(FormItemBase owner, Action<FormItemBase, View> setControl, Dictionary<string, Action<Label, FormItemBase>> mapper,
                BindableProperty templateProperty, BindableProperty contentProperty, BindableProperty showProperty = null, Action<Label> init = null) :
                base(owner, setControl, mapper, templateProperty, contentProperty, showProperty,init) { }
        }
        /// <summary>
        /// Places inline content into FormItemLayout.InlineContent. Its mappers cast the owner to
        /// IInlineContentElement, so an owner that does not implement that interface throws
        /// InvalidCastException when they run.
        /// </summary>
        internal class InlineContentTemplateConnector : FormItemBaseContentTemplatedConnector<Label, FormItemBase> {
            internal interface IInlineContentElement {
                object InlineContent { get; set; }
                DataTemplate InlineContentTemplate { get; set; }
            }
            /// <summary>
            /// Declared with the interface as declaring type, so any element implementing
            /// IInlineContentElement can carry these values.
            /// </summary>
            public static readonly BindableProperty InlineContentProperty =
               BindableProperty.Create("InlineContent", typeof(object), typeof(IInlineContentElement));
            public static readonly BindableProperty InlineContentTemplateProperty =
               BindableProperty.Create("InlineContentTemplate", typeof(DataTemplate), typeof(IInlineContentElement));
            internal static readonly Dictionary<string, Action<Label, FormItemBase>> ContentConnectorMappers =
                 new Dictionary<string, Action<Label, FormItemBase>>() {
                { nameof(IInlineContentElement.InlineContent), (label, x) => label.Text = ((IInlineContentElement)x).InlineContent?.ToString() },
                { nameof(ActualAppearance), (label, x) => {
                    // Detail styling is applied first, and the color line below then overrides the
                    // detail color with the inline content color. Swapping the two lines would
                    // leave the detail color showing.
                    ContentTemplateConnector.DefaultLabelAppearanceMappingHandler(label, x);
                    label.VerticalOptions = LayoutOptions.Center;
                    label.TextColor = x.ActualAppearance.InlineContentTextColor;
                    }},
                { "InlineContentTextColor", (label, x) => label.TextColor = x.ActualAppearance.InlineContentTextColor},
                };
            public InlineContentTemplateConnector(FormItemBase owner)
                : base(owner, (b, x) => b.FormItemLayout.InlineContent = x, ContentConnectorMappers, InlineContentTemplateProperty, InlineContentProperty) { }
            /// <summary>
            /// A null mapper falls back to the shared ContentConnectorMappers, so callers can swap
            /// only the setter.
            /// </summary>
            public InlineContentTemplateConnector(FormItemBase owner, Action<FormItemBase, View> setControl, Dictionary<string, Action<Label, FormItemBase>> mapper = null)
                : base(owner, setControl, mapper ?? ContentConnectorMappers, InlineContentTemplateProperty, InlineContentProperty) { }
        }
        /// <summary>
        /// Places content into FormItemLayout.Content. As with the inline connector, the mappers
        /// cast the owner to IContentElement.
        /// </summary>
        internal class ContentTemplateConnector : FormItemBaseContentTemplatedConnector<Label, FormItemBase> {
            internal interface IContentElement {
                object Content { get; set; }
                DataTemplate ContentTemplate { get; set; }
            }
            public static readonly BindableProperty ContentProperty =
               BindableProperty.Create("Content", typeof(object), typeof(IContentElement));
            public static readonly BindableProperty ContentTemplateProperty =
               BindableProperty.Create("ContentTemplate", typeof(DataTemplate), typeof(IContentElement));
            static readonly Dictionary<string, Action<Label, FormItemBase>> ContentConnectorMappers = new Dictionary<string, Action<Label, FormItemBase>>() {
                { nameof(IContentElement.Content), (label, x) => label.Text = ((IContentElement)x).Content?.ToString() },
                { nameof(ActualAppearance), DefaultLabelAppearanceMappingHandler }
                };
            /// <summary>
            /// Gives plain content labels the detail line's resolved color, font size, attributes,
            /// family and margin. The inline connector reuses it before overriding color and
            /// vertical options.
            /// </summary>
            internal static void DefaultLabelAppearanceMappingHandler(Label label, FormItemBase x) {
                label.TextColor = x.ActualAppearance.DetailColor;
                label.FontSize = x.ActualAppearance.DetailFontSize;
                label.FontAttributes = x.ActualAppearance.DetailFontAttributes;
                label.FontFamily = x.ActualAppearance.DetailFontFamily;
                label.Margin = x.ActualAppearance.DetailMargin;
            }
            public ContentTemplateConnector(FormItemBase owner)
                : base(owner, (b, x) => b.FormItemLayout.Content = x, ContentConnectorMappers, ContentTemplateProperty, ContentProperty) { }
        }
        /// <summary>
        /// Pushes every row-level setting from the resolved appearance onto the layout and ripple
        /// view before the base update runs. It dereferences FormItemLayout and RippleEffectView,
        /// so CreateDefaultView must have run first. TextDetailOverlap is copied only here.
        /// </summary>
        protected override void UpdateAppearance() {
            UpdatePadding();
            UpdateBackgroundColor();
            UpdatePressedColor();
            UpdateHorizontalSpacing();
            UpdateVerticalSpacing();
            UpdateSeparatorColor();
            UpdateSeparatorThickness();
            UpdateShowSeparator();
            UpdateAllowTap();
            UpdateImageAlignToText();
            FormItemLayout.TextDetailOverlap = ActualAppearance.TextDetailOverlap;
            base.UpdateAppearance();
        }
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null) {
            // The base handler runs first; afterwards only the names listed below trigger a
            // targeted update of the layout or ripple view.
            base.OnPropertyChanged(propertyName);
            switch (propertyName) {
                case nameof(Padding):
                    UpdatePadding();
                    break;
                case nameof(BackgroundColor):
                    UpdateBackgroundColor();
                    break;
                case nameof(PressedColor):
                    UpdatePressedColor();
                    break;
                case nameof(HorizontalSpacing):
                    UpdateHorizontalSpacing();
                    break;
                case nameof(VerticalSpacing):
                    UpdateVerticalSpacing();
                    break;
                case nameof(AllowTap):
                    UpdateAllowTap();
                    break;
                case nameof(SeparatorColor):
                    UpdateSeparatorColor();
                    break;
                case nameof(ShowSeparator):
                    UpdateShowSeparator();
                    break;
                case nameof(SeparatorThickness):
                    UpdateSeparatorThickness();
                    break;
                case nameof(SeparatorMargin):
                    UpdateSeparatorMargin();
                    break;
                case nameof(ImageAlignToText):
                    UpdateImageAlignToText();
                    break;
                case nameof(ArrowAlignToText):
                    UpdateArrowAlignToText();
                    break;
            }
        }
        void SubscribeRippleEffectViewEvents() {
            // Subscribed once per ripple view; CreateDefaultView builds a new view each time it is
            // called.
            RippleEffectView.Tap += OnTapped;
        }
        void UpdatePadding() {
            // The layout receives the resolved padding, not the raw Padding property.
            FormItemLayout.Padding = ActualAppearance.Padding;
        }
        void UpdateBackgroundColor() {
            FormItemLayout.BackgroundColor = ActualAppearance.BackgroundColor;
        }
        void UpdatePressedColor() {
            // Resolved pressed color from ActualAppearance, not the raw PressedColor property.
            RippleEffectView.PressedColor = ActualAppearance.PressedColor;
        }
        void UpdateHorizontalSpacing() {
            FormItemLayout.HorizontalIndent = ActualAppearance.HorizontalSpacing;
        }
        void UpdateVerticalSpacing() {
            FormItemLayout.VerticalIndent = ActualAppearance.VerticalSpacing;
        }
        void UpdateAllowTap() {
            // Uses the CLR AllowTap value, which is false when the subclass gives no backing
            // property.
            RippleEffectView.AllowTap = AllowTap;
        }
        void UpdateSeparatorColor() {
            FormItemLayout.SeparatorColor = ActualAppearance.SeparatorColor;
        }
        void UpdateSeparatorThickness() {
            FormItemLayout.SeparatorThickness = ActualAppearance.SeparatorThickness;
        }
        void UpdateSeparatorMargin() {
            // The raw SeparatorMargin value is applied, unlike color and thickness, which come
            // from ActualAppearance.
            FormItemLayout.SeparatorMargin = SeparatorMargin;
        }
        void UpdateShowSeparator() {
            // The separator shows only when the item is not last in its group and ShowSeparator is
            // true. For example, ShowSeparator true with LastInGroup true still gives false.
            FormItemLayout.ShowSeparator = !LastInGroup && ShowSeparator;
        }
        void UpdateImageAlignToText() {
            // Raw property value is forwarded without going through ActualAppearance.
            FormItemLayout.ImageAlignToText = ImageAlignToText;
        }
        void UpdateArrowAlignToText() {
            FormItemLayout.ArrowAlignToText = ArrowAlignToText;
        }
        void OnTapped(object sender, System.EventArgs e) {
            // Taps on a disabled item are dropped here, before the Tap event or the command see
            // them.
            if (IsEnabled)
                RaiseTap();
        }
        /// <summary>
        /// Protected internal so other code in the assembly and subclasses can trigger the same tap
        /// path without going through the ripple view.
        /// </summary>
        protected internal void RaiseTap() {
            // Handled starts false, so with no subscribers, or with handlers that leave it false,
            // the command still runs.
            var args = new HandledEventArgs(false);
            if (Tap != null)
                Tap(this, args);
            if (args.Handled)
                return;
            ProcessTap();
        }
        protected virtual void ProcessTap() {
            // A null command makes a tap a no-op after the event.
            if (TapCommand == null)
                return;
            // The same TapCommandParameter is passed to both CanExecute and Execute, and Execute
            // runs only when CanExecute returns true.
            if (TapCommand.CanExecute(TapCommandParameter))
                TapCommand.Execute(TapCommandParameter);
        }
        /// <summary>
        /// Supplies the resolved padding as the default, so an unset Padding matches the appearance
        /// object.
        /// </summary>
        Thickness IPaddingElement.PaddingDefaultValueCreator() {
            return ActualAppearance.Padding;
        }
        /// <summary>
        /// Overlays all children: each one is measured against the full constraints and arranged
        /// into the full bounds. CreateDefaultView adds the ripple view as the child it places
        /// here.
        /// </summary>
        class FormItemBaseLayoutManager : LayoutManager {
            public FormItemBaseLayoutManager(Microsoft.Maui.ILayout layout) : base(layout) { }

            /// <summary>
            /// The result is the largest width and largest height over all children. For example,
            /// children of 100x40 and 80x60 give 100x60, and no children give 0x0.
            /// </summary>
            public override Size Measure(double widthConstraint, double heightConstraint) {
                double width = 0;
                double height = 0;
                foreach (IView child in Layout) {
                    Size size = child.Measure(widthConstraint, heightConstraint);
                    width = Math.Max(width, size.Width);
                    height = Math.Max(height, size.Height);
                }
                return new Size(width, height);
            }

            /// <summary>
            /// Every child receives the whole rectangle, and the layout reports the bounds size
            /// unchanged.
            /// </summary>
            public override Size ArrangeChildren(Rect bounds) {
                foreach (IView child in Layout) {
                    child.Arrange(bounds);
                }
                return bounds.Size;
            }
        }
    }
}
