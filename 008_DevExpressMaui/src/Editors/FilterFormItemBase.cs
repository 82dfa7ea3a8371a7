/*
 * Base for form items that filter on one field. Context and FieldName are passed to a
 * FilterItemController, and a filter model arrives through IFilterItemOwner.OnFilterModelSet. When
 * a model is set, the item unhooks the previous model's callback and hooks the new one. It then
 * lets subclasses sync and gives the model to a templated content connector, whose control binds
 * to it. Filter changes from the model update the read-only FilterExpression and raise
 * FilterChanged with one reused event-args object, while subclasses supply the default template
 * and the model factory.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using DevExpress.Data.Filtering;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Editors.Internal;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Editors {
    [ContentProperty("")]
    public abstract class FilterFormItemBase : FormItemBase, IFilterItemOwner {
        public static readonly BindableProperty ShowArrowProperty = BindingUtils.Instance.CreateBindableProperty<FilterFormItemBase, bool>(o => o.ShowArrow, false, BindingMode.TwoWay, null, null, null, null, null);
        static readonly BindableRegistrar<FilterFormItemBase> builder = BindableRegistrar.New<FilterFormItemBase>();
        public static readonly BindableProperty ContextProperty = builder.Create<FilteringUIContext>((it) => it.Context).WithDefaultValue(null).WhenChanged(e => e.OnContextChanged()).AsProperty();
        public static readonly BindableProperty FilterModelTemplateProperty = builder.Create<DataTemplate>((it) => it.FilterModelTemplate).WhenChanged(e => e.OnContentTemplateChanged()).AsProperty();
        public static readonly BindableProperty FieldNameProperty = builder.Create<string>(it => it.FieldName).WithDefaultValue(null).WhenChanged(e => e.OnFieldNameChanged()).AsProperty();
        /// <summary>
        /// Read-only key: FilterModel and FilterExpression can only be written inside this class
        /// through their keys, while outside code sees the public BindableProperty.
        /// </summary>
        internal static readonly BindablePropertyKey FilterModelPropertyKey = builder.Create<FilterModelBase>((it) => it.FilterModel).WithDefaultValue(null).AsReadOnlyProperty();
        public static readonly BindableProperty FilterModelProperty = FilterModelPropertyKey.BindableProperty;
        internal static readonly BindablePropertyKey FilterExpressionPropertyKey = builder.Create<CriteriaOperator>((it) => it.FilterExpression).WithDefaultValue(null).AsReadOnlyProperty();
        public static readonly BindableProperty FilterExpressionProperty = FilterExpressionPropertyKey.BindableProperty;

        /// <summary>
        /// Created lazily on first raise and reused for every FilterChanged; it is cleared after
        /// each raise.
        /// </summary>
        FilterChangedEventArgs filterChangedEventArgs;

        internal abstract DataTemplate DefaultFilterModelTemplate { get; }

        internal abstract FilterModelBase CreateFilterModel(FilterModelClient client);

        public FilteringUIContext Context {
            get { return (FilteringUIContext)GetValue(ContextProperty); }
            set { SetValue(ContextProperty, value); }
        }
        public string FieldName {
            get { return (string)GetValue(FieldNameProperty); }
            set { SetValue(FieldNameProperty, value); }
        }
        public DataTemplate FilterModelTemplate {
            get { return (DataTemplate)GetValue(FilterModelTemplateProperty); }
            set { SetValue(FilterModelTemplateProperty, value); }
        }
        public FilterModelBase FilterModel {
            get { return (FilterModelBase)GetValue(FilterModelProperty); }
            private set { SetValue(FilterModelPropertyKey, value); }
        }
        public CriteriaOperator FilterExpression {
            get { return (CriteriaOperator)GetValue(FilterExpressionProperty); }
            private set { SetValue(FilterExpressionPropertyKey, value); }
        }
        public new FormItemActualAppearance ActualAppearance {
            get { return (FormItemActualAppearance)base.ActualAppearance; }
        }
        public ICommand ResetFilterCommand {
            get { return FilterModel?.ResetFilterCommand; }
        }

        internal FilterItemController Controller { get; }
        /// <summary>
        /// False here; derived items may override it.
        /// </summary>
        internal virtual bool ActualShowValuesOutOfFilter { get { return false; } }
        internal FilterFormItemBase.FilterFormItemContentTemplatedConnector ContentConnector { get; private set; }
        protected override BindableProperty ShowArrowVirtualProperty => ShowArrowProperty;

        public event EventHandler<FilterChangedEventArgs> FilterChanged;

        FilterChangedEventArgs FilterChangedEventArgs {
            get {
                if(filterChangedEventArgs == null)
                    filterChangedEventArgs = new FilterChangedEventArgs();
                return filterChangedEventArgs;
            }
        }

        protected FilterFormItemBase() : base() {
            Controller = new FilterItemController(this);
            // OnContentTemplateChanged dereferences ContentConnector, so the connector must
            // already be assigned by CreateConnectors before this call.
            OnContentTemplateChanged();
            // Copies FieldName into Text only if Text was not set explicitly.
            UpdateDefaultText();
        }

        public void ResetFilter() {
            FilterModel?.ResetFilter();
        }

        internal void SyncModel() {
            if(FilterModel == null) return;
            SyncModelCore();
        }
        internal virtual FilterFormItemContentTemplatedConnector CreateContentConnector() {
            // The setter callback places the templated view into FormItemLayout.Content.
            return new FilterFormItemContentTemplatedConnector(this, (FilterFormItemBase owner, View x) => owner.FormItemLayout.Content = x);
        }

        /// <summary>
        /// Hook for subclasses; SyncModel calls it only when FilterModel is non-null.
        /// </summary>
        internal virtual void SyncModelCore() { }
        protected override FormItemBaseActualAppearance CreateActualAppearance() {
            return new FormItemActualAppearance(this);
        }
        protected override void OnBindingContextChanged() {
            base.OnBindingContextChanged();
            // Re-derives Context from the parent binding context whenever the binding context
            // changes.
            FilterItemContextHelper.UpdateContextByParentBindingContext(this, ContextProperty);
        }
        protected override void CreateConnectors(IList<IFormItemConnector> connectors) {
            base.CreateConnectors(connectors);
            ContentConnector = CreateContentConnector();
            connectors.Add(ContentConnector);
        }
        void OnContextChanged() {
            Controller.Context = Context;
        }
        void OnFieldNameChanged() {
            Controller.FieldName = FieldName;
            UpdateDefaultText();
        }
        void OnContentTemplateChanged() {
            // A null FilterModelTemplate falls back to the subclass's DefaultFilterModelTemplate.
            ContentConnector.Template = FilterModelTemplate ?? DefaultFilterModelTemplate;
        }
        void UpdateDefaultText() {
            if(!IsSet(FormItemBase.TextProperty))
                MauiReflection.Element.SetValueFromRenderer(this, FormItemBase.TextProperty, FieldName);
        }
        /// <summary>
        /// FilterExpression is refreshed even when nobody subscribes; the event args are built only
        /// when there is a handler.
        /// </summary>
        void OnFilterChanged() {
            FilterExpression = FilterModel?.Filter;
            if(FilterChanged == null) return;
            // Set fills the shared args with the current filter, and Clear afterwards keeps the
            // cached object from holding that criteria between raises.
            FilterChangedEventArgs.Set(FilterModel?.Filter);
            FilterChanged(this, FilterChangedEventArgs);
            FilterChangedEventArgs.Clear();
        }

        void IFilterItemOwner.OnFilterModelSet(FilterModelBase model) {
            // Detaching the old model's callback first means a replaced model can no longer push
            // filter changes into this item.
            if(FilterModel != null)
                FilterModel.FilterChanged = null;
            FilterModel = model;
            if(FilterModel != null)
                FilterModel.FilterChanged = OnFilterChanged;

            // ResetFilterCommand is computed from FilterModel, so bindings to it are refreshed by
            // hand after the model changes.
            OnPropertyChanged(nameof(ResetFilterCommand));

            // Subclass syncing runs before the model becomes connector content, so the template
            // binds to an already synced model.
            SyncModel();

            // A null model clears the content.
            ContentConnector.Content = FilterModel;
        }

        FilterModelBase IFilterItemOwner.CreateFilterModel(FilterModelClient client) {
            // Forwards to the abstract factory so each subclass decides the concrete model type.
            return CreateFilterModel(client);
        }

        internal class FilterFormItemContentTemplatedConnector : FormItemBaseContentTemplatedConnector<Label, FilterFormItemBase> {
            public FilterFormItemContentTemplatedConnector(FilterFormItemBase owner, Action<FilterFormItemBase, View> setControl)
                : base(owner, setControl, null, null, null, null, null) {
            }
            protected override void UpdateBindingContextForTemplatedControl() {
                // The templated control binds to the filter model; if Content is not a
                // FilterModelBase, the binding context becomes null.
                TemplatedControl.BindingContext = Content as FilterModelBase;
            }
        }
    }
}
