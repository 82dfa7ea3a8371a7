/*
 * Declares the shared base for list-style filter items: bindable properties that either feed the
 * filter model or restyle the item, plus a hook that lets subscribers rewrite value display texts.
 * The properties fall into three groups. Data properties call SyncModel when changed, and
 * SyncModelCore copies them onto FilterModel. Appearance properties only raise a change notice for
 * ActualAppearance. ShowSearchPanel and ItemContentTemplate have no change handler. Subclasses
 * create the concrete model and pass GetCustomDisplayText to it, so display texts the model
 * produces can be routed through the CustomDisplayText event.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
namespace DevExpress.Maui.Editors {
    public abstract class FilterListItemBase : FilterItemBase {
        /// <summary>
        /// One registrar typed to this class serves every property declaration below, so each
        /// lambda selects a member of FilterListItemBase and each change callback receives the
        /// instance as e.
        /// </summary>
        static readonly BindableRegistrar<FilterListItemBase> builder = BindableRegistrar.New<FilterListItemBase>();
        public static readonly BindableProperty ItemContentTemplateProperty = builder.Create(it => it.ItemContentTemplate).AsProperty();
        /// <summary>
        /// A change to any property that shapes the value list (sort, counts, members, mode,
        /// source) triggers a model resync rather than a visual refresh.
        /// </summary>
        public static readonly BindableProperty FilterValuesSortModeProperty = builder.Create(it => it.FilterValuesSortMode)
            .WithDefaultValue(FilterValuesSortMode.Default)
            .WhenChanged(e => e.SyncModel()).AsProperty();
        public static readonly BindableProperty ShowValueCountsProperty = builder.Create(it => it.ShowValueCounts)
            .WithDefaultValue(true)
            .WhenChanged(e => e.SyncModel()).AsProperty();
        public static readonly BindableProperty ShowValuesOutOfFilterProperty = builder.Create(it => it.ShowValuesOutOfFilter)
            .WithDefaultValue(false)
            .WhenChanged(e => e.SyncModel()).AsProperty();
        public static readonly BindableProperty ValueMemberProperty = builder.Create(it => it.ValueMember)
            .WhenChanged(e => e.SyncModel()).AsProperty();
        public static readonly BindableProperty DisplayMemberProperty = builder.Create(it => it.DisplayMember)
            .WhenChanged(e => e.SyncModel()).AsProperty();
        /// <summary>
        /// Internal, so only code in this assembly can set the filter mode, though it still resyncs
        /// the model like the public data properties.
        /// </summary>
        internal static readonly BindableProperty FilterModeProperty = builder.Create(it => it.FilterMode)
            .WhenChanged(e => e.SyncModel()).AsProperty();
        public static readonly BindableProperty ItemsSourceProperty = builder.Create(it => it.ItemsSource)
            .WithDefaultValue(null)
            .WhenChanged(e => e.SyncModel()).AsProperty();
        /// <summary>
        /// There is no change callback here, so toggling the search panel neither resyncs the model
        /// nor raises the ActualAppearance notice.
        /// </summary>
        public static readonly BindableProperty ShowSearchPanelProperty = builder.Create(it => it.ShowSearchPanel)
            .WithDefaultValue(true)
            .AsProperty();
        /// <summary>
        /// Every styling property from here down to EditorPadding routes its change to
        /// OnActualAppearanceChanged and leaves the model untouched.
        /// </summary>
        public static readonly BindableProperty SelectedItemBackgroundColorProperty = builder.Create(it => it.SelectedItemBackgroundColor)
            .WhenChanged(e => e.OnActualAppearanceChanged()).AsProperty();
        public static readonly BindableProperty SelectedItemTextColorProperty = builder.Create(it => it.SelectedItemTextColor)
            .WhenChanged(e => e.OnActualAppearanceChanged()).AsProperty();
        public static readonly BindableProperty ItemTextColorProperty = builder.Create(it => it.ItemTextColor)
            .WhenChanged(e => e.OnActualAppearanceChanged()).AsProperty();
        public static readonly BindableProperty ItemFontSizeProperty = builder.Create(it => it.ItemFontSize)
            .WhenChanged(e => e.OnActualAppearanceChanged()).AsProperty();
        public static readonly BindableProperty ItemContentPaddingProperty = builder.Create(it => it.ItemContentPadding)
            .WhenChanged(e => e.OnActualAppearanceChanged()).AsProperty();
        public static readonly BindableProperty ItemFontAttributesProperty = builder.Create(it => it.ItemFontAttributes)
            .WhenChanged(e => e.OnActualAppearanceChanged()).AsProperty();
        public static readonly BindableProperty ItemFontFamilyProperty = builder.Create(it => it.ItemFontFamily)
            .WhenChanged(e => e.OnActualAppearanceChanged()).AsProperty();
        public static readonly BindableProperty ItemBorderColorProperty = builder.Create(it => it.ItemBorderColor)
            .WhenChanged(e => e.OnActualAppearanceChanged()).AsProperty();
        public static readonly BindableProperty EditorBackgroundColorProperty = builder.Create(it => it.EditorBackgroundColor)
            .WhenChanged(e => e.OnActualAppearanceChanged()).AsProperty();
        public static readonly BindableProperty EditorTextColorProperty = builder.Create(it => it.EditorTextColor)
            .WhenChanged(e => e.OnActualAppearanceChanged()).AsProperty();
        public static readonly BindableProperty EditorBorderColorProperty = builder.Create(it => it.EditorBorderColor)
            .WhenChanged(e => e.OnActualAppearanceChanged()).AsProperty();
        public static readonly BindableProperty EditorFocusedBorderColorProperty = builder.Create(it => it.EditorFocusedBorderColor)
            .WhenChanged(e => e.OnActualAppearanceChanged()).AsProperty();
        internal static readonly BindableProperty EditorTextFontSizeProperty = builder.Create(it => it.EditorTextFontSize)
            .WhenChanged(e => e.OnActualAppearanceChanged()).AsProperty();
        public static readonly BindableProperty EditorBoxModeProperty = builder.Create(it => it.EditorBoxMode).WithDefaultValue(BoxMode.Outlined)
            .WhenChanged(e => e.OnActualAppearanceChanged()).AsProperty();
        public static readonly BindableProperty EditorPaddingProperty = builder.Create(it => it.EditorPadding)
            .WhenChanged(e => e.OnActualAppearanceChanged()).AsProperty();
        /// <summary>
        /// Changes recompute ActualEditorPlaceholderText instead of raising the appearance notice.
        /// </summary>
        public static readonly BindableProperty EditorPlaceholderTextProperty = builder.Create(it => it.EditorPlaceholderText)
            .WhenChanged(e => e.OnEditorPlaceholderTextChanged()).AsProperty();
        /// <summary>
        /// The key stays internal, so only this assembly can write the effective placeholder. The
        /// public BindableProperty on the next line allows binding and reading only, because MAUI
        /// rejects SetValue on a read-only property without its key.
        /// </summary>
        internal static readonly BindablePropertyKey ActualEditorPlaceholderTextPropertyKey = builder.Create(it => it.ActualEditorPlaceholderText).AsReadOnlyProperty();
        public static readonly BindableProperty ActualEditorPlaceholderTextProperty = ActualEditorPlaceholderTextPropertyKey.BindableProperty;
        public DataTemplate ItemContentTemplate {
            get { return (DataTemplate)GetValue(ItemContentTemplateProperty); }
            set { SetValue(ItemContentTemplateProperty, value); }
        }
        public FilterValuesSortMode FilterValuesSortMode {
            get { return (FilterValuesSortMode)GetValue(FilterValuesSortModeProperty); }
            set { SetValue(FilterValuesSortModeProperty, value); }
        }
        public bool ShowValueCounts {
            get { return (bool)GetValue(ShowValueCountsProperty); }
            set { SetValue(ShowValueCountsProperty, value); }
        }
        public bool ShowValuesOutOfFilter {
            get { return (bool)GetValue(ShowValuesOutOfFilterProperty); }
            set { SetValue(ShowValuesOutOfFilterProperty, value); }
        }
        public string ValueMember {
            get { return (string)GetValue(ValueMemberProperty); }
            set { SetValue(ValueMemberProperty, value); }
        }
        public string DisplayMember {
            get { return (string)GetValue(DisplayMemberProperty); }
            set { SetValue(DisplayMemberProperty, value); }
        }
        internal DataFilterMode FilterMode {
            get { return (DataFilterMode)GetValue(FilterModeProperty); }
            set { SetValue(FilterModeProperty, value); }
        }
        public object ItemsSource {
            get { return GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }
        public bool ShowSearchPanel {
            get { return (bool)GetValue(ShowSearchPanelProperty); }
            set { SetValue(ShowSearchPanelProperty, value); }
        }
        public Color SelectedItemBackgroundColor {
            get { return (Color)GetValue(SelectedItemBackgroundColorProperty); }
            set { SetValue(SelectedItemBackgroundColorProperty, value); }
        }
        public Color SelectedItemTextColor {
            get { return (Color)GetValue(SelectedItemTextColorProperty); }
            set { SetValue(SelectedItemTextColorProperty, value); }
        }
        public Color ItemTextColor {
            get { return (Color)GetValue(ItemTextColorProperty); }
            set { SetValue(ItemTextColorProperty, value); }
        }
        [TypeConverter(typeof(FontSizeConverter))]
        public double ItemFontSize {
            get { return (double)GetValue(ItemFontSizeProperty); }
            set { SetValue(ItemFontSizeProperty, value); }
        }
        public Thickness ItemContentPadding {
            get { return (Thickness)GetValue(ItemContentPaddingProperty); }
            set { SetValue(ItemContentPaddingProperty, value); }
        }
        public FontAttributes ItemFontAttributes {
            get { return (FontAttributes)GetValue(ItemFontAttributesProperty); }
            set { SetValue(ItemFontAttributesProperty, value); }
        }
        public string ItemFontFamily {
            get { return (string)GetValue(ItemFontFamilyProperty); }
            set { SetValue(ItemFontFamilyProperty, value); }
        }
        public Color ItemBorderColor {
            get { return (Color)GetValue(ItemBorderColorProperty); }
            set { SetValue(ItemBorderColorProperty, value); }
        }
        public Color EditorBackgroundColor {
            get { return (Color)GetValue(EditorBackgroundColorProperty); }
            set { SetValue(EditorBackgroundColorProperty, value); }
        }
        public Color EditorTextColor {
            get { return (Color)GetValue(EditorTextColorProperty); }
            set { SetValue(EditorTextColorProperty, value); }
        }
        public Color EditorBorderColor {
            get { return (Color)GetValue(EditorBorderColorProperty); }
            set { SetValue(EditorBorderColorProperty, value); }
        }
        public Color EditorFocusedBorderColor {
            get { return (Color)GetValue(EditorFocusedBorderColorProperty); }
            set { SetValue(EditorFocusedBorderColorProperty, value); }
        }
        [TypeConverter(typeof(FontSizeConverter))]
        internal double EditorTextFontSize {
            get { return (double)GetValue(EditorTextFontSizeProperty); }
            set { SetValue(EditorTextFontSizeProperty, value); }
        }
        public BoxMode EditorBoxMode {
            get { return (BoxMode)GetValue(EditorBoxModeProperty); }
            set { SetValue(EditorBoxModeProperty, value); }
        }
        public Thickness EditorPadding {
            get { return (Thickness)GetValue(EditorPaddingProperty); }
            set { SetValue(EditorPaddingProperty, value); }
        }
        public string EditorPlaceholderText {
            get { return (string)GetValue(EditorPlaceholderTextProperty); }
            set { SetValue(EditorPlaceholderTextProperty, value); }
        }
        public string ActualEditorPlaceholderText {
            get { return (string)GetValue(ActualEditorPlaceholderTextProperty); }
            // Writes through the key, since SetValue with the plain read-only BindableProperty
            // would throw.
            internal set { SetValue(ActualEditorPlaceholderTextPropertyKey, value); }
        }
        public event EventHandler<FilterElementCustomDisplayTextEventArgs> CustomDisplayText;
        /// <summary>
        /// Narrows the base model with a hard cast, so a subclass whose CreateFilterModel returns
        /// something other than a FilterListModelBase fails here with InvalidCastException.
        /// </summary>
        public new FilterListModelBase FilterModel { get { return (FilterListModelBase)base.FilterModel; } }
        public new FilterListItemBaseActualAppearance ActualAppearance { get { return (FilterListItemBaseActualAppearance)base.ActualAppearance; } }
        /// <summary>
        /// A single event-args object is created on first use and reused for every
        /// GetCustomDisplayText call. Each call overwrites it, so handlers must not keep a
        /// reference to it past their own invocation.
        /// </summary>
        FilterElementCustomDisplayTextEventArgs customDisplayTextEventArgs;
        FilterElementCustomDisplayTextEventArgs CustomDisplayTextEventArgs {
            get { return customDisplayTextEventArgs ?? (customDisplayTextEventArgs = new FilterElementCustomDisplayTextEventArgs()); }
        }
        /// <summary>
        /// The WhenChanged callback fires only on a change, so without this call
        /// ActualEditorPlaceholderText would stay unset until EditorPlaceholderText was first
        /// assigned.
        /// </summary>
        protected FilterListItemBase() {
            OnEditorPlaceholderTextChanged();
        }
        /// <summary>
        /// The base sync runs first and the list-specific values are layered on afterwards.
        /// </summary>
        internal override void SyncModelCore() {
            base.SyncModelCore();
            // Sort mode and value counts are copied unconditionally, defaults included, so the
            // model receives Default and true even if nothing was set.
            FilterModel.FilterValuesSortMode = FilterValuesSortMode;
            FilterModel.ShowValueCounts = ShowValueCounts;
            // The remaining values are copied only if set locally; otherwise null is sent, which
            // lets the model tell unset apart from an explicit default. For example,
            // ShowValuesOutOfFilter left untouched gives null, but explicitly setting it to false
            // gives false.
            FilterModel.FilterMode = IsSet(FilterModeProperty) ? FilterMode : null;
            FilterModel.ShowValuesOutOfFilter = IsSet(ShowValuesOutOfFilterProperty) ? ShowValuesOutOfFilter : null;
            FilterModel.ValueMember = IsSet(ValueMemberProperty) ? ValueMember : null;
            FilterModel.DisplayMember = IsSet(DisplayMemberProperty) ? DisplayMember : null;
            FilterModel.ItemsSource = IsSet(ItemsSourceProperty) ? ItemsSource : null;
        }
        /// <summary>
        /// Invoked by the model through the delegate passed to its constructor. With no
        /// subscribers, the incoming text is returned as-is and no args object is allocated.
        /// </summary>
        protected string GetCustomDisplayText(object value, string displayText) {
            if(CustomDisplayText == null) return displayText;
            // Loads the field name, raw value and proposed text into the shared args before
            // handlers run.
            CustomDisplayTextEventArgs.Set(FieldName, value, displayText);
            CustomDisplayText(this, CustomDisplayTextEventArgs);
            // Handlers run synchronously, and the text they leave in the args is returned, so when
            // several are attached the last one to write DisplayText wins.
            return CustomDisplayTextEventArgs.DisplayText;
        }
        /// <summary>
        /// A null EditorPlaceholderText falls back to the localized search placeholder. An empty
        /// string is not null, so it is kept and shows no placeholder.
        /// </summary>
        void OnEditorPlaceholderTextChanged() {
            ActualEditorPlaceholderText = EditorPlaceholderText ?? EditorLocalizer.GetString(EditorStringId.FormPickerItem_SearchPlaceholderText);
        }
        /// <summary>
        /// Raises a change notice under the ActualAppearance name, so bindings re-read the
        /// appearance object whenever any styling property changes.
        /// </summary>
        void OnActualAppearanceChanged() { OnPropertyChanged("ActualAppearance"); }
    }
}
