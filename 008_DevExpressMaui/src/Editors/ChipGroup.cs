/*
 * Shows a group of chips. The chips come either from the Chips list, filled directly (for example
 * as XAML content), or from ItemsSource, and the code rejects mixing the two. When ItemsSource is
 * used, a CollectionWrapper reports each collection change to a handler that adds, removes, moves
 * or rebuilds chips inside changesLocker. While ItemsSource is set, any direct edit of Chips, or
 * any change to a chip's BindingContext, throws. Each chip that enters Chips gets the group as its
 * parent and is subscribed for tap, double tap, long press and remove-icon events. It also
 * receives the group's appearance values for every property it has not set itself. Later changes
 * to group-level chip properties are pushed to all chips from OnPropertyChanged, and each chip
 * gesture is raised again as a group event, followed by the matching command.
 */
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Editors.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Runtime.CompilerServices;
using System.Windows.Input;
namespace DevExpress.Maui.Editors {
    /// <summary>
    /// Children written inside the element in XAML go into Chips, which is the direct way to fill
    /// the group. OnItemsSourceChanging shows why a filled Chips list then rules out ItemsSource.
    /// </summary>
    [ContentProperty(nameof(Chips))]
    public class ChipGroup : View, IDXViewController, IAppearanceOwner, IVisualTreeElement {
        /// <summary>
        /// Used only in the static constructor, where it creates every bindable property below from
        /// a property accessor, a default value and optional change callbacks.
        /// </summary>
        static readonly BindableRegistrar<ChipGroup> builder;
        public static readonly BindableProperty ChipBorderThicknessProperty;
        public static readonly BindableProperty ChipCornerRadiusProperty;
        public static readonly BindableProperty ChipCheckIconProperty;
        public static readonly BindableProperty ChipRemoveIconProperty;
        public static readonly BindableProperty ChipPaddingProperty;
        public static readonly BindableProperty ChipIconIndentProperty;
        public static readonly BindableProperty HorizontalSpacingProperty;
        public static readonly BindableProperty VerticalSpacingProperty;
        public static readonly BindableProperty BoxModeProperty;
        public static readonly BindableProperty ChipBackgroundColorProperty;
        public static readonly BindableProperty ChipTextColorProperty;
        public static readonly BindableProperty ChipBorderColorProperty;
        public static readonly BindableProperty ChipIconColorProperty;
        public static readonly BindableProperty ChipCheckIconColorProperty;
        public static readonly BindableProperty ChipRemoveIconColorProperty;
        public static readonly BindableProperty ChipDisabledBackgroundColorProperty;
        public static readonly BindableProperty ChipDisabledTextColorProperty;
        public static readonly BindableProperty ChipDisabledBorderColorProperty;
        public static readonly BindableProperty ChipDisabledIconColorProperty;
        public static readonly BindableProperty ChipDisabledCheckIconColorProperty;
        public static readonly BindableProperty ChipDisabledRemoveIconColorProperty;
        public static readonly BindableProperty ChipPressedBackgroundColorProperty;
        public static readonly BindableProperty ChipPressedTextColorProperty;
        public static readonly BindableProperty ChipPressedBorderColorProperty;
        public static readonly BindableProperty ChipPressedIconColorProperty;
        public static readonly BindableProperty ChipPressedCheckIconColorProperty;
        public static readonly BindableProperty ChipPressedRemoveIconColorProperty;
        public static readonly BindableProperty ChipFontFamilyProperty;
        public static readonly BindableProperty ChipFontSizeProperty;
        public static readonly BindableProperty ChipFontAttributesProperty;
        public static readonly BindableProperty ChipUseRippleEffectProperty;
        public static readonly BindableProperty ChipIsIconVisibleProperty;
        /// <summary>
        /// Internal, unlike the other chip properties. The remove-icon visibility is still pushed
        /// to chips like the rest; it is just not public.
        /// </summary>
        internal static readonly BindableProperty ChipIsRemoveIconVisibleProperty;
        public static readonly BindableProperty ChipRoundedIconProperty;
        public static readonly BindableProperty ChipIconSizeProperty;
        public static readonly BindableProperty PaddingProperty;
        public static readonly BindableProperty IsScrollBarVisibleProperty;
        public static readonly BindableProperty ItemsSourceProperty;
        public static readonly BindableProperty DisplayMemberProperty;
        public static readonly BindableProperty IconMemberProperty;
        public static readonly BindableProperty ChipContentTemplateProperty;
        public static readonly BindableProperty IsMultilineProperty;
        public static readonly BindableProperty ChipTapCommandProperty;
        /// <summary>
        /// The four hidden ...Parameter properties matter only once they are set. While the
        /// matching parameter property has no value of its own, GetActualCommandParameter passes
        /// the tapped chip's BindingContext instead.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public static readonly BindableProperty ChipTapCommandParameterProperty;
        public static readonly BindableProperty ChipDoubleTapCommandProperty;
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public static readonly BindableProperty ChipDoubleTapCommandParameterProperty;
        public static readonly BindableProperty ChipLongPressCommandProperty;
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public static readonly BindableProperty ChipLongPressCommandParameterProperty;
        public static readonly BindableProperty ChipRemoveIconClickedCommandProperty;
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public static readonly BindableProperty ChipRemoveIconClickedCommandParameterProperty;
        /// <summary>
        /// Raised from GenerateAndAddChip for each chip built from an ItemsSource item. It comes
        /// after text and icon are filled but before the chip enters Chips, so a handler can still
        /// set chip properties, and ApplyChipProperties will then leave those alone.
        /// </summary>
        public event ChipGenerationEventHandler ChipGeneration;
        /// <summary>
        /// Raised only after the remove icon has been handled. By then the item may already be gone
        /// from ItemsSource and the chip from Chips, but ChipEventArgs still carries the item
        /// captured beforehand.
        /// </summary>
        public event ChipEventHandler ChipRemoveIconClicked;
        public event ChipEventHandler ChipTap;
        public event ChipEventHandler ChipDoubleTap;
        public event ChipEventHandler ChipLongPress;
        /// <summary>
        /// Raised from OnChipsChanged on Add, Remove, Replace and Reset. It is not raised on Move,
        /// which calls RefreshData instead.
        /// </summary>
        internal event EventHandler ChipsCollectionChanged;
        public double ChipBorderThickness {
            // The accessors in this block only read and write bindable values. What a change
            // actually does comes from OnPropertyChanged or from the registrar callbacks in the
            // static constructor.
            get { return (double)GetValue(ChipBorderThicknessProperty); }
            set { SetValue(ChipBorderThicknessProperty, value); }
        }
        public CornerRadius ChipCornerRadius {
            get { return (CornerRadius)GetValue(ChipCornerRadiusProperty); }
            set { SetValue(ChipCornerRadiusProperty, value); }
        }
        public ImageSource ChipCheckIcon {
            get { return (ImageSource)GetValue(ChipCheckIconProperty); }
            set { SetValue(ChipCheckIconProperty, value); }
        }
        public ImageSource ChipRemoveIcon {
            get { return (ImageSource)GetValue(ChipRemoveIconProperty); }
            set { SetValue(ChipRemoveIconProperty, value); }
        }
        public Color ChipBackgroundColor {
            get { return (Color)GetValue(ChipBackgroundColorProperty); }
            set { SetValue(ChipBackgroundColorProperty, value); }
        }
        public Color ChipTextColor {
            get { return (Color)GetValue(ChipTextColorProperty); }
            set { SetValue(ChipTextColorProperty, value); }
        }
        public Color ChipBorderColor {
            get { return (Color)GetValue(ChipBorderColorProperty); }
            set { SetValue(ChipBorderColorProperty, value); }
        }
        public Color ChipIconColor {
            get { return (Color)GetValue(ChipIconColorProperty); }
            set { SetValue(ChipIconColorProperty, value); }
        }
        public Color ChipCheckIconColor {
            get { return (Color)GetValue(ChipCheckIconColorProperty); }
            set { SetValue(ChipCheckIconColorProperty, value); }
        }
        public Color ChipRemoveIconColor {
            get { return (Color)GetValue(ChipRemoveIconColorProperty); }
            set { SetValue(ChipRemoveIconColorProperty, value); }
        }
        public Color ChipDisabledBackgroundColor {
            get { return (Color)GetValue(ChipDisabledBackgroundColorProperty); }
            set { SetValue(ChipDisabledBackgroundColorProperty, value); }
        }
        public Color ChipDisabledTextColor {
            get { return (Color)GetValue(ChipDisabledTextColorProperty); }
            set { SetValue(ChipDisabledTextColorProperty, value); }
        }
        public Color ChipDisabledBorderColor {
            get { return (Color)GetValue(ChipDisabledBorderColorProperty); }
            set { SetValue(ChipDisabledBorderColorProperty, value); }
        }
        public Color ChipDisabledIconColor {
            get { return (Color)GetValue(ChipDisabledIconColorProperty); }
            set { SetValue(ChipDisabledIconColorProperty, value); }
        }
        public Color ChipDisabledCheckIconColor {
            get { return (Color)GetValue(ChipDisabledCheckIconColorProperty); }
            set { SetValue(ChipDisabledCheckIconColorProperty, value); }
        }
        public Color ChipDisabledRemoveIconColor {
            get { return (Color)GetValue(ChipDisabledRemoveIconColorProperty); }
            set { SetValue(ChipDisabledRemoveIconColorProperty, value); }
        }
        public Color ChipPressedBackgroundColor {
            get { return (Color)GetValue(ChipPressedBackgroundColorProperty); }
            set { SetValue(ChipPressedBackgroundColorProperty, value); }
        }
        public Color ChipPressedTextColor {
            get { return (Color)GetValue(ChipPressedTextColorProperty); }
            set { SetValue(ChipPressedTextColorProperty, value); }
        }
        public Color ChipPressedBorderColor {
            get { return (Color)GetValue(ChipPressedBorderColorProperty); }
            set { SetValue(ChipPressedBorderColorProperty, value); }
        }
        public Color ChipPressedIconColor {
            get { return (Color)GetValue(ChipPressedIconColorProperty); }
            set { SetValue(ChipPressedIconColorProperty, value); }
        }
        public Color ChipPressedCheckIconColor {
            get { return (Color)GetValue(ChipPressedCheckIconColorProperty); }
            set { SetValue(ChipPressedCheckIconColorProperty, value); }
        }
        public Color ChipPressedRemoveIconColor {
            get { return (Color)GetValue(ChipPressedRemoveIconColorProperty); }
            set { SetValue(ChipPressedRemoveIconColorProperty, value); }
        }
        public string ChipFontFamily {
            get { return (string)GetValue(ChipFontFamilyProperty); }
            set { SetValue(ChipFontFamilyProperty, value); }
        }
        [TypeConverter(typeof(FontSizeConverter))]
        public double ChipFontSize {
            get { return (double)GetValue(ChipFontSizeProperty); }
            set { SetValue(ChipFontSizeProperty, value); }
        }
        public FontAttributes ChipFontAttributes {
            get { return (FontAttributes)GetValue(ChipFontAttributesProperty); }
            set { SetValue(ChipFontAttributesProperty, value); }
        }
        public bool ChipUseRippleEffect {
            get { return (bool)GetValue(ChipUseRippleEffectProperty); }
            set { SetValue(ChipUseRippleEffectProperty, value); }
        }
        public bool ChipIsIconVisible {
            get { return (bool)GetValue(ChipIsIconVisibleProperty); }
            set { SetValue(ChipIsIconVisibleProperty, value); }
        }
        internal bool ChipIsRemoveIconVisible {
            get { return (bool)GetValue(ChipIsRemoveIconVisibleProperty); }
            set { SetValue(ChipIsRemoveIconVisibleProperty, value); }
        }
        public BoxMode BoxMode {
            get { return (BoxMode)GetValue(BoxModeProperty); }
            set { SetValue(BoxModeProperty, value); }
        }
        public DataTemplate ChipContentTemplate {
            get { return (DataTemplate)GetValue(ChipContentTemplateProperty); }
            set { SetValue(ChipContentTemplateProperty, value); }
        }
        public bool ChipRoundedIcon {
            get { return (bool)GetValue(ChipRoundedIconProperty); }
            set { SetValue(ChipRoundedIconProperty, value); }
        }
        public Size ChipIconSize {
            get { return (Size)GetValue(ChipIconSizeProperty); }
            set { SetValue(ChipIconSizeProperty, value); }
        }
        public Thickness Padding {
            get { return (Thickness)GetValue(PaddingProperty); }
            set { SetValue(PaddingProperty, value); }
        }
        public bool IsScrollBarVisible {
            get { return (bool)GetValue(IsScrollBarVisibleProperty); }
            set { SetValue(IsScrollBarVisibleProperty, value); }
        }
        public Thickness ChipPadding {
            get { return (Thickness)GetValue(ChipPaddingProperty); }
            set { SetValue(ChipPaddingProperty, value); }
        }
        public double ChipIconIndent {
            get { return (double)GetValue(ChipIconIndentProperty); }
            set { SetValue(ChipIconIndentProperty, value); }
        }
        public double HorizontalSpacing {
            get { return (double)GetValue(HorizontalSpacingProperty); }
            set { SetValue(HorizontalSpacingProperty, value); }
        }
        public double VerticalSpacing {
            get { return (double)GetValue(VerticalSpacingProperty); }
            set { SetValue(VerticalSpacingProperty, value); }
        }
        /// <summary>
        /// Setting this puts the group in data mode. OnItemsSourceChanging and ValidateChipsChanges
        /// enforce the rules that come with it.
        /// </summary>
        public IEnumerable ItemsSource {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }
        /// <summary>
        /// Names a property that is read by reflection from each item. When it is null, empty or
        /// missing on the item, the text falls back to the item's ToString().
        /// </summary>
        public string DisplayMember {
            get { return (string)GetValue(DisplayMemberProperty); }
            set { SetValue(DisplayMemberProperty, value); }
        }
        public string IconMember {
            get { return (string)GetValue(IconMemberProperty); }
            set { SetValue(IconMemberProperty, value); }
        }
        public bool IsMultiline {
            get { return (bool)GetValue(IsMultilineProperty); }
            set { SetValue(IsMultilineProperty, value); }
        }
        public ICommand ChipTapCommand {
            get { return (ICommand)GetValue(ChipTapCommandProperty); }
            set { SetValue(ChipTapCommandProperty, value); }
        }
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public object ChipTapCommandParameter {
            get { return GetValue(ChipTapCommandParameterProperty); }
            set { SetValue(ChipTapCommandParameterProperty, value); }
        }
        public ICommand ChipDoubleTapCommand {
            get { return (ICommand)GetValue(ChipDoubleTapCommandProperty); }
            set { SetValue(ChipDoubleTapCommandProperty, value); }
        }
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public object ChipDoubleTapCommandParameter {
            get { return GetValue(ChipDoubleTapCommandParameterProperty); }
            set { SetValue(ChipDoubleTapCommandParameterProperty, value); }
        }
        public ICommand ChipLongPressCommand {
            get { return (ICommand)GetValue(ChipLongPressCommandProperty); }
            set { SetValue(ChipLongPressCommandProperty, value); }
        }
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public object ChipLongPressCommandParameter {
            get { return GetValue(ChipLongPressCommandParameterProperty); }
            set { SetValue(ChipLongPressCommandParameterProperty, value); }
        }
        public ICommand ChipRemoveIconClickedCommand {
            get { return (ICommand)GetValue(ChipRemoveIconClickedCommandProperty); }
            set { SetValue(ChipRemoveIconClickedCommandProperty, value); }
        }
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public object ChipRemoveIconClickedCommandParameter {
            get { return GetValue(ChipRemoveIconClickedCommandParameterProperty); }
            set { SetValue(ChipRemoveIconClickedCommandParameterProperty, value); }
        }
        /// <summary>
        /// Forwards changes of the chips collection to hot reload support. It is subscribed to
        /// chips in the constructor and released in Dispose.
        /// </summary>
        readonly HotReloadHelper hotReloadHelper;
        /// <summary>
        /// Guards the chip edits driven by ItemsSource. RefreshData, ResetData and the wrapper
        /// handler run their edits inside DoLockedAction, while ValidateChipsChanges checks only
        /// through DoIfNotLocked. This pairing keeps those edits from being rejected as direct
        /// Chips changes.
        /// </summary>
        readonly Locker changesLocker;
        /// <summary>
        /// Holds the current ItemsSource, set in OnItemsSourceChanged, and raises
        /// CollectionChanged. CollectionWrapperCollectionChangedEventHandler turns each of those
        /// events into a chip edit. The field is protected, so subclasses can reach it.
        /// </summary>
        protected CollectionWrapper itemsSourceCollectionWrapper;
        /// <summary>
        /// The single store of chips. Chips, GetVisualChildren and every Update method read it, and
        /// its CollectionChanged event drives validation, InitChip and ApplyChipProperties.
        /// </summary>
        internal ChipsCollection chips;
        /// <summary>
        /// Creates all bindable properties in one place. Only ItemsSource, DisplayMember,
        /// IconMember and ChipContentTemplate get change callbacks here; the other chip properties
        /// are pushed to chips from OnPropertyChanged.
        /// </summary>
        static ChipGroup() {
            builder = BindableRegistrar.New<ChipGroup>();
            ChipBorderThicknessProperty = builder.Create(it => it.ChipBorderThickness).WithDefaultValue(1.0).AsProperty();
            ChipCornerRadiusProperty = builder.Create(it => it.ChipCornerRadius).WithDefaultValue(DXCornerRadius.NullCornerRadius).AsProperty();
            ChipCheckIconProperty = builder.Create(it => it.ChipCheckIcon).WithDefaultValue(null).AsProperty();
            ChipRemoveIconProperty = builder.Create(it => it.ChipRemoveIcon).WithDefaultValue(null).AsProperty();
            ChipPaddingProperty = builder.Create(it => it.ChipPadding).WithDefaultValue(DXThickness.NullThickness).AsProperty();
            ChipIconIndentProperty = builder.Create(it => it.ChipIconIndent).WithDefaultValue(0.0).AsProperty();
            HorizontalSpacingProperty = builder.Create(it => it.HorizontalSpacing).WithDefaultValue(0.0).AsProperty();
            VerticalSpacingProperty = builder.Create(it => it.VerticalSpacing).WithDefaultValue(0.0).AsProperty();
            BoxModeProperty = builder.Create(it => it.BoxMode).WithDefaultValue(BoxMode.Outlined).AsProperty();
            ChipBackgroundColorProperty = builder.Create(it => it.ChipBackgroundColor).WithDefaultValue(DXColor.Default).AsProperty();
            ChipTextColorProperty = builder.Create(it => it.ChipTextColor).WithDefaultValue(DXColor.Default).AsProperty();
            ChipBorderColorProperty = builder.Create(it => it.ChipBorderColor).WithDefaultValue(DXColor.Default).AsProperty();
            ChipIconColorProperty = builder.Create(it => it.ChipIconColor).WithDefaultValue(DXColor.Default).AsProperty();
            ChipCheckIconColorProperty = builder.Create(it => it.ChipCheckIconColor).WithDefaultValue(DXColor.Default).AsProperty();
            ChipRemoveIconColorProperty = builder.Create(it => it.ChipRemoveIconColor).WithDefaultValue(DXColor.Default).AsProperty();
            ChipDisabledBackgroundColorProperty = builder.Create(it => it.ChipDisabledBackgroundColor).WithDefaultValue(DXColor.Default).AsProperty();
            ChipDisabledTextColorProperty = builder.Create(it => it.ChipDisabledTextColor).WithDefaultValue(DXColor.Default).AsProperty();
            ChipDisabledBorderColorProperty = builder.Create(it => it.ChipDisabledBorderColor).WithDefaultValue(DXColor.Default).AsProperty();
            ChipDisabledIconColorProperty = builder.Create(it => it.ChipDisabledIconColor).WithDefaultValue(DXColor.Default).AsProperty();
            ChipDisabledCheckIconColorProperty = builder.Create(it => it.ChipDisabledCheckIconColor).WithDefaultValue(DXColor.Default).AsProperty();
            ChipDisabledRemoveIconColorProperty = builder.Create(it => it.ChipDisabledRemoveIconColor).WithDefaultValue(DXColor.Default).AsProperty();
            ChipPressedBackgroundColorProperty = builder.Create(it => it.ChipPressedBackgroundColor).WithDefaultValue(DXColor.Default).AsProperty();
            ChipPressedTextColorProperty = builder.Create(it => it.ChipPressedTextColor).WithDefaultValue(DXColor.Default).AsProperty();
            ChipPressedBorderColorProperty = builder.Create(it => it.ChipPressedBorderColor).WithDefaultValue(DXColor.Default).AsProperty();
            ChipPressedIconColorProperty = builder.Create(it => it.ChipPressedIconColor).WithDefaultValue(DXColor.Default).AsProperty();
            ChipPressedCheckIconColorProperty = builder.Create(it => it.ChipPressedCheckIconColor).WithDefaultValue(DXColor.Default).AsProperty();
            ChipPressedRemoveIconColorProperty = builder.Create(it => it.ChipPressedRemoveIconColor).WithDefaultValue(DXColor.Default).AsProperty();
            ChipFontFamilyProperty = builder.Create(it => it.ChipFontFamily).WithDefaultValue(null).AsProperty();
            // The raw default is Double.MinValue. Chips never receive this value directly, because
            // both ApplyChipProperties and UpdateChipFont pass ActualAppearance.ChipFontSize.
            ChipFontSizeProperty = builder.Create(it => it.ChipFontSize).WithDefaultValue(Double.MinValue).AsProperty();
            ChipFontAttributesProperty = builder.Create(it => it.ChipFontAttributes).WithDefaultValue(FontAttributes.None).AsProperty();
            ChipUseRippleEffectProperty = builder.Create(it => it.ChipUseRippleEffect).WithDefaultValue(true).AsProperty();
            ChipIsIconVisibleProperty = builder.Create(it => it.ChipIsIconVisible).WithDefaultValue(false).AsProperty();
            ChipIsRemoveIconVisibleProperty = builder.Create(it => it.ChipIsRemoveIconVisible).WithDefaultValue(false).AsProperty();
            ChipRoundedIconProperty = builder.Create(it => it.ChipRoundedIcon).WithDefaultValue(true).AsProperty();
            ChipIconSizeProperty = builder.Create(it => it.ChipIconSize).AsProperty();
            PaddingProperty = builder.Create(it => it.Padding).WithDefaultValue(new Thickness(0.0)).AsProperty();
            IsScrollBarVisibleProperty = builder.Create(it => it.IsScrollBarVisible).WithDefaultValue(false).AsProperty();
            // The WhenChanging callback is where a switch from a filled Chips list to ItemsSource
            // is refused (OnItemsSourceChanging). WhenChanged then passes only the new value on to
            // the wrapper.
            ItemsSourceProperty = builder.Create(it => it.ItemsSource).WithDefaultValue(null)
                .WhenChanging(e => e.OnItemsSourceChanging()).WhenChanged((e, _, n) => e.OnItemsSourceChanged(n)).AsProperty();
            DisplayMemberProperty = builder.Create(it => it.DisplayMember).WithDefaultValue(null).WhenChanged(e => e.UpdateDisplayMember()).AsProperty();
            IconMemberProperty = builder.Create(it => it.IconMember).WithDefaultValue(null).WhenChanged(e => e.UpdateIconMember()).AsProperty();
            ChipContentTemplateProperty = builder.Create(it => it.ChipContentTemplate).WithDefaultValue(null).WhenChanged(e => e.UpdateChipContentTemplate()).AsProperty();
            IsMultilineProperty = builder.Create(it => it.IsMultiline).WithDefaultValue(true).AsProperty();
            ChipTapCommandProperty = builder.Create(it => it.ChipTapCommand).WithDefaultValue(null).AsProperty();
            ChipTapCommandParameterProperty = builder.Create(it => it.ChipTapCommandParameter).WithDefaultValue(null).AsProperty();
            ChipDoubleTapCommandProperty = builder.Create(it => it.ChipDoubleTapCommand).WithDefaultValue(null).AsProperty();
            ChipDoubleTapCommandParameterProperty = builder.Create(it => it.ChipDoubleTapCommandParameter).WithDefaultValue(null).AsProperty();
            ChipLongPressCommandProperty = builder.Create(it => it.ChipLongPressCommand).WithDefaultValue(null).AsProperty();
            ChipLongPressCommandParameterProperty = builder.Create(it => it.ChipLongPressCommandParameter).WithDefaultValue(null).AsProperty();
            ChipRemoveIconClickedCommandProperty = builder.Create(it => it.ChipRemoveIconClickedCommand).WithDefaultValue(null).AsProperty();
            ChipRemoveIconClickedCommandParameterProperty = builder.Create(it => it.ChipRemoveIconClickedCommandParameter).WithDefaultValue(null).AsProperty();
            // Called once when the type is first used, after every property above has been
            // created.
            EditorsHandlersRegistrar.Init();
        }
        /// <summary>
        /// Copies a group value to a chip only when the chip has no value of its own for that
        /// property. For example, a chip with BackgroundColor set in XAML keeps it when added,
        /// while a chip without one takes ActualAppearance.ChipBackgroundColor. This runs only when
        /// a chip is added or replaced; the Update methods below assign their values
        /// unconditionally.
        /// </summary>
        protected static void ApplyActualPropertyValue(Chip chip, BindableProperty chipProperty, object groupPropertyValue) {
            if(!chip.IsSet(chipProperty)) {
                chip.SetValue(chipProperty, groupPropertyValue);
            }
        }
        /// <summary>
        /// If the command is null or CanExecute returns false, nothing runs and no exception is
        /// raised.
        /// </summary>
        protected static void ExecuteCommand(ICommand command, object parameter) {
            if(command != null && command.CanExecute(parameter)) {
                command.Execute(parameter);
            }
        }
        /// <summary>
        /// Always throws. Callers pass the name of the property that currently owns the chips,
        /// either ItemsSource or Chips.
        /// </summary>
        static void ThrowInvalidOperationException(string usedProperty) {
            throw new InvalidOperationException($"Operation is not valid while {usedProperty} is in use. Access and modify elements with {usedProperty} instead.");
        }
        /// <summary>
        /// ActualAppearance is created first, then the wrapper and the chips collection along with
        /// their handlers. chips stays null until it is assigned here, which is why ApplyToChips
        /// accepts null.
        /// </summary>
        public ChipGroup() {
            ActualAppearance = CreateActualAppearance();
            itemsSourceCollectionWrapper = new CollectionWrapper();
            itemsSourceCollectionWrapper.CollectionChanged += CollectionWrapperCollectionChangedEventHandler;
            chips = new ChipsCollection();
            changesLocker = new Locker();
            hotReloadHelper = new HotReloadHelper(this);
            chips.CollectionChanged += OnChipsChanged;
            hotReloadHelper.SubscribeChildren(chips);
        }
        /// <summary>
        /// Exposes the live collection itself, so callers can add and remove chips. While
        /// ItemsSource is set, such edits throw from ValidateChipsChanges.
        /// </summary>
        public IList<Chip> Chips => chips;
        /// <summary>
        /// The group's appearance as resolved by ChipGroupActualAppearance. Most values pushed to
        /// chips are read from here rather than from the raw properties.
        /// </summary>
        public ChipGroupActualAppearance ActualAppearance { get; }
        /// <summary>
        /// Override this to supply a derived appearance. It is called from the constructor before
        /// any of the fields below are assigned, so an override must not depend on chips or the
        /// wrapper.
        /// </summary>
        protected virtual ChipGroupActualAppearance CreateActualAppearance() {
            return new ChipGroupActualAppearance(this);
        }
        /// <summary>
        /// Maps each ItemsSource change to a small chip edit. Adding one item inserts one chip,
        /// Remove deletes the chip at OldStartingIndex, Replace updates text and icon, Move moves
        /// one chip, and Reset rebuilds everything. Remove indexes chips directly by the item's old
        /// position, so it relies on chips being in the same order as the items.
        /// </summary>
        void CollectionWrapperCollectionChangedEventHandler(object sender, NotifyCollectionChangedEventArgs e) {
            changesLocker.DoLockedAction(() => {
                switch(e.Action) {
                    case NotifyCollectionChangedAction.Add:
                        AddChip(e.NewItems, e.NewStartingIndex);
                        break;
                    case NotifyCollectionChangedAction.Remove:
                        DeleteChip(chips[e.OldStartingIndex]);
                        break;
                    case NotifyCollectionChangedAction.Replace:
                        UpdateChip(e.NewItems);
                        break;
                    case NotifyCollectionChangedAction.Move:
                        MoveChip(e.OldStartingIndex, e.NewStartingIndex);
                        break;
                    case NotifyCollectionChangedAction.Reset:
                        ResetData();
                        break;
                }
            });
        }
        /// <summary>
        /// Brings chips in line with ItemsSource by position, reusing any chip whose BindingContext
        /// equals the item. For example, with items [A, B] and chips [A, B, C], A and B only get
        /// their text and icon refreshed, index ends at 2, and the final loop deletes C. The method
        /// does nothing until ItemsSource has been set at least once, and a null ItemsSource clears
        /// all chips.
        /// </summary>
        public void RefreshData() {
            if(!this.IsSet(ItemsSourceProperty)) return;
            changesLocker.DoLockedAction(() => {
                if(ItemsSource == null) {
                    ClearChips();
                    return;
                }
                // index counts the items seen so far. After the loop it equals the number of
                // items, and any chip at that position or beyond has no item.
                int index = 0;
                foreach(object item in ItemsSource) {
                    if(index < chips.Count) {
                        // Matching uses object.Equals against the chip's BindingContext, so an
                        // item with value equality matches a chip built from an equal copy.
                        if (!object.Equals(item, chips[index]?.BindingContext)) {
                            int foundChipIndex;
                            // A chip for this item exists elsewhere. chips.Move(index,
                            // foundChipIndex) is issued, and the chip now at index takes its text
                            // and icon from this item. Each Move on chips also reaches
                            // OnChipsChanged, which calls RefreshData again.
                            if(TryGetChipIndexByItem(item, out foundChipIndex)) {
                                chips.Move(index, foundChipIndex);
                                UpdateChipDataProperties(item, chips[index]);
                            } else {
                                // No chip exists for this item. One is built and appended, then
                                // chips.Move(index, chips.Count - 1) is issued with the appended
                                // chip's position as the second argument.
                                GenerateAndAddChip(item);
                                chips.Move(index, chips.Count - 1);
                            }
                        } else {
                            UpdateChipDataProperties(item, chips[index]);
                        }
                    } else {
                        // More items than chips, so each remaining item gets a new chip appended
                        // in order.
                        GenerateAndAddChip(item);
                    }
                    index++;
                }
                // Walks backward, so each deletion leaves the indexes still to be visited
                // unchanged.
                for(int i = chips.Count - 1; i >= index; i--) {
                    DeleteChip(chips[i]);
                }
            });
        }
        /// <summary>
        /// A linear search by object.Equals on BindingContext that returns the first matching chip.
        /// A null item matches a chip whose BindingContext is null; with no match the result is
        /// null.
        /// </summary>
        public Chip GetChipByItem(object item) {
            int index;
            if(TryGetChipIndexByItem(item, out index)) {
                return chips[index];
            }
            return null;
        }
        /// <summary>
        /// A chip that is not in this group gives index -1, which SelectChipAtIndex ignores.
        /// </summary>
        public void SelectChip(Chip chip) {
            SelectChipAtIndex(chips.IndexOf(chip));
        }
        /// <summary>
        /// An out-of-range index is ignored rather than thrown on. This method only sets IsSelected
        /// to true on one chip and does not touch the others.
        /// </summary>
        public void SelectChipAtIndex(int index) {
            if(index < 0 || index >= chips.Count) return;
            chips[index].IsSelected = true;
        }
        /// <summary>
        /// The wrapper handler is detached before the wrapper drops its collection, so nothing the
        /// wrapper raises at that point reaches the chip logic. Each chip is uninitialised by hand,
        /// and OnChipsChanged is removed before chips.Clear. As a result, clearing neither runs
        /// ValidateChipsChanges nor raises ChipsCollectionChanged.
        /// </summary>
        public void Dispose() {
            itemsSourceCollectionWrapper.CollectionChanged -= CollectionWrapperCollectionChangedEventHandler;
            itemsSourceCollectionWrapper.Collection = null;
            foreach(var chip in chips) {
                UninitChip(chip);
            }
            chips.CollectionChanged -= OnChipsChanged;
            hotReloadHelper.UnsubscribeChildren(chips);
            chips.Clear();
        }
        /// <summary>
        /// Clears all chips and rebuilds them from ItemsSource. Because every chip is recreated,
        /// ChipGeneration is raised again for each item.
        /// </summary>
        protected void ResetData() {
            changesLocker.DoLockedAction(() => {
                ClearChips();
                RefreshData();
            });
        }
        /// <summary>
        /// Replacing one item updates the chip whose BindingContext equals the new item. The search
        /// uses the new item, so replacing A with a different object B finds no chip and falls back
        /// to a full RefreshData. Any multi-item replace falls back the same way.
        /// </summary>
        protected virtual void UpdateChip(IList newItems) {
            int index;
            if(newItems.Count == 1 && TryGetChipIndexByItem(newItems[0], out index)) {
                UpdateChipDataProperties(newItems[0], chips[index]);
            } else {
                RefreshData();
            }
        }
        /// <summary>
        /// BindingContext is set before UpdateChipDataProperties so the chip is tied to its item
        /// from the start. ChipPadding is copied only when it is set on the group; otherwise
        /// ApplyChipProperties later supplies ActualAppearance.ChipPadding.
        /// </summary>
        protected virtual Chip GenerateChipFromData(object item) {
            var chip = new Chip() { BindingContext = item };
            if(this.IsSet(ChipPaddingProperty)) {
                chip.Padding = ChipPadding;
            }
            UpdateChipDataProperties(item, chip);
            return chip;
        }
        /// <summary>
        /// Text comes from the DisplayMember property read by reflection, else from
        /// item.ToString(), else an empty string for a null item. The value is taken with "as
        /// string", so a non-string member value such as an int gives a null Text. Icon is the
        /// IconMember value only when it is an ImageSource; otherwise it is null.
        /// </summary>
        protected virtual void UpdateChipDataProperties(object item, Chip chip) {
            object displayMemberValue;
            if(string.IsNullOrEmpty(DisplayMember) || !ReflectionUtils.TryGetPropertyValue(item, DisplayMember, out displayMemberValue)) {
                displayMemberValue = item?.ToString() ?? "";
            }
            object iconMemberValue;
            if(string.IsNullOrEmpty(IconMember) || !ReflectionUtils.TryGetPropertyValue(item, IconMember, out iconMemberValue)) {
                iconMemberValue = null;
            }
            chip.Text = displayMemberValue as string;
            chip.Icon = iconMemberValue as ImageSource;
        }
        /// <summary>
        /// Stops at the first chip whose BindingContext equals itemToFind, then reads that chip's
        /// position with IndexOf. index is -1 when no chip matches.
        /// </summary>
        protected bool TryGetChipIndexByItem(object itemToFind, out int index) {
            foreach(var chip in chips) {
                if(object.Equals(itemToFind, chip.BindingContext)) {
                    index = chips.IndexOf(chip);
                    return true;
                }
            }
            index = -1;
            return false;
        }
        /// <summary>
        /// Pushes each group-level chip property to all chips before base raises PropertyChanged,
        /// so listeners see the chips already updated. ChipFontFamily, ChipFontSize and
        /// ChipFontAttributes share one handler. Properties not listed here, such as the spacings,
        /// Padding, IsMultiline, IsScrollBarVisible and the data properties, are not pushed to
        /// chips by this method.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null) {
            switch(propertyName) {
                case nameof(ChipBackgroundColor):
                    UpdateChipBackgroundColor();
                    break;
                case nameof(IsEnabled):
                    UpdateIsEnabled();
                    break;
                case nameof(ChipTextColor):
                    UpdateChipTextColor();
                    break;
                case nameof(ChipBorderColor):
                    UpdateChipBorderColor();
                    break;
                case nameof(ChipIconColor):
                    UpdateChipIconColor();
                    break;
                case nameof(ChipCheckIconColor):
                    UpdateChipCheckIconColor();
                    break;
                case nameof(ChipRemoveIconColor):
                    UpdateChipRemoveIconColor();
                    break;
                case nameof(ChipDisabledBackgroundColor):
                    UpdateChipDisabledBackgroundColor();
                    break;
                case nameof(ChipDisabledTextColor):
                    UpdateChipDisabledTextColor();
                    break;
                case nameof(ChipDisabledBorderColor):
                    UpdateChipDisabledBorderColor();
                    break;
                case nameof(ChipDisabledIconColor):
                    UpdateChipDisabledIconColor();
                    break;
                case nameof(ChipDisabledCheckIconColor):
                    UpdateChipDisabledCheckIconColor();
                    break;
                case nameof(ChipDisabledRemoveIconColor):
                    UpdateChipDisabledRemoveIconColor();
                    break;
                case nameof(ChipPressedBackgroundColor):
                    UpdateChipPressedBackgroundColor();
                    break;
                case nameof(ChipPressedTextColor):
                    UpdateChipPressedTextColor();
                    break;
                case nameof(ChipPressedBorderColor):
                    UpdateChipPressedBorderColor();
                    break;
                case nameof(ChipPressedIconColor):
                    UpdateChipPressedIconColor();
                    break;
                case nameof(ChipPressedCheckIconColor):
                    UpdateChipPressedCheckIconColor();
                    break;
                case nameof(ChipPressedRemoveIconColor):
                    UpdateChipPressedRemoveIconColor();
                    break;
                case nameof(ChipIconIndent):
                    UpdateChipIconIndent();
                    break;
                case nameof(ChipRoundedIcon):
                    UpdateChipRoundedIcon();
                    break;
                case nameof(ChipIconSize):
                    UpdateChipIconSize();
                    break;
                case nameof(BoxMode):
                    UpdateBoxMode();
                    break;
                case nameof(ChipFontFamily):
                case nameof(ChipFontSize):
                case nameof(ChipFontAttributes):
                    UpdateChipFont();
                    break;
                case nameof(ChipBorderThickness):
                    UpdateChipBorderThickness();
                    break;
                case nameof(ChipCornerRadius):
                    UpdateChipCornerRadius();
                    break;
                case nameof(ChipUseRippleEffect):
                    UpdateChipUseRippleEffect();
                    break;
                case nameof(ChipIsIconVisible):
                    UpdateChipIconVisibility();
                    break;
                case nameof(ChipIsRemoveIconVisible):
                    UpdateChipRemoveIconVisibility();
                    break;
                case nameof(ChipPadding):
                    UpdateChipPadding();
                    break;
                case nameof(ChipCheckIcon):
                    UpdateChipCheckIcon();
                    break;
                case nameof(ChipRemoveIcon):
                    UpdateChipRemoveIcon();
                    break;
            }
            base.OnPropertyChanged(propertyName);
        }
        /// <summary>
        /// Unlike ApplyChipProperties, this sets IsEnabled on every chip, even one that set its own
        /// value.
        /// </summary>
        protected virtual void UpdateIsEnabled() {
            ApplyToChips(chip => {
                chip.IsEnabled = IsEnabled;
            });
        }
        /// <summary>
        /// chips can still be null if a property changes before the constructor assigns it. Null
        /// entries in the collection are skipped as well.
        /// </summary>
        protected void ApplyToChips(Action<Chip> action) {
            if(chips == null) return;
            foreach(var chip in chips) {
                if(chip != null)
                    action.Invoke(chip);
            }
        }
        /// <summary>
        /// Called from OnChipsChanged for each chip that is added or put in by a Replace. Most
        /// values come from ActualAppearance, but check icon, remove icon, rounded icon, content
        /// template and IsEnabled come straight from the group's own properties. Every value goes
        /// through ApplyActualPropertyValue, so properties the chip set itself are kept.
        /// </summary>
        protected virtual void ApplyChipProperties(Chip chip) {
            ApplyActualPropertyValue(chip, Chip.BorderThicknessProperty, ActualAppearance.ChipBorderThickness);
            ApplyActualPropertyValue(chip, Chip.CornerRadiusProperty, ActualAppearance.ChipCornerRadius);
            ApplyActualPropertyValue(chip, Chip.CheckIconProperty, ChipCheckIcon);
            ApplyActualPropertyValue(chip, Chip.RemoveIconProperty, ChipRemoveIcon);
            ApplyActualPropertyValue(chip, Chip.BackgroundColorProperty, ActualAppearance.ChipBackgroundColor);
            ApplyActualPropertyValue(chip, Chip.TextColorProperty, ActualAppearance.ChipTextColor);
            ApplyActualPropertyValue(chip, Chip.BorderColorProperty, ActualAppearance.ChipBorderColor);
            ApplyActualPropertyValue(chip, Chip.IconColorProperty, ActualAppearance.ChipIconColor);
            ApplyActualPropertyValue(chip, Chip.CheckIconColorProperty, ActualAppearance.ChipCheckIconColor);
            ApplyActualPropertyValue(chip, Chip.RemoveIconColorProperty, ActualAppearance.ChipRemoveIconColor);
            ApplyActualPropertyValue(chip, Chip.DisabledBackgroundColorProperty, ActualAppearance.ChipDisabledBackgroundColor);
            ApplyActualPropertyValue(chip, Chip.DisabledTextColorProperty, ActualAppearance.ChipDisabledTextColor);
            ApplyActualPropertyValue(chip, Chip.DisabledBorderColorProperty, ActualAppearance.ChipDisabledBorderColor);
            ApplyActualPropertyValue(chip, Chip.DisabledIconColorProperty, ActualAppearance.ChipDisabledIconColor);
            ApplyActualPropertyValue(chip, Chip.DisabledCheckIconColorProperty, ActualAppearance.ChipDisabledCheckIconColor);
            ApplyActualPropertyValue(chip, Chip.DisabledRemoveIconColorProperty, ActualAppearance.ChipDisabledRemoveIconColor);
            ApplyActualPropertyValue(chip, Chip.PressedBackgroundColorProperty, ActualAppearance.ChipPressedBackgroundColor);
            ApplyActualPropertyValue(chip, Chip.PressedTextColorProperty, ActualAppearance.ChipPressedTextColor);
            ApplyActualPropertyValue(chip, Chip.PressedBorderColorProperty, ActualAppearance.ChipPressedBorderColor);
            ApplyActualPropertyValue(chip, Chip.PressedIconColorProperty, ActualAppearance.ChipPressedIconColor);
            ApplyActualPropertyValue(chip, Chip.PressedCheckIconColorProperty, ActualAppearance.ChipPressedCheckIconColor);
            ApplyActualPropertyValue(chip, Chip.PressedRemoveIconColorProperty, ActualAppearance.ChipPressedRemoveIconColor);
            ApplyActualPropertyValue(chip, Chip.FontFamilyProperty, ActualAppearance.ChipFontFamily);
            ApplyActualPropertyValue(chip, Chip.FontSizeProperty, ActualAppearance.ChipFontSize);
            ApplyActualPropertyValue(chip, Chip.FontAttributesProperty, ActualAppearance.ChipFontAttributes);
            ApplyActualPropertyValue(chip, Chip.UseRippleEffectProperty, ActualAppearance.ChipUseRippleEffect);
            ApplyActualPropertyValue(chip, Chip.IconIndentProperty, ActualAppearance.ChipIconIndent);
            ApplyActualPropertyValue(chip, Chip.IsIconVisibleProperty, ActualAppearance.ChipIsIconVisible);
            ApplyActualPropertyValue(chip, Chip.IsRemoveIconVisibleProperty, ActualAppearance.ChipIsRemoveIconVisible);
            ApplyActualPropertyValue(chip, Chip.RoundedIconProperty, ChipRoundedIcon);
            ApplyActualPropertyValue(chip, Chip.IconSizeProperty, ActualAppearance.ChipIconSize);
            ApplyActualPropertyValue(chip, Chip.PaddingProperty, ActualAppearance.ChipPadding);
            ApplyActualPropertyValue(chip, Chip.ContentTemplateProperty, ChipContentTemplate);
            ApplyActualPropertyValue(chip, Chip.IsEnabledProperty, IsEnabled);
        }
        /// <summary>
        /// Paired with UnsubscribeFromChipEvents, and an override must keep the two in step.
        /// InitChip and UninitChip call them for each chip entering and leaving chips.
        /// </summary>
        protected virtual void SubscribeOnChipEvents(Chip chip) {
            chip.Tap += OnChipTap;
            chip.DoubleTap += OnChipDoubleTap;
            chip.LongPress += OnChipLongPress;
            chip.RemoveIconClicked += OnChipRemoveIconClicked;
            chip.BindingContextChanged += OnChipBindingContextChanged;
        }
        protected virtual void UnsubscribeFromChipEvents(Chip chip) {
            chip.Tap -= OnChipTap;
            chip.DoubleTap -= OnChipDoubleTap;
            chip.LongPress -= OnChipLongPress;
            chip.RemoveIconClicked -= OnChipRemoveIconClicked;
            chip.BindingContextChanged -= OnChipBindingContextChanged;
        }
        /// <summary>
        /// Only the wrapper learns of the new source here. The chips then change through the
        /// CollectionChanged events the wrapper raises.
        /// </summary>
        protected virtual void OnItemsSourceChanged(IEnumerable newSource) {
            itemsSourceCollectionWrapper.Collection = newSource;
        }
        /// <summary>
        /// If ItemsSource is an IList, removes the item at the chip's position, which assumes chips
        /// and items share the same order. A notifying source is then left to report the removal
        /// through the wrapper, and a non-notifying one is re-read with RefreshData. With no
        /// ItemsSource, the chip itself is deleted. A source that neither is an IList nor notifies
        /// keeps its item, so RefreshData leaves the chip in place.
        /// </summary>
        protected virtual void OnChipRemoveIconTapEventHandler(object sender, EventArgs e) {
            var chip = sender as Chip;
            DeleteItem(chips.IndexOf(chip));
            if(ItemsSource != null) {
				if (!IsItemsSourceSupportsNotification())
					RefreshData();
            } else {
                DeleteChip(chip);
            }
        }
        /// <summary>
        /// Sources implementing either interface are treated as reporting their own changes, so a
        /// removal does not force a RefreshData.
        /// </summary>
        protected bool IsItemsSourceSupportsNotification() {
            return ItemsSource is IBindingList || ItemsSource is INotifyCollectionChanged;
        }
        /// <summary>
        /// The item is read before the removal. The removal handler runs first, then the event, and
        /// finally the command, which gets that item or the explicit parameter.
        /// </summary>
        protected void OnChipRemoveIconClicked(object sender, EventArgs e) {
            object item = ((Chip)sender).BindingContext;

            OnChipRemoveIconTapEventHandler(sender, e);
            ChipRemoveIconClicked?.Invoke(this, new ChipEventArgs(item, (Chip)sender));
            ExecuteCommand(ChipRemoveIconClickedCommand, GetActualCommandParameter(item, ChipRemoveIconClickedCommandParameterProperty));
        }
        /// <summary>
        /// The gesture handlers below share one pattern: the event is raised first, then the
        /// command runs. The command's parameter is the chip's BindingContext unless the matching
        /// ...CommandParameter property has been set.
        /// </summary>
        protected virtual void OnChipLongPress(object sender, EventArgs e) {
            object item = ((Chip)sender).BindingContext;

            ChipLongPress?.Invoke(this, new ChipEventArgs(item, (Chip)sender));
            ExecuteCommand(ChipLongPressCommand, GetActualCommandParameter(item, ChipLongPressCommandParameterProperty));
        }
        protected virtual void OnChipDoubleTap(object sender, EventArgs e) {
            object item = ((Chip)sender).BindingContext;

            ChipDoubleTap?.Invoke(this, new ChipEventArgs(item, (Chip)sender));
            ExecuteCommand(ChipDoubleTapCommand, GetActualCommandParameter(item, ChipDoubleTapCommandParameterProperty));
        }
        protected virtual void OnChipTap(object sender, EventArgs e) {
            object item = ((Chip)sender).BindingContext;

            ChipTap?.Invoke(this, new ChipEventArgs(item, (Chip)sender));
            ExecuteCommand(ChipTapCommand, GetActualCommandParameter(item, ChipTapCommandParameterProperty));
        }
        /// <summary>
        /// Every change first goes to hot reload and then to ValidateChipsChanges, which throws for
        /// direct edits while ItemsSource is set. Add and Replace prepare only the chip at
        /// NewStartingIndex, and Remove uninitialises only the first old item, so single-item
        /// notifications are assumed. Move re-syncs with RefreshData, which returns at once when
        /// ItemsSource was never set.
        /// </summary>
        protected virtual void OnChipsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e) {
            hotReloadHelper.OnChildrenCollectionChanged(sender, e);
            ValidateChipsChanges();
            switch(e.Action) {
                case NotifyCollectionChangedAction.Add:
                    InitChip(chips[e.NewStartingIndex]);
                    ApplyChipProperties(chips[e.NewStartingIndex]);
                    ChipsCollectionChanged?.Invoke(this, EventArgs.Empty);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    UninitChip(e.OldItems?[0] as Chip);
                    ChipsCollectionChanged?.Invoke(this, EventArgs.Empty);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    UninitChip(e.OldItems?[0] as Chip);
                    InitChip(chips[e.NewStartingIndex]);
                    ApplyChipProperties(chips[e.NewStartingIndex]);
                    ChipsCollectionChanged?.Invoke(this, EventArgs.Empty);
                    break;
                case NotifyCollectionChangedAction.Reset:
                    ChipsCollectionChanged?.Invoke(this, EventArgs.Empty);
                    break;
                case NotifyCollectionChangedAction.Move:
                    RefreshData();
                    break;
            }
        }
        /// <summary>
        /// Re-pushes all eighteen colour properties from ActualAppearance. It is used when BoxMode
        /// or the appearance changes.
        /// </summary>
        protected virtual void UpdateAllColors() {
            UpdateChipBackgroundColor();
            UpdateChipTextColor();
            UpdateChipBorderColor();
            UpdateChipIconColor();
            UpdateChipCheckIconColor();
            UpdateChipRemoveIconColor();
            UpdateChipDisabledBackgroundColor();
            UpdateChipDisabledTextColor();
            UpdateChipDisabledBorderColor();
            UpdateChipDisabledIconColor();
            UpdateChipDisabledCheckIconColor();
            UpdateChipDisabledRemoveIconColor();
            UpdateChipPressedBackgroundColor();
            UpdateChipPressedTextColor();
            UpdateChipPressedBorderColor();
            UpdateChipPressedIconColor();
            UpdateChipPressedCheckIconColor();
            UpdateChipPressedRemoveIconColor();
        }
        /// <summary>
        /// Called in OnChipsChanged before ApplyChipProperties, so the chip already has its parent
        /// and event subscriptions when group values are copied to it.
        /// </summary>
        void InitChip(Chip chip) {
            chip.Parent = this;
            SubscribeOnChipEvents(chip);
        }
        /// <summary>
        /// Accepts null because OnChipsChanged passes "OldItems?[0] as Chip", which can be null.
        /// </summary>
        void UninitChip(Chip chip) {
            if(chip == null) return;
            chip.Parent = null;
            UnsubscribeFromChipEvents(chip);
        }
        /// <summary>
        /// A single added item gets its chip inserted at the reported index, and an index of -1
        /// makes GenerateAndAddChip append it instead. Multi-item adds fall back to RefreshData.
        /// </summary>
        void AddChip(IList newItems, int index) {
            if(newItems.Count == 1) {
                GenerateAndAddChip(newItems[0], index);
            } else {
                RefreshData();
            }
        }
        void ClearChips() {
            chips.Clear();
        }
        void DeleteChip(Chip chipToDelete) {
            chips.Remove(chipToDelete);
        }
        /// <summary>
        /// Only an IList source can lose an item here. An index of -1, an out-of-range index, or
        /// any other source type leaves ItemsSource untouched.
        /// </summary>
        void DeleteItem(int index) {
            var list = ItemsSource as IList;
            if(list != null && index >= 0 && index < list.Count) {
                list.RemoveAt(index);
            }
        }
        /// <summary>
        /// Builds the chip, lets ChipGeneration handlers adjust it, and restores BindingContext to
        /// the item if a handler swapped it (a reference comparison). The chip is subscribed only
        /// once it enters chips, so these BindingContext assignments never reach
        /// OnChipBindingContextChanged. Adding raises Add on chips, whose handler parents the chip
        /// and applies the group values.
        /// </summary>
        void GenerateAndAddChip(object item, int insertIndex = -1) {
            var chip = GenerateChipFromData(item);
            ChipGeneration?.Invoke(this, new ChipGenerationEventArgs(item, chip));
            if (chip.BindingContext != item) {
                chip.BindingContext = item;
            }
            if(insertIndex == -1) {
                chips.Add(chip);
            } else {
                chips.Insert(insertIndex, chip);
            }
        }
        /// <summary>
        /// While ItemsSource is set, a chip must keep its item as BindingContext, so any later
        /// change throws.
        /// </summary>
        void OnChipBindingContextChanged(object sender, EventArgs e) {
            if(this.IsSet(ItemsSourceProperty)) {
                ThrowInvalidOperationException("ItemsSource");
            }
        }
        /// <summary>
        /// IsSet tells a parameter that was never set from one set to null. For example, an
        /// explicit null parameter is passed as null, while an unset one passes the item.
        /// </summary>
        object GetActualCommandParameter(object item, BindableProperty commandParameterProperty) {
            if(!this.IsSet(commandParameterProperty)) {
                return item;
            }
            return GetValue(commandParameterProperty);
        }
        /// <summary>
        /// Any index outside chips, including -1, falls back to a full RefreshData. For example,
        /// with 3 chips, an old index of 3 re-reads the whole source instead of moving.
        /// </summary>
        void MoveChip(int oldStartingIndex, int newStartingIndex) {
            var count = chips.Count;
            if(oldStartingIndex < 0 || newStartingIndex < 0 
                || oldStartingIndex >= count || newStartingIndex >= count) {
                RefreshData();
            } else {
                chips.Move(oldStartingIndex, newStartingIndex);
            }
        }
        /// <summary>
        /// Refuses the first assignment of ItemsSource while Chips already holds chips added
        /// directly. Once ItemsSource has been set, even to null, IsSet stays true and later
        /// assignments pass this check.
        /// </summary>
        void OnItemsSourceChanging() {
            if(!this.IsSet(ItemsSourceProperty) && Chips.Count > 0) {
                ThrowInvalidOperationException("Chips");
            }
        }
        /// <summary>
        /// Each Update method from here on assigns its resolved value to every chip. This
        /// overwrites values a chip set for itself, unlike the copy made when a chip is added in
        /// ApplyChipProperties.
        /// </summary>
        void UpdateChipIconVisibility() {
            ApplyToChips(chip => {
                chip.IsIconVisible = ActualAppearance.ChipIsIconVisible;
            });
        }
        void UpdateChipRemoveIconVisibility() {
            ApplyToChips(chip => {
                chip.IsRemoveIconVisible = ActualAppearance.ChipIsRemoveIconVisible;
            });
        }
        void UpdateChipCheckIconColor() {
            ApplyToChips(chip => {
                chip.CheckIconColor = ActualAppearance.ChipCheckIconColor;
            });
        }
        void UpdateChipRemoveIconColor() {
            ApplyToChips(chip => {
                chip.RemoveIconColor = ActualAppearance.ChipRemoveIconColor;
            });
        }
        void UpdateChipDisabledCheckIconColor() {
            ApplyToChips(chip => {
                chip.DisabledCheckIconColor = ActualAppearance.ChipDisabledCheckIconColor;
            });
        }
        void UpdateChipDisabledRemoveIconColor() {
            ApplyToChips(chip => {
                chip.DisabledRemoveIconColor = ActualAppearance.ChipDisabledRemoveIconColor;
            });
        }
        void UpdateChipPressedCheckIconColor() {
            ApplyToChips(chip => {
                chip.PressedCheckIconColor = ActualAppearance.ChipPressedCheckIconColor;
            });
        }
        void UpdateChipPressedRemoveIconColor() {
            ApplyToChips(chip => {
                chip.PressedRemoveIconColor = ActualAppearance.ChipPressedRemoveIconColor;
            });
        }
        void UpdateChipPadding() {
            ApplyToChips(chip => {
                chip.Padding = ActualAppearance.ChipPadding;
            });
        }
        void UpdateChipUseRippleEffect() {
            ApplyToChips(chip => {
                chip.UseRippleEffect = ActualAppearance.ChipUseRippleEffect;
            });
        }
        void UpdateChipCornerRadius() {
            ApplyToChips(chip => {
                chip.CornerRadius = ActualAppearance.ChipCornerRadius;
            });
        }
        void UpdateChipBorderThickness() {
            ApplyToChips(chip => {
                chip.BorderThickness = ActualAppearance.ChipBorderThickness;
            });
        }
        /// <summary>
        /// All three font properties are re-sent together, whichever of them changed.
        /// </summary>
        void UpdateChipFont() {
            ApplyToChips(chip => {
                chip.FontSize = ActualAppearance.ChipFontSize;
                chip.FontFamily = ActualAppearance.ChipFontFamily;
                chip.FontAttributes = ActualAppearance.ChipFontAttributes;
            });
        }
        /// <summary>
        /// BoxMode itself is not passed to chips. Instead, every colour and the border thickness
        /// are re-read from ActualAppearance.
        /// </summary>
        void UpdateBoxMode() {
            UpdateAllColors();
            UpdateChipBorderThickness();
        }
        void UpdateChipIconIndent() {
            ApplyToChips(chip => {
                chip.IconIndent = ActualAppearance.ChipIconIndent;
            });
        }
        /// <summary>
        /// Uses the raw ChipRoundedIcon, as ApplyChipProperties does, rather than a value from
        /// ActualAppearance.
        /// </summary>
        void UpdateChipRoundedIcon() {
            ApplyToChips(chip => {
                chip.RoundedIcon = ChipRoundedIcon;
            });
        }
        void UpdateChipIconSize() {
            ApplyToChips(chip => {
                chip.IconSize = ActualAppearance.ChipIconSize;
            });
        }
        void UpdateChipPressedIconColor() {
            ApplyToChips(chip => {
                chip.PressedIconColor = ActualAppearance.ChipPressedIconColor;
            });
        }
        void UpdateChipPressedBorderColor() {
            ApplyToChips(chip => {
                chip.PressedBorderColor = ActualAppearance.ChipPressedBorderColor;
            });
        }
        void UpdateChipPressedTextColor() {
            ApplyToChips(chip => {
                chip.PressedTextColor = ActualAppearance.ChipPressedTextColor;
            });
        }
        void UpdateChipPressedBackgroundColor() {
            ApplyToChips(chip => {
                chip.PressedBackgroundColor = ActualAppearance.ChipPressedBackgroundColor;
            });
        }
        void UpdateChipDisabledIconColor() {
            ApplyToChips(chip => {
                chip.DisabledIconColor = ActualAppearance.ChipDisabledIconColor;
            });
        }
        void UpdateChipDisabledBorderColor() {
            ApplyToChips(chip => {
                chip.DisabledBorderColor = ActualAppearance.ChipDisabledBorderColor;
            });
        }
        void UpdateChipDisabledTextColor() {
            ApplyToChips(chip => {
                chip.DisabledTextColor = ActualAppearance.ChipDisabledTextColor;
            });
        }
        void UpdateChipDisabledBackgroundColor() {
            ApplyToChips(chip => {
                chip.DisabledBackgroundColor = ActualAppearance.ChipDisabledBackgroundColor;
            });
        }
        void UpdateChipIconColor() {
            ApplyToChips(chip => {
                chip.IconColor = ActualAppearance.ChipIconColor;
            });
        }
        void UpdateChipBorderColor() {
            ApplyToChips(chip => {
                chip.BorderColor = ActualAppearance.ChipBorderColor;
            });
        }
        void UpdateChipTextColor() {
            ApplyToChips(chip => {
                chip.TextColor = ActualAppearance.ChipTextColor;
            });
        }
        void UpdateChipBackgroundColor() {
            ApplyToChips(chip => {
                chip.BackgroundColor = ActualAppearance.ChipBackgroundColor;
            });
        }
        /// <summary>
        /// Same lookup as in UpdateChipDataProperties, but read from each chip's current
        /// BindingContext, so it also reaches chips added directly to Chips.
        /// </summary>
        void UpdateIconMember() {
            ApplyToChips(chip => {
                object iconMemberValue;
                if(string.IsNullOrEmpty(IconMember) || !ReflectionUtils.TryGetPropertyValue(chip.BindingContext, IconMember, out iconMemberValue)) {
                    iconMemberValue = null;
                }
                chip.Icon = iconMemberValue as ImageSource;
            });
        }
        /// <summary>
        /// Falls back to BindingContext.ToString(), or to an empty string when it is null. A
        /// non-string member value yields a null Text through the "as" cast.
        /// </summary>
        void UpdateDisplayMember() {
            ApplyToChips(chip => {
                object displayValue;
                if(string.IsNullOrEmpty(DisplayMember) || !ReflectionUtils.TryGetPropertyValue(chip.BindingContext, DisplayMember, out displayValue)) {
                    displayValue = chip.BindingContext?.ToString() ?? "";
                }
                chip.Text = displayValue as string;
            });
        }
        /// <summary>
        /// The icons and the content template are taken from the group's own properties, as in
        /// ApplyChipProperties.
        /// </summary>
        void UpdateChipRemoveIcon() {
            ApplyToChips(chip => {
                chip.RemoveIcon = ChipRemoveIcon;
            });
        }
        void UpdateChipCheckIcon() {
            ApplyToChips(chip => {
                chip.CheckIcon = ChipCheckIcon;
            });
        }
        void UpdateChipContentTemplate() {
            ApplyToChips(chip => {
                chip.ContentTemplate = ChipContentTemplate;
            });
        }
        /// <summary>
        /// Throws when chips change outside a locked, ItemsSource-driven edit while ItemsSource is
        /// set. Dispose avoids this by unsubscribing before it clears.
        /// </summary>
        void ValidateChipsChanges() {
            changesLocker.DoIfNotLocked(() => {
                if(this.IsSet(ItemsSourceProperty)) {
                    ThrowInvalidOperationException("ItemsSource");
                }
            });
        }
        /// <summary>
        /// Backing field for the explicitly implemented InvalidateView event, which
        /// OnAppearanceChanged raises.
        /// </summary>
        event EventHandler<DXViewInvalidateEventArgs> invalidateView;
        event EventHandler<DXViewInvalidateEventArgs> IDXViewController.InvalidateView {
            add { invalidateView += value; }
            remove { invalidateView -= value; }
        }
        /// <summary>
        /// On an appearance or theme change, all chip colours are re-pushed before subscribers are
        /// asked to invalidate, with isThemeChanged passed through.
        /// </summary>
        void IAppearanceOwner.OnAppearanceChanged(bool isThemeChanged) {
            UpdateAllColors();
            invalidateView?.Invoke(this, new DXViewInvalidateEventArgs(isThemeChanged));
        }
        /// <summary>
        /// The chips collection itself is returned as the group's visual children.
        /// </summary>
        System.Collections.Generic.IReadOnlyList<IVisualTreeElement> IVisualTreeElement.GetVisualChildren() => chips;
        bool IAppearanceOwner.IsLoaded => IsLoaded;
    }
}
