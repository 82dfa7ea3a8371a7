/*
 * Exposes DXCollectionView actions as MAUI commands so bindings can open the detail, edit,
 * new-item and filtering forms. The item-based commands turn their command parameter into an item
 * handle through the owner's FindItemHandle, then call the owner's matching method. Only the
 * filtering command has a can-execute check, and it stays current by listening to the owner's
 * PropertyChanged event.
 */
using Microsoft.Maui.Controls;
using System.ComponentModel;
namespace DevExpress.Maui.CollectionView {
    public class DXCollectionViewCommands : BindableObject {
        DXCollectionView CollectionView { get; }
        public Command<object> ShowDetailForm { get; }
        public Command<object> ShowDetailEditForm { get; }
        public Command ShowDetailNewItemForm { get; }
        public Command ShowFilteringUIForm { get; }
        internal DXCollectionViewCommands(DXCollectionView owner) {
            this.CollectionView = owner;
            ShowDetailForm = new Command<object>(ShowDetailFormMethod);
            ShowDetailEditForm = new Command<object>(ShowEditFormMethod);
            ShowDetailNewItemForm = new Command(ShowDetailNewItemFormMethod);
            ShowFilteringUIForm = new Command(ShowFilteringUIFormMethod, CanShowFilteringUIForm);
            // Without this subscription, a control bound to ShowFilteringUIForm would keep the
            // enabled state it read at construction, even after FilteringUITemplate is set or
            // cleared.
            CollectionView.PropertyChanged += OnCollectionViewPropertyChanged;
        }
        void ShowDetailFormMethod(object item) {
            CollectionView.ShowDetailForm(CollectionView.FindItemHandle(item), false);
        }
        void ShowEditFormMethod(object item) {
            CollectionView.ShowDetailEditForm(CollectionView.FindItemHandle(item), false);
        }
        void ShowDetailNewItemFormMethod() {
            CollectionView.ShowDetailNewItemForm(false);
        }
        void ShowFilteringUIFormMethod() {
            CollectionView.ShowFilteringUIForm();
        }
        /// <summary>
        /// The filtering form can run only when a template for it is set, so a null template
        /// disables the command.
        /// </summary>
        bool CanShowFilteringUIForm() {
            return CollectionView.FilteringUITemplate != null;
        }
        void OnCollectionViewPropertyChanged(object sender, PropertyChangedEventArgs e) {
            if (e.PropertyName == nameof(CollectionView.FilteringUITemplate)) {
                ShowFilteringUIForm.ChangeCanExecute();
            }
        }
    }
}
