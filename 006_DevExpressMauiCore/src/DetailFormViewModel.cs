using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Core {
    /// <summary>
    /// The view model of a data control's detail form (DetailFormPage): the item's values, read-only; EditCommand opens
    /// the item's edit form over it, DeleteCommand deletes the item.
    /// </summary>
    public class DetailFormViewModel : DetailFormViewModelBase {
        public DetailFormViewModel(object item, object context = null) : base(item, context) {
            EditCommand = new Command(() => Edit(), () => CanEdit());
        }
        public Command EditCommand { get; }
        public virtual void Edit() => detailFormOwner.ShowEditForm(this);
        public virtual bool CanEdit() => !IsDeleted;
        protected override void OnDeleted() {
            base.OnDeleted();
            EditCommand.ChangeCanExecute();
        }
        /// <summary>The edit form opened from this one saved the item: the form reads its values anew.</summary>
        internal void OnItemSaved() => OnPropertyChanged(nameof(Item));
    }

    /// <summary>
    /// The view model of a data control's edit form (DetailEditFormPage), for an item of the control or a new one: the
    /// form commits the values into the item, and Save hands the change to the control (ValidateAndSave may refuse it;
    /// a new item is added to the control's source), then closes the form.
    /// </summary>
    public class DetailEditFormViewModel : DetailFormViewModelBase {
        DetailFormViewModel parentViewModel;

        public DetailEditFormViewModel(object item, bool isNew = false, object context = null) : base(item, context) {
            IsNew = isNew;
        }
        public bool IsNew { get; }

        public virtual bool Save() {
            if(!detailFormOwner.Save(Item, Context, IsNew))
                return false;
            parentViewModel?.OnItemSaved();
            Close();
            return true;
        }
        protected override void OnSetParentViewModel(DetailFormViewModelBase parentViewModel) => this.parentViewModel = parentViewModel as DetailFormViewModel;
    }
}
