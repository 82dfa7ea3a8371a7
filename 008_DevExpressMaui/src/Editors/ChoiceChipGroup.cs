/*
 * Every path into the selection ends in SetSelection: a chip's own IsSelected change, a change to
 * SelectedIndex or SelectedItem, and each add, remove, move, replace or reset of the chips.
 * SetSelection sets the chip flags and both properties inside selectionChangedLocker. While the
 * locker is held, the chip and property callbacks it sets off return at once, so the work does not
 * run again. When IsPendingNeeded is true, a property change waits for ApplySelection on a later
 * chip event.
 */
using System;
using System.Linq;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Editors {
    /// <summary>
    /// A chip group with one selected chip at most: selecting a chip deselects the others.
    /// SelectedIndex and SelectedItem (the chip, or its data item with an ItemsSource) follow the
    /// selection; set while the group has no chips yet, they are applied when the chip arrives. A
    /// tap on the selected chip deselects it only when AllowDeselect is on.
    /// </summary>
    public class ChoiceChipGroup : SelectableChipGroup {
        static readonly BindableRegistrar<ChoiceChipGroup> builder = BindableRegistrar.New<ChoiceChipGroup>();
        /// <summary>
        /// -1 means no selection, and SetSelection writes -1 whenever it clears the selection.
        /// </summary>
        public static readonly BindableProperty SelectedIndexProperty = builder.Create(it => it.SelectedIndex).WithDefaultValue(-1)
            .WithDefaultBinding().WhenChanged(e => e.OnSelectedIndexChanged()).AsProperty();
        public static readonly BindableProperty SelectedItemProperty = builder.Create(it => it.SelectedItem).WithDefaultValue(null)
            .WithDefaultBinding().WhenChanged(e => e.OnSelectedItemChanged()).AsProperty();
        public static readonly BindableProperty AllowDeselectProperty = builder.Create(it => it.AllowDeselect).WithDefaultValue(false).AsProperty();

        internal static void Init() { }

        public int SelectedIndex {
            get { return (int)GetValue(SelectedIndexProperty); }
            set { SetValue(SelectedIndexProperty, value); }
        }
        public object SelectedItem {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }
        public bool AllowDeselect {
            get { return (bool)GetValue(AllowDeselectProperty); }
            set { SetValue(AllowDeselectProperty, value); }
        }
        public new ChoiceChipGroupActualAppearance ActualAppearance => (ChoiceChipGroupActualAppearance)base.ActualAppearance;

        protected override ChipGroupActualAppearance CreateActualAppearance() => new ChoiceChipGroupActualAppearance(this);
        /// <summary>
        /// A chip that is not selected can always be selected. A selected chip can only be changed,
        /// that is deselected, when AllowDeselect is on.
        /// </summary>
        protected override bool CanChangeChipSelection(Chip chip) => !chip.IsSelected || AllowDeselect;

        protected override void OnChipSelectionChanged(object sender, EventArgs e) {
            base.OnChipSelectionChanged(sender, e);
            // SetSelection changes chips' IsSelected itself; the lock skips those echoes, which
            // would otherwise recurse into SetSelection.
            if(selectionChangedLocker)
                return;
            var chip = (Chip)sender;
            if(chip.IsSelected)
                SetSelection(chip);
            else if(SelectedIndex == Chips.IndexOf(chip))
                SetSelection(null);
        }
        protected override void OnChipsReset() => ApplySelection();
        protected override void OnChipAdded(int newIndex) => ApplySelection();
        protected override void OnChipRemoved(int removedIndex, Chip removedChip) {
            // Removing the selected chip clears both properties. Any other removal can still shift
            // the index: if the chip at 3 is selected and chip 1 is removed, ApplySelection finds
            // it at 2 and writes 2.
            if(removedChip != null && removedChip.IsSelected)
                SetSelection(null);
            else
                ApplySelection();
        }
        protected override void OnChipMoved(int oldIndex, int newIndex) => ApplySelection();
        protected override void OnChipReplaced(Chip oldChip, Chip newChip) => ApplySelection();

        void OnSelectedIndexChanged() {
            if(selectionChangedLocker || IsPendingNeeded())
                return;
            // An out-of-range index selects nothing. For example, 5 with three chips is written
            // back as -1.
            SetSelection(SelectedIndex >= 0 && SelectedIndex < Chips.Count ? Chips[SelectedIndex] : null);
        }
        void OnSelectedItemChanged() {
            if(selectionChangedLocker || IsPendingNeeded())
                return;
            SetSelection(FindChip(SelectedItem));
        }
        Chip FindChip(object selectedItem) =>
            selectedItem == null ? null : Chips.FirstOrDefault(c => c != null && Equals(GetSelectedItem(c), selectedItem));
        /// <summary>
        /// Keeps the properties in step with the selected chip; with none selected, a pending
        /// SelectedItem or SelectedIndex is applied once its chip is there.
        /// </summary>
        void ApplySelection() {
            // A chip already marked selected wins, then SelectedItem, then SelectedIndex. If none
            // matches, nothing is written, so a pending value survives until its chip arrives.
            var chip = Chips.FirstOrDefault(c => c != null && c.IsSelected)
                ?? (SelectedItem != null ? FindChip(SelectedItem) : SelectedIndex >= 0 && SelectedIndex < Chips.Count ? Chips[SelectedIndex] : null);
            if(chip != null)
                SetSelection(chip);
        }
        void SetSelection(Chip selected) {
            int oldIndex = SelectedIndex;
            object oldItem = SelectedItem;
            selectionChangedLocker.DoLockedAction(() => {
                foreach(var chip in Chips)
                    if(chip != null && chip != selected)
                        chip.IsSelected = false;
                if(selected != null)
                    selected.IsSelected = true;
                SelectedIndex = selected == null ? -1 : Chips.IndexOf(selected);
                SelectedItem = selected == null ? null : GetSelectedItem(selected);
            });
            // At most one SelectionChanged per call, raised when either the index or the item
            // differs. Moving the selected chip changes only the index and still raises it.
            if(oldIndex != SelectedIndex || !Equals(oldItem, SelectedItem))
                RaiseSelectionChanged();
        }
    }
}
