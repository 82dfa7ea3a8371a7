/*
 * A check box view with an optional label, whose nullable IsChecked treats null as the
 * indeterminate state alongside true and false. Every setting (label text and font, alignment,
 * indent, padding, per-state images and colors) is a bindable property built from one shared
 * registrar. Changing IsChecked raises CheckedChanged. Each of the three image properties
 * subscribes to its current ImageSource's PropertyChanged, forwards those changes as
 * IconPropertyChanged tagged with the icon kind, and hands the view's BindingContext to the image.
 * Appearance changes reach subscribers through the explicit IDXViewController.InvalidateView
 * event.
 */
using System;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Editors.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Color = Microsoft.Maui.Graphics.Color;
namespace DevExpress.Maui.Editors {
    public class CheckEdit : View, IAppearanceOwner, IDXViewController {
        /// <summary>
        /// Shared registrar from which every bindable property of this class is built through its
        /// fluent chain.
        /// </summary>
        static readonly BindableRegistrar<CheckEdit> builder = BindableRegistrar.New<CheckEdit>();
        /// <summary>
        /// Defaults to false and binds two-way by default, so a plain binding on IsChecked writes
        /// user changes back to its source; the change callback raises CheckedChanged.
        /// </summary>
        public static readonly BindableProperty IsCheckedProperty = builder.Create<bool?>(e => e.IsChecked).WithDefaultValue(false).WithDefaultBinding(BindingMode.TwoWay).WhenChanged((CheckEdit e) => { e.OnCheckedPropertyChagned(); }).AsProperty();
        public static readonly BindableProperty LabelProperty = builder.Create<string>(e => e.Label).AsProperty();
        public static readonly BindableProperty AllowIndeterminateInputProperty = builder.Create<bool>(e => e.AllowIndeterminateInput).AsProperty();
        public static readonly BindableProperty CheckBoxPositionProperty = builder.Create<CheckBoxPosition>(e => e.CheckBoxPosition).WithDefaultValue(Editors.CheckBoxPosition.Start).AsProperty();
        public static readonly BindableProperty CheckBoxAlignmentProperty = builder.Create<TextAlignment>(e => e.CheckBoxAlignment).WithDefaultValue(TextAlignment.Center).AsProperty();
        public static readonly BindableProperty LabelHorizontalAlignmentProperty = builder.Create<TextAlignment>(e => e.LabelHorizontalAlignment).WithDefaultValue(TextAlignment.Start).AsProperty();
        public static readonly BindableProperty LabelVerticalAlignmentProperty = builder.Create<TextAlignment>(e => e.LabelVerticalAlignment).WithDefaultValue(TextAlignment.Center).AsProperty();
        public static readonly BindableProperty CheckBoxIndentProperty = builder.Create<double>(e => e.CheckBoxIndent).AsProperty();
        /// <summary>
        /// On change, the old and new sources go to OnIconChanged together with the checked-icon
        /// handler, which moves the PropertyChanged subscription from the old image to the new one.
        /// </summary>
        public static readonly BindableProperty CheckedCheckBoxImageProperty = builder
            .Create<ImageSource>(e => e.CheckedCheckBoxImage).WithDefaultValue((ImageSource)null).WhenChanged((CheckEdit e, ImageSource o, ImageSource n) => e.OnIconChanged(o, n, e.OnCheckedIconPropertyChanged)).AsProperty();
        /// <summary>
        /// Same pattern as the checked image, but changes are tagged as the unchecked icon.
        /// </summary>
        public static readonly BindableProperty UncheckedCheckBoxImageProperty = builder
            .Create<ImageSource>(e => e.UncheckedCheckBoxImage).WithDefaultValue((ImageSource)null).WhenChanged((CheckEdit e, ImageSource o, ImageSource n) => e.OnIconChanged(o, n, e.OnUncheckedIconPropertyChanged)).AsProperty();
        /// <summary>
        /// Same pattern again, tagged as the indeterminate icon shown when IsChecked is null.
        /// </summary>
        public static readonly BindableProperty IndeterminateCheckBoxImageProperty = builder
            .Create<ImageSource>(e => e.IndeterminateCheckBoxImage).WithDefaultValue((ImageSource)null).WhenChanged((CheckEdit e, ImageSource o, ImageSource n) => e.OnIconChanged(o, n, e.OnIndeterminateIconPropertyChanged)).AsProperty();
        public static readonly BindableProperty CheckBoxColorProperty = builder.Create<Color>(e => e.CheckBoxColor).AsProperty();
        public static readonly BindableProperty CheckedCheckBoxColorProperty = builder.Create<Color>(e => e.CheckedCheckBoxColor).AsProperty();
        public static readonly BindableProperty DisabledCheckBoxColorProperty = builder.Create<Color>(e => e.DisabledCheckBoxColor).AsProperty();
        public static readonly BindableProperty DisabledCheckedCheckBoxColorProperty = builder.Create<Color>(e => e.DisabledCheckedCheckBoxColor).AsProperty();
        public static readonly BindableProperty LabelColorProperty = builder.Create<Color>(e => e.LabelColor).AsProperty();
        public static readonly BindableProperty DisabledLabelColorProperty = builder.Create<Color>(e => e.DisabledLabelColor).AsProperty();
        public static readonly BindableProperty LabelFontAttributesProperty = builder.Create<FontAttributes>(e => e.LabelFontAttributes).AsProperty();
        public static readonly BindableProperty LabelFontFamilyProperty = builder.Create<string>(e => e.LabelFontFamily).AsProperty();
        public static readonly BindableProperty LabelFontSizeProperty = builder.Create<double>(e => e.LabelFontSize).AsProperty();
        public static readonly BindableProperty LabelTextDecorationsProperty = builder.Create<TextDecorations>(e => e.LabelTextDecorations).AsProperty();
        public static readonly BindableProperty PaddingProperty = builder.Create<Thickness>(it => it.Padding).AsProperty();
        /// <summary>
        /// Runs EditorsHandlersRegistrar.Init once, before the first instance is created or any
        /// static member is used.
        /// </summary>
        static CheckEdit() {
            EditorsHandlersRegistrar.Init();
        }
        /// <summary>
        /// Empty on purpose: calling any static member forces the static constructor to run, so
        /// this triggers handler registration.
        /// </summary>
        internal static void Init() {
        }
        public bool? IsChecked {
            get { return (bool?) GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }
        public string Label {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }
        public bool AllowIndeterminateInput {
            get { return (bool)GetValue(AllowIndeterminateInputProperty); }
            set { SetValue(AllowIndeterminateInputProperty, value); }
        }
        public CheckBoxPosition CheckBoxPosition {
            get { return (CheckBoxPosition)GetValue(CheckBoxPositionProperty); }
            set { SetValue(CheckBoxPositionProperty, value); }
        }

        public TextAlignment CheckBoxAlignment {
            get { return (TextAlignment)GetValue(CheckBoxAlignmentProperty); }
            set { SetValue(CheckBoxAlignmentProperty, value); }
        }

        public TextAlignment LabelHorizontalAlignment {
            get { return (TextAlignment)GetValue(LabelHorizontalAlignmentProperty); }
            set { SetValue(LabelHorizontalAlignmentProperty, value); }
        }

        public TextAlignment LabelVerticalAlignment {
            get { return (TextAlignment)GetValue(LabelVerticalAlignmentProperty); }
            set { SetValue(LabelVerticalAlignmentProperty, value); }
        }
        public double CheckBoxIndent {
            get { return (double)GetValue(CheckBoxIndentProperty); }
            set { SetValue(CheckBoxIndentProperty, value); }
        }
        public ImageSource CheckedCheckBoxImage {
            get { return (ImageSource)GetValue(CheckedCheckBoxImageProperty); }
            set { SetValue(CheckedCheckBoxImageProperty, value); }
        }
        public ImageSource UncheckedCheckBoxImage {
            get { return (ImageSource)GetValue(UncheckedCheckBoxImageProperty); }
            set { SetValue(UncheckedCheckBoxImageProperty, value); }
        }
        public ImageSource IndeterminateCheckBoxImage {
            get { return (ImageSource)GetValue(IndeterminateCheckBoxImageProperty); }
            set { SetValue(IndeterminateCheckBoxImageProperty, value); }
        }

        public Color CheckBoxColor {
            get { return (Color)GetValue(CheckBoxColorProperty); }
            set { SetValue(CheckBoxColorProperty, value); }
        }
        public Color CheckedCheckBoxColor {
            get { return (Color)GetValue(CheckedCheckBoxColorProperty); }
            set { SetValue(CheckedCheckBoxColorProperty, value); }
        }
        public Color DisabledCheckBoxColor {
            get { return (Color)GetValue(DisabledCheckBoxColorProperty); }
            set { SetValue(DisabledCheckBoxColorProperty, value); }
        }
        public Color DisabledCheckedCheckBoxColor {
            get { return (Color)GetValue(DisabledCheckedCheckBoxColorProperty); }
            set { SetValue(DisabledCheckedCheckBoxColorProperty, value); }
        }
        public Color LabelColor {
            get { return (Color)GetValue(LabelColorProperty); }
            set { SetValue(LabelColorProperty, value); }
        }
        public Color DisabledLabelColor {
            get { return (Color)GetValue(DisabledLabelColorProperty); }
            set { SetValue(DisabledLabelColorProperty, value); }
        }
        public FontAttributes LabelFontAttributes {
            get { return (FontAttributes)GetValue(LabelFontAttributesProperty); }
            set { SetValue(LabelFontAttributesProperty, value); }
        }
        public string LabelFontFamily {
            get { return (string)GetValue(LabelFontFamilyProperty); }
            set { SetValue(LabelFontFamilyProperty, value); }
        }

        /// <summary>
        /// FontSizeConverter lets XAML supply named font sizes as well as plain numbers.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(FontSizeConverter))]
        public double LabelFontSize {
            get { return (double)GetValue(LabelFontSizeProperty); }
            set { SetValue(LabelFontSizeProperty, value); }
        }
        public TextDecorations LabelTextDecorations {
            get { return (TextDecorations)GetValue(LabelTextDecorationsProperty); }
            set { SetValue(LabelTextDecorationsProperty, value); }
        }

        public Thickness Padding {
            get { return (Thickness)GetValue(PaddingProperty); }
            set { SetValue(PaddingProperty, value); }
        }

        /// <summary>
        /// Created once in the constructor and bound to this instance; the property has no setter.
        /// </summary>
        public CheckEditActualAppearance ActualAppearance { get; }

        public CheckEdit() {
            ActualAppearance = new CheckEditActualAppearance(this);
        }

        /// <summary>
        /// Carries EventArgs.Empty, so handlers must read IsChecked to get the new value.
        /// </summary>
        public event EventHandler CheckedChanged;
        /// <summary>
        /// Raised with the icon kind and the changed property name whenever one of the three
        /// current image sources reports a property change.
        /// </summary>
        internal event EventHandler<CheckEditIconPropertyChangedEventArgs> IconPropertyChanged;

        /// <summary>
        /// Pushes the new BindingContext to each of the three image sources so bindings set on them
        /// follow this view; null images are skipped by SetInheritedContext.
        /// </summary>
        protected override void OnBindingContextChanged() {
            base.OnBindingContextChanged();

            SetInheritedContext(CheckedCheckBoxImage);
            SetInheritedContext(UncheckedCheckBoxImage);
            SetInheritedContext(IndeterminateCheckBoxImage);
        }
        /// <summary>
        /// Unhooking the old source stops a replaced image from still raising IconPropertyChanged.
        /// The new source is hooked and gets the current BindingContext right away, without waiting
        /// for the next context change.
        /// </summary>
        protected void OnIconChanged(ImageSource oldSource, ImageSource newSource, System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler) {
            if(oldSource != null)
                oldSource.PropertyChanged -= propertyChangedHandler;

            if(newSource != null) {
                newSource.PropertyChanged += propertyChangedHandler;
                SetInheritedContext(newSource);
            }
        }
        /// <summary>
        /// Null-safe because all three image properties default to null.
        /// </summary>
        protected void SetInheritedContext(BindableObject bindableObject) {
            if(bindableObject != null)
                MauiReflection.BindableObject.SetInheritedBindingContext(bindableObject, BindingContext);
        }

        internal void RaiseIconSourcePropertyChanged(CheckEditIconType iconType, string propertyName) {
            IconPropertyChanged?.Invoke(this, new CheckEditIconPropertyChangedEventArgs(iconType, propertyName));
        }
        /// <summary>
        /// These three handlers differ only in the icon kind they attach to the forwarded property
        /// name.
        /// </summary>
        void OnCheckedIconPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            RaiseIconSourcePropertyChanged(CheckEditIconType.Checked, e.PropertyName);
        }
        void RaiseCheckedChanged() {
            CheckedChanged?.Invoke(this, EventArgs.Empty);
        }
        void OnUncheckedIconPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            RaiseIconSourcePropertyChanged(CheckEditIconType.Unchecked, e.PropertyName);
        }
        void OnIndeterminateIconPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            RaiseIconSourcePropertyChanged(CheckEditIconType.Indeterminate, e.PropertyName);
        }
        /// <summary>
        /// Change callback for IsChecked; it does nothing but raise CheckedChanged.
        /// </summary>
        void OnCheckedPropertyChagned() {
            RaiseCheckedChanged();
        }
        /// <summary>
        /// Passes the theme flag on to InvalidateView subscribers, so they can tell a theme switch
        /// from other appearance changes.
        /// </summary>
        void IAppearanceOwner.OnAppearanceChanged(bool isThemeChanged) {
            invalidateView?.Invoke(this, new DXViewInvalidateEventArgs(isThemeChanged));
        }

        /// <summary>
        /// Private backing event for the explicit IDXViewController.InvalidateView, which only adds
        /// and removes handlers here.
        /// </summary>
        event EventHandler<DXViewInvalidateEventArgs> invalidateView;
        event EventHandler<DXViewInvalidateEventArgs> IDXViewController.InvalidateView {
            add { invalidateView += value; }
            remove { invalidateView -= value; }
        }

        /// <summary>
        /// Exposes the view's own IsLoaded through the interface.
        /// </summary>
        bool IAppearanceOwner.IsLoaded { get { return IsLoaded; } }
    }
}
