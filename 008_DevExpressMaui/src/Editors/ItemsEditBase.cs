/*
 * Abstract base for editors that pick values from a list, shared by derived editors that supply
 * the selection mode, the selection sync and a data provider. ItemsSource is passed into a
 * CollectionWrapper, and a DXCollectionView for the drop-down is built lazily by
 * EnsureCollectionView, which binds it to the wrapper's collection. Items are rendered through one
 * shared ItemFormatter and one DropDownItemsAppearanceContext, which the drop-down property
 * handlers update in place. EnsureCollectionView must run first, because the other list-updating
 * methods return early while CollectionView is null. Selection is always pushed into the list with
 * the SelectionChanged handler detached, so programmatic selection does not come back as user
 * selection.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Input;
using DevExpress.Maui.CollectionView;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Editors.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Keyboard = Microsoft.Maui.Keyboard;
using SelectionMode = Microsoft.Maui.Controls.SelectionMode;

namespace DevExpress.Maui.Editors {
    /// <summary>
    /// Implements IItemsController only through the explicit padding check near the end. Everything
    /// else the drop-down needs is exposed to derived editors as internal or protected members.
    /// </summary>
    public abstract class ItemsEditBase : EditBase, IItemsController {
        /// <summary>
        /// Used as the list's selection mode when it is created, and again in UpdateVisualData
        /// unless HasEmptyItem forces SelectionMode.None.
        /// </summary>
        protected abstract SelectionMode SelectionMode { get; }

        /// <summary>
        /// Created in EnsureCollectionView from ActualAppearance the first time it finds this null.
        /// Until then, the drop-down property handlers below skip their updates because they use
        /// the null-conditional call.
        /// </summary>
        internal DropDownItemsAppearanceContext DropDownAppearanceContext { get; set; }
        /// <summary>
        /// Any change is handed to OnItemsSourceChanged, which stores the value in
        /// CollectionWrapper rather than giving it to the list directly.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty = BindableRegistrar<ItemsEditBase>.Register(it => it.ItemsSource)
            .WhenChanged(x => x.OnItemsSourceChanged())
            .AsProperty();

        public static readonly BindableProperty DisplayMemberProperty = BindableRegistrar<ItemsEditBase>.Register(it => it.DisplayMember)
            .WhenChanged(x => x.OnDisplayMemberChanged())
            .AsProperty();

        public static readonly BindableProperty ItemTemplateProperty = BindableRegistrar<ItemsEditBase>.Register(it => it.ItemTemplate)
            .AsProperty();

        /// <summary>
        /// Defaults to TwoWay binding, so a bound view-model flag follows the editor's open state.
        /// </summary>
        public static readonly BindableProperty IsDropDownOpenProperty = BindableRegistrar<ItemsEditBase>.Register(it => it.IsDropDownOpen)
            .WithDefaultValue(false)
            .WithDefaultBinding(BindingMode.TwoWay)
            .AsProperty();

        public static readonly BindableProperty DropDownBackgroundColorProperty = BindableRegistrar<ItemsEditBase>.Register(t => t.DropDownBackgroundColor)
            .WithDefaultValue(DXColor.White)
            .WhenChanged(x => x.OnDropDownBackgroundColorChanged())
            .AsProperty();

        public static readonly BindableProperty DropDownItemTextColorProperty = BindableRegistrar<ItemsEditBase>.Register(t => t.DropDownItemTextColor)
            .WithDefaultValue(DXColor.Black)
            .WhenChanged(x => x.OnDropDownItemTextColorChanged())
            .AsProperty();

        public static readonly BindableProperty DropDownSelectedItemBackgroundColorProperty = BindableRegistrar<ItemsEditBase>.Register(t => t.DropDownSelectedItemBackgroundColor)
            .WithDefaultValue(DXColor.LightGray)
            .WhenChanged(x => x.OnDropDownSelectedItemBackgroundColorChanged())
            .AsProperty();

        public static readonly BindableProperty DropDownSelectedItemTextColorProperty = BindableRegistrar<ItemsEditBase>.Register(t => t.DropDownSelectedItemTextColor)
            .WithDefaultValue(DXColor.Black)
            .WhenChanged(x => x.OnDropDownSelectedItemTextColorChanged())
            .AsProperty();

        /// <summary>
        /// The NaN thickness is the registered default. IsDropDownItemPaddingSet tells an explicit
        /// value apart from it by calling IsSet, not by comparing against NaN.
        /// </summary>
        public static readonly BindableProperty DropDownItemPaddingProperty = BindableRegistrar<ItemsEditBase>.Register(t => t.DropDownItemPadding)
            .WithDefaultValue(new Thickness(double.NaN))
            .WhenChanged(x => x.OnDropDownItemPaddingChanged())
            .AsProperty();

        public static readonly BindableProperty DropDownItemFontSizeProperty = BindableRegistrar<ItemsEditBase>.Register(t => t.DropDownItemFontSize)
            .WithDefaultValue(16.0)
            .WhenChanged(x => x.OnDropDownItemFontSizeChanged())
            .AsProperty();

        public static readonly BindableProperty DropDownItemFontAttributesProperty = BindableRegistrar<ItemsEditBase>.Register(t => t.DropDownItemFontAttributes)
            .WithDefaultValue(FontAttributes.None)
            .WhenChanged(x => x.OnDropDownItemFontAttributesChanged())
            .AsProperty();

        public static readonly BindableProperty DropDownItemFontFamilyProperty = BindableRegistrar<ItemsEditBase>.Register(t => t.DropDownItemFontFamily)
            .WhenChanged(x => x.OnDropDownItemFontFamilyChanged())
            .AsProperty();

        public static readonly BindableProperty KeyboardProperty = BindableRegistrar<ItemsEditBase>.Register(t => t.Keyboard)
            .WithDefaultValue(Keyboard.Text)
            .AsProperty();

        public static readonly BindableProperty KeepFocusOnItemSelectionProperty = BindableRegistrar<ItemsEditBase>.Register(t => t.KeepFocusOnItemSelection)
            .WithDefaultValue(true)
            .AsProperty();

        /// <summary>
        /// Null by default; ActualNoResultsFoundText then supplies the localized ComboBox_NotFound
        /// string instead.
        /// </summary>
        public static readonly BindableProperty NoResultsFoundTextProperty = BindableRegistrar<ItemsEditBase>.Register(t => t.NoResultsFoundText)
            .WithDefaultBinding(BindingMode.TwoWay)
            .WithDefaultValue(null)
            .AsProperty();

        public static readonly BindableProperty SelectionChangedCommandProperty =
            BindableRegistrar<ItemsEditBase>.Register(it => it.SelectionChangedCommand)
                .WithDefaultValue(null)
                .AsProperty();

        /// <summary>
        /// Hooks wrapper changes before calling the abstract CreateAndAssignDataProvider. That call
        /// runs from this constructor, before any derived constructor body, so overrides cannot
        /// rely on fields set there.
        /// </summary>
        public ItemsEditBase() {
            CollectionWrapper.CollectionChanged += OnCollectionWrapperCollectionChanged;
            CreateAndAssignDataProvider();
        }
        public IEnumerable ItemsSource {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public DataTemplate ItemTemplate {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }
        public string DisplayMember {
            get { return (string)GetValue(DisplayMemberProperty); }
            set { SetValue(DisplayMemberProperty, value); }
        }
        public bool IsDropDownOpen {
            get { return (bool)GetValue(IsDropDownOpenProperty); }
            set { SetValue(IsDropDownOpenProperty, value); }
        }
        public bool KeepFocusOnItemSelection {
            get { return (bool)GetValue(KeepFocusOnItemSelectionProperty); }
            set { SetValue(KeepFocusOnItemSelectionProperty, value); }
        }
        public Color DropDownBackgroundColor {
            get { return (Color)GetValue(DropDownBackgroundColorProperty); }
            set { SetValue(DropDownBackgroundColorProperty, value); }
        }
        public Color DropDownItemTextColor {
            get { return (Color)GetValue(DropDownItemTextColorProperty); }
            set { SetValue(DropDownItemTextColorProperty, value); }
        }
        [TypeConverter(typeof(FontSizeConverter))]
        public double DropDownItemFontSize {
            get { return (double)GetValue(DropDownItemFontSizeProperty); }
            set { SetValue(DropDownItemFontSizeProperty, value); }
        }
        public FontAttributes DropDownItemFontAttributes {
            get { return (FontAttributes)GetValue(DropDownItemFontAttributesProperty); }
            set { SetValue(DropDownItemFontAttributesProperty, value); }
        }
        public string DropDownItemFontFamily {
            get { return (string)GetValue(DropDownItemFontFamilyProperty); }
            set { SetValue(DropDownItemFontFamilyProperty, value); }
        }
        public Thickness DropDownItemPadding {
            get { return (Thickness)GetValue(DropDownItemPaddingProperty); }
            set { SetValue(DropDownItemPaddingProperty, value); }
        }
        public Color DropDownSelectedItemBackgroundColor {
            get { return (Color)GetValue(DropDownSelectedItemBackgroundColorProperty); }
            set { SetValue(DropDownSelectedItemBackgroundColorProperty, value); }
        }
        public Color DropDownSelectedItemTextColor {
            get { return (Color)GetValue(DropDownSelectedItemTextColorProperty); }
            set { SetValue(DropDownSelectedItemTextColorProperty, value); }
        }
        public Keyboard Keyboard {
            get { return (Keyboard)GetValue(KeyboardProperty); }
            set { SetValue(KeyboardProperty, value); }
        }
        public string NoResultsFoundText {
            get { return (string)GetValue(NoResultsFoundTextProperty); }
            set { SetValue(NoResultsFoundTextProperty, value); }
        }

        public ICommand SelectionChangedCommand {
            get { return (ICommand)GetValue(SelectionChangedCommandProperty); }
            set { SetValue(SelectionChangedCommandProperty, value); }
        }
        /// <summary>
        /// Casts the base appearance object, so it throws InvalidCastException if the base supplies
        /// a different appearance type.
        /// </summary>
        public new ItemsEditBaseActualAppearance ActualAppearance {
            get { return (ItemsEditBaseActualAppearance)base.ActualAppearance; }
        }
        public event EventHandler SelectionChanged;
        internal event EventHandler ItemFormatterChanged;

        internal ItemsEditDataProviderBase DataProvider { get; set; }
        /// <summary>
        /// Uses NoResultsFoundText when it is non-null, an empty string included; only null falls
        /// back to the localized text.
        /// </summary>
        internal string ActualNoResultsFoundText {
            get { return NoResultsFoundText ?? EditorLocalizer.GetString(EditorStringId.ComboBox_NotFound); }
        }

        DXCollectionView collectionView;
        /// <summary>
        /// Stays null until EnsureCollectionView builds the list; only this class can assign it.
        /// </summary>
        internal DXCollectionView CollectionView {
            get => collectionView;
            private set {
                collectionView = value;
            }
        }


        internal TextEdit FilterTextEditor { get; set; }

        /// <summary>
        /// When true, UpdateVisualData shows the list without display member or selection and with
        /// the default item template. For example, a placeholder row gets DisplayMember "",
        /// SelectionMode.None and DropDownItemView templates.
        /// </summary>
        public bool HasEmptyItem { get; set; }
        /// <summary>
        /// Raises the event first and then runs SelectionChangedCommand with the parameter chosen
        /// by the derived editor.
        /// </summary>
        internal void RaiseSelectionChanged() {
            SelectionChanged?.Invoke(this, EventArgs.Empty);
            ExecuteCommand(SelectionChangedCommand, GetSelectionChangedCommandParameter());
        }

        /// <summary>
        /// Returns null unless a derived editor overrides it.
        /// </summary>
        protected virtual PickerShowMode? ActualContentDisplayMode { get { return null; } }


        /// <summary>
        /// On the first call it builds and configures the list. Later calls keep the existing list
        /// and only re-apply the appearance context. Every call re-parents the list, resyncs
        /// selection and refreshes the background color.
        /// </summary>
        internal void EnsureCollectionView() {
            if (CollectionView == null) {
                CollectionView = new DXCollectionView();
                CollectionView.ReduceSizeToContent = true;
                CollectionView.SelectionMode = SelectionMode;
                CollectionView.AllowCascadeUpdate = false;
                UpdateCollectionViewMargin();
                // The context must exist before UpdateCollectionViewItemTemplate, because the
                // templates capture it. A context that is already present is reused.
                if (DropDownAppearanceContext == null) {
                    DropDownAppearanceContext = new DropDownItemsAppearanceContext(ActualAppearance);
                }
                UpdateCollectionViewItemTemplate();
                // Binds to the wrapper's collection, so later ItemsSource changes reach the list
                // through OnCollectionWrapperCollectionChanged.
                CollectionView.ItemsSource = CollectionWrapper.Collection;
                CollectionView.DisplayMember = DisplayMember;
            }
            else {
                DropDownAppearanceContext.Apply();
            }
            CollectionView.Parent = this;
            // Removing the handler before adding it back leaves exactly one subscription across
            // repeated calls. It also keeps SetCollectionViewSelection from raising
            // OnCollectionViewSelectionChanged.
            UnsubscribeCollectionView();
            SetCollectionViewSelection();
            SubscribeCollectionView();
            UpdateCollectionViewAppearance();
        }
        /// <summary>
        /// Mirrors IsEnabled onto the list once it exists; a list built later is not touched here.
        /// </summary>
        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null) {
            base.OnPropertyChanged(propertyName);
            if (CollectionView != null && propertyName == nameof(IsEnabled))
                CollectionView.IsEnabled = IsEnabled;
        }
        /// <summary>
        /// Unlike UpdateCollectionViewItemTemplate, it clears both templates when no ItemTemplate
        /// is set instead of installing the default views.
        /// </summary>
        protected void ResetCollectionViewItemTemplate() {
            if (CollectionView == null) return;
            if (ItemTemplate != null) {
                CollectionView.ItemTemplate = ItemTemplate;
                // The selected-item template wraps the user's template together with the
                // appearance context, so selected rows get the selected colors.
                CollectionView.SelectedItemTemplate = DropDownSelectedItemTemplateWrapper.Create(ItemTemplate, DropDownAppearanceContext);
            } else {
                CollectionView.ItemTemplate = null;
                CollectionView.SelectedItemTemplate = null;
            }
        }
        /// <summary>
        /// Uses the custom ItemTemplate only when one is set and hasEmptyItem is false; otherwise
        /// it falls back to the default views.
        /// </summary>
        internal void UpdateCollectionViewItemTemplate(bool hasEmptyItem = false) {
            if (CollectionView == null) return;
            if (ItemTemplate != null && !hasEmptyItem) {
                CollectionView.ItemTemplate = ItemTemplate;
                CollectionView.SelectedItemTemplate = DropDownSelectedItemTemplateWrapper.Create(ItemTemplate, DropDownAppearanceContext);
            }
            else {
                SetDefaultCollectionViewItemTemplate();
            }
        }
        /// <summary>
        /// Every row view built by these templates receives the same context and formatter
        /// instances, so later updates to them are shared by all rows.
        /// </summary>
        protected virtual void SetDefaultCollectionViewItemTemplate() {
            CollectionView.ItemTemplate = new DataTemplate(() => new DropDownItemView() {
                Appearance = DropDownAppearanceContext,
                ItemFormatter = ItemFormatter,
            });
            CollectionView.SelectedItemTemplate = new DataTemplate(() => new DropDownSelectedItemView() {
                Appearance = DropDownAppearanceContext,
                ItemFormatter = ItemFormatter,
            });
        }
        /// <summary>
        /// Replaces the list's items with listData, which must be null or an IEnumerable, or the
        /// cast throws. The selection is cleared while the handler is detached, so clearing it
        /// raises no selection change. Display member, formatter, selection mode and templates are
        /// then set from HasEmptyItem before selection is restored and the handler is reattached.
        /// </summary>
        internal void UpdateVisualData(object listData) {
            if (CollectionView == null) return;
            UnsubscribeCollectionView();
            CollectionView.SelectedItem = null;
            CollectionView.ItemsSource = (IEnumerable)listData;
            CollectionView.DisplayMember = HasEmptyItem ? string.Empty : DisplayMember;
            ItemFormatter.MemberName = HasEmptyItem ? string.Empty : DisplayMember;
            CollectionView.SelectionMode = HasEmptyItem ? SelectionMode.None : SelectionMode;
            UpdateCollectionViewItemTemplate(HasEmptyItem);
            SetCollectionViewSelection();
            SubscribeCollectionView();
        }

        /// <summary>
        /// Owned by this editor for its whole lifetime; the constructor subscribes to its
        /// CollectionChanged.
        /// </summary>
        internal CollectionWrapper CollectionWrapper { get; } = new CollectionWrapper();
        internal ItemFormatter ItemFormatter { get; } = new ItemFormatter();

        /// <summary>
        /// Called only while the list's SelectionChanged handler is detached, so implementations
        /// can set selection freely.
        /// </summary>
        internal abstract void SetCollectionViewSelection();
        internal abstract void EnsureSelectionVisible();
        /// <summary>
        /// Receives selection changes only while subscribed, which means outside the programmatic
        /// updates in EnsureCollectionView and UpdateVisualData.
        /// </summary>
        protected abstract void OnCollectionViewSelectionChanged(object sender, Maui.CollectionView.CollectionViewSelectionChangedEventArgs e);

        void UnsubscribeCollectionView() {
            CollectionView.SelectionChanged -= OnCollectionViewSelectionChanged;
        }
        void SubscribeCollectionView() {
            CollectionView.SelectionChanged += OnCollectionViewSelectionChanged;
        }


        protected override void OnCornerRadiusChanged() {
            base.OnCornerRadiusChanged();
            UpdateCollectionViewMargin();
        }

        /// <summary>
        /// Stores the new source in the wrapper inside ThreadUtils.RunSafe; the list itself is
        /// refreshed from the wrapper's CollectionChanged.
        /// </summary>
        protected virtual void OnItemsSourceChanged() {
            ThreadUtils.RunSafe(() => CollectionWrapper.Collection = ItemsSource);
        }
        /// <summary>
        /// While it is locked, wrapper collection changes are not pushed into the list's
        /// ItemsSource.
        /// </summary>
        internal Locker PropertyLocker { get; } = new Locker();

        /// <summary>
        /// Updates the formatter first, then the list if it exists, then notifies
        /// ItemFormatterChanged listeners, so they see the new member name.
        /// </summary>
        protected virtual void OnDisplayMemberChanged() {
            ThreadUtils.RunSafe(() => {
                ItemFormatter.MemberName = DisplayMember;
                if (CollectionView != null)
                    CollectionView.DisplayMember = DisplayMember;
                ItemFormatterChanged?.Invoke(this, EventArgs.Empty);
            });
        }
        /// <summary>
        /// Ignored before the list exists; EnsureCollectionView binds the current collection when
        /// it builds the list.
        /// </summary>
        void OnCollectionWrapperCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            if (CollectionView == null) return;
            PropertyLocker.DoLockedActionIfNotLocked(() => {
                CollectionView.ItemsSource = CollectionWrapper.Collection;
            });
        }
        void UpdateCollectionViewMargin() {
        }
        /// <summary>
        /// True only when DropDownItemPadding was assigned explicitly, even if the value assigned
        /// equals the NaN default.
        /// </summary>
        bool IItemsController.IsDropDownItemPaddingSet() {
            return IsSet(ItemsEditBase.DropDownItemPaddingProperty);
        }

        /// <summary>
        /// These handlers forward each drop-down property change to the shared appearance context,
        /// which the row views were given at creation.
        /// </summary>
        void OnDropDownItemTextColorChanged() {
            DropDownAppearanceContext?.UpdateDropDownItemTextColor();
        }
        void OnDropDownSelectedItemBackgroundColorChanged() {
            DropDownAppearanceContext?.UpdateDropDownSelectedItemBackgroundColor();
        }
        void OnDropDownSelectedItemTextColorChanged() {
            DropDownAppearanceContext?.UpdateDropDownSelectedItemTextColor();
        }
        void OnDropDownBackgroundColorChanged() {
            DropDownAppearanceContext?.UpdateDropDownBackgroundColor();
        }
        void OnDropDownItemFontSizeChanged() {
            DropDownAppearanceContext?.UpdateDropDownItemFontSize();
        }
        void OnDropDownItemPaddingChanged() {
            DropDownAppearanceContext?.UpdateDropDownItemPadding();
        }
        void OnDropDownItemFontAttributesChanged() {
            DropDownAppearanceContext?.UpdateDropDownItemFontAttributes();
        }
        void OnDropDownItemFontFamilyChanged() {
            DropDownAppearanceContext?.UpdateDropDownItemFontFamily();
        }
        /// <summary>
        /// Reads the color from ActualAppearance rather than from DropDownBackgroundColor. It
        /// assumes CollectionView is non-null, as it is at the end of EnsureCollectionView.
        /// </summary>
        protected virtual void UpdateCollectionViewAppearance() {
            CollectionView.BackgroundColor = ActualAppearance.DropDownBackgroundColor;
        }
        /// <summary>
        /// Supplies the parameter RaiseSelectionChanged passes to SelectionChangedCommand.
        /// </summary>
        protected abstract object GetSelectionChangedCommandParameter();
        /// <summary>
        /// Called once from the base constructor to set DataProvider.
        /// </summary>
        protected abstract void CreateAndAssignDataProvider();
    }
}
