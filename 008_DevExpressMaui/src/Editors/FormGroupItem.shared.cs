/*
 * Groups child form items under an optional header label, stacks them vertically and can draw a
 * separator line along the bottom edge. The public Items collection is the content property; once
 * CreateDefaultView has created the inner VerticalStackLayout and subscribed to the collection,
 * each change is mirrored into that stack. The header label and separator line are created through
 * connectors, and their property mappers copy values from this item onto them. A nested layout
 * manager measures and arranges the header, the item stack and the separator by reaching them
 * through this item's private properties rather than by child order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Editors.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using Color = Microsoft.Maui.Graphics.Color;
using LayoutManager = Microsoft.Maui.Layouts.LayoutManager;

namespace DevExpress.Maui.Editors {
    /// <summary>
    /// Items declared as XAML content are added to InnerItems through this property, and they reach
    /// the visual tree only through OnItemsCollectionChanged.
    /// </summary>
    [ContentProperty(nameof(Items))]
    public class FormGroupItem : BaseFormItem, IPaddingElement {
        /// <summary>
        /// Each bindable property is one-way and has no change callback here; changes are handled
        /// by name in OnPropertyChanged or in the mapper dictionaries below.
        /// </summary>
        public static readonly BindableProperty HeaderProperty = BindingUtils.Instance.CreateBindableProperty<FormGroupItem, string>(o => o.Header, null, BindingMode.OneWay, null, null, null, null, null);
        public static readonly BindableProperty HeaderMarginProperty = BindingUtils.Instance.CreateBindableProperty<FormGroupItem, Thickness>(o => o.HeaderMargin, new Thickness(-1d), BindingMode.OneWay, null, null, null, null, null);
        public static readonly BindableProperty HeaderColorProperty = BindingUtils.Instance.CreateBindableProperty<FormGroupItem, Color>(o => o.HeaderColor, null, BindingMode.OneWay, null, null, null, null, null);
        public static readonly BindableProperty HeaderFontSizeProperty = BindingUtils.Instance.CreateBindableProperty<FormGroupItem, double>(o => o.HeaderFontSize, 16d, BindingMode.OneWay, null, null, null, null, null);
        public static readonly BindableProperty HeaderFontAttributesProperty = BindingUtils.Instance.CreateBindableProperty<FormGroupItem, FontAttributes>(o => o.HeaderFontAttributes, FontAttributes.None, BindingMode.OneWay, null, null, null, null, null);
        public static readonly BindableProperty HeaderFontFamilyProperty = BindingUtils.Instance.CreateBindableProperty<FormGroupItem, string>(o => o.HeaderFontFamily, null, BindingMode.OneWay, null, null, null, null, null);
        public static readonly BindableProperty HeaderLineBreakModeProperty = BindingUtils.Instance.CreateBindableProperty<FormGroupItem, LineBreakMode>(o => o.HeaderLineBreakMode, LineBreakMode.NoWrap, BindingMode.OneWay, null, null, null, null, null);
        public static readonly BindableProperty HeaderMaxLineCountProperty = BindingUtils.Instance.CreateBindableProperty<FormGroupItem, int>(o => o.HeaderMaxLineCount, 1, BindingMode.OneWay, null, null, null, null, null);
        public static readonly BindableProperty HeaderDecorationsProperty = BindingUtils.Instance.CreateBindableProperty<FormGroupItem, TextDecorations>(o => o.HeaderDecorations, TextDecorations.None, BindingMode.OneWay, null, null, null, null, null);
        public static readonly BindableProperty ShowSeparatorProperty = BindingUtils.Instance.CreateBindableProperty<FormGroupItem, bool>(o => o.ShowSeparator, true, BindingMode.OneWay, null, null, null, null, null);
        public static readonly BindableProperty SeparatorColorProperty = BindingUtils.Instance.CreateBindableProperty<FormGroupItem, Color>(o => o.SeparatorColor, null, BindingMode.OneWay, null, null, null, null, null);
        public static readonly BindableProperty SeparatorThicknessProperty = BindingUtils.Instance.CreateBindableProperty<FormGroupItem, double>(o => o.SeparatorThickness, 1d, BindingMode.OneWay, null, null, null, null, null);
        public static readonly BindableProperty SeparatorMarginProperty = BindingUtils.Instance.CreateBindableProperty<FormGroupItem, Thickness>(o => o.SeparatorMargin, Thickness.Zero, BindingMode.OneWay, null, null, null, null, null);
        public static readonly BindableProperty ShowLastItemSeparatorProperty = BindingUtils.Instance.CreateBindableProperty<FormGroupItem, bool>(o => o.ShowLastItemSeparator, false, BindingMode.OneWay, null, null, null, null, null);
        public static readonly BindableProperty ItemSpacingProperty = BindingUtils.Instance.CreateBindableProperty<FormGroupItem, double>(o => o.ItemSpacing, double.NaN, BindingMode.OneWay, null, null, null, null, null);

        /// <summary>
        /// Backing fields for the three child views; they are set only through the matching
        /// properties, which also keep the layout's Children in step.
        /// </summary>
        Label captionLabel;
        VerticalStackLayout itemsLayout;
        Line separator;

        internal static void Init() {
        }

        public FormGroupItem() {
        }

        public string Header {
            get => (string)GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }
        public Thickness HeaderMargin {
            get => (Thickness)GetValue(HeaderMarginProperty);
            set => SetValue(HeaderMarginProperty, value);
        }
        public Color HeaderColor {
            get => (Color)GetValue(HeaderColorProperty);
            set => SetValue(HeaderColorProperty, value);
        }
        [TypeConverter(typeof(FontSizeConverter))]
        public double HeaderFontSize {
            get => (double)GetValue(HeaderFontSizeProperty);
            set => SetValue(HeaderFontSizeProperty, value);
        }
        public FontAttributes HeaderFontAttributes {
            get => (FontAttributes)GetValue(HeaderFontAttributesProperty);
            set => SetValue(HeaderFontAttributesProperty, value);
        }
        public string HeaderFontFamily {
            get => (string)GetValue(HeaderFontFamilyProperty);
            set => SetValue(HeaderFontFamilyProperty, value);
        }
        public LineBreakMode HeaderLineBreakMode {
            get => (LineBreakMode)GetValue(HeaderLineBreakModeProperty);
            set => SetValue(HeaderLineBreakModeProperty, value);
        }
        public int HeaderMaxLineCount {
            get => (int)GetValue(HeaderMaxLineCountProperty);
            set => SetValue(HeaderMaxLineCountProperty, value);
        }
        public TextDecorations HeaderDecorations {
            get => (TextDecorations)GetValue(HeaderDecorationsProperty);
            set => SetValue(HeaderDecorationsProperty, value);
        }
        public bool ShowSeparator {
            get => (bool)GetValue(ShowSeparatorProperty);
            set => SetValue(ShowSeparatorProperty, value);
        }
        public Color SeparatorColor {
            get => (Color)GetValue(SeparatorColorProperty);
            set => SetValue(SeparatorColorProperty, value);
        }
        public double SeparatorThickness {
            get => (double)GetValue(SeparatorThicknessProperty);
            set => SetValue(SeparatorThicknessProperty, value);
        }
        public Thickness SeparatorMargin {
            get => (Thickness)GetValue(SeparatorMarginProperty);
            set => SetValue(SeparatorMarginProperty, value);
        }
        public bool ShowLastItemSeparator {
            get => (bool)GetValue(ShowLastItemSeparatorProperty);
            set => SetValue(ShowLastItemSeparatorProperty, value);
        }
        public double ItemSpacing {
            get => (double)GetValue(ItemSpacingProperty);
            set => SetValue(ItemSpacingProperty, value);
        }

        /// <summary>
        /// Exposes the observable collection as an IList, so every edit made by callers raises
        /// CollectionChanged and is mirrored into the visual stack.
        /// </summary>
        public IList<FormItemBase> Items => InnerItems;
        public FormGroupItemActualAppearance ActualAppearance { get; private set; }
        /// <summary>
        /// Padding that is never set explicitly falls back to the value resolved by
        /// ActualAppearance, so ActualAppearance must exist before the default is first requested.
        /// </summary>
        Thickness IPaddingElement.PaddingDefaultValueCreator()
            => ActualAppearance.Padding;
        ObservableCollection<FormItemBase> InnerItems { get; } = new ObservableCollection<FormItemBase>();
        /// <summary>
        /// Swapping the stack removes the old one from Children and inserts the new one at index 1
        /// when a caption exists, otherwise at index 0, so it sits after the header.
        /// </summary>
        private VerticalStackLayout ItemsLayout {
            get => itemsLayout;
            set {
                if (ItemsLayout == value)
                    return;
                if (ItemsLayout != null)
                    Children.Remove(ItemsLayout);
                itemsLayout = value;
                if (CaptionLabel != null)
                    Children.Insert(1, value);
                else
                    Children.Insert(0, value);
            }
        }
        /// <summary>
        /// A new caption always goes in at index 0, which keeps it ahead of the items stack
        /// whichever of the two is set first.
        /// </summary>
        private Label CaptionLabel {
            get => captionLabel;
            set {
                if (CaptionLabel == value)
                    return;
                if (CaptionLabel != null)
                    Children.Remove(CaptionLabel);
                captionLabel = value;
                Children.Insert(0, value);
            }
        }
        /// <summary>
        /// The separator is appended, so it follows both the caption and the items stack in
        /// Children.
        /// </summary>
        private Line Separator {
            get => separator;
            set {
                if (Separator == value)
                    return;
                if (Separator != null)
                    Children.Remove(Separator);
                separator = value;
                Children.Add(value);
            }
        }
        /// <summary>
        /// Layout is delegated to the nested manager, which positions the three parts explicitly
        /// instead of using a standard stack.
        /// </summary>
        protected override ILayoutManager CreateLayoutManager() {
            return new FormGroupItemLayoutManager(this);
        }
        /// <summary>
        /// The last visual child is captured before any edit so the code can tell afterwards
        /// whether the tail of the group changed and move the LastInGroup flag. For example, with A
        /// and B where B is flagged, adding C at the end clears B and flags C; inserting at index 0
        /// leaves the tail unchanged and the handler returns early.
        /// </summary>
        void OnItemsCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e) {
            var previousLastItem = ItemsLayout.Children.LastOrDefault() as FormItemBase;
            // Add, Remove, Replace and Reset are mirrored into ItemsLayout. Move leaves the
            // visual children unchanged.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add) {
                // New items are inserted at the index reported by the change, so the visual order
                // matches Items.
                int index = e.NewStartingIndex;
                foreach (FormItemBase item in e.NewItems)
                    ItemsLayout.Children.Insert(index++, item);
            } else if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace) {
                // Replacements are inserted at the position of the replaced items, so the visual
                // order stays aligned with Items.
                int index = e.OldStartingIndex;
                foreach (FormItemBase item in e.OldItems) {
                    ItemsLayout.Children.Remove(item);
                    // The flag is cleared only when the old instance is no longer in the
                    // collection, so an item that is still in the group keeps its state.
                    if (!InnerItems.Contains(item))
                        item.LastInGroup = false;
                }
                foreach (FormItemBase item in e.NewItems)
                    ItemsLayout.Children.Insert(index++, item);
            } else if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset) {
                // A snapshot is enumerated because removing children while iterating the live
                // collection would invalidate the enumerator.
                foreach (var child in ItemsLayout.Children.ToList()) {
                    ItemsLayout.Children.Remove(child);
                    if (child is FormItemBase oldItem && !InnerItems.Contains(oldItem))
                        oldItem.LastInGroup = false;
                }
                // After a reset the stack is rebuilt from the current contents of InnerItems
                // rather than from the event arguments.
                foreach (FormItemBase item in InnerItems)
                    ItemsLayout.Children.Add(item);
            } else if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove) {
                foreach (FormItemBase item in e.OldItems) {
                    ItemsLayout.Children.Remove(item);
                    // A removed item no longer belongs to this group, so its flag is cleared
                    // unconditionally, even when it was not the last item.
                    item.LastInGroup = false;
                }
            }
            var lastItem = ItemsLayout.Children.LastOrDefault() as FormItemBase;
            // When the last child is the same instance as before, its flag is already correct and
            // nothing more is done.
            if (previousLastItem == lastItem)
                return;
            if (previousLastItem != null)
                previousLastItem.LastInGroup = false;
            // The new last item receives the flag according to ShowLastItemSeparator; when the
            // group became empty, the helper finds no item and does nothing.
            UpdateLastInGroupForLastItem();
        }
        /// <summary>
        /// Each connector pairs a setter, which routes the created view through CaptionLabel or
        /// Separator so that it joins Children, with a mapper keyed by property name.
        /// </summary>
        protected override void CreateConnectors(IList<IFormItemConnector> connectors) {
            var captionConnector = new FormItemConnector<Label, FormGroupItem>(this, (owner, label) => owner.CaptionLabel = (Label)label, HeaderMapper, null);
            var separatorConnector = new FormItemConnector<Line, FormGroupItem>(this, (owner, line) => owner.Separator = (Line)line, SeparatorMapper, null);
            connectors.Add(captionConnector);
            connectors.Add(separatorConnector);
        }
        protected override void CreateActualAppearanceInstance() {
            ActualAppearance = new FormGroupItemActualAppearance(this);
        }
        /// <summary>
        /// The items stack has to exist before the handler is attached, because
        /// OnItemsCollectionChanged dereferences ItemsLayout on every change.
        /// </summary>
        protected override void CreateDefaultView() {
            ItemsLayout = new VerticalStackLayout();
            InnerItems.CollectionChanged += OnItemsCollectionChanged;
        }
        /// <summary>
        /// Only these two properties need direct handling; header and separator properties are
        /// applied to their views through the mapper dictionaries.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null) {
            base.OnPropertyChanged(propertyName);
            switch(propertyName) {
                case nameof(ShowLastItemSeparator):
                    UpdateLastInGroupForLastItem();
                    break;
                case nameof(ItemSpacing):
                    UpdateItemSpacing();
                    break;
            }
        }
        protected override void UpdateAppearance() {
            base.UpdateAppearance();
            UpdateItemSpacing();
        }
        /// <summary>
        /// The guard covers calls that come before CreateDefaultView has created the stack; the
        /// spacing is taken from ActualAppearance rather than from the raw ItemSpacing value.
        /// </summary>
        private void UpdateItemSpacing() {
            if (ItemsLayout == null)
                return;
            ItemsLayout.Spacing = ActualAppearance.ItemSpacing;
        }
        /// <summary>
        /// The last item gets LastInGroup set to true exactly when ShowLastItemSeparator is false,
        /// so toggling that property flips the flag on the current tail only.
        /// </summary>
        private void UpdateLastInGroupForLastItem() {
            var item = ItemsLayout.Children.LastOrDefault() as FormItemBase;
            if (item == null)
                return;
            item.LastInGroup = !ShowLastItemSeparator;
        }

        #region label mapper
        /// <summary>
        /// Most entries read resolved values from ActualAppearance, while the line-break, max-lines
        /// and decoration entries read the bindable properties directly. The Header entry also
        /// hides the label when the text is null or empty, and that hides the header in layout as
        /// well.
        /// </summary>
        static readonly Dictionary<string, Action<Label, FormGroupItem>> HeaderMapper = new Dictionary<string, Action<Label, FormGroupItem>>() {
            { nameof(HeaderColor), (label, x) => label.TextColor = x.ActualAppearance.HeaderColor },
            { nameof(HeaderFontFamily), (label, x) => label.FontFamily = x.ActualAppearance.HeaderFontFamily },
            { nameof(HeaderMargin), (label, x) => label.Margin = x.ActualAppearance.HeaderMargin },
            { nameof(HeaderFontAttributes), (label, x) => label.FontAttributes = x.ActualAppearance.HeaderFontAttributes },
            { nameof(HeaderFontSize), (label, x) => label.FontSize = x.ActualAppearance.HeaderFontSize },
            { nameof(HeaderLineBreakMode), (label, x) => label.LineBreakMode = x.HeaderLineBreakMode },
            { nameof(HeaderMaxLineCount), (label, x) => label.MaxLines = x.HeaderMaxLineCount },
            { nameof(HeaderDecorations), (label, x) => label.TextDecorations = x.HeaderDecorations },
            { nameof(Header), (label, x) => { label.IsVisible = !string.IsNullOrEmpty(x.Header); label.Text = x.Header; } }
        };
        #endregion
        #region line mapper
        /// <summary>
        /// Color is applied to both background and stroke, and thickness to both HeightRequest and
        /// StrokeThickness, so the line's box is exactly as tall as its stroke.
        /// </summary>
        static readonly Dictionary<string, Action<Line, FormGroupItem>> SeparatorMapper = new Dictionary<string, Action<Line, FormGroupItem>>() {
            { nameof(SeparatorColor), (line, x) => { line.BackgroundColor = x.ActualAppearance.SeparatorColor; line.Stroke = x.ActualAppearance.SeparatorColor; } },
            { nameof(SeparatorThickness), (line, x) => { line.HeightRequest = x.ActualAppearance.SeparatorThickness; line.StrokeThickness = x.ActualAppearance.SeparatorThickness; } },
            { nameof(ShowSeparator), (line, x) => line.IsVisible = x.ShowSeparator },
            { nameof(SeparatorMargin), (line, x) => line.Margin = x.SeparatorMargin}
        };
        #endregion
        /// <summary>
        /// Lays out the header, item stack and separator from top to bottom, using each view's
        /// visibility to decide whether it takes up space.
        /// </summary>
        class FormGroupItemLayoutManager : LayoutManager {
            public FormGroupItemLayoutManager(FormGroupItem formGroupItem) : base(formGroupItem) { }
            FormGroupItem FormGroupItem => (FormGroupItem)Layout;
            IView HeaderLabel => FormGroupItem.CaptionLabel;
            IView ItemsLayout => FormGroupItem.ItemsLayout;
            IView Separator => FormGroupItem.Separator;
            /// <summary>
            /// A view that has not been created counts as hidden, so Measure works before either
            /// connector has supplied its view.
            /// </summary>
            bool IsHeaderVisible => FormGroupItem.CaptionLabel?.IsVisible ?? false;
            bool IsSeparatorVisible => FormGroupItem.Separator?.IsVisible ?? false;

            /// <summary>
            /// Header and items are measured inside the horizontal padding, but the separator gets
            /// the full width constraint because it is drawn edge to edge.
            /// </summary>
            public override Size Measure(double widthConstraint, double heightConstraint) {
                double innerWidthConstraint = widthConstraint - Layout.Padding.HorizontalThickness;
                Size headerSize = IsHeaderVisible ? HeaderLabel.Measure(innerWidthConstraint, heightConstraint) : Size.Zero;
                Size itemsLayoutSize = ItemsLayout.Measure(innerWidthConstraint, heightConstraint);
                Size separatorSize = IsSeparatorVisible ? Separator.Measure(widthConstraint, heightConstraint) : Size.Zero;

                // Width is the wider of header and items; heights add up. For example, with 10
                // units of horizontal padding on each side and 8 on top and bottom, a 300
                // constraint gives 280 inside, and a 20-high header, 100-high items and a 1-high
                // separator give 121 + 16 = 137.
                double widthRequirement = Math.Max(headerSize.Width, itemsLayoutSize.Width);
                double heightRequirement = headerSize.Height + itemsLayoutSize.Height + separatorSize.Height;

                var result = new Size(widthRequirement + Layout.Padding.HorizontalThickness, heightRequirement + Layout.Padding.VerticalThickness);

                // Explicit Width/Height and the minimum and maximum sizes are applied last, so
                // they can override the summed content size.
                result.Width = ResolveConstraints(widthConstraint, Layout.Width, result.Width, Layout.MinimumWidth, Layout.MaximumWidth);
                result.Height = ResolveConstraints(heightConstraint, Layout.Height, result.Height, Layout.MinimumHeight, Layout.MaximumHeight);

                return result;
            }
            /// <summary>
            /// Children are placed inside the padding from the top down, and the separator is
            /// pinned to the outer bottom edge.
            /// </summary>
            public override Size ArrangeChildren(Rect bounds) {
                var x = bounds.X + Layout.Padding.Left;
                var y = bounds.Y + Layout.Padding.Top;
                var width = bounds.Width - Layout.Padding.HorizontalThickness;

                // The space taken by the header is its arranged height plus its vertical margin,
                // and the items start below that offset; a hidden header takes up no space.
                double headerHeight = IsHeaderVisible
                    ? HeaderLabel.Arrange(new Rect(x, y, width, HeaderLabel.DesiredSize.Height)).Height + HeaderLabel.Margin.VerticalThickness
                    : 0;

                y += headerHeight;
                ItemsLayout.Arrange(new Rect(x, y, width, ItemsLayout.DesiredSize.Height));

                // The separator's top is measured up from the bottom of the bounds, so it overlays
                // the bottom padding. With bounds of height 137 and a 1-high line, it is placed at
                // y = 136 across the full 300 width.
                var yFlow = bounds.Bottom - Separator.DesiredSize.Height;

                if (IsSeparatorVisible) {
                    Separator.Arrange(new Rect(bounds.X, yFlow, bounds.Width, Separator.DesiredSize.Height));
                }

                // The full bounds are reported as used, whatever the children actually took.
                return bounds.Size;
            }

        }
    }
}
