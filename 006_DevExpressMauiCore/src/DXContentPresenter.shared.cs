/*
 * Presents arbitrary content, or content built from a data template, and styles the base class's
 * default label with color and font settings. Changes to Content and ContentTemplate are copied
 * into the base class's internal content fields, once in the constructor and again on every
 * change. Color and font changes are not copied to the label directly. Each change instead reads
 * the resolved value from ActualAppearance and assigns it to DefaultLabel, and only while a
 * DefaultLabel exists. A full appearance refresh happens when the handler changes and whenever the
 * appearance owner is told its appearance changed.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Core {
    [ContentProperty(nameof(Content))]
    public class DXContentPresenter : DXContentPresenterBase, IAppearanceOwner {
        /// <summary>
        /// One registrar is shared by every bindable property definition below, keyed by the lambda
        /// naming each CLR property.
        /// </summary>
        static readonly BindableRegistrar<DXContentPresenter> builder = BindableRegistrar.New<DXContentPresenter>();

        /// <summary>
        /// The change callbacks forward new values into the base class's internal content, so
        /// Content and ContentTemplate never take effect without passing through UpdateContent or
        /// UpdateContentTemplate.
        /// </summary>
        public static readonly BindableProperty ContentProperty = builder.Create(it => it.Content)
            .WhenChanged(e => e.UpdateContent()).AsProperty();
        public static readonly BindableProperty ContentTemplateProperty = builder.Create(it => it.ContentTemplate)
            .WhenChanged(e => e.UpdateContentTemplate()).AsProperty();

        /// <summary>
        /// These four properties have no change callback; OnPropertyChanged routes their changes by
        /// property name instead.
        /// </summary>
        public static readonly BindableProperty TextColorProperty = builder.Create(it => it.TextColor).AsProperty();
        public static readonly BindableProperty FontFamilyProperty = builder.Create(it => it.FontFamily).AsProperty();
        public static readonly BindableProperty FontSizeProperty = builder.Create(it => it.FontSize).AsProperty();
        public static readonly BindableProperty FontAttributesProperty = builder.Create(it => it.FontAttributes).AsProperty();

        public object Content {
            get { return GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }
        public DataTemplate ContentTemplate {
            get { return (DataTemplate)GetValue(ContentTemplateProperty); }
            set { SetValue(ContentTemplateProperty, value); }
        }
        public Color TextColor {
            get { return (Color)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }
        public string FontFamily {
            get { return (string)GetValue(FontFamilyProperty); }
            set { SetValue(FontFamilyProperty, value); }
        }
        [TypeConverter(typeof(FontSizeConverter))]
        public double FontSize {
            get { return (double)GetValue(FontSizeProperty); }
            set { SetValue(FontSizeProperty, value); }
        }
        public FontAttributes FontAttributes {
            get { return (FontAttributes)GetValue(FontAttributesProperty); }
            set { SetValue(FontAttributesProperty, value); }
        }
        /// <summary>
        /// This is assigned once in the constructor, before anything reads it. The label and the
        /// default padding take their values from this object, not from the raw properties above.
        /// </summary>
        public DXContentPresenterActualAppearance ActualAppearance { get; }

        /// <summary>
        /// The explicit update calls push the initial Content and ContentTemplate into the base
        /// class, which the change callbacks alone would not do for unchanged default values.
        /// </summary>
        public DXContentPresenter() {
            ActualAppearance = new DXContentPresenterActualAppearance(this);
            UpdateContent();
            UpdateContentTemplate();
        }

        internal override Thickness GetDefaultPadding() => ActualAppearance.Padding;

        /// <summary>
        /// The early return means a change made before a default label exists touches no label. The
        /// value is still picked up later, because UpdateDefaultLabelAppearance reads all four
        /// settings from ActualAppearance.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null) {
            base.OnPropertyChanged(propertyName);
            if(DefaultLabel is null) return;
            switch(propertyName) {
                case nameof(TextColor):
                    UpdateTextColor();
                    return;
                case nameof(FontSize):
                    UpdateFontSize();
                    return;
                case nameof(FontFamily):
                    UpdateFontFamily();
                    return;
                case nameof(FontAttributes):
                    UpdateFontAttributes();
                    return;
            }
        }
        /// <summary>
        /// Reapplies all four label settings at once, so a label created or replaced after property
        /// changes still ends up fully styled.
        /// </summary>
        protected override void UpdateDefaultLabelAppearance() {
            if(DefaultLabel is null)
                return;
            UpdateTextColor();
            UpdateFontSize();
            UpdateFontFamily();
            UpdateFontAttributes();
        }
        /// <summary>
        /// A new handler triggers a full appearance refresh, so the native view starts with the
        /// current resolved values.
        /// </summary>
        protected override void OnHandlerChanged() {
            base.OnHandlerChanged();
            UpdateAppearance();
        }
        void UpdateContent() {
            ContentInternal = Content;
        }
        void UpdateContentTemplate() {
            ContentTemplateInternal = ContentTemplate;
        }
        void UpdateAppearance() {
            UpdateDefaultLabelAppearance();
        }
        /// <summary>
        /// These setters dereference DefaultLabel without a check, so every caller must first make
        /// sure it is not null.
        /// </summary>
        void UpdateTextColor() {
            DefaultLabel.TextColor = ActualAppearance.TextColor;
        }
        void UpdateFontSize() {
            DefaultLabel.FontSize = ActualAppearance.FontSize;
        }
        void UpdateFontFamily() {
            DefaultLabel.FontFamily = ActualAppearance.FontFamily;
        }
        void UpdateFontAttributes() {
            DefaultLabel.FontAttributes = ActualAppearance.FontAttributes;
        }
        /// <summary>
        /// Theme and non-theme notifications are treated the same way, with a full refresh of the
        /// label appearance.
        /// </summary>
        void IAppearanceOwner.OnAppearanceChanged(bool isThemeChanged) {
            UpdateAppearance();
        }
        bool IAppearanceOwner.IsLoaded => IsLoaded;
    }
}
