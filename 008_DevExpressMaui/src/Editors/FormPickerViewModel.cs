/*
 * Backs a list picker with a working copy of its owner's selection. Edits change only this copy
 * until Apply hands it to the owner and refreshes the owner's display value. The picker supplies
 * CloseCommand and calls Attach and Detach. While attached, each selection change updates whether
 * Clear is enabled, and with ApplyOnSelectionChange it applies at once. Clear batches its edits so
 * that at most one apply follows it.
 */
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Input;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui.Controls;
namespace DevExpress.Maui.Editors {
	public class FormPickerViewModel : BindableBase, IPickerContentViewModel {
	   /// <summary>
	   /// A null selection gives an empty collection. Otherwise [A, B] becomes a new collection [A,
	   /// B], so removing B here leaves the owner's collection untouched.
	   /// </summary>
	   static ObservableCollection<object> CloneSelectedItems(IEnumerable selectedItems) {
			ObservableCollection<object> result = new ObservableCollection<object>();
			if(selectedItems == null) return result;
			foreach(var item in selectedItems) { result.Add(item); }
			return result;
		}
		internal FormPickerViewModel(FormListPickerItem owner) {
			Context = owner.BindingContext;
			SelectedItems = CloneSelectedItems(owner.SelectedItems);
			SelectedItem = owner.SelectedItem;
			// Apply runs before the close, so the owner already has the new selection when the
			// picker goes away.
			ApplyCommand = new Command(() => {
				Apply();
				CloseCommand?.Execute(null);
			});
			ClearSelectionCommand = new Command(Clear, CanClear);
			Owner = owner;
		}
		public object SelectedItem {
			get { return GetValue<object>(); }
			set { SetValue<object>(value); }
		}
		public ObservableCollection<object> SelectedItems { get; }
		public object PickerFormItem { get; }
		public object Context { get; }
		public ICommand ApplyCommand { get; }
		public ICommand CloseCommand { get; private set; }
		public ICommand ClearSelectionCommand { get; }
		public bool ApplyOnSelectionChange { get; set; }
		internal bool IsClearCommandExecuting { get; set; }
		bool applyPendingAfterClear;
		FormListPickerItem Owner { get; }
		ICommand IPickerContentViewModel.CloseCommand {
			get { return CloseCommand; }
			set { CloseCommand = value; }
		}
		public void Apply() {
			Owner.ApplySelection(this);
			Owner.UpdateDisplayValue();
		}
		public void Clear() {
			// While this flag is set, the change handlers only record that an apply is needed.
			IsClearCommandExecuting = true;
			applyPendingAfterClear = false;
			try {
				SelectedItems.Clear();
				SelectedItem = null;
			}
			finally {
				// The finally block clears the flag even if a handler throws, so later edits apply
				// normally again.
				IsClearCommandExecuting = false;
			}
			if(applyPendingAfterClear) {
				applyPendingAfterClear = false;
				ApplyCommand?.Execute(null);
			}
		}
		bool CanClear() {
			// Always visible means always enabled. Otherwise, multiple selection needs a non-empty
			// list and single selection needs a non-null item.
			if(Owner.ClearButtonVisibility == VisibilityState.Always)
				return true;
			return (Owner.IsMultipleSelectionEnabled)
				? SelectedItems.Count > 0
				: SelectedItem != null;
		}
		void IPickerContentViewModel.Attach() {
			// Attach and Detach must be paired; a second Attach without a Detach would run each
			// handler twice per change.
			PropertyChanged += OnPropertyChanged;
			SelectedItems.CollectionChanged += OnSelectedItemsCollectionChanged;
		}
		void IPickerContentViewModel.Detach() {
			PropertyChanged -= OnPropertyChanged;
			SelectedItems.CollectionChanged -= OnSelectedItemsCollectionChanged;
		}
		void OnPropertyChanged(object sender, PropertyChangedEventArgs e) {
			if(e.PropertyName == nameof(SelectedItem) || e.PropertyName == nameof(SelectedItems)) {
				ClearSelectionCommandChangeCanExecute();
				// With ApplyOnSelectionChange set, every selection edit is committed at once;
				// the edits Clear makes are committed together once it finishes.
				if(ApplyOnSelectionChange) {
					if(IsClearCommandExecuting) applyPendingAfterClear = true;
					else ApplyCommand?.Execute(null);
				}
			}
		}
		void OnSelectedItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
			ClearSelectionCommandChangeCanExecute();
			if(ApplyOnSelectionChange) {
				if(IsClearCommandExecuting) applyPendingAfterClear = true;
				else ApplyCommand?.Execute(null);
			}
		}
		void ClearSelectionCommandChangeCanExecute() {
			(ClearSelectionCommand as Command)?.ChangeCanExecute();
		}
	}
}
