/*
 * Defines filter form items that present the values of a field as chips. The abstract base
 * declares the shared bindable properties. The data-related ones (sort mode, value counts,
 * out-of-filter values, value and display members, filter mode and items source) each call
 * SyncModel when they change, and SyncModelCore copies them onto the list model. The chip color,
 * corner radius, font size and box mode properties have no change callback here. Handlers of
 * CustomDisplayText can rewrite each value's display text through GetCustomDisplayText, which the
 * concrete item passes to its FilterListModel when it creates the model. The concrete item adds
 * multiline and deselect options and supplies its template and appearance object.
 */
namespace DevExpress.Maui.Editors {
    using System;
    using System.ComponentModel;
    using System.Linq.Expressions;
    using DevExpress.Maui.Core;
    using DevExpress.Maui.Core.Internal;
    using DevExpress.Maui.Editors.Internal;
    using Microsoft.Maui;
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Graphics;

    public abstract class FilterChipGroupItemBase : FilterFormItemBase {
        static readonly BindableRegistrar<FilterChipGroupItemBase> builder = BindableRegistrar.New<FilterChipGroupItemBase>();
        /// <summary>
        /// Defaults to Ascending; like the other data properties, a change calls SyncModel so the
        /// model receives the new value.
        /// </summary>
        public static readonly BindableProperty FilterValuesSortModeProperty = builder.Create(it => it.FilterValuesSortMode)
            .WithDefaultValue(FilterValuesSortMode.Ascending).WhenChanged(e => e.SyncModel())
            .AsProperty();
        public static readonly BindableProperty ShowValueCountsProperty = builder.Create(it => it.ShowValueCounts)
            .WithDefaultValue(false).WhenChanged(e => e.SyncModel())
            .AsProperty();
        public static readonly BindableProperty ShowValuesOutOfFilterProperty = builder.Create(it => it.ShowValuesOutOfFilter)
            .WithDefaultValue(false).WhenChanged(e => e.SyncModel())
            .AsProperty();
        /// <summary>
        /// No default is given here, and SyncModelCore forwards this only when it has been set; the
        /// same holds for DisplayMember.
        /// </summary>
        public static readonly BindableProperty ValueMemberProperty = builder.Create(it => it.ValueMember)
            .WhenChanged(e => e.SyncModel())
            .AsProperty();
        public static readonly BindableProperty DisplayMemberProperty = builder.Create(it => it.DisplayMember)
            .WhenChanged(e => e.SyncModel())
            .AsProperty();
        /// <summary>
        /// Internal, so only code in this assembly can set the filter mode; an unset mode reaches
        /// the model as null.
        /// </summary>
        internal static readonly BindableProperty FilterModeProperty = builder.Create(it => it.FilterMode)
            .WhenChanged(e => e.SyncModel())
            .AsProperty();
        /// <summary>
        /// Null by default; SyncModelCore also forwards null whenever the property was never set,
        /// so an unset source and an explicit null look the same to the model.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty = builder.Create(it => it.ItemsSource)
            .WithDefaultValue(null).WhenChanged(e => e.SyncModel()).AsProperty();

        /// <summary>
        /// The appearance properties from here on have no change callback and are not part of
        /// SyncModelCore.
        /// </summary>
        public static readonly BindableProperty ChipTextColorProperty = builder.Create(it => it.ChipTextColor)
            .AsProperty();
        public static readonly BindableProperty ChipBackgroundColorProperty = builder.Create(it => it.ChipBackgroundColor)
            .AsProperty();
        public static readonly BindableProperty ChipBorderColorProperty = builder.Create(it => it.ChipBorderColor)
            .AsProperty();

        public static readonly BindableProperty ChipSelectedTextColorProperty = builder.Create(it => it.ChipSelectedTextColor)
            .AsProperty();
        public static readonly BindableProperty ChipSelectedBackgroundColorProperty = builder.Create(it => it.ChipSelectedBackgroundColor)
            .AsProperty();
        public static readonly BindableProperty ChipSelectedBorderColorProperty = builder.Create(it => it.ChipSelectedBorderColor)
            .AsProperty();

