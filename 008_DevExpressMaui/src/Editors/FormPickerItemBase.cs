/*
 * Implements a form row that opens a picker (a page, bottom sheet or other container chosen by
 * PickerShowMode) and shows an inline clear button next to its content. The constructor creates a
 * PickerContainerTracker with this item as its owner and wires the Show, Clear and Close commands
 * to it. A tap goes through ProcessTap to ContainerTracker.Show. The tracker then calls back
 * through the explicit IPickerContainerTrackerOwner members to get the title view, buttons,
 * content layout and view model, and to raise the cancellable PickerShowing event. Derived classes
 * supply the selection logic, the content and the button list. UpdateItemClearButton runs again
 * after property, selection or container-close changes, and it needs ButtonsPanel, which
 * CreateDefaultView builds.
 */
namespace DevExpress.Maui.Editors {
    using DevExpress.Maui.Core.Internal;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using static DevExpress.Maui.Editors.Internal.PickerContainerTracker;
    using System.Linq.Expressions;
    using Internal;
    using Microsoft.Maui;
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Graphics;
    using DevExpress.Maui.Controls;
    using Microsoft.Maui.Controls.Internals;
    using System.Windows.Input;
    using DevExpress.Maui.Core;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Child elements written inside this item in XAML are assigned to its Content property.
    /// </summary>
    [ContentProperty("Content")]
    public abstract class FormPickerItemBase : FormItemBase, IPickerContainerTrackerOwner {
        /// <summary>
        /// AllowTap and ShowArrow both default to true, and the base class reaches them only
        /// through the AllowTapVirtualProperty and ShowArrowVirtualProperty overrides further down.
        /// </summary>
        public static readonly BindableProperty AllowTapProperty = BindingUtils.Instance.CreateBindableProperty<FormPickerItemBase, bool>(o => o.AllowTap, true, BindingMode.OneWay);
        public static readonly BindableProperty ShowArrowProperty = BindingUtils.Instance.CreateBindableProperty<FormPickerItemBase, bool>(o => o.ShowArrow, true, BindingMode.OneWay);
        /// <summary>
        /// The tracker reads this mode through IPickerContainerTrackerOwner.DisplayContainer to
        /// decide which container to open; it defaults to Page.
        /// </summary>
        public static readonly BindableProperty PickerShowModeProperty = BindingUtils.Instance.CreateBindableProperty<FormPickerItemBase, PickerShowMode>(o => o.PickerShowMode, PickerShowMode.Page, BindingMode.OneWay);
        public static readonly BindableProperty PickerItemTextColorProperty = BindingUtils.Instance.CreateBindableProperty<FormPickerItemBase, Color>(o => o.PickerItemTextColor, null, BindingMode.OneWay);
        public static readonly BindableProperty PickerSelectedItemBackgroundColorProperty = BindingUtils.Instance.CreateBindableProperty<FormPickerItemBase, Color>(o => o.PickerSelectedItemBackgroundColor, null, BindingMode.OneWay);
        public static readonly BindableProperty PickerSelectedItemTextColorProperty = BindingUtils.Instance.CreateBindableProperty<FormPickerItemBase, Color>(o => o.PickerSelectedItemTextColor, null, BindingMode.OneWay);
        public static readonly BindableProperty PickerItemFontSizeProperty = BindingUtils.Instance.CreateBindableProperty<FormPickerItemBase, double>(o => o.PickerItemFontSize, -1d, BindingMode.OneWay);
        public static readonly BindableProperty PickerItemPaddingProperty = BindingUtils.Instance.CreateBindableProperty<FormPickerItemBase, Thickness>(o => o.PickerItemPadding, new Thickness(-1d), BindingMode.OneWay);
        public static readonly BindableProperty PickerItemFontAttributesProperty = BindingUtils.Instance.CreateBindableProperty<FormPickerItemBase, FontAttributes>(o => o.PickerItemFontAttributes, FontAttributes.None, BindingMode.OneWay);
        public static readonly BindableProperty PickerItemFontFamilyProperty = BindingUtils.Instance.CreateBindableProperty<FormPickerItemBase, string>(o => o.PickerItemFontFamily, null, BindingMode.OneWay);
        public static readonly BindableProperty SelectedItemTemplateProperty = BindingUtils.Instance.CreateBindableProperty<FormPickerItemBase, DataTemplate>(o => o.SelectedItemTemplate, null, BindingMode.OneWay);
        /// <summary>
        /// Both template properties reuse BindableProperty instances declared on the connector
        /// types, so this class registers no properties of its own for them.
        /// </summary>
        public static readonly BindableProperty ContentTemplateProperty = ContentTemplateConnector.ContentTemplateProperty;
        public static readonly BindableProperty InlineContentTemplateProperty = InlineContentTemplateConnector.InlineContentTemplateProperty;
        /// <summary>
        /// OneWay is the default mode for the title and title view, so bindings flow from
        /// the source to this item.
        /// </summary>
        public static readonly BindableProperty PickerTitleProperty = BindingUtils.Instance.CreateBindableProperty<FormPickerItemBase, string>(o => o.PickerTitle, null, BindingMode.OneWay);
        public static readonly BindableProperty PickerTitleViewProperty = BindingUtils.Instance.CreateBindableProperty<FormPickerItemBase, View>(o => o.PickerTitleView, null, BindingMode.OneWay);
        public static readonly BindableProperty ClearButtonTextProperty = BindingUtils.Instance.CreateBindableProperty<FormPickerItemBase, string>(o => o.ClearButtonText, null, BindingMode.OneWay);
        /// <summary>
        /// Unlike the other picker colors, which default to null, the picker background defaults to
        /// Transparent.
        /// </summary>
        public static readonly BindableProperty PickerBackgroundColorProperty = BindingUtils.Instance.CreateBindableProperty<FormPickerItemBase, Color>(o => o.PickerBackgroundColor, Colors.Transparent, BindingMode.OneWay);
        public static readonly BindableProperty PickerTitleColorProperty = BindingUtils.Instance.CreateBindableProperty<FormPickerItemBase, Color>(o => o.PickerTitleColor, null, BindingMode.OneWay);
        /// <summary>
        /// The bottom sheet opens FullExpanded by default; the half-expanded ratio defaults to 0.5.
        /// </summary>
        public static readonly BindableProperty PickerBottomSheetStateProperty = BindingUtils.Instance.CreateBindableProperty<FormPickerItemBase, BottomSheetState>(o => o.PickerBottomSheetState, BottomSheetState.FullExpanded, BindingMode.OneWay);
        public static readonly BindableProperty PickerBottomSheetHalfExpandedRatioProperty = BindingUtils.Instance.CreateBindableProperty<FormPickerItemBase, double>(o => o.PickerBottomSheetHalfExpandedRatio, 0.5d, BindingMode.OneWay);
        public static readonly BindableProperty PickerPageButtonPositionProperty = BindingUtils.Instance.CreateBindableProperty<FormPickerItemBase, PickerPageButtonPosition>(o => o.PickerPageButtonPosition, PickerPageButtonPosition.Bottom, BindingMode.OneWay);
        public static readonly BindableProperty ClearButtonIconColorProperty = BindingUtils.Instance.CreateBindableProperty<FormPickerItemBase, Color>(o => o.ClearButtonIconColor, null, BindingMode.OneWay);
        public static readonly BindableProperty ClearButtonIconProperty = BindingUtils.Instance.CreateBindableProperty<FormPickerItemBase, ImageSource>(o => o.ClearButtonIcon, null, BindingMode.OneWay);
        public static readonly BindableProperty ApplyButtonIconProperty = BindingUtils.Instance.CreateBindableProperty<FormPickerItemBase, ImageSource>(o => o.ApplyButtonIcon, null, BindingMode.OneWay);
        public static readonly BindableProperty CancelButtonIconProperty = BindingUtils.Instance.CreateBindableProperty<FormPickerItemBase, ImageSource>(o => o.CancelButtonIcon, null, BindingMode.OneWay);
        /// <summary>
        /// A string converts implicitly to an ImageSource, so this name works as the fallback icon
        /// in UpdateItemClearButton and in the owner's ClearButtonIcon.
        /// </summary>
        private const string DefaultClearButtonIcon = "dxe_clear";
        /// <summary>
        /// Derived classes define where this value is stored. Its changes reach
        /// UpdateItemClearButton only if they raise PropertyChanged under the name
        /// ClearButtonVisibility.
        /// </summary>
        public abstract VisibilityState ClearButtonVisibility { get; set; }
        /// <summary>
        /// Commands is already assigned by its property initializer before this body runs. Show and
        /// Close forward to the tracker. Clear uses HasSelection as its CanExecute, so it stays
        /// disabled until UpdateItemClearButton calls ChangeCanExecute after a derived class
        /// reports a selection.
        /// </summary>
        protected FormPickerItemBase() {
            ContainerTracker = new PickerContainerTracker(this, this);
            Commands.Show = new Command(ContainerTracker.Show);
            Commands.Clear = new Command(ClearSelection, HasSelection);
            Commands.Close = new Command(ContainerTracker.Close);
        }
        /// <summary>
        /// The getter-only auto-property is filled once from its initializer, and the constructor
        /// stores its three commands in that same object.
        /// </summary>
        public virtual FormPickerItemBaseCommands Commands { get; } = new FormListPickerItemCommands();
        public PickerShowMode PickerShowMode {
            get { return (PickerShowMode)GetValue(PickerShowModeProperty); }
            set { SetValue(PickerShowModeProperty, value); }
        }
        public DataTemplate ContentTemplate {
            get { return (DataTemplate)GetValue(ContentTemplateProperty); }
            set { SetValue(ContentTemplateProperty, value); }
        }
        public DataTemplate InlineContentTemplate {
            get { return (DataTemplate)GetValue(InlineContentTemplateProperty); }
            set { SetValue(InlineContentTemplateProperty, value); }
        }
        public Color PickerBackgroundColor {
            get { return (Color)GetValue(PickerBackgroundColorProperty); }
            set { SetValue(PickerBackgroundColorProperty, value); }
        }
        public Color PickerTitleColor {
            get { return (Color)GetValue(PickerTitleColorProperty); }
            set { SetValue(PickerTitleColorProperty, value); }
        }
        public Color PickerItemTextColor {
            get { return (Color)GetValue(PickerItemTextColorProperty); }
            set { SetValue(PickerItemTextColorProperty, value); }
        }
        public Color PickerSelectedItemBackgroundColor {
            get { return (Color)GetValue(PickerSelectedItemBackgroundColorProperty); }
            set { SetValue(PickerSelectedItemBackgroundColorProperty, value); }
        }
        public Color PickerSelectedItemTextColor {
            get { return (Color)GetValue(PickerSelectedItemTextColorProperty); }
            set { SetValue(PickerSelectedItemTextColorProperty, value); }
        }
        public Thickness PickerItemPadding {
            get { return (Thickness)GetValue(PickerItemPaddingProperty); }
            set { SetValue(PickerItemPaddingProperty, value); }
        }
        public FontAttributes PickerItemFontAttributes {
            get { return (FontAttributes)GetValue(PickerItemFontAttributesProperty); }
            set { SetValue(PickerItemFontAttributesProperty, value); }
        }
        public string PickerItemFontFamily {
            get { return (string)GetValue(PickerItemFontFamilyProperty); }
            set { SetValue(PickerItemFontFamilyProperty, value); }
        }
        public DataTemplate SelectedItemTemplate {
            get { return (DataTemplate)GetValue(SelectedItemTemplateProperty); }
            set { SetValue(SelectedItemTemplateProperty, value); }
        }
        [TypeConverter(typeof(FontSizeConverter))]
        public double PickerItemFontSize {
            get { return (double)GetValue(PickerItemFontSizeProperty); }
            set { SetValue(PickerItemFontSizeProperty, value); }
        }
        public string PickerTitle {
            get { return (string)GetValue(PickerTitleProperty); }
            set { SetValue(PickerTitleProperty, value); }
        }
        public View PickerTitleView {
            get { return (View)GetValue(PickerTitleViewProperty); }
            set { SetValue(PickerTitleViewProperty, value); }
        }
        public string ClearButtonText {
            get { return (string)GetValue(ClearButtonTextProperty); }
            // RaiseOnEqual makes a repeated assignment of the same text still raise
            // PropertyChanged, which through OnPropertyChanged rebuilds the clear button every
            // time.
            set { MauiReflection.BindableObject.SetValueCore(this, ClearButtonTextProperty, value, SetValueFlags.RaiseOnEqual); }
        }
        public Color ClearButtonIconColor {
            get { return (Color)GetValue(ClearButtonIconColorProperty); }
            set { SetValue(ClearButtonIconColorProperty, value); }
        }
        public ImageSource ClearButtonIcon {
            get { return (ImageSource)GetValue(ClearButtonIconProperty); }
            set { SetValue(ClearButtonIconProperty, value); }
        }
        public ImageSource ApplyButtonIcon {
            get { return (ImageSource)GetValue(ApplyButtonIconProperty); }
            set { SetValue(ApplyButtonIconProperty, value); }
        }
        public ImageSource CancelButtonIcon {
            get { return (ImageSource)GetValue(CancelButtonIconProperty); }
            set { SetValue(CancelButtonIconProperty, value); }
        }
        public BottomSheetState PickerBottomSheetState {
            get { return (BottomSheetState)GetValue(PickerBottomSheetStateProperty); }
            set { SetValue(PickerBottomSheetStateProperty, value); }
        }
        public double PickerBottomSheetHalfExpandedRatio {
            get { return (double)GetValue(PickerBottomSheetHalfExpandedRatioProperty); }
            set { SetValue(PickerBottomSheetHalfExpandedRatioProperty, value); }
        }
        public PickerPageButtonPosition PickerPageButtonPosition {
            get { return (PickerPageButtonPosition)GetValue(PickerPageButtonPositionProperty); }
            set { SetValue(PickerPageButtonPositionProperty, value); }
        }
        /// <summary>
        /// The base property must hold a FormPickerItemBaseActualAppearance; any other type makes
        /// this cast throw InvalidCastException.
        /// </summary>
        public override FormPickerItemBaseActualAppearance ActualAppearance {
            get {
                return (FormPickerItemBaseActualAppearance)base.ActualAppearance;
            }
        }
        protected override BindableProperty AllowTapVirtualProperty {
            get { return AllowTapProperty; }
        }
        protected override BindableProperty ShowArrowVirtualProperty {
            get { return ShowArrowProperty; }
        }
        protected virtual ICommand ClearEditValueCommand { get; set; }
        /// <summary>
        /// CreateDefaultView assigns this panel. UpdateItemClearButton reads and writes its Button,
        /// so the panel must exist before that method runs.
        /// </summary>
        internal FormItemButtonsLayout ButtonsPanel { get; set; }
        internal PickerContainerTracker ContainerTracker { get; }
        /// <summary>
        /// These explicit implementations let the tracker read this item's state without making the
        /// members public. DisplayContainer simply returns PickerShowMode.
        /// </summary>
        PickerShowMode IPickerContainerTrackerOwner.DisplayContainer { get { return PickerShowMode; } }
        IPickerContainerActualAppearance IPickerContainerTrackerOwner.ActualAppearance { get { return ActualAppearance; } }
        /// <summary>
        /// The content template comes from the virtual GetPickerContentTemplate, which returns null
        /// unless a derived class overrides it.
        /// </summary>
        DataTemplate IPickerContainerTrackerOwner.PickerContentTemplate { get { return GetPickerContentTemplate(); } }
        INavigation IPickerContainerTrackerOwner.Navigation { get { return base.Navigation; } }

