using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Editors {
    /// <summary>
    /// A chip group where any number of chips can be selected. SelectedItems holds the selected
    /// chips (or their data items with an ItemsSource); a chip that is selected or deselected adds
    /// or removes its item there, and a list assigned to SelectedItems selects the chips whose
    /// items it holds, also those added later and, for a list that tells its changes, as it changes.
    /// </summary>
    public class FilterChipGroup : SelectableChipGroup {
        static readonly BindableRegistrar<FilterChipGroup> builder = BindableRegistrar.New<FilterChipGroup>();
        public static readonly BindableProperty SelectedItemsProperty = builder.Create(it => it.SelectedItems).WithDefaultValue(null)
            .WithDefaultBinding().WhenChanged((e, oldValue, newValue) => e.OnSelectedItemsChanged(oldValue, newValue)).AsProperty();

        internal static void Init() { }

        public FilterChipGroup() {
            SelectedItems = new ObservableCollection<object>();
        }
        public IList SelectedItems {
            get { return (IList)GetValue(SelectedItemsProperty); }
            set { SetValue(SelectedItemsProperty, value); }
        }

        protected override void OnChipSelectionChanged(object sender, EventArgs e) {
            base.OnChipSelectionChanged(sender, e);
            if(selectionChangedLocker)
                return;
            var chip = (Chip)sender;
            UpdateSelectedItem(GetSelectedItem(chip), chip.IsSelected);
            RaiseSelectionChanged();
        }
        protected override void OnChipsReset() { }
        protected override void OnChipAdded(int newIndex) => ApplyToChip(Chips[newIndex]);
        protected override void OnChipRemoved(int removedIndex, Chip removedChip) {
            if(removedChip != null && removedChip.IsSelected && UpdateSelectedItem(GetSelectedItem(removedChip), false))
                RaiseSelectionChanged();
        }
        protected override void OnChipMoved(int oldIndex, int newIndex) { }
        protected override void OnChipReplaced(Chip oldChip, Chip newChip) {
            OnChipRemoved(-1, oldChip);
            ApplyToChip(newChip);
        }

        /// <summary>A chip selected from its data item adds the item; one whose item is listed becomes selected.</summary>
        void ApplyToChip(Chip chip) {
            if(chip == null)
                return;
            var item = GetSelectedItem(chip);
            if(chip.IsSelected) {
                if(UpdateSelectedItem(item, true))
                    RaiseSelectionChanged();
            } else if(SelectedItems != null && SelectedItems.Contains(item)) {
                selectionChangedLocker.DoLockedAction(() => chip.IsSelected = true);
            }
        }
        /// <summary>A list that tells its changes (a filter model's checked values) selects the chips of its items as it changes.</summary>
        void OnSelectedItemsChanged(IList oldValue, IList newValue) {
            if(oldValue is INotifyCollectionChanged oldList)
                oldList.CollectionChanged -= OnSelectedItemsCollectionChanged;
            if(newValue is INotifyCollectionChanged newList)
                newList.CollectionChanged += OnSelectedItemsCollectionChanged;
            OnSelectedItemsChanged();
        }
        void OnSelectedItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            if(!selectionChangedLocker)
                OnSelectedItemsChanged();
        }
        void OnSelectedItemsChanged() {
            bool changed = false;
            selectionChangedLocker.DoLockedAction(() => ApplyToChips(chip => {
                bool selected = SelectedItems != null && SelectedItems.Contains(GetSelectedItem(chip));
                changed |= chip.IsSelected != selected;
                chip.IsSelected = selected;
            }));
            if(changed)
                RaiseSelectionChanged();
        }
        /// <summary>Adds or removes the item; true when SelectedItems changed.</summary>
        bool UpdateSelectedItem(object item, bool selected) {
            var items = SelectedItems;
            if(items == null || items.Contains(item) == selected)
                return false;
            if(selected)
                items.Add(item);
            else
                items.Remove(item);
            return true;
        }
    }
}