        public static readonly BindableProperty ChipCornerRadiusProperty = builder.Create(it => it.ChipCornerRadius)
            .AsProperty();
        public static readonly BindableProperty ChipFontSizeProperty = builder.Create(it => it.ChipFontSize)
            .AsProperty();
        public static readonly BindableProperty BoxModeProperty = builder.Create(it => it.BoxMode)
            .AsProperty();

        /// <summary>
        /// Created lazily on the first call that has a handler and then reused for every value, so
        /// each call overwrites the arguments of the previous one.
        /// </summary>
        private FilterElementCustomDisplayTextEventArgs customDisplayTextEventArgs;
        FilterElementCustomDisplayTextEventArgs CustomDisplayTextEventArgs => customDisplayTextEventArgs ??= new FilterElementCustomDisplayTextEventArgs();

        public FilterValuesSortMode FilterValuesSortMode {
            get => (FilterValuesSortMode)GetValue(FilterValuesSortModeProperty);
            set => SetValue(FilterValuesSortModeProperty, value);
        }
        public bool ShowValueCounts {
            get => (bool)GetValue(ShowValueCountsProperty);
            set => SetValue(ShowValueCountsProperty, value);
        }
        public bool ShowValuesOutOfFilter {
            get => (bool)GetValue(ShowValuesOutOfFilterProperty);
            set => SetValue(ShowValuesOutOfFilterProperty, value);
        }
        public string ValueMember {
            get => (string)GetValue(ValueMemberProperty);
            set => SetValue(ValueMemberProperty, value);
        }
        public string DisplayMember {
            get => (string)GetValue(DisplayMemberProperty);
            set => SetValue(DisplayMemberProperty, value);
        }
        internal DataFilterMode FilterMode {
            get => (DataFilterMode)GetValue(FilterModeProperty);
            set => SetValue(FilterModeProperty, value);
        }
        public object ItemsSource {
            get => GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public Color ChipTextColor {
            get => (Color)GetValue(ChipTextColorProperty);
            set => SetValue(ChipTextColorProperty, value);
        }
        public Color ChipBackgroundColor {
            get => (Color)GetValue(ChipBackgroundColorProperty);
            set => SetValue(ChipBackgroundColorProperty, value);
        }
        public Color ChipBorderColor {
            get => (Color)GetValue(ChipBorderColorProperty);
            set => SetValue(ChipBorderColorProperty, value);
        }

        public Color ChipSelectedTextColor {
            get => (Color)GetValue(ChipSelectedTextColorProperty);
            set => SetValue(ChipSelectedTextColorProperty, value);
        }
        public Color ChipSelectedBackgroundColor {
            get => (Color)GetValue(ChipSelectedBackgroundColorProperty);
            set => SetValue(ChipSelectedBackgroundColorProperty, value);
        }
        public Color ChipSelectedBorderColor {
            get => (Color)GetValue(ChipSelectedBorderColorProperty);
            set => SetValue(ChipSelectedBorderColorProperty, value);
        }

        public CornerRadius ChipCornerRadius {
            get => (CornerRadius)GetValue(ChipCornerRadiusProperty);
            set => SetValue(ChipCornerRadiusProperty, value);
        }
        /// <summary>
        /// The converter lets XAML supply the font size as a named size as well as a number.
        /// </summary>
        [TypeConverter(typeof(FontSizeConverter))]
        public double ChipFontSize {
            get => (double)GetValue(ChipFontSizeProperty);
            set => SetValue(ChipFontSizeProperty, value);
        }
        public BoxMode BoxMode {
            get => (BoxMode)GetValue(BoxModeProperty);
            set => SetValue(BoxModeProperty, value);
        }

        /// <summary>
        /// Typed as the list model base; the concrete subclass narrows it further.
        /// </summary>
        public FilterListModelBase FilterModel => (FilterListModelBase)base.FilterModel;
        /// <summary>
        /// Supplies no tap-control property, unlike FilterCheckItemBase, which supplies
        /// AllowTapProperty.
        /// </summary>
        protected override BindableProperty AllowTapVirtualProperty => null;