        public event EventHandler<PickerShowingEventArgs> PickerShowing;

        /// <summary>
        /// The base handler runs first. After that, only the four properties that affect the clear
        /// button trigger a rebuild; nameof gives the plain member names that CallerMemberName
        /// passes.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null) {
            base.OnPropertyChanged(propertyName);
            if(propertyName == nameof(ClearButtonVisibility) || propertyName == nameof(ClearButtonIconColor) || propertyName == nameof(ClearButtonIcon) || propertyName == nameof(ClearButtonText))
                UpdateItemClearButton();
        }
        /// <summary>
        /// Derived classes call or extend this after their selection changes, which refreshes both
        /// the button's visibility and the Clear command's CanExecute.
        /// </summary>
        protected virtual void OnSelectionChanged() {
            UpdateItemClearButton();
        }
        /// <summary>
        /// The base tap handling runs first, and then the picker container is opened.
        /// </summary>
        protected override void ProcessTap() {
            base.ProcessTap();
            ContainerTracker.Show();
        }
        /// <summary>
        /// The order matters here. The panel is created, then UpdateItemClearButton configures its
        /// button, and only then does the panel become the layout's inline content, aligned to the
        /// end of the row.
        /// </summary>
        protected override void CreateDefaultView() {
            base.CreateDefaultView();
            ButtonsPanel = new FormItemButtonsLayout() {
                HorizontalOptions = LayoutOptions.End,
            };
            UpdateItemClearButton();
            FormItemLayout.InlineContent = ButtonsPanel;
        }
        protected override void UpdateAppearance() {
            base.UpdateAppearance();
            // The spacing is applied again after every base appearance update, which keeps it at 8
            // no matter what the base sets.
            ButtonsPanel.Spacing = 8d;
        }
        protected virtual DataTemplate GetPickerContentTemplate() {
            return null;
        }
        /// <summary>
        /// The base reports no selection, so the Clear command cannot execute unless a derived
        /// class overrides this.
        /// </summary>
        protected virtual bool HasSelection() {
            return false;
        }
        protected void UpdateItemClearButton() {
            // In Auto mode the clear button follows HasSelection(); otherwise it is shown only for
            // Always. The base HasSelection returns false, so Auto keeps the button hidden unless a
            // derived class reports a selection.
            bool clearVisible = ClearButtonVisibility == VisibilityState.Auto ? HasSelection() : ClearButtonVisibility == VisibilityState.Always;
            // The button is created only the first time it must be visible. Later calls keep the
            // same instance and just toggle IsVisible, so its command and text color are never set
            // again.
            if(clearVisible && ButtonsPanel.Button == null)
                ButtonsPanel.Button = new SimpleButton() { Command = Commands.Clear, TextColor = ActualAppearance.OutlineButtonTextColor, BorderThickness = 0, BackgroundColor = Colors.Transparent, DisabledBackgroundColor = Colors.Transparent, Padding = new  Thickness(0) };
            if(ButtonsPanel.Button != null) {
                ButtonsPanel.Button.IsVisible = clearVisible;
                // IsSet decides the icon, not the value. An explicit null ClearButtonIcon gives a
                // null icon here, while the owner property further down falls back to the default
                // on null.
                ImageSource icon = IsSet(ClearButtonIconProperty) ? ClearButtonIcon : DefaultClearButtonIcon;
                string text = GetActualClearButtonText();
                // Text takes priority. For example, ClearButtonText set to "" gives empty text, so
                // the icon is used; unset text gives the localized string, and the icon is used
                // only if that string is empty.
                ButtonsPanel.Button.Icon = string.IsNullOrEmpty(text) ? icon : null;
                ButtonsPanel.Button.Text = text;
                // In icon mode the text is cleared and the indent removed, and the width is kept
                // to at least 24. The icon color falls back to the appearance's TextColor unless
                // ClearButtonIconColor is set.
                if(ButtonsPanel.Button.Icon != null) {
                    ButtonsPanel.Button.IconColor = IsSet(ClearButtonIconColorProperty) ? ClearButtonIconColor : ActualAppearance.TextColor;
                    ButtonsPanel.Button.Text = string.Empty;
                    ButtonsPanel.Button.IconIndent = 0d;
                    ButtonsPanel.Button.MinimumWidthRequest = 24d;
                }
            }
            // This re-evaluates HasSelection as the Clear command's CanExecute. It happens only
            // when Commands.Clear is a Command, since a derived Commands object may hold another
            // ICommand.
            if(Commands.Clear is Command command)
                command.ChangeCanExecute();
        }
        /// <summary>
        /// When unset, the text comes from the localizer. Once set, even to null or empty, the set
        /// value is returned, and an empty value switches the button to icon mode.
        /// </summary>
        string GetActualClearButtonText() {
            if(!IsSet(ClearButtonTextProperty))
                return EditorLocalizer.GetString(EditorStringId.FormPickerItem_ClearButtonText);
            return ClearButtonText;
        }
        protected virtual View CreateSearchPanel() {
            return null;
        }
        /// <summary>
        /// The tracker reaches this through the explicit interface method below when the container
        /// closes. The selection may have changed inside the picker, so the clear button is
        /// refreshed.
        /// </summary>
        internal virtual void OnContainerClose() {
            UpdateItemClearButton();
        }

