/*
 * A multi-select combo box editor that shows the chosen items as tokens (chips) and keeps three
 * parallel selection lists (items, values and indexes) in step. Each list is watched through a
 * CollectionWrapper. A change to any of them runs Update, which asks TokenEditSelectionController
 * to recompute the selection and, if it changed, pushes the result to the dropdown CollectionView
 * and the chip group and then raises SelectionChanged. Picks made in the dropdown go the other
 * way, through CommitChanges. The chip group is rebuilt whenever filtering is toggled, and editor
 * and TokenAppearance property changes are forwarded to it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Collections.Specialized;
using System.Windows.Input;
using DevExpress.Maui.CollectionView;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Editors.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Editors {
    /// <summary>
    /// Selection in the dropdown is forced to Multiple, and the ITokenEditController hook for
    /// filter events is answered unconditionally.
    /// </summary>
    public class TokenEdit : ComboBoxEditBase, ITokenEditController {
        /// <summary>
        /// Registrar through which every bindable property of this class below is created.
        /// </summary>
        static readonly BindableRegistrar<TokenEdit> builder = BindableRegistrar.New<TokenEdit>();

        /// <summary>
        /// Hides the base Init with an empty body, so calling it on TokenEdit runs no setup of its
        /// own.
        /// </summary>
        internal static new void Init() { }

        public IList<int> SelectedIndexes {
            get => (IList<int>)GetValue(SelectedIndexesProperty);
            set => SetValue(SelectedIndexesProperty, value);
        }
        /// <summary>
        /// Two-way by default. When a new list is assigned, it replaces the collection observed by
        /// SelectedIndexesCollectionWrapper, so later edits to that new list reach
        /// OnSelectedIndexesCollectionChanged.
        /// </summary>
        public static readonly BindableProperty SelectedIndexesProperty = builder.Create<IList<int>>(it => it.SelectedIndexes)
            .WithDefaultValue(null)
            .WhenChanged((e, _, n) => OnCollectionChanged(e.SelectedIndexesCollectionWrapper, n))
            .WithDefaultBinding(BindingMode.TwoWay)
            .AsProperty();

        public IList SelectedItems {
            get => (IList)GetValue(SelectedItemsProperty);
            set => SetValue(SelectedItemsProperty, value);
        }
        /// <summary>
        /// Same wiring as SelectedIndexes, but through SelectedItemsCollectionWrapper and
        /// OnSelectedItemsCollectionChanged.
        /// </summary>
        public static readonly BindableProperty SelectedItemsProperty = builder.Create<IList>(it => it.SelectedItems)
            .WithDefaultValue(null)
            .WhenChanged((e, _, n) => OnCollectionChanged(e.SelectedItemsCollectionWrapper, n))
            .WithDefaultBinding(BindingMode.TwoWay)
            .AsProperty();

        public IList SelectedValues {
            get => (IList)GetValue(SelectedValuesProperty);
            set => SetValue(SelectedValuesProperty, value);
        }
        /// <summary>
        /// Same wiring as SelectedIndexes, but through SelectedValuesCollectionWrapper and
        /// OnSelectedValuesCollectionChanged.
        /// </summary>
        public static readonly BindableProperty SelectedValuesProperty = builder.Create<IList>(it => it.SelectedValues)
            .WithDefaultValue(null)
            .WhenChanged((e, _, n) => OnCollectionChanged(e.SelectedValuesCollectionWrapper, n))
            .WithDefaultBinding(BindingMode.TwoWay)
            .AsProperty();

        internal bool ShowClearAllButton {
            get => (bool)GetValue(ShowClearAllButtonProperty);
            set => SetValue(ShowClearAllButtonProperty, value);
        }
        internal static readonly BindableProperty ShowClearAllButtonProperty = builder.Create<bool>(it => it.ShowClearAllButton).WithDefaultValue(true).AsProperty();

        internal bool ShowSelectAllButton {
            get => (bool)GetValue(ShowSelectAllButtonProperty);
            set => SetValue(ShowSelectAllButtonProperty, value);
        }
        internal static readonly BindableProperty ShowSelectAllButtonProperty = builder.Create<bool>(it => it.ShowSelectAllButton).WithDefaultValue(false).AsProperty();

        public string IconMember {
            get => (string)GetValue(IconMemberProperty);
            set => SetValue(IconMemberProperty, value);
        }
        /// <summary>
        /// Each change is copied straight to Chips.IconMember. The default is an empty string.
        /// </summary>
        public static readonly BindableProperty IconMemberProperty = builder.Create<string>(it => it.IconMember)
            .WithDefaultValue(string.Empty)
            .WhenChanged(e => e.UpdateChipGroupIconMember())
            .AsProperty();

        public TokenAppearance TokenAppearance {
            get => (TokenAppearance)GetValue(TokenAppearanceProperty);
            set => SetValue(TokenAppearanceProperty, value);
        }
        /// <summary>
        /// On change, the old appearance is detached and unsubscribed, and the new one is attached
        /// and subscribed before tokens are restyled.
        /// </summary>
        public static readonly BindableProperty TokenAppearanceProperty = builder.Create<TokenAppearance>(it => it.TokenAppearance)
            .WithDefaultValue(null)
            .WhenChanged((e, o, n) => e.UpdateChipsAppearance(o, n))
            .AsProperty();

        public bool IsTokenIconVisible {
            get => (bool)GetValue(IsTokenIconVisibleProperty);
            set => SetValue(IsTokenIconVisibleProperty, value);
        }
        public static readonly BindableProperty IsTokenIconVisibleProperty = builder.Create<bool>(it => it.IsTokenIconVisible)
            .WithDefaultValue(false)
            .AsProperty();

        public bool TokenUseRippleEffect {
            get => (bool)GetValue(TokenUseRippleEffectProperty);
            set => SetValue(TokenUseRippleEffectProperty, value);
        }
        public static readonly BindableProperty TokenUseRippleEffectProperty = builder.Create<bool>(it => it.TokenUseRippleEffect)
            .WithDefaultValue(true)
            .AsProperty();

        public Size TokenIconSize {
            get => (Size)GetValue(TokenIconSizeProperty);
            set => SetValue(TokenIconSizeProperty, value);
        }
        /// <summary>
        /// Defaults to 24 by 24. Changes reach Chips.ChipIconSize through the OnPropertyChanged
        /// switch.
        /// </summary>
        public static readonly BindableProperty TokenIconSizeProperty = builder.Create<Size>(it => it.TokenIconSize)
            .WithDefaultValue(new Size(24, 24))
            .AsProperty();

        /// <summary>
        /// The null guard covers a wrapper that has not been created yet. A null new collection is
        /// still passed through to the wrapper.
        /// </summary>
        static void OnCollectionChanged(CollectionWrapper collectionWrapper, IEnumerable newCollection) {
            if(collectionWrapper != null) collectionWrapper.Collection = newCollection;
        }

        /// <summary>
        /// Each wrapper holds whichever list the matching property currently points to and
        /// re-raises that list's change notifications as its own CollectionChanged.
        /// </summary>
        private CollectionWrapper SelectedItemsCollectionWrapper { get; } = new CollectionWrapper();

        private CollectionWrapper SelectedIndexesCollectionWrapper { get; } = new CollectionWrapper();

        private CollectionWrapper SelectedValuesCollectionWrapper { get; } = new CollectionWrapper();

        /// <summary>
        /// Assigned once in the constructor. It turns a change in any one selection list into a
        /// recomputed selection.
        /// </summary>
        private TokenEditSelectionController SelectionController { get; }

        /// <summary>
        /// This cast holds because CreateActualAppearance always builds a
        /// TokenEditActualAppearance.
        /// </summary>
        public TokenEditActualAppearance ActualAppearance => (TokenEditActualAppearance)base.ActualAppearance;
        protected override SelectionMode SelectionMode => SelectionMode.Multiple;

        /// <summary>
        /// Chips is created first because the property setters below lead into OnPropertyChanged
        /// and UpdateApprearance, which use Chips without checking it for null.
        /// </summary>
        public TokenEdit() {
            UpdateChips();
            TokenAppearance = new TokenAppearance();
            SelectionController = new TokenEditSelectionController(this);

            // Each assignment also goes through WhenChanged. No handler is attached yet, so this
            // initial setup triggers no selection update.
            SelectedItems = new ObservableCollection<object>();
            SelectedValues = new ObservableCollection<object>();
            SelectedIndexes = new ObservableCollection<int>();
            SelectedItemsCollectionWrapper.Collection = SelectedItems;
            SelectedValuesCollectionWrapper.Collection = SelectedValues;
            SelectedIndexesCollectionWrapper.Collection = SelectedIndexes;

            // Handlers are attached only after all three collections are in place, so later edits
            // drive Update but construction does not.
            SelectedItemsCollectionWrapper.CollectionChanged += OnSelectedItemsCollectionChanged;
            SelectedValuesCollectionWrapper.CollectionChanged += OnSelectedValuesCollectionChanged;
            SelectedIndexesCollectionWrapper.CollectionChanged += OnSelectedIndexesCollectionChanged;
        }

        ChipGroup chips;
        internal ChipGroup Chips {
            get => chips;
            // The old group's editor is unsubscribed and the old group disposed before the new one
            // is stored. Otherwise a discarded InputChipGroup could still push its text into the
            // filter. Assigning the same instance again does nothing.
            set {
                if(value == chips) return;
                if(chips is InputChipGroup inputChips)
                    inputChips.InnerEditor.TextChanged -= OnInnerEditorTextChanged;
                chips?.Dispose();
                chips = value;
                if(chips is InputChipGroup inputChipGroup)
                    inputChipGroup.InnerEditor.TextChanged += OnInnerEditorTextChanged;
                OnPropertyChanged(nameof(Chips));
            }
        }

        /// <summary>
        /// Always returns true, whatever the items or constraint.
        /// </summary>
        bool ITokenEditController.SendFilterItemEvent(IEnumerable<object> item, string constraint) => true;

        protected override void OnBindingContextChanged() {
            base.OnBindingContextChanged();
            // The appearance inherits the editor's binding context unless a binding context was
            // set on it directly.
            if (TokenAppearance != null && !TokenAppearance.IsSet(BindingContextProperty))
                SetInheritedContext(TokenAppearance);
        }

        /// <summary>
        /// Forwards editor properties to the chip group. Text-editing properties only take effect
        /// when Chips is an InputChipGroup, that is, when filtering is on; a plain ChipGroup has no
        /// inner editor. The base handler runs after forwarding.
        /// </summary>
        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null) {
            switch(propertyName) {
                case nameof(IsEnabled):
                    Chips.IsEnabled = IsEnabled;
                    break;
                case nameof(PlaceholderText):
                    if(Chips is InputChipGroup inputChipGroup1)
                        inputChipGroup1.EditorPlaceholderText = PlaceholderText;
                    break;
                case nameof(TextColor):
                    if(Chips is InputChipGroup inputChipGroup2)
                        inputChipGroup2.EditorTextColor = TextColor;
                    break;
                case nameof(DisabledTextColor):
                    if(Chips is InputChipGroup inputChipGroup3)
                        inputChipGroup3.InnerEditor.DisabledTextColor = DisabledTextColor;
                    break;
                // Besides passing BoxMode on, this re-applies every token and editor style from
                // ActualAppearance.
                case nameof(BoxMode):
                    Chips.BoxMode = BoxMode;
                    UpdateApprearance();
                    break;
                case nameof(TextFontSize):
                    if(Chips is InputChipGroup inputChipGroup4)
                        inputChipGroup4.InnerEditor.TextFontSize = TextFontSize;
                    break;
                case nameof(TextHorizontalAlignment):
                    if (Chips is InputChipGroup inputChipGroup5)
                        inputChipGroup5.InnerEditor.TextHorizontalAlignment = TextHorizontalAlignment;
                    break;
                case nameof(ReturnType):
                    if (Chips is InputChipGroup inputChipGroup6)
                        inputChipGroup6.InnerEditor.ReturnType = ReturnType;
                    break;
                case nameof(CursorColor):
                    if (Chips is InputChipGroup inputChipGroup7)
                        inputChipGroup7.InnerEditor.CursorColor = CursorColor;
                    break;
                // Read-only also disables the chip group. IsEnabled writes the same
                // Chips.IsEnabled flag, so whichever of the two properties changed last decides
                // it.
                case nameof(IsReadOnly):
                    if (Chips is InputChipGroup inputChipGroup8)
                        inputChipGroup8.InnerEditor.IsReadOnly = IsReadOnly;
                    Chips.IsEnabled = !IsReadOnly;
                    break;
                case nameof(DisplayMember):
                    UpdateChipGroupDisplayMember();
                    break;
                case nameof(Keyboard):
                    if(Chips is InputChipGroup inputChipGroup9)
                        inputChipGroup9.InnerEditor.Keyboard = Keyboard;
                    break;
                case nameof(ReturnCommand):
                    if(Chips is InputChipGroup inputChipGroup10)
                        inputChipGroup10.InnerEditor.ReturnCommand = ReturnCommand;
                    break;
                case nameof(ReturnCommandParameter):
                    if(Chips is InputChipGroup inputChipGroup11)
                        inputChipGroup11.InnerEditor.ReturnCommandParameter = ReturnCommandParameter;
                    break;
                case nameof(CharacterCasing):
                    if(Chips is InputChipGroup inputChipGroup12)
                        inputChipGroup12.InnerEditor.CharacterCasing = CharacterCasing;
                    break;
                case nameof(TextFontAttributes):
                    if (Chips is InputChipGroup inputChipGroup13)
                        inputChipGroup13.EditorFontAttributes = TextFontAttributes;
                    break;
                case nameof(TextFontFamily):
                    if (Chips is InputChipGroup inputChipGroup14)
                        inputChipGroup14.EditorFontFamily = TextFontFamily;
                    break;

                case nameof(IsTokenIconVisible):
                    Chips.ChipIsIconVisible = IsTokenIconVisible;
                    break;
                case nameof(TokenUseRippleEffect):
                    Chips.ChipUseRippleEffect = TokenUseRippleEffect;
                    break;
                case nameof(TokenIconSize):
                    Chips.ChipIconSize = TokenIconSize;
                    break;
            }
            base.OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Dropdown picks are handed to the controller as removed and added deltas rather than as a
        /// full list.
        /// </summary>
        protected override void OnCollectionViewSelectionChanged(object sender, CollectionViewSelectionChangedEventArgs e) =>
            SelectionController.CommitChanges(e.RemovedItems, e.AddedItems);

        protected override void CreateAndAssignDataProvider() =>
            DataProvider = new TokenEditDataProvider(this);

        protected override EditBaseActualAppearance CreateActualAppearance() =>
            new TokenEditActualAppearance(this);

        /// <summary>
        /// A new non-null ItemsSource clears any existing selection. Each of the three properties
        /// is set to null under the property lock and SelectionChanged is raised once. Pending
        /// selections are applied afterwards. For example, with two items selected and a new source
        /// assigned, all three lists become null and then pendings are applied. A null source
        /// returns early, leaving selection and pendings untouched.
        /// </summary>
        protected override void OnItemsSourceChanged() {
            base.OnItemsSourceChanged();
            if(ItemsSource == null) return;
            if(SelectedItems?.Count > 0 || SelectedValues?.Count > 0 || SelectedIndexes?.Count > 0) {
                PropertyLocker.DoLockedActionIfNotLocked(() => {
                    MauiReflection.Element.SetValueFromRenderer(this, SelectedItemsProperty, null);
                    MauiReflection.Element.SetValueFromRenderer(this, SelectedIndexesProperty, null);
                    MauiReflection.Element.SetValueFromRenderer(this, SelectedValuesProperty, null);
                });
                RaiseSelectionChanged();
            }
            SelectionController.ApplyPendings();
        }

        /// <summary>
        /// A ValueMember change is treated as an index change, so the selection is recomputed from
        /// SelectedIndexes, with null event arguments.
        /// </summary>
        protected override void OnValueMemberChanged() => OnSelectedIndexesCollectionChanged(this, null);

        /// <summary>
        /// Toggling filtering rebuilds the chip group, because only InputChipGroup carries the text
        /// editor used for filtering.
        /// </summary>
        protected override void OnFilterEnabledChanged() {
            base.OnFilterEnabledChanged();
            UpdateChips();
        }

        protected override void OnDisplayMemberChanged() {
            base.OnDisplayMemberChanged();
            Chips.DisplayMember = DisplayMember;
        }

        /// <summary>
        /// The command receives the live SelectedItems list itself, not a copy.
        /// </summary>
        protected override object GetSelectionChangedCommandParameter() => SelectedItems;

        /// <summary>
        /// Scrolls the dropdown to the last selected item. With A, B and C selected in that order,
        /// it scrolls to C. Nothing happens if there is no selection.
        /// </summary>
        internal override void EnsureSelectionVisible() {
            if(CollectionView == null || SelectedItems == null || SelectedItems.Count == 0)
                return;
            var item = SelectedItems[SelectedItems.Count - 1];
            var itemHandle = CollectionView.FindItemHandle(item);
            CollectionView.ScrollTo(itemHandle);
        }

        /// <summary>
        /// The dropdown gets a new list copied from SelectedItems, so it never holds the editor's
        /// own collection. A null selection becomes an empty list.
        /// </summary>
        internal override void SetCollectionViewSelection() {
            if(CollectionView == null)
                return;
            if(SelectedItems != null)
                CollectionView.SelectedItems = new List<object>(SelectedItems.Cast<object>());
            else
                CollectionView.SelectedItems = new List<object>();
        }

        /// <summary>
        /// Applies layout and chip settings when a chip group is built. Padding depends on BoxMode
        /// through GetChipGroupPadding.
        /// </summary>
        internal void UpdateChipGroupAppearance() {
            Chips.Padding = GetChipGroupPadding();
            Chips.ChipPadding = ActualAppearance.TokenPadding;
            Chips.BoxMode = BoxMode;
            Chips.ChipIconSize = TokenIconSize;
            Chips.ChipUseRippleEffect = TokenUseRippleEffect;
            Chips.ChipIsIconVisible = IsTokenIconVisible;
        }

        /// <summary>
        /// The first call binds the chips to SelectedItems. After that, only a list that is neither
        /// IBindingList nor INotifyCollectionChanged is refreshed by hand, since it raises no
        /// change notifications of its own.
        /// </summary>
        internal void SetChipGroupSelection() {
            if(Chips.ItemsSource != SelectedItems)
                Chips.ItemsSource = SelectedItems;
            else if(!(SelectedItems is IBindingList) && SelectedItems is INotifyCollectionChanged == false)
                Chips.RefreshData();
        }

        /// <summary>
        /// The old appearance is unsubscribed before the new one is attached, so later edits to the
        /// old one no longer restyle the tokens. With a null new value nothing is attached, but
        /// tokens are still restyled from ActualAppearance.
        /// </summary>
        void UpdateChipsAppearance(TokenAppearance oldValue, TokenAppearance tokenAppearance) {
            oldValue?.Detach();
            if(oldValue != null)
                oldValue.PropertyChanged -= OnAppearancePropertyChanged;
            tokenAppearance?.Attach(this);
            if(tokenAppearance != null)
                tokenAppearance.PropertyChanged += OnAppearancePropertyChanged;
            UpdateApprearance();
        }

        /// <summary>
        /// Copies every resolved token style, in its normal and pressed states, from
        /// ActualAppearance onto the chips. Editor colors, font size and alignment are copied only
        /// for an InputChipGroup.
        /// </summary>
        void UpdateApprearance() {
            Chips.ChipBorderThickness = ActualAppearance.TokenBorderThickness;
            Chips.ChipCornerRadius = ActualAppearance.TokenCornerRadius;

            Chips.ChipBackgroundColor = ActualAppearance.TokenBackgroundColor;
            Chips.ChipBorderColor = ActualAppearance.TokenBorderColor;
            Chips.ChipTextColor = ActualAppearance.TokenTextColor;
            Chips.ChipIconColor = ActualAppearance.TokenIconColor;

            Chips.ChipPressedBackgroundColor = ActualAppearance.TokenPressedBackgroundColor;
            Chips.ChipPressedBorderColor = ActualAppearance.TokenPressedBorderColor;
            Chips.ChipPressedTextColor = ActualAppearance.TokenPressedTextColor;
            Chips.ChipPressedIconColor = ActualAppearance.TokenPressedIconColor;

            Chips.ChipFontFamily = ActualAppearance.TokenFontFamily;
            Chips.ChipFontSize = ActualAppearance.TokenFontSize;
            Chips.ChipFontAttributes = ActualAppearance.TokenFontAttributes;
            Chips.ChipIconIndent = ActualAppearance.TokenIconIndent;
            Chips.ChipPadding = ActualAppearance.TokenPadding;
            Chips.ChipUseRippleEffect = TokenUseRippleEffect;
            Chips.ChipIsIconVisible = IsTokenIconVisible;
            Chips.ChipIconSize = TokenIconSize;

            if(Chips is InputChipGroup inputTextGroup) {
                inputTextGroup.EditorCursorColor = ActualAppearance.CursorColor;
                inputTextGroup.EditorTextColor = ActualAppearance.TextColor;
                inputTextGroup.EditorFontSize = ActualAppearance.TextFontSize;
                inputTextGroup.InnerEditor.DisabledTextColor = ActualAppearance.DisabledTextColor;
                inputTextGroup.InnerEditor.TextHorizontalAlignment = ActualAppearance.TextHorizontalAlignment;
            }
        }

        /// <summary>
        /// A change to any appearance property re-applies the whole style set, not just the
        /// property that changed.
        /// </summary>
        void OnAppearancePropertyChanged(object sender, PropertyChangedEventArgs e) => UpdateApprearance();

        /// <summary>
        /// Data-related settings that every newly built chip group must receive, whatever its type.
        /// </summary>
        void UpdateChipGroupDataProperties() {
            UpdateChipGroupIconMember();
            UpdateChipGroupDisplayMember();
            if(Chips is InputChipGroup inputChipGroup)
                inputChipGroup.InnerEditor.CharacterCasing = CharacterCasing;
        }

        void UpdateChipGroupIconMember() => Chips.IconMember = IconMember;

        void UpdateChipGroupDisplayMember() => Chips.DisplayMember = DisplayMember;

        /// <summary>
        /// Building a group goes through the Chips setter, which disposes the previous one. With
        /// filtering on, the group has an inner editor with zero padding and transparent borders,
        /// so it blends into the token row.
        /// </summary>
        void UpdateChips() {
            if(IsFilterEnabled) {
                Chips = new InputChipGroup() {
                    InnerEditor = {
                        TextVerticalAlignment = TextAlignment.Center,
                        BoxPadding = new Thickness(0),
                        BoxMinWidth = 4,
                        BoxMinHeight = 25
                    },
                    EditorBorderColor = DXColor.Transparent,
                    EditorFocusedBorderColor = DXColor.Transparent,
                    EditorMinimumWidth = 4,
                    EditorMinimumHeight = 30
                };
            }
            else
                Chips = new ChipGroup();
            // The editor becomes the chip group's logical parent, and the remove icon on each
            // token is hidden.
            Chips.Parent = this;
            Chips.BackgroundColor = DXColor.Transparent;
            Chips.ChipIsRemoveIconVisible = false;
            Chips.MinimumHeightRequest = 30;
            // Data members come first, then the SelectedItems binding, then layout and appearance.
            UpdateChipGroupDataProperties();
            SetChipGroupSelection();
            UpdateChipGroupAppearance();
        }

        /// <summary>
        /// Outlined boxes get no padding. For any other BoxMode, for example Filled, the tokens are
        /// shifted down by 4 units from the top.
        /// </summary>
        Thickness GetChipGroupPadding() => BoxMode == BoxMode.Outlined
            ? Thickness.Zero
            : new Thickness(0, 4, 0, 0);

        /// <summary>
        /// Each of the three handlers below passes Update the controller method matching the list
        /// that changed.
        /// </summary>
        internal void OnSelectedItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Update(() => SelectionController.UpdateSelectionFromItems(SelectedItems));

        void OnSelectedValuesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Update(() => SelectionController.UpdateSelectionFromValues(SelectedValues));

        void OnSelectedIndexesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Update(() => SelectionController.UpdateSelectionFromIndexes(SelectedIndexes));

        /// <summary>
        /// The controller runs only while the lock is free. Updates triggered by the controller
        /// rewriting the other selection lists find the lock taken and are skipped, which stops the
        /// three lists from feeding back into each other. In that case the result stays false and
        /// nothing is pushed. When a change is reported, the dropdown is re-selected under the
        /// lock, the chips are synced, and SelectionChanged is raised only if no outer operation
        /// holds the lock.
        /// </summary>
        void Update(Func<bool> action) {
            bool result = false;
            PropertyLocker.DoLockedActionIfNotLocked(() => result = action());
            if(result) {
                PropertyLocker.DoLockedActionIfNotLocked(SetCollectionViewSelection);
                SetChipGroupSelection();
                PropertyLocker.DoIfNotLocked(RaiseSelectionChanged);
            }
        }

        /// <summary>
        /// The cast holds because this handler is only attached to an InputChipGroup's editor. The
        /// typed text becomes both FilterText and DisplayText, and it filters the dropdown through
        /// the data provider.
        /// </summary>
        void OnInnerEditorTextChanged(object sender, EventArgs e) {
            string displayText = ((InputChipGroup)chips).EditorText;
            MauiReflection.Element.SetValueFromRenderer(this, FilterTextProperty, displayText);
            MauiReflection.Element.SetValueFromRenderer(this, DisplayTextPropertyKey, displayText);
            DataProvider.ApplyFilterText(displayText);
        }
    }
}