        public event EventHandler<FilterElementCustomDisplayTextEventArgs> CustomDisplayText;

        protected FilterChipGroupItemBase() { }

        /// <summary>
        /// Runs after the base sync. Sort mode and value counts are always copied, including their
        /// defaults; the other five are copied only when set on this item and as null otherwise.
        /// For example, an unset ShowValuesOutOfFilter reaches the model as null rather than false,
        /// which separates "not specified" from an explicit false.
        /// </summary>
        internal override void SyncModelCore() {
            base.SyncModelCore();
            FilterModel.FilterValuesSortMode = FilterValuesSortMode;
            FilterModel.ShowValueCounts = ShowValueCounts;
            FilterModel.FilterMode = IsSet(FilterModeProperty) ? FilterMode : null;
            FilterModel.ShowValuesOutOfFilter = IsSet(ShowValuesOutOfFilterProperty) ? ShowValuesOutOfFilter : null;
            FilterModel.ValueMember = IsSet(ValueMemberProperty) ? ValueMember : null;
            FilterModel.DisplayMember = IsSet(DisplayMemberProperty) ? DisplayMember : null;
            FilterModel.ItemsSource = IsSet(ItemsSourceProperty) ? ItemsSource : null;
        }

        /// <summary>
        /// With no handler attached, the default text is returned as is and the shared args are
        /// never created. Otherwise FieldName, the value and the default text are loaded into the
        /// reused args, the event is raised synchronously, and whatever DisplayText the handlers
        /// leave is returned. For example, a handler that maps true to "Yes" makes that chip read
        /// Yes.
        /// </summary>
        protected string GetCustomDisplayText(object value, string displayText) {
            if (CustomDisplayText is null)
                return displayText;
            CustomDisplayTextEventArgs.Set(FieldName, value, displayText);
            CustomDisplayText(this, CustomDisplayTextEventArgs);
            return CustomDisplayTextEventArgs.DisplayText;
        }

        /// <summary>
        /// Hidden from editor browsing; it exposes only a getter that returns the base value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool AllowTap => base.AllowTap;
    }

    public class FilterChipGroupItem : FilterChipGroupItemBase {
        static readonly BindableRegistrar<FilterChipGroupItem> builder = BindableRegistrar.New<FilterChipGroupItem>();
        /// <summary>
        /// IsMultiline and AllowDeselect both default to false; neither has a change callback or
        /// appears in SyncModelCore.
        /// </summary>
        public static readonly BindableProperty IsMultilineProperty = builder.Create(it => it.IsMultiline).WithDefaultValue(false)
            .AsProperty();
        public static readonly BindableProperty AllowDeselectProperty = builder.Create(it => it.AllowDeselect).WithDefaultValue(false)
            .AsProperty();

        internal static void Init() { }

        public bool IsMultiline {
            get => (bool)GetValue(IsMultilineProperty);
            set => SetValue(IsMultilineProperty, value);
        }
        public bool AllowDeselect {
            get => (bool)GetValue(AllowDeselectProperty);
            set => SetValue(AllowDeselectProperty, value);
        }
        public FilterListModel FilterModel => (FilterListModel)base.FilterModel;
        public FilterChipGroupItemActualAppearance ActualAppearance => (FilterChipGroupItemActualAppearance)base.ActualAppearance;

        /// <summary>
        /// Fetches the default template by key from the shared filter model template resources.
        /// </summary>
        internal override DataTemplate DefaultFilterModelTemplate => FilterModelTemplateResourceHelper.GetTemplate("FilterChipGroupModelTemplate");

        internal override FilterModelBase CreateFilterModel(FilterModelClient client) {
            // Passes GetCustomDisplayText as a delegate, giving the model a path to route display
            // text through the CustomDisplayText event.
            return new FilterListModel(client, this, GetCustomDisplayText);
        }
        protected override FormItemBaseActualAppearance CreateActualAppearance() {
            return new FilterChipGroupItemActualAppearance(this);
        }
    }
}