        IList<ButtonInfo> IPickerContainerTrackerOwner.GetButtonInfos() {
            return GetButtonInfos();
        }
        /// <summary>
        /// Handlers receive the target mode and the container object and can set Cancel to stop the
        /// display. With no subscribers, the method returns true and the container opens.
        /// </summary>
        bool IPickerContainerTrackerOwner.OnContainerShowing(PickerShowMode displayContainer, object container) {
            PickerShowingEventArgs args = new PickerShowingEventArgs(displayContainer, container);
            PickerShowing?.Invoke(this, args);
            return !args.Cancel;
        }
        /// <summary>
        /// The tracker receives the default icon whenever ClearButtonIcon is null, including when
        /// it was never set.
        /// </summary>
        ImageSource IPickerContainerTrackerOwner.ClearButtonIcon {
            get { return ClearButtonIcon ?? DefaultClearButtonIcon; }
        }
        void IPickerContainerTrackerOwner.OnContainerClose() {
            OnContainerClose();
        }
        View IPickerContainerTrackerOwner.CreateContentLayout() {
            return CreateContentLayout();
        }
        View IPickerContainerTrackerOwner.CreateSearchPanel() {
            return CreateSearchPanel();
        }
        /// <summary>
        /// isSet lets the tracker tell an unset title view apart from one explicitly set to null.
        /// </summary>
        View IPickerContainerTrackerOwner.GetPickerTitleView(out bool isSet) {
            isSet = IsSet(PickerTitleViewProperty);
            return PickerTitleView;
        }
        IPickerContentViewModel IPickerContainerTrackerOwner.CreatePickerViewModel() {
            return CreateViewModel();
        }
        /// <summary>
        /// Each derived picker supplies its view model, clearing logic, button list and content
        /// layout; the tracker reaches them through the interface wrappers above.
        /// </summary>
        internal abstract IPickerContentViewModel CreateViewModel();
        protected abstract void ClearSelection();
        internal abstract IList<ButtonInfo> GetButtonInfos();
        protected abstract View CreateContentLayout();
    }
}
