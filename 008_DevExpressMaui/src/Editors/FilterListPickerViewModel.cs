/*
 * View models for the list pickers of filter items, kept in step with the owner item's filter
 * model. The constructor captures the owner's filtering context and binding context, and it builds
 * a reset command whose can-execute test is each subclass's ShouldShowResetButton. Attach
 * subscribes to the owner's PropertyChanged and to the current model's events, and it records that
 * model in OldFilterModel. Detach and any later model swap then unsubscribe from that same
 * instance. The radio variant watches a single selected value, while the checked variant watches a
 * collection of selected values.
 */
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Input;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Editors {
    public abstract class FilterListPickerBaseViewModel : BindableBase, IPickerContentViewModel {
        protected abstract void SubscribeFilterModelEvents(FilterListModelBase filterModel);
        protected abstract void UnsubscribeFilterModelEvents(FilterListModelBase filterModel);
        protected abstract bool ShouldShowResetButton();
        internal FilterListPickerBaseViewModel(FilterListPickerItemBase owner) {
            FilteringContext = owner.Context;
            Context = owner.BindingContext;
            Owner = owner;
            // The can-execute delegate is the subclass override. The button state is re-queried
            // only when ResetCommandChangeCanExecute runs, so every event that can change the
            // selection must end up calling it.
            ResetCommand = new Command(Reset, ShouldShowResetButton);
        }
        public object Owner { get; }
        public object Context { get; }
        public FilteringUIContext FilteringContext { get; }
        /// <summary>
        /// Subclasses hide this with a typed cast of the same FilterItem.FilterModel.
        /// </summary>
        public FilterListModelBase FilterModel => FilterItem.FilterModel;
        public ICommand ResetCommand { get; }
        public ICommand OkCommand { get; private set; }
        internal FilterListPickerItemBase FilterItem => (FilterListPickerItemBase)Owner;
        /// <summary>
        /// OkCommand has a private setter, so this interface setter is the only place it gets a
        /// value. Until the picker host assigns it, OkCommand stays null.
        /// </summary>
        ICommand IPickerContentViewModel.CloseCommand { get => OkCommand; set => OkCommand = value; }
        /// <summary>
        /// Holds the model that was actually subscribed. By the time a FilterModel change is
        /// reported, FilterItem.FilterModel already returns the new model, so unsubscribing through
        /// it would miss the old handlers.
        /// </summary>
        FilterListModelBase OldFilterModel { get; set; }
        /// <summary>
        /// Clearing the selection from the picker runs the same reset as the reset button.
        /// </summary>
        ICommand IPickerContentViewModel.ClearSelectionCommand => ResetCommand;
        public void Reset() {
            FilterItem.ResetFilter();
        }
        protected void ResetCommandChangeCanExecute() {
            (ResetCommand as Command)?.ChangeCanExecute();
        }
        void Attach() {
            FilterItem.PropertyChanged += OnFilterItemPropertyChanged;
            SubscribeFilterModelEvents(FilterModel);
            OldFilterModel = FilterModel;
        }
        void Detach() {
            FilterItem.PropertyChanged -= OnFilterItemPropertyChanged;
            UnsubscribeFilterModelEvents(OldFilterModel);
            // Clearing the reference keeps a detached view model from holding the last model.
            OldFilterModel = null;
        }
        void OnFilterItemPropertyChanged(object sender, PropertyChangedEventArgs e) {
            // Other owner property changes are ignored. Only a model swap requires moving the
            // subscriptions.
            if(e.PropertyName == nameof(FilterItem.FilterModel)) {
                UnsubscribeFilterModelEvents(OldFilterModel);
                SubscribeFilterModelEvents(FilterModel);
                OldFilterModel = FilterModel;
                // The new model may have a different selection, so the reset button state is
                // re-evaluated right away.
                ResetCommandChangeCanExecute();
            }
        }
        void IPickerContentViewModel.Attach() => Attach();
        void IPickerContentViewModel.Detach() => Detach();
    }
    public class FilterRadioListPickerViewModel : FilterListPickerBaseViewModel {
        internal FilterRadioListPickerViewModel(FilterRadioListPickerItem owner) : base(owner) { }
        /// <summary>
        /// A direct cast, so an owner whose model is not a FilterListModel throws
        /// InvalidCastException here.
        /// </summary>
        public FilterListModel FilterModel => (FilterListModel)FilterItem.FilterModel;
        protected override void SubscribeFilterModelEvents(FilterListModelBase filterModel) {
            // With no model there is nothing to subscribe to, and the same applies when
            // unsubscribing.
            if(filterModel == null) return;
            filterModel.PropertyChanged += OnFilterModelPropertyChanged;
        }
        protected override void UnsubscribeFilterModelEvents(FilterListModelBase filterModel) {
            if(filterModel == null) return;
            filterModel.PropertyChanged -= OnFilterModelPropertyChanged;
        }
        /// <summary>
        /// Example: SelectedFilterValue is null, so reset is disabled. Once any value is selected,
        /// reset becomes enabled.
        /// </summary>
        protected override bool ShouldShowResetButton() => FilterModel.SelectedFilterValue != null;
        void OnFilterModelPropertyChanged(object sender, PropertyChangedEventArgs e) {
            // Only a change of the selected value affects whether reset is available.
            if(e.PropertyName == nameof(FilterModel.SelectedFilterValue))
                ResetCommandChangeCanExecute();
        }
    }
    public class FilterCheckedListPickerViewModel : FilterListPickerBaseViewModel {
        public new FilterCheckedListModel FilterModel => (FilterCheckedListModel)FilterItem.FilterModel;
        internal FilterCheckedListPickerViewModel(FilterCheckedListPickerItem owner) : base(owner) { }
        protected override void SubscribeFilterModelEvents(FilterListModelBase filterModel) {
            // The type pattern also rejects null, so a missing model or a model of another type is
            // silently skipped.
            if(filterModel is not FilterCheckedListModel filterCheckedListModel) return;
            filterCheckedListModel.SelectedFilterValues.CollectionChanged += OnSelectedFilterValuesChanged;
        }
        protected override void UnsubscribeFilterModelEvents(FilterListModelBase filterModel) {
            if(filterModel is not FilterCheckedListModel filterCheckedListModel) return;
            filterCheckedListModel.SelectedFilterValues.CollectionChanged -= OnSelectedFilterValuesChanged;
        }
        /// <summary>
        /// Example: with two checked values Count is 2, so reset is enabled. With none checked,
        /// reset is disabled.
        /// </summary>
        protected override bool ShouldShowResetButton() => FilterModel.SelectedFilterValues.Count > 0;
        void OnSelectedFilterValuesChanged(object sender, NotifyCollectionChangedEventArgs e) {
            // Any collection change, whether add, remove or reset, re-queries the command.
            ResetCommandChangeCanExecute();
        }
    }
}
