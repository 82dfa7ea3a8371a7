/*
 * A multi-select autocomplete editor that shows each chosen item as a token in an InputChipGroup,
 * which also holds the text editor the user types in. Selection is kept in step both ways:
 * collection view selection changes add or remove items in SelectedItems, and changes reported
 * through SelectedItemsCollectionWrapper are copied back to the collection view, handed to Chips
 * and raise SelectionChanged. Property changes on the edit are forwarded by name to Chips or its
 * InnerEditor. Token colors, fonts and sizes are read from ActualAppearance. Text typed in the
 * inner editor is copied into Text, and Delete with empty text removes a token.
 */
using DevExpress.Maui.CollectionView;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Editors.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Graphics;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace DevExpress.Maui.Editors {
    public class AutoCompleteTokenEdit : AutoCompleteEditBase {
        /// <summary>Identifies the <see cref="AutoCompleteTokenEdit.SelectedItems"/> bindable property.</summary>
        public static readonly BindableProperty SelectedItemsProperty;
        /// <summary>Identifies the <see cref="AutoCompleteTokenEdit.IconMember"/> bindable property.</summary>
        public static readonly BindableProperty IconMemberProperty;

        /// <summary>Identifies the <see cref="AutoCompleteTokenEdit.IsTokenIconVisible"/> bindable property.</summary>
        public static readonly BindableProperty IsTokenIconVisibleProperty;
        /// <summary>Identifies the <see cref="AutoCompleteTokenEdit.TokenUseRippleEffect"/> bindable property.</summary>
        public static readonly BindableProperty TokenUseRippleEffectProperty;
        /// <summary>Identifies the <see cref="AutoCompleteTokenEdit.TokenIconSize"/> bindable property.</summary>
        public static readonly BindableProperty TokenIconSizeProperty;
        /// <summary>Identifies the <see cref="DevExpress.Maui.Editors.AutoCompleteTokenEdit.TokenAppearance"/> bindable property.</summary>
        public static readonly BindableProperty TokenAppearanceProperty;
        /// <summary>
        /// Field initializers run before the static constructor body, so the registrar exists when
        /// the properties below are registered through it.
        /// </summary>
        static readonly BindableRegistrar<AutoCompleteTokenEdit> builder = BindableRegistrar.New<AutoCompleteTokenEdit>();
        static AutoCompleteTokenEdit() {
            // Two-way by default so a bound list receives the edit's selection. When the property
            // changes, the new list is handed to SelectedItemsCollectionWrapper, whose
            // CollectionChanged drives the selection sync.
            SelectedItemsProperty = builder.Create<IList>(it => it.SelectedItems)
                                            .WithDefaultValue(default(IList))
                                            .WhenChanged(e => e.OnSelectedItemsPropertyCollectionChanged())
                                            .WithDefaultBinding(BindingMode.TwoWay)
                                            .AsProperty();
            IconMemberProperty = builder.Create<string>(it => it.IconMember)
                                            .WithDefaultValue(string.Empty)
                                            .WhenChanged(e => e.UpdateChipGroupIconMember())
                                            .AsProperty();

            IsTokenIconVisibleProperty = builder.Create<bool>(it => it.IsTokenIconVisible)
                                            .WithDefaultValue(false)
                                            .AsProperty();

            TokenUseRippleEffectProperty = builder.Create<bool>(it => it.TokenUseRippleEffect)
                                            .WithDefaultValue(true)
                                            .AsProperty();

            TokenIconSizeProperty = builder.Create<Size>(it => it.TokenIconSize)
                                            .WithDefaultValue(new Size(24, 24))
                                            .AsProperty();

            // The change callback gets both the old and the new appearance so the old one can be
            // detached before the new one is attached.
            TokenAppearanceProperty = builder.Create<TokenAppearance>(it => it.TokenAppearance)
                .WithDefaultValue(default(TokenAppearance))
                .WhenChanged((e, o, n) => e.UpdateTokenAppearance(o, n))
                .AsProperty();
        }
        /// <summary>
        /// Empty on purpose: calling it runs the static constructor, and so registers the bindable
        /// properties, if that has not happened yet.
        /// </summary>
        internal static new void Init() { }
        public IList SelectedItems {
            get { return (IList)GetValue(SelectedItemsProperty); }
            set { SetValue(SelectedItemsProperty, value); }
        }
        public string IconMember {
            get { return (string)GetValue(IconMemberProperty); }
            set { SetValue(IconMemberProperty, value); }
        }
        public bool IsTokenIconVisible {
            get { return (bool)GetValue(IsTokenIconVisibleProperty); }
            set { SetValue(IsTokenIconVisibleProperty, value); }
        }
        /// <summary>
        /// Gets or sets whether to enable the ripple effect for tokens.
        /// </summary>
        public bool TokenUseRippleEffect {
            get { return (bool)GetValue(TokenUseRippleEffectProperty); }
            set { SetValue(TokenUseRippleEffectProperty, value); }
        }
        public Size TokenIconSize {
            get { return (Size)GetValue(TokenIconSizeProperty); }
            set { SetValue(TokenIconSizeProperty, value); }
        }
        public TokenAppearance TokenAppearance {
            get { return (TokenAppearance)GetValue(TokenAppearanceProperty); }
            set { SetValue(TokenAppearanceProperty, value); }
        }
        /// <summary>
        /// The cast holds because CreateActualAppearance always builds an
        /// AutoCompleteTokenEditActualAppearance.
        /// </summary>
        public new AutoCompleteTokenEditActualAppearance ActualAppearance {
            get { return (AutoCompleteTokenEditActualAppearance)base.ActualAppearance; }
        }
        protected override Microsoft.Maui.Controls.SelectionMode SelectionMode => Microsoft.Maui.Controls.SelectionMode.Multiple;
        internal InputChipGroup Chips { get; } = new InputChipGroup();
        internal CollectionWrapper SelectedItemsCollectionWrapper { get; } = new CollectionWrapper();  
        /// <summary>
        /// Assigning SelectedItems and TokenAppearance here fires their change callbacks, which
        /// point the wrapper at the new list and attach the appearance. The wrapper handler is
        /// subscribed only afterwards, so UpdateChips gives Chips the initial list directly.
        /// </summary>
        public AutoCompleteTokenEdit() {
            SelectedItems = new ObservableCollectionCore<object>();
            TokenAppearance = new TokenAppearance();
            IsStartIconVisible = false;
            Chips.Parent = this;
            SelectedItemsCollectionWrapper.CollectionChanged += OnSelectedItemsCollectionChanged;
            UpdateChips();
        }
        /// <summary>
        /// Commands receive the live SelectedItems list, not a snapshot, so later changes show
        /// through it.
        /// </summary>
        protected override object GetSelectionChangedCommandParameter() {
            return SelectedItems;
        }
        protected override void OnDisplayMemberChanged() {
            base.OnDisplayMemberChanged();
            Chips.DisplayMember = DisplayMember;
        }
        /// <summary>
        /// The inherited binding context goes to the items source provider and to TokenAppearance.
        /// An appearance whose own BindingContext was set explicitly keeps it.
        /// </summary>
        protected override void OnBindingContextChanged() {
            base.OnBindingContextChanged();
            SetInheritedContext(ItemsSourceProvider);
            if(TokenAppearance != null && !TokenAppearance.IsSet(BindingContextProperty))
                SetInheritedContext(TokenAppearance);
        }
        protected override AutoCompleteEditBaseActualAppearance CreateActualAppearance() {
            return new AutoCompleteTokenEditActualAppearance(this);
        }
        /// <summary>
        /// Forwards an edit property to the matching Chips or InnerEditor property by name; names
        /// not listed only reach the base. Chips.IsEnabled is written by both IsEnabled and
        /// IsReadOnly, so whichever changed last decides it. BoxMode also re-applies the token
        /// appearance.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null) {
            switch(propertyName) {
                case "IsEnabled":
                    Chips.IsEnabled = IsEnabled;
                    break;
                case "Text":
                    Chips.InnerEditor.Text = Text;
                    break;
                case "PlaceholderText":
                    Chips.EditorPlaceholderText = PlaceholderText;
                    break;
                case "TextColor":
                    Chips.EditorTextColor = TextColor;
                    break;
                case "DisabledTextColor":
                    Chips.InnerEditor.DisabledTextColor = DisabledTextColor;
                    break;
                case "BoxMode":
                    Chips.BoxMode = BoxMode;
                    UpdateApprearance();
                    break;
                case "TextFontSize":
                    Chips.InnerEditor.TextFontSize = TextFontSize;
                    break;
                case "TextHorizontalAlignment":
                    Chips.InnerEditor.TextHorizontalAlignment = TextHorizontalAlignment;
                    break;
                case "ReturnType":
                    Chips.InnerEditor.ReturnType = ReturnType;
                    break;
                case "CursorColor":
                    Chips.InnerEditor.CursorColor = CursorColor;
                    break;
                case "ReturnCommand":
                    Chips.InnerEditor.ReturnCommand = ReturnCommand;
                    break;
                case "ReturnCommandParameter":
                    Chips.InnerEditor.ReturnCommandParameter = ReturnCommandParameter;
                    break;
                case "IsReadOnly":
                    Chips.InnerEditor.IsReadOnly = IsReadOnly;
                    Chips.IsEnabled = !IsReadOnly;
                    break;
                case "DisplayMember":
                    Chips.DisplayMember = DisplayMember;
                    break;
                case "Keyboard":
                    Chips.InnerEditor.Keyboard = Keyboard;
                    break;
                case "CharacterCasing":
                    Chips.InnerEditor.CharacterCasing = CharacterCasing;
                    break;
                case "TextFontAttributes":
                    Chips.EditorFontAttributes = TextFontAttributes;
                    break;
                case "TextFontFamily":
                    Chips.EditorFontFamily = TextFontFamily;
                    break;
                case "IsTokenIconVisible":
                    Chips.ChipIsIconVisible = IsTokenIconVisible;
                    break;
                case "TokenUseRippleEffect":
                    Chips.ChipUseRippleEffect = TokenUseRippleEffect;
                    break;
                case "TokenIconSize":
                    Chips.ChipIconSize = TokenIconSize;
                    break;
            }
            base.OnPropertyChanged(propertyName);
        }
        /// <summary>
        /// Applies only the first added item or, if nothing was added, the first removed one. For
        /// example, with AddedItems [X] and RemovedItems [Y], X is added and Y stays in
        /// SelectedItems. The call runs under the same PropertyLocker that wraps
        /// UpdateCollectionViewSelectedItems.
        /// </summary>
        protected override void OnCollectionViewSelectionChanged(object sender, CollectionViewSelectionChangedEventArgs e) {
            PropertyLocker.DoLockedActionIfNotLocked(() => {
                if(e.AddedItems.Count <= 0 && e.RemovedItems.Count <= 0)
                    return;
                // A binding may have set SelectedItems to null. A fresh list is stored through
                // SetValueFromRenderer so that the Add or Remove below has a target.
                if(SelectedItems == null) {
                    MauiReflection.Element.SetValueFromRenderer(this, SelectedItemsProperty, new ObservableCollectionCore<object>());
                }
                if(e.AddedItems.Count > 0) {
                    SelectedItems.Add(e.AddedItems[0]);
                } else {
                    SelectedItems.Remove(e.RemovedItems[0]);
                }
                // A list that implements neither IBindingList nor INotifyCollectionChanged raises
                // no change event, so the chips are refreshed by hand.
                if(!(SelectedItems is IBindingList) && !(SelectedItems is INotifyCollectionChanged)) {
                    Chips.RefreshData();
                }
            });
        }
        protected override void CreateAndAssignDataProvider() {
            DataProvider = new AutoCompleteTokenEditDataProvider(this);
        }
        /// <summary>
        /// Copies padding, box mode and token icon and ripple settings onto Chips in one pass.
        /// Padding depends on BoxMode through GetChipGroupPadding.
        /// </summary>
        internal void UpdateChipGroupAppearance() {
            Chips.Padding = GetChipGroupPadding();
            Chips.BoxMode = BoxMode;
            Chips.ChipIconSize = TokenIconSize;
            Chips.ChipUseRippleEffect = TokenUseRippleEffect;
            Chips.ChipIsIconVisible = IsTokenIconVisible;
        }
        /// <summary>
        /// Scrolls to the last item in SelectedItems, which is the most recently added one when
        /// items are appended. For example, with [A, B, C] the view scrolls to C's handle.
        /// </summary>
        internal override void EnsureSelectionVisible() {
            // SelectedItems may have been set to null by a binding, in which case there is no
            // selection to scroll to.
            if(CollectionView == null || CollectionView.SelectedItems == null || SelectedItems == null || SelectedItems.Count == 0)
                return;
            object item = SelectedItems[SelectedItems.Count - 1];
            int itemHandle = CollectionView.FindItemHandle(item);
            CollectionView.ScrollTo(itemHandle);
        }
        internal override void SetCollectionViewSelection() {
            UpdateCollectionViewSelectedItems();
        }
        void OnSelectedItemsPropertyCollectionChanged() {
            SelectedItemsCollectionWrapper.Collection = SelectedItems;
        }
        /// <summary>
        /// Runs for each change reported by the wrapper. It resyncs the collection view first, then
        /// rebinds Chips if SelectedItems now refers to a different list. Otherwise it refreshes
        /// Chips when the list raises no change events of its own, and finally raises
        /// SelectionChanged.
        /// </summary>
        internal void OnSelectedItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            UpdateCollectionViewSelectedItems();
            if(Chips.ItemsSource != SelectedItems) {
                Chips.ItemsSource = SelectedItems;
            } else if(!(SelectedItems is IBindingList) && !(SelectedItems is INotifyCollectionChanged)) {
                Chips.RefreshData();
            }
            RaiseSelectionChanged();
        }
        /// <summary>
        /// Copies the items into a new List&lt;object&gt;, so the collection view never holds the
        /// SelectedItems instance itself. A null SelectedItems clears the view's selection with an
        /// empty list. Does nothing before the collection view exists.
        /// </summary>
        void UpdateCollectionViewSelectedItems() {
            if(CollectionView == null)
                return;
            PropertyLocker.DoLockedActionIfNotLocked(() => {
                if(SelectedItems != null) {
                    CollectionView.SelectedItems = new List<object>(SelectedItems.Cast<object>());
                } else {
                    CollectionView.SelectedItems = new List<object>();
                }
            });
        }
        /// <summary>
        /// The Outlined box gets no padding. Any other box mode gets 4 units of top padding, for
        /// example new Thickness(0, 4, 0, 0) for Filled.
        /// </summary>
        Thickness GetChipGroupPadding() {
            if(BoxMode == BoxMode.Outlined) {
                return Thickness.Zero;
            } else {
                return new Thickness(0, 4, 0, 0);
            }
        }
        /// <summary>
        /// Called once from the constructor. A second call would subscribe the editor handlers
        /// again, so each event would be handled twice. The transparent colors stop the chip group
        /// and its editor from drawing a background or border of their own inside the edit's box.
        /// </summary>
        void UpdateChips() {
            Chips.InnerEditor.TextChanged += OnInnerEditorTextChanged;
            Chips.InnerEditor.DeletePressed += OnInnerEditorDeletePressed;
            Chips.HandleTaps = true;
            Chips.BackgroundColor = DXColor.Transparent;
            Chips.EditorBorderColor = DXColor.Transparent;
            Chips.EditorFocusedBorderColor = DXColor.Transparent;
            Chips.ChipIsRemoveIconVisible = false;
            Chips.InnerEditor.TextVerticalAlignment = TextAlignment.Center;
            Chips.InnerEditor.BoxMinWidth = 4;
            Chips.InnerEditor.BoxMinHeight = 25;
            Chips.InnerEditor.BoxPadding = new Thickness(0);
            Chips.EditorMinimumWidth = 4;
            Chips.EditorMinimumHeight = 30;
            Chips.MinimumHeightRequest = 30;
            UpdateChipGroupDataProperties();
            UpdateChipGroupAppearance();
        }
        /// <summary>
        /// Pushes the data-related settings. ItemsSource is set to the same SelectedItems instance,
        /// which OnSelectedItemsCollectionChanged later compares by reference.
        /// </summary>
        void UpdateChipGroupDataProperties() {
            Chips.ItemsSource = SelectedItems;
            Chips.DisplayMember = DisplayMember;
            Chips.IconMember = IconMember;
            Chips.HandleTaps = true;
            Chips.InnerEditor.CharacterCasing = CharacterCasing;
        }
        void UpdateChipGroupIconMember() {
            Chips.IconMember = IconMember;
        }
        /// <summary>
        /// The editor text is written into Text with SetValueCore under PropertyLocker.
        /// SendTextChanged sits outside the lock, so it still fires with reason UserInput even when
        /// the copy is skipped.
        /// </summary>
        void OnInnerEditorTextChanged(object sender, System.EventArgs e) {
            PropertyLocker.DoLockedActionIfNotLocked(() => {
                MauiReflection.BindableObject.SetValueCore(this, AutoCompleteEditBase.TextProperty, Chips.EditorText, SetValueFlags.None);
            });
            SendTextChanged(AutoCompleteEditTextChangeReason.UserInput);
        }
        /// <summary>
        /// The old appearance is detached and unsubscribed before the new one is attached, so edits
        /// to a replaced appearance no longer restyle the tokens. A null new value still re-applies
        /// the resolved values from ActualAppearance.
        /// </summary>
        void UpdateTokenAppearance(TokenAppearance oldValue, TokenAppearance tokenAppearance) {
            oldValue?.Detach();
            if (oldValue != null) {
                oldValue.PropertyChanged -= OnAppearancePropertyChanged;
            }
            tokenAppearance?.Attach(this);
            if (tokenAppearance != null) {
                tokenAppearance.PropertyChanged += OnAppearancePropertyChanged;
            }
            UpdateApprearance();
        }

        /// <summary>
        /// Copies every resolved token and editor visual value from ActualAppearance onto Chips and
        /// its editor. It runs on BoxMode changes, on TokenAppearance replacement, and on any
        /// property change of the current TokenAppearance.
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
            Chips.EditorCursorColor = ActualAppearance.CursorColor;
            Chips.EditorTextColor = ActualAppearance.TextColor;
            Chips.EditorFontSize = ActualAppearance.TextFontSize;
            Chips.InnerEditor.DisabledTextColor = ActualAppearance.DisabledTextColor;
            Chips.InnerEditor.TextHorizontalAlignment = ActualAppearance.TextHorizontalAlignment;
            Chips.ChipPadding = ActualAppearance.TokenPadding;
        }

        void OnAppearancePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            UpdateApprearance();
        }
        /// <summary>
        /// Acts only when the editor text is empty and there is at least one token. With [A, B, C]
        /// and B highlighted, it removes B's BindingContext, leaving [A, C], and clears the
        /// highlight. With no highlight it removes the last item, leaving [A, B]. The resulting
        /// list change then flows through OnSelectedItemsCollectionChanged.
        /// </summary>
        void OnInnerEditorDeletePressed(object sender, System.EventArgs e) {
            if(!string.IsNullOrEmpty(Text) || SelectedItems == null || SelectedItems.Count == 0)
                return;
            if(Chips.HighlightedChip != null) {
                SelectedItems.Remove(Chips.HighlightedChip.BindingContext);
                Chips.HighlightedChip = null;
                return;
            }
            SelectedItems.RemoveAt(SelectedItems.Count - 1);
        }
    }
}
