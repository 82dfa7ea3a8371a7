using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Controls {
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using DevExpress.Maui.Controls.Internal;
    using DevExpress.Maui.Core.Internal;
    using Microsoft.Maui;
    using Microsoft.Maui.Controls.Shapes;
    using Microsoft.Maui.Graphics;

    /// <summary>
    /// A view that is displayed while another view is loading.
    /// </summary>
    [ContentProperty(nameof(Content))]
    public class ShimmerView : View, IDXViewController, IAppearanceOwner, IVisualTreeElement {
        /// <summary>
        /// All bindable properties below are registered through this one registrar, so it must be
        /// initialized before them; static field initializers run in textual order.
        /// </summary>
        static readonly BindableRegistrar<ShimmerView> builder = BindableRegistrar.New<ShimmerView>();

        /// <summary>
        /// Identifies the <see cref="IsLoading"/> dependency property.
        /// </summary>
        public static readonly BindableProperty IsLoadingProperty = builder
            .Create(it => it.IsLoading)
            .WithDefaultValue(true)
            .AsProperty();
        /// <summary>
        /// Identifies the <see cref="WaveDuration"/> dependency property.
        /// </summary>
        public static readonly BindableProperty WaveDurationProperty = builder
            .Create(it => it.WaveDuration)
            .WithDefaultValue(TimeSpan.FromSeconds(1))
            .AsProperty();
        /// <summary>
        /// Identifies the <see cref="WaveAngle"/> dependency property.
        /// </summary>
        public static readonly BindableProperty WaveAngleProperty = builder
            .Create(it => it.WaveAngle)
            .WithDefaultValue(45d)
            .AsProperty();
        /// <summary>
        /// Identifies the <see cref="WaveWidth"/> dependency property.
        /// </summary>
        public static readonly BindableProperty WaveWidthProperty = builder
            .Create(it => it.WaveWidth)
            .AsProperty();
        /// <summary>
        /// Identifies the <see cref="WaveOpacity"/> dependency property.
        /// </summary>
        public static readonly BindableProperty WaveOpacityProperty = builder
            .Create(it => it.WaveOpacity)
            .AsProperty();
        /// <summary>
        /// Identifies the <see cref="WaveBackgroundOpacity"/> dependency property.
        /// </summary>
        public static readonly BindableProperty WaveBackgroundOpacityProperty = builder
            .Create(it => it.WaveBackgroundOpacity)
            .AsProperty();
        /// <summary>
        /// Identifies the <see cref="LoadingView"/> dependency property.
        /// </summary>
        public static readonly BindableProperty LoadingViewProperty = builder
            .Create(it => it.LoadingView)
            .WhenChanged((x, o, n) => {
                // LoadingView and Content share one change hook, so either view gets this control
                // as parent and its binding context the moment it is assigned.
                x.OnViewChanged(o, n);
            })
            .AsProperty();
        /// <summary>
        /// Identifies the <see cref="Content"/> dependency property.
        /// </summary>
        public static readonly BindableProperty ContentProperty = builder
            .Create(it => it.Content)
            .WhenChanged((x, o, n) => {
                x.OnViewChanged(o, n);
            })
            .AsProperty();

        /// <summary>
        /// Empty on purpose: calling it forces the static constructor to run, which registers the
        /// handler before any instance is created.
        /// </summary>
        internal static void Init() { }

        static ShimmerView() {
            // Registers the platform handler once per app domain; without it MAUI has no handler
            // to map this view to.
            DevExpressHandlers.TryAddHandler<ShimmerView, ShimmerViewHandler>();
        }

        /// <summary>
        /// Gets or sets the content (a view) that is displayed when an associated view fetches and displays data.
        /// </summary>
        /// A <see cref="View"/> object (View class descendant) that specifies the shimmer view's content.
        /// <value>The default value is <see langword="null"/> (<see langword="Nothing"/> in Visual Basic)</value>
        public View Content {
            get { return (View)GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }

        /// <summary>
        /// Gets or sets the view that is displayed while another view loads.
        /// </summary>
        /// <value>The default value is <see langword="null"/> (<see langword="Nothing"/> in Visual Basic)</value>
        public View LoadingView {
            get { return (View)GetValue(LoadingViewProperty); }
            set { SetValue(LoadingViewProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether the animation is active.
        /// </summary>
        /// <value>The default value is true.</value>
        public bool IsLoading {
            get { return (bool)GetValue(IsLoadingProperty); }
            set { SetValue(IsLoadingProperty, value); }
        }

        /// <summary>
        /// Gets or sets the duration of the entire animation.
        /// </summary>
        /// <value>The default value is 00:00:01</value>
        public TimeSpan WaveDuration {
            get { return (TimeSpan)GetValue(WaveDurationProperty); }
            set { SetValue(WaveDurationProperty, value); }
        }

        /// <summary>
        /// Gets or sets the wave angle.
        /// </summary>
        /// <value>The default value is 45.</value>
        public double WaveAngle {
            get { return (double)GetValue(WaveAngleProperty); }
            set { SetValue(WaveAngleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the wave width.
        /// </summary>
        /// <value>The default value is 0.</value>
        public double WaveWidth {
            get { return (double)GetValue(WaveWidthProperty); }
            set { SetValue(WaveWidthProperty, value); }
        }

        /// <summary>
        /// Gets or sets the opacity of the animation wave.
        /// </summary>
        /// <value>The default value is 0.</value>
        public double WaveOpacity {
            get { return (double)GetValue(WaveOpacityProperty); }
            set { SetValue(WaveOpacityProperty, value); }
        }

        /// <summary>
        /// Gets or sets the opacity of the animation wave background.
        /// </summary>
        /// <value>The default value is 0.</value>
        public double WaveBackgroundOpacity {
            get { return (double)GetValue(WaveBackgroundOpacityProperty); }
            set { SetValue(WaveBackgroundOpacityProperty, value); }
        }

        /// <summary>
        /// Gets the calculated style options of the control.
        /// </summary>
        public ShimmerViewActualAppearance ActualAppearance { get; }

        /// <summary>
        /// Placeholder shown when LoadingView is null: a padded grid holding a rounded border in
        /// the themed shimmer colour.
        /// </summary>
        Microsoft.Maui.Controls.View DefaultView { get; }

        public ShimmerView() {
            this.ActualAppearance = new ShimmerViewActualAppearance(this);
            hotReloadHelper = new HotReloadHelper(this);
            this.DefaultView = new Microsoft.Maui.Controls.Grid() {
                Padding = new Thickness(10),
                Children = {
                    new Border() {
                        // Read once at construction, so a later theme change does not recolour
                        // this default placeholder.
                        BackgroundColor = ActualAppearance.BackgroundColor,
                        StrokeShape = new RoundRectangle() {
                            CornerRadius = new CornerRadius(10)
                        },
                    },
                }
            };
        }

        /// <summary>
        /// Never returns null: a caller gets the user's loading view or the built-in placeholder.
        /// </summary>
        internal Microsoft.Maui.Controls.View GetLoadingView()
            => LoadingView ?? DefaultView;

        internal event EventHandler<DXViewInvalidateEventArgs> InvalidateView;
        event EventHandler<DXViewInvalidateEventArgs> IDXViewController.InvalidateView {
            add { InvalidateView += value; }
            remove { InvalidateView -= value; }
        }
        /// <summary>
        /// Forwards appearance changes to the platform side so it redraws; isThemeChanged tells it
        /// whether the theme itself changed.
        /// </summary>
        void IAppearanceOwner.OnAppearanceChanged(bool isThemeChanged) {
            InvalidateView?.Invoke(this, new DXViewInvalidateEventArgs(isThemeChanged));
        }

        /// <summary>
        /// Exposes child views through the hot reload helper, which is told of each Content or
        /// LoadingView swap in OnViewChanged.
        /// </summary>
        IReadOnlyList<IVisualTreeElement> IVisualTreeElement.GetVisualChildren() {
            return hotReloadHelper.GetVisualChildren();
        }

        /// <summary>
        /// A new parent can change the inherited binding context, so it is pushed down again to
        /// both child views.
        /// </summary>
        protected override void OnParentChanged() {
            base.OnParentChanged();
            SetInheritedBindingContextToViews();
        }
        protected override void OnBindingContextChanged() {
            base.OnBindingContextChanged();
            SetInheritedBindingContextToViews();
        }
        /// <summary>
        /// Clearing a view (null) only returns early; the old view keeps this control as its
        /// parent.
        /// </summary>
        void OnViewChanged(Microsoft.Maui.Controls.View oldView, Microsoft.Maui.Controls.View newView) {
            if(newView == null)
                return;
            // Parent must be set before the inherited context so the child resolves resources and
            // bindings relative to this control.
            newView.Parent = this;
            MauiReflection.BindableObject.SetInheritedBindingContext(newView, BindingContext);
            this.hotReloadHelper.OnChildChanged(oldView, newView);
        }
        /// <summary>
        /// Both views get the context even while hidden, so switching IsLoading shows content that
        /// is already bound.
        /// </summary>
        void SetInheritedBindingContextToViews() {
            if(Content != null) MauiReflection.BindableObject.SetInheritedBindingContext(Content, BindingContext);
            if(LoadingView != null) MauiReflection.BindableObject.SetInheritedBindingContext(LoadingView, BindingContext);
        }

        bool IAppearanceOwner.IsLoaded => base.IsLoaded;

        readonly HotReloadHelper hotReloadHelper;
    }

    public class ShimmerViewActualAppearance : ControlsActualAppearance {
        internal ShimmerViewActualAppearance(ShimmerView owner) : base(owner) { }

        protected override ShimmerView Element { get => (ShimmerView)base.Element; }

        /// <summary>
        /// Theme-only value with no bindable property, so it cannot be overridden per instance.
        /// </summary>
        public Color BackgroundColor => (Color)GetValue("ShimmerBackgroundColor");

        /// <summary>
        /// The bindable property wins when set; otherwise the themed resource key supplies the
        /// value.
        /// </summary>
        public double WaveOpacity => (double)GetValue(ShimmerView.WaveOpacityProperty, "ShimmerWaveOpacity");
        public double WaveBackgroundOpacity => (double)GetValue(ShimmerView.WaveBackgroundOpacityProperty, "ShimmerWaveBackgroundOpacity");
        public double WaveWidth => (double)GetValue(ShimmerView.WaveWidthProperty, "ShimmerWaveWidth");
    }
}
