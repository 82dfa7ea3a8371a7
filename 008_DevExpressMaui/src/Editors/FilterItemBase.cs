/*
 * Base for filter items that present a filter model through a data template. The item forwards
 * Context and FieldName to its FilterItemController and receives a model through
 * IFilterItemOwner.OnFilterModelSet. It shows that model as its content, mirrors the model's
 * Filter into the read-only FilterExpression property and raises FilterChanged. Subclasses supply
 * the model, the appearance object and the default template, and they may extend SyncModelCore to
 * push their own settings to the model whenever it is synced.
 */
using DevExpress.Data.Filtering;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Editors.Internal;
using Microsoft.Maui.Controls;
using System;
using System.Windows.Input;

namespace DevExpress.Maui.Editors {

    public abstract class FilterItemBase : DXContentPresenterBase, IFilterItemOwner, IAppearanceOwner {
        /// <summary>
        /// Created lazily and reused for every FilterChanged raise instead of being allocated on
        /// each change.
        /// </summary>
        private FilterChangedEventArgs filterChangedEventArgs;
        private static readonly BindableRegistrar<FilterItemBase> builder = BindableRegistrar.New<FilterItemBase>();

        public static readonly BindableProperty ContextProperty = builder.Create(it => it.Context).WithDefaultValue(null).WhenChanged((e) => {
            e.OnContextChanged();
        }).AsProperty();
        public static readonly BindableProperty FilterModelTemplateProperty = builder.Create(it => it.FilterModelTemplate).WhenChanged((e) => {
            e.OnContentTemplateChanged();
        }).AsProperty();
        public static readonly BindableProperty FieldNameProperty = builder.Create(it => it.FieldName).WithDefaultValue(null).WhenChanged((e) => {
            e.OnFieldNameChanged();
        }).AsProperty();
        /// <summary>
        /// Read-only to callers; in this class only OnFilterModelSet assigns it, and the change
        /// callback updates the content and syncing.
        /// </summary>
        internal static readonly BindablePropertyKey FilterModelPropertyKey = builder.Create(it => it.FilterModel).WhenChanged((e) => {
            e.OnFilterModelChanged();
        }).WithDefaultValue(null).AsReadOnlyProperty();
        public static readonly BindableProperty FilterModelProperty = FilterModelPropertyKey.BindableProperty;
        internal static readonly BindablePropertyKey FilterExpressionPropertyKey = builder.Create(it => it.FilterExpression).WithDefaultValue(null).AsReadOnlyProperty();
        public static readonly BindableProperty FilterExpressionProperty = FilterExpressionPropertyKey.BindableProperty;

        protected abstract DataTemplate DefaultFilterModelTemplate { get; }

        public FilteringUIContext Context {
            get { return (FilteringUIContext)GetValue(ContextProperty); }
            set { SetValue(ContextProperty, value); }
        }
        public FilterModelBase FilterModel {
            get { return (FilterModelBase)GetValue(FilterModelProperty); }
            internal set { SetValue(FilterModelPropertyKey, value); }
        }
        public string FieldName {
            get { return (string)GetValue(FieldNameProperty); }
            set { SetValue(FieldNameProperty, value); }
        }
        public DataTemplate FilterModelTemplate {
            get { return (DataTemplate)GetValue(FilterModelTemplateProperty); }
            set { SetValue(FilterModelTemplateProperty, value); }
        }
        public CriteriaOperator FilterExpression {
            get { return (CriteriaOperator)GetValue(FilterExpressionProperty); }
            private set { SetValue(FilterExpressionPropertyKey, value); }
        }
        public FilterItemBaseActualAppearance ActualAppearance { get; }
        /// <summary>
        /// Null while there is no model; OnFilterModelChanged raises a property change for it
        /// because its value follows FilterModel.
        /// </summary>
        public ICommand ResetFilterCommand => FilterModel?.ResetFilterCommand;
        internal FilterItemController Controller { get; }
        internal virtual bool ActualShowValuesOutOfFilter => false;

        public event EventHandler<FilterChangedEventArgs> FilterChanged;
        private FilterChangedEventArgs FilterChangedEventArgs {
            get {
                if(filterChangedEventArgs == null)
                    filterChangedEventArgs = new FilterChangedEventArgs();
                return filterChangedEventArgs;
            }
        }

        protected FilterItemBase() {
            // CreateActualAppearance and DefaultFilterModelTemplate are virtual members called
            // from this base constructor. Subclass overrides therefore run before the subclass
            // constructor body and must not depend on its fields.
            Controller = new FilterItemController(this);
            ActualAppearance = CreateActualAppearance();
            // FilterModelTemplate is still null at this point, so this installs the subclass's
            // default template.
            OnContentTemplateChanged();
        }

        public void ResetFilter() {
            FilterModel?.ResetFilter();
        }
        internal void SyncModel() {
            // Syncing is skipped while there is no model; settings changed earlier are pushed once
            // a model arrives through OnFilterModelChanged.
            if(FilterModel == null)
                return;
            SyncModelCore();
        }
        internal override object ActualContent => ContentInternal;
        internal virtual void SyncModelCore() { }
        internal abstract FilterModelBase CreateFilterModel(FilterModelClient client);
        internal abstract FilterItemBaseActualAppearance CreateActualAppearance();

        protected override void OnBindingContextChanged() {
            base.OnBindingContextChanged();
            FilterItemContextHelper.UpdateContextByParentBindingContext(this, ContextProperty);
        }
        void OnFilterModelChanged() {
            OnPropertyChanged(nameof(ResetFilterCommand));
            SyncModel();
            // The model itself becomes the content that the template renders, and ActualContent
            // returns this value.
            ContentInternal = FilterModel;
            if(FilterModel != null)
                FilterModel.FilterChanged += OnFilterChanged;
        }
        void OnFilterChanged() {
            // FilterExpression is updated even when nobody handles FilterChanged, so bindings to
            // it stay current.
            FilterExpression = FilterModel?.Filter;
            if(FilterChanged == null)
                return;
            // The shared args are filled with Set before the handlers run and reset with Clear
            // after they return.
            FilterChangedEventArgs.Set(FilterModel?.Filter);
            FilterChanged(this, FilterChangedEventArgs);
            FilterChangedEventArgs.Clear();
        }
        void OnContentTemplateChanged() {
            // A template set by the user takes precedence; setting it back to null restores the
            // default.
            ContentTemplateInternal = FilterModelTemplate ?? DefaultFilterModelTemplate;
        }
        void OnContextChanged() {
            Controller.Context = Context;
        }
        void OnFieldNameChanged() {
            Controller.FieldName = FieldName;
        }

        #region IFilterItemOwner
        FilterModelBase IFilterItemOwner.CreateFilterModel(FilterModelClient client) => CreateFilterModel(client);
        void IFilterItemOwner.OnFilterModelSet(FilterModelBase model) {
            // The previous model's FilterChanged delegate is set to null before the replacement,
            // so that model stops calling into this item.
            if(FilterModel != null)
                FilterModel.FilterChanged = null;
            FilterModel = model;
            if(FilterModel != null)
                FilterModel.FilterChanged = OnFilterChanged;
        }

        /// <summary>
        /// Appearance changes need no action in this base class.
        /// </summary>
        void IAppearanceOwner.OnAppearanceChanged(bool isThemeChanged) { }
        bool IAppearanceOwner.IsLoaded => IsLoaded;
        #endregion
    }
}
