using System;
using System.Collections;
using System.Reflection;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Core.Internal {
    /// <summary>
    /// The forms the data controls show, of the Editors part: the detail form pages and the filtering form's container
    /// controller. The collection view's part cannot reference it (the Editors part references the collection view), so
    /// they are created by name; the grid, which does reference it, creates them the same way.
    /// </summary>
    public static class DataControlForms {
        public static Page CreateDetailFormPage(DetailFormType type) => type == DetailFormType.View
            ? (Page)Create("DetailFormPage") : (Page)Create("DetailEditFormPage", type == DetailFormType.New);
        public static IFilteringUIContentContainerController CreateFilteringUIForm(IFilteringUIFormOwner owner) =>
            (IFilteringUIContentContainerController)Create("Internal.FilteringUIContentContainerController", owner);
        static object Create(string typeName, params object[] args) => Activator.CreateInstance(Type.GetType($"DevExpress.Maui.Editors.{typeName}, DevExpress.Maui.Editors", true),
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
    }

    /// <summary>
    /// A data control's side of its detail forms: shows the view, edit or new-item form of an item as a page pushed on
    /// the control's navigation, closes the form on top, and carries a saved or deleted item into the control's source
    /// list unless ValidateAndSave refuses it or updates the source itself. The control raises its own events through
    /// the abstract members.
    /// </summary>
    public abstract class DetailFormOwner : IDetailFormOwner {
        protected DetailFormOwner(View dataControl) {
            DataControl = dataControl;
        }
        public View DataControl { get; }
        BindableObject IDetailFormOwner.DataControl => DataControl;
        public object DataControlContext => DataControl.BindingContext;
        protected abstract IEnumerable ItemsSource { get; }

        /// <summary>
        /// Shows the form unless DetailFormShowing cancels it; its view model is CreateDetailFormViewModel's, else the
        /// form type's own, over a new item of the source's item type for the new-item form.
        /// </summary>
        public void Show(object item, DetailFormType type, bool animated, DetailFormViewModelBase parentViewModel = null) {
            var viewModel = RaiseCreateDetailFormViewModel(item, type) ?? (type == DetailFormType.View ? new DetailFormViewModel(item)
                : new DetailEditFormViewModel(item ?? Activator.CreateInstance(TypeHelper.GetRowType(ItemsSource.GetType(), out _)), type == DetailFormType.New));
            ((IDetailFormViewModel)viewModel).Initialize(this, null, parentViewModel);
            var page = CreatePage(type);
            page.BindingContext = viewModel;
            if(RaiseDetailFormShowing(page, viewModel, type))
                DataControl.Navigation.PushAsync(page, animated);
        }
        protected virtual Page CreatePage(DetailFormType type) => DataControlForms.CreateDetailFormPage(type);

        public void Close() => DataControl.Navigation.PopAsync();
        void IDetailFormOwner.ShowEditForm(DetailFormViewModelBase parentViewModel) => Show(parentViewModel.Item, DetailFormType.Edit, true, parentViewModel);
        public bool Save(object item, object context, bool isNew) => Update(item, context, isNew ? DataChangeType.Add : DataChangeType.Edit);
        public bool Delete(object item, object context) => Update(item, context, DataChangeType.Delete);
        /// <summary>A new item is added to the source list, a deleted one removed, and the control reads its items anew.</summary>
        bool Update(object item, object context, DataChangeType type) {
            var list = ItemsSource as IList;
            Action update = () => {
                if(type == DataChangeType.Add)
                    list.Add(item);
                else if(type == DataChangeType.Delete)
                    list.Remove(item);
                Refresh();
            };
            var e = RaiseValidateAndSave(item, list?.IndexOf(item) ?? -1, context, type, update);
            if(!e.IsValid)
                return false;
            if(e.GetShouldUpdateItemsSource())
                update();
            return true;
        }

        protected abstract DetailFormViewModelBase RaiseCreateDetailFormViewModel(object item, DetailFormType type);
        protected abstract bool RaiseDetailFormShowing(Page page, DetailFormViewModelBase viewModel, DetailFormType type);
        protected abstract ValidateItemEventArgs RaiseValidateAndSave(object item, int sourceIndex, object context, DataChangeType type, Action update);
        protected abstract void Refresh();
    }
}
