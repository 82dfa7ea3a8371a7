/*
 * Adds chip selection on top of ChipGroup. A tap flips a chip's IsSelected, and the result is
 * copied back to the bound data item through the property named by IsSelectedMember. When chips
 * are built from items, that same property is read to set each chip's starting state. Ten bindable
 * "selected" colors reach chips in two ways: through ActualAppearance when a chip is set up, and
 * through the matching updater whenever a color property changes. Changes to the chip collection
 * are routed to abstract hooks, so each derived class decides how selection is kept.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Editors.Internal;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Editors {
    public abstract class SelectableChipGroup : ChipGroup {
        /// <summary>
        /// Maps a chip to the value reported as the selected item. The constructor and
        /// OnItemsSourceChanged swap it so that it returns the chip itself when there is no
        /// ItemsSource, and the chip's BindingContext when there is one.
        /// </summary>
        internal GetSelectedItemHandler GetSelectedItem { get; set; }

        /// <summary>
        /// The cast holds because CreateActualAppearance below always builds a
        /// SelectableChipGroupActualAppearance.
        /// </summary>
        public new SelectableChipGroupActualAppearance ActualAppearance => (SelectableChipGroupActualAppearance)base.ActualAppearance;

        /// <summary>
        /// Each of the ten selected and selected-disabled colors defaults to DXColor.Default. Chips
        /// get the value resolved by ActualAppearance, not the raw property value.
        /// </summary>
        public Color ChipSelectedBackgroundColor { 
            get { return (Color)GetValue(ChipSelectedBackgroundColorProperty); }
            set { SetValue(ChipSelectedBackgroundColorProperty, value); } 
        }
        public Color ChipSelectedTextColor { 
            get { return (Color)GetValue(ChipSelectedTextColorProperty); }
            set { SetValue(ChipSelectedTextColorProperty, value); }
        }
        public Color ChipSelectedBorderColor { 
            get { return (Color)GetValue(ChipSelectedBorderColorProperty);}
            set { SetValue(ChipSelectedBorderColorProperty, value); } 
        }
        public Color ChipSelectedIconColor { 
            get { return (Color)GetValue(ChipSelectedIconColorProperty);}
            set { SetValue(ChipSelectedIconColorProperty, value); } 
        }
        public Color ChipSelectedRemoveIconColor { 
            get { return (Color)GetValue(ChipSelectedRemoveIconColorProperty);}
            set { SetValue(ChipSelectedRemoveIconColorProperty, value); }
        }
        public Color ChipSelectedDisabledBackgroundColor { 
            get { return (Color)GetValue(ChipSelectedDisabledBackgroundColorProperty);}
            set { SetValue(ChipSelectedDisabledBackgroundColorProperty, value); } 
        }
        public Color ChipSelectedDisabledTextColor { 
            get { return (Color)GetValue(ChipSelectedDisabledTextColorProperty);}
            set { SetValue(ChipSelectedDisabledTextColorProperty, value); } 
        }
        public Color ChipSelectedDisabledBorderColor { 
            get { return (Color)GetValue(ChipSelectedDisabledBorderColorProperty);}
            set { SetValue(ChipSelectedDisabledBorderColorProperty, value); }
        }
        public Color ChipSelectedDisabledIconColor { 
            get { return (Color)GetValue(ChipSelectedDisabledIconColorProperty);}
            set { SetValue(ChipSelectedDisabledIconColorProperty, value); } 
        }
        public Color ChipSelectedDisabledRemoveIconColor { 
            get { return (Color)GetValue(ChipSelectedDisabledRemoveIconColorProperty);}
            set { SetValue(ChipSelectedDisabledRemoveIconColorProperty, value); }
        }
        /// <summary>
        /// Run by RaiseSelectionChanged right after the SelectionChanged event.
        /// </summary>
        public ICommand SelectionChangedCommand {
            get {return (ICommand)GetValue(SelectionChangedCommandProperty);}
            set {SetValue(SelectionChangedCommandProperty, value);}
        }
        /// <summary>
        /// Hidden from designers and IntelliSense. GetActualChipSelectionChangedCommandParameter
        /// passes it to the command only when it has been set explicitly.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public object SelectionChangedCommandParameter {
            get {return GetValue(SelectionChangedCommandParameterProperty);}
            set {SetValue(SelectionChangedCommandParameterProperty, value);}
        }
        /// <summary>
        /// Name of a bool property on each data item. UpdateChipDataProperties reads it to set a
        /// chip's state, and OnChipSelectionChanged writes the chip's state back to it.
        /// </summary>
        public string IsSelectedMember {
            get {return (string)GetValue(IsSelectedMemberProperty);}
            set {SetValue(IsSelectedMemberProperty, value);} 
        }

        /// <summary>
        /// Raised only through RaiseSelectionChanged. Nothing in this class calls that method, so
        /// derived classes decide when the selection counts as changed.
        /// </summary>
        public event EventHandler SelectionChanged;

        protected readonly Locker selectionChangedLocker = new Locker();
        /// <summary>
        /// Static field initializers run in textual order, so the registrar must be declared above
        /// every property created from it.
        /// </summary>
        static readonly BindableRegistrar<SelectableChipGroup> builder = BindableRegistrar.New<SelectableChipGroup>();
        public static readonly BindableProperty ChipSelectedBackgroundColorProperty = builder.Create(it => it.ChipSelectedBackgroundColor).WithDefaultValue(DXColor.Default).AsProperty();
        public static readonly BindableProperty ChipSelectedTextColorProperty = builder.Create(it => it.ChipSelectedTextColor).WithDefaultValue(DXColor.Default).AsProperty();
        public static readonly BindableProperty ChipSelectedBorderColorProperty = builder.Create(it => it.ChipSelectedBorderColor).WithDefaultValue(DXColor.Default).AsProperty();
        public static readonly BindableProperty ChipSelectedIconColorProperty = builder.Create(it => it.ChipSelectedIconColor).WithDefaultValue(DXColor.Default).AsProperty();
        public static readonly BindableProperty ChipSelectedRemoveIconColorProperty = builder.Create(it => it.ChipSelectedRemoveIconColor).WithDefaultValue(DXColor.Default).AsProperty();
        public static readonly BindableProperty ChipSelectedDisabledBackgroundColorProperty = builder.Create(it => it.ChipSelectedDisabledBackgroundColor).WithDefaultValue(DXColor.Default).AsProperty();
        public static readonly BindableProperty ChipSelectedDisabledTextColorProperty = builder.Create(it => it.ChipSelectedDisabledTextColor).WithDefaultValue(DXColor.Default).AsProperty();
        public static readonly BindableProperty ChipSelectedDisabledBorderColorProperty = builder.Create(it => it.ChipSelectedDisabledBorderColor).WithDefaultValue(DXColor.Default).AsProperty();
        public static readonly BindableProperty ChipSelectedDisabledIconColorProperty = builder.Create(it => it.ChipSelectedDisabledIconColor).WithDefaultValue(DXColor.Default).AsProperty();
        public static readonly BindableProperty ChipSelectedDisabledRemoveIconColorProperty = builder.Create(it => it.ChipSelectedDisabledRemoveIconColor).WithDefaultValue(DXColor.Default).AsProperty();
        public static readonly BindableProperty SelectionChangedCommandProperty = builder.Create(it => it.SelectionChangedCommand).WithDefaultValue(default(ICommand)).AsProperty();
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SelectionChangedCommandParameterProperty = builder.Create(it => it.SelectionChangedCommandParameter).WithDefaultValue(default(object)).AsProperty();
        public static readonly BindableProperty IsSelectedMemberProperty = builder.Create(it => it.IsSelectedMember).WithDefaultValue(default(string)).AsProperty();

        /// <summary>
        /// Starting in no-ItemsSource mode means GetSelectedItem is never null before an
        /// ItemsSource is assigned.
        /// </summary>
        public SelectableChipGroup() {
            GetSelectedItem = GetSelectedItemWhenItemSourceIsNull;
        }

        protected override ChipGroupActualAppearance CreateActualAppearance() => new SelectableChipGroupActualAppearance(this);

        /// <summary>
        /// Runs after the base chip setup, so the selected colors are applied on top of it.
        /// IsRemoveIconVisible is passed as false for every chip in a selectable group.
        /// </summary>
        protected override void ApplyChipProperties(Chip chip) {
            base.ApplyChipProperties(chip);
            ApplyActualPropertyValue(chip, Chip.SelectedBackgroundColorProperty, ActualAppearance.ChipSelectedBackgroundColor);
            ApplyActualPropertyValue(chip, Chip.SelectedTextColorProperty, ActualAppearance.ChipSelectedTextColor);
            ApplyActualPropertyValue(chip, Chip.SelectedBorderColorProperty, ActualAppearance.ChipSelectedBorderColor);
            ApplyActualPropertyValue(chip, Chip.SelectedIconColorProperty, ActualAppearance.ChipSelectedIconColor);
            ApplyActualPropertyValue(chip, Chip.SelectedRemoveIconColorProperty, ActualAppearance.ChipSelectedRemoveIconColor);
            ApplyActualPropertyValue(chip, Chip.SelectedDisabledBackgroundColorProperty, ActualAppearance.ChipSelectedDisabledBackgroundColor);
            ApplyActualPropertyValue(chip, Chip.SelectedDisabledTextColorProperty, ActualAppearance.ChipSelectedDisabledTextColor);
            ApplyActualPropertyValue(chip, Chip.SelectedDisabledBorderColorProperty, ActualAppearance.ChipSelectedDisabledBorderColor);
            ApplyActualPropertyValue(chip, Chip.SelectedDisabledIconColorProperty, ActualAppearance.ChipSelectedDisabledIconColor);
            ApplyActualPropertyValue(chip, Chip.SelectedDisabledRemoveIconColorProperty, ActualAppearance.ChipSelectedDisabledRemoveIconColor);
            ApplyActualPropertyValue(chip, Chip.IsRemoveIconVisibleProperty, false);
        }
        /// <summary>
        /// Copies a chip's new state to its data item. This requires a non-null BindingContext, a
        /// non-empty IsSelectedMember and a non-null ItemsSource. The ItemsSource check means chips
        /// added directly, whose BindingContext is not a source item, are never written to. The
        /// result of TrySetPropertyValue is discarded, so a missing or read-only property is
        /// skipped silently.
        /// </summary>
        protected virtual void OnChipSelectionChanged(object sender, EventArgs e) {
            var chip = sender as Chip;
            var item = chip.BindingContext;
            if (item != null && !string.IsNullOrEmpty(IsSelectedMember) && ItemsSource != null)
                ReflectionUtils.TrySetPropertyValue(item, IsSelectedMember, chip.IsSelected);
        }

        /// <summary>
        /// The toggle happens before the base tap handling, so whatever the base does on a tap
        /// already sees the new IsSelected value.
        /// </summary>
        protected override void OnChipTap(object sender, EventArgs e) {
            var chip = sender as Chip;
            if (CanChangeChipSelection(chip))
                chip.IsSelected = !chip.IsSelected;
            base.OnChipTap(sender, e);
        }
        /// <summary>
        /// Derived classes override this to block a toggle. When it returns false, the tap still
        /// reaches base.OnChipTap.
        /// </summary>
        protected virtual bool CanChangeChipSelection(Chip chip) => true;

        /// <summary>
        /// The base handles the collection change first, then one abstract hook runs for the
        /// action. Remove and Replace pass only the first entry of OldItems or NewItems. For
        /// example, an Add with NewStartingIndex 3 calls OnChipAdded(3).
        /// </summary>
        protected override void OnChipsChanged(object sender, NotifyCollectionChangedEventArgs e) {
            base.OnChipsChanged(sender, e);
            switch (e.Action) {
                case NotifyCollectionChangedAction.Reset:
                    OnChipsReset();
                    break;
                case NotifyCollectionChangedAction.Add:
                    OnChipAdded(e.NewStartingIndex);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    OnChipRemoved(e.OldStartingIndex, e.OldItems[0] as Chip);
                    break;
                case NotifyCollectionChangedAction.Move:
                    OnChipMoved(e.OldStartingIndex, e.NewStartingIndex);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    OnChipReplaced(e.OldItems[0] as Chip, e.NewItems[0] as Chip);
                    break;
            }
        }
        /// <summary>
        /// The delegate is swapped before the base handles the new source, so any chips the base
        /// rebuilds already see the matching GetSelectedItem.
        /// </summary>
        protected override void OnItemsSourceChanged(IEnumerable newSource) {
            if(newSource == null)
                GetSelectedItem = GetSelectedItemWhenItemSourceIsNull;
            else
                GetSelectedItem = GetSelectedItemWhenItemSourceIsNotNull;
            base.OnItemsSourceChanged(newSource);
        }
        /// <summary>
        /// Starting state of a chip built from an item. With IsSelectedMember "Picked" and
        /// item.Picked == true, the chip starts selected. An empty member name, or a property that
        /// cannot be read, gives false. A value that is not a bool, such as the string "true",
        /// makes the cast throw InvalidCastException, which is caught and leaves the chip
        /// unselected.
        /// </summary>
        protected override void UpdateChipDataProperties(object item, Chip chip) {
            base.UpdateChipDataProperties(item, chip);
            object isSelectedValue;
            if (string.IsNullOrEmpty(IsSelectedMember) || !ReflectionUtils.TryGetPropertyValue(item, IsSelectedMember, out isSelectedValue))
                isSelectedValue = false;
            try {
                chip.IsSelected = (bool)isSelectedValue;
            } catch(InvalidCastException) {
                chip.IsSelected = false;
            }
        }
        /// <summary>
        /// True only while the group has no ItemsSource and no chips yet.
        /// </summary>
        protected bool IsPendingNeeded() => ItemsSource == null && Chips.Count == 0;
        /// <summary>
        /// Each selected-color property goes to its own updater and is not forwarded to
        /// base.OnPropertyChanged. Every other property name goes to the base.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null) {
            switch (propertyName) {
                case nameof(ChipSelectedBackgroundColor): UpdateItemsSelectedBackgroundColor(); break;
                case nameof(ChipSelectedTextColor): UpdateItemsSelectedTextColor(); break;
                case nameof(ChipSelectedBorderColor): UpdateItemsSelectedBorderColor(); break;
                case nameof(ChipSelectedIconColor): UpdateItemsSelectedIconColor(); break;
                case nameof(ChipSelectedRemoveIconColor): UpdateItemsSelectedRemoveIconColor(); break;
                case nameof(ChipSelectedDisabledBackgroundColor): UpdateItemsSelectedDisabledBackgroundColor(); break;
                case nameof(ChipSelectedDisabledTextColor): UpdateItemsSelectedDisabledTextColor(); break;
                case nameof(ChipSelectedDisabledBorderColor): UpdateChipSelectedDisabledBorderColor(); break;
                case nameof(ChipSelectedDisabledIconColor): UpdateChipSelectedDisabledIconColor(); break;
                case nameof(ChipSelectedDisabledRemoveIconColor): UpdateChipSelectedDisabledRemoveIconColor(); break;
                default: base.OnPropertyChanged(propertyName); break;
            }
        }
        /// <summary>
        /// The event fires first, then the command. The command parameter is null unless
        /// SelectionChangedCommandParameter was set explicitly.
        /// </summary>
        protected virtual void RaiseSelectionChanged() {
            SelectionChanged?.Invoke(this, EventArgs.Empty);
            ExecuteCommand(SelectionChangedCommand, GetActualChipSelectionChangedCommandParameter());
        }
        /// <summary>
        /// The base refreshes the ordinary colors, then the ten selected colors are pushed to every
        /// chip.
        /// </summary>
        protected override void UpdateAllColors() {
            base.UpdateAllColors();
            UpdateItemsSelectedBackgroundColor();
            UpdateItemsSelectedTextColor();
            UpdateItemsSelectedBorderColor();
            UpdateItemsSelectedIconColor();
            UpdateItemsSelectedRemoveIconColor();
            UpdateItemsSelectedDisabledBackgroundColor();
            UpdateItemsSelectedDisabledTextColor();
            UpdateChipSelectedDisabledBorderColor();
            UpdateChipSelectedDisabledIconColor();
            UpdateChipSelectedDisabledRemoveIconColor();
        }
        /// <summary>
        /// Pairs with UnsubscribeFromChipEvents. Keep the two symmetric so a removed chip no longer
        /// writes its state back to a data item.
        /// </summary>
        protected override void SubscribeOnChipEvents(Chip chip) {
            base.SubscribeOnChipEvents(chip);
            chip.SelectionChanged += OnChipSelectionChanged;
        }
        protected override void UnsubscribeFromChipEvents(Chip chip) {
            base.UnsubscribeFromChipEvents(chip);
            chip.SelectionChanged -= OnChipSelectionChanged;
        }
        /// <summary>
        /// Each updater visits every chip through ApplyToChips and reads the value resolved by
        /// ActualAppearance, not the raw property.
        /// </summary>
        void UpdateItemsSelectedRemoveIconColor() => ApplyToChips(chip => chip.SelectedRemoveIconColor = ActualAppearance.ChipSelectedRemoveIconColor);       
        void UpdateChipSelectedDisabledRemoveIconColor() => ApplyToChips(chip => chip.SelectedDisabledRemoveIconColor = ActualAppearance.ChipSelectedDisabledRemoveIconColor);
        void UpdateItemsSelectedBackgroundColor() => ApplyToChips(chip => chip.SelectedBackgroundColor = ActualAppearance.ChipSelectedBackgroundColor);
        void UpdateItemsSelectedTextColor() => ApplyToChips(chip => chip.SelectedTextColor = ActualAppearance.ChipSelectedTextColor);
        void UpdateItemsSelectedBorderColor() => ApplyToChips(chip => chip.SelectedBorderColor = ActualAppearance.ChipSelectedBorderColor);
        void UpdateItemsSelectedIconColor() => ApplyToChips(chip => chip.SelectedIconColor = ActualAppearance.ChipSelectedIconColor);
        void UpdateItemsSelectedDisabledBackgroundColor() => ApplyToChips(chip => chip.SelectedDisabledBackgroundColor = ActualAppearance.ChipSelectedDisabledBackgroundColor);
        void UpdateItemsSelectedDisabledTextColor() => ApplyToChips(chip => chip.SelectedDisabledTextColor = ActualAppearance.ChipSelectedDisabledTextColor);
        void UpdateChipSelectedDisabledBorderColor() => ApplyToChips(chip => chip.SelectedDisabledBorderColor = ActualAppearance.ChipSelectedDisabledBorderColor);
        void UpdateChipSelectedDisabledIconColor() => ApplyToChips(chip => chip.SelectedDisabledIconColor = ActualAppearance.ChipSelectedDisabledIconColor);
        /// <summary>
        /// IsSet tells an explicitly assigned value apart from the registered default.
        /// </summary>
        object GetActualChipSelectionChangedCommandParameter() {
            if (!IsSet(SelectionChangedCommandParameterProperty))
                return null;
            return SelectionChangedCommandParameter;
        }
        /// <summary>
        /// Used while there is no ItemsSource. The chip itself stands for the selected item.
        /// </summary>
        Chip GetSelectedItemWhenItemSourceIsNull(Chip chip) => chip;
        /// <summary>
        /// Used while an ItemsSource is set. Returns the chip's data item, or null for a null chip.
        /// </summary>
        object GetSelectedItemWhenItemSourceIsNotNull(Chip chip) => chip?.BindingContext;

        /// <summary>
        /// These hooks run from OnChipsChanged after the base has processed the change. Each
        /// derived class keeps its own selection state in step with the chip list through them.
        /// </summary>
        protected abstract void OnChipsReset();
        protected abstract void OnChipAdded(int newIndex);
        protected abstract void OnChipRemoved(int removedIndex, Chip removedChip);
        protected abstract void OnChipMoved(int oldIndex, int newIndex);
        protected abstract void OnChipReplaced(Chip oldChip, Chip newChip);
    }
}
