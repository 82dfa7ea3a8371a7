/*
 * Lays out an optional content view and an optional button side by side, with the content on the
 * left and the button on the right, separated by Spacing. The layout shows itself only while at
 * least one of the two is visible. It listens to each child's PropertyChanged so that a change to
 * a child's IsVisible updates its own. Its layout manager reads Content, Button and Spacing from
 * the layout to measure and arrange.
 */
namespace DevExpress.Maui.Editors.Internal {
    using System;
    using System.ComponentModel;
    using DevExpress.Maui.Controls;
    using DevExpress.Maui.Core.Internal;
    using Microsoft.Maui;
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Graphics;
    using Microsoft.Maui.Layouts;
    internal class FormItemButtonsLayout : FormItemLayoutBase {
        public static readonly BindableProperty ContentProperty = BindingUtils.Instance.CreateBindableProperty<FormItemButtonsLayout, View>(o => o.Content, null, BindingMode.OneWay, null, (o, oldValue, newValue) => ((FormItemButtonsLayout)o).OnContentChanged(oldValue, newValue));
        public static readonly BindableProperty ButtonProperty = BindingUtils.Instance.CreateBindableProperty<FormItemButtonsLayout, SimpleButton>(o => o.Button, null, BindingMode.OneWay, null, (o, oldValue, newValue) => ((FormItemButtonsLayout)o).OnButtonChanged(oldValue, newValue));
        public static readonly BindableProperty SpacingProperty = BindingUtils.Instance.CreateBindableProperty<FormItemButtonsLayout, double>(o => o.Spacing, 0);

        public FormItemButtonsLayout() {
            RegisterViewProperty(ContentProperty);
            RegisterViewProperty(ButtonProperty);
        }

        public View Content {
            get => (View)GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        public SimpleButton Button {
            get => (SimpleButton)GetValue(ButtonProperty);
            set => SetValue(ButtonProperty, value);
        }

        public double Spacing {
            get => (double)GetValue(SpacingProperty);
            set => SetValue(SpacingProperty, value);
        }

        protected override ILayoutManager CreateLayoutManager() {
            return new FormItemButtonsLayoutManager(this);
        }

        /// <summary>
        /// Moves the PropertyChanged subscription from the old button to the new one; a null value
        /// on either side is skipped.
        /// </summary>
        void OnButtonChanged(object oldValue, object newValue) {
            UpdateVisibility();
            UnsubscribeChildEvents((View)oldValue);
            SubscribeChildEvents((View)newValue);
        }

        /// <summary>
        /// Same subscription swap as for Button, so the layout's visibility also follows the
        /// content's IsVisible.
        /// </summary>
        void OnContentChanged(object oldValue, object newValue) {
            UpdateVisibility();
            UnsubscribeChildEvents((View)oldValue);
            SubscribeChildEvents((View)newValue);
        }

        void SubscribeChildEvents(View view) {
            if(view == null) return;
            view.PropertyChanged += OnChildPropertyChanged;
        }

        void UnsubscribeChildEvents(View view) {
            if(view == null) return;
            view.PropertyChanged -= OnChildPropertyChanged;
        }

        void OnChildPropertyChanged(object sender, PropertyChangedEventArgs e) {
            // Only IsVisible matters here, since it decides whether the whole layout is visible.
            if(e.PropertyName == nameof(View.IsVisible))
                UpdateVisibility();
        }

        void UpdateVisibility() {
            // A missing view counts as hidden, so with both Content and Button null the layout is
            // hidden.
            bool result = Content?.IsVisible ?? false;
            result |= Button?.IsVisible ?? false;
            IsVisible = result;
        }
    }
    /// <summary>
    /// Measures and arranges the two children of a FormItemButtonsLayout; it assumes the layout it
    /// serves is of that type.
    /// </summary>
    internal class FormItemButtonsLayoutManager : LayoutManager {
        public FormItemButtonsLayoutManager(Microsoft.Maui.ILayout layout) : base(layout) {
        }

        FormItemButtonsLayout ItemLayout { get => (FormItemButtonsLayout)Layout; }
        IView Content { get => ItemLayout.Content; }
        IView Button { get => ItemLayout.Button; }
        bool IsButtonVisible => ItemLayout.Button?.IsVisible ?? false;
        bool IsContentVisible => ItemLayout?.Content?.IsVisible == true;

        public override Size Measure(double widthConstraint, double heightConstraint) {
            double availableWidth = Math.Max(0, widthConstraint - Layout.Padding.HorizontalThickness);
            // The button is measured first against the full width inside padding, and the content
            // gets what is left. Example: widthConstraint 300, padding 10 on each side and Spacing
            // 8 give 280 available; an 80-wide button leaves 280 - 80 - 8 = 192 for the content.
            Size buttonSize = IsButtonVisible ? Button.Measure(availableWidth, heightConstraint) : Size.Zero;
            double contentWidth = Math.Max(0, availableWidth - buttonSize.Width - (IsButtonVisible ? ItemLayout.Spacing : 0));
            Size itemSize = IsContentVisible ? Content.Measure(contentWidth, heightConstraint) : Size.Zero;
            double width = Layout.Padding.HorizontalThickness + buttonSize.Width + itemSize.Width;
            // Spacing is counted only when both children take space; with one hidden, the width is
            // padding plus that child alone.
            if(IsButtonVisible && IsContentVisible)
                width += ItemLayout.Spacing;
            double height = Layout.Padding.VerticalThickness + Math.Max(buttonSize.Height, itemSize.Height);
            var result = new Size(width, height);
            // ResolveConstraints lets an explicit Width or Height, and the minimum and maximum
            // sizes, override the measured size.
            result.Width = ResolveConstraints(widthConstraint, Layout.Width, result.Width, Layout.MinimumWidth, Layout.MaximumWidth);
            result.Height = ResolveConstraints(heightConstraint, Layout.Height, result.Height, Layout.MinimumHeight, Layout.MaximumHeight);
            return result;
        }

        public override Size ArrangeChildren(Rect bounds) {
            var paddingRect = new Rect(
                bounds.X + Layout.Padding.Left,
                bounds.Y + Layout.Padding.Top,
                bounds.Width - Layout.Padding.HorizontalThickness,
                bounds.Height - Layout.Padding.VerticalThickness
            );
            double x = paddingRect.X;
            if(IsContentVisible) {
                // Each child gets the width it reported in the preceding Measure pass and the full
                // height inside padding.
                var rect = new Rect(x, paddingRect.Y, Content.DesiredSize.Width, paddingRect.Height);
                Content.Arrange(rect);
                x += rect.Width;
            }
            if(IsButtonVisible) {
                if(IsContentVisible)
                    x += ItemLayout.Spacing;
                var rect = new Rect(x, paddingRect.Y, Button.DesiredSize.Width, paddingRect.Height);
                Button.Arrange(rect);
            }
            // The whole bounds are reported as used, whatever width the children take.
            return bounds.Size;
        }
    }
}
