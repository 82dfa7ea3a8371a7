/*
 * Abstract base for combo-box-style editors that adds bindable properties for a value member,
 * filtering and the drop-down icon. Each property is registered through one shared registrar, and
 * its change callback goes to a virtual or abstract hook that subclasses implement. Filtering
 * works on two paths. Setting FilterText copies the text into the display text, raises
 * FilterTextChanged and runs FilterTextChangedCommand. EnsureFilterTextEditor prepares an inner
 * TextEdit whose typed text is passed straight to DataProvider.ApplyFilterText.
 */
using System;
using System.ComponentModel;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Editors.Internal;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Editors {
    public abstract class ComboBoxEditBase : ItemsEditBase {
        /// <summary>
        /// One registrar, typed to this class, builds every bindable property below; each Create
        /// call picks its property with a lambda selector.
        /// </summary>
        static readonly BindableRegistrar<ComboBoxEditBase> builder = BindableRegistrar.New<ComboBoxEditBase>();
        /// <summary>
        /// A change to ValueMember calls the abstract OnValueMemberChanged, so each concrete
        /// subclass must define how it reacts.
        /// </summary>
        public static readonly BindableProperty ValueMemberProperty = builder.Create(it => it.ValueMember).WithDefaultValue(null).WhenChanged(e => e.OnValueMemberChanged()).AsProperty();
        public string ValueMember {
            get { return (string)GetValue(ValueMemberProperty); }
            set { SetValue(ValueMemberProperty, value); }
        }
        protected abstract void OnValueMemberChanged();
        public static readonly BindableProperty IsFilterEnabledProperty = builder.Create(it => it.IsFilterEnabled).WithDefaultValue(false).WhenChanged(e => e.OnFilterEnabledChanged()).AsProperty();
        public static readonly BindableProperty FilterConditionProperty = builder.Create(it => it.FilterCondition).WithDefaultValue(DataFilterCondition.StartsWith).AsProperty();
        /// <summary>
        /// FilterText defaults to an empty string and binds two-way by default, so a bound source
        /// receives text that the control itself sets.
        /// </summary>
        public static readonly BindableProperty FilterTextProperty = builder.Create(it => it.FilterText).WithDefaultValue("").WhenChanged(e => e.OnFilterTextChanged()).WithDefaultBinding(BindingMode.TwoWay).AsProperty();
        public bool IsFilterEnabled {
            get { return (bool)GetValue(IsFilterEnabledProperty); }
            set { SetValue(IsFilterEnabledProperty, value); }
        }
        /// <summary>
        /// Derived types can override this, but the base simply returns IsFilterEnabled.
        /// EnsureFilterTextEditor reads IsFilterEnabled directly rather than this member.
        /// </summary>
        internal virtual bool ActualIsFilterEnabled => IsFilterEnabled;
        /// <summary>
        /// Gets or sets a string comparison technique for use in searching.
        /// </summary>
        public DataFilterCondition FilterCondition {
            get { return (DataFilterCondition)GetValue(FilterConditionProperty); }
            set { SetValue(FilterConditionProperty, value); }
        }

        /// <summary>
        /// Gets or sets the search string.
        /// </summary>
        public string FilterText {
            get { return (string)GetValue(FilterTextProperty); }
            set { SetValue(FilterTextProperty, value); }
        }
        /// <summary>
        /// Gets or sets whether the drop-down icon is visible or not.
        /// </summary>
        public static readonly BindableProperty IsDropDownIconVisibleProperty = builder.Create(it => it.IsDropDownIconVisible).WithDefaultValue(true).AsProperty();

        public bool IsDropDownIconVisible {
            get { return (bool)GetValue(IsDropDownIconVisibleProperty); }
            set { SetValue(IsDropDownIconVisibleProperty, value); }
        }
        /// <summary>
        /// Gets or sets the drop-down icon color.
        /// </summary>
        public static readonly BindableProperty DropDownIconColorProperty = builder.Create(it => it.DropDownIconColor).WithDefaultValue(DXColor.NullColor).AsProperty();
        public Microsoft.Maui.Graphics.Color DropDownIconColor {
            get { return (Microsoft.Maui.Graphics.Color)GetValue(DropDownIconColorProperty); }
            set { SetValue(DropDownIconColorProperty, value); }
        }
        /// <summary>
        /// Gets or sets the image source for the drop-down icon.
        /// </summary>
        public static readonly BindableProperty DropDownIconProperty = builder.Create(it => it.DropDownIcon).WithDefaultValue(null)
            .WhenChanged((e, o, n) => e.OnIconChanged(o, n, e.OnDropDownIconPropertyChanged)).AsProperty();
        /// <summary>
        /// A change to DropDownIcon goes to OnIconChanged with the old and new sources, and
        /// OnDropDownIconPropertyChanged is passed along as the handler.
        /// </summary>
        public Microsoft.Maui.Controls.ImageSource DropDownIcon {
            get { return (Microsoft.Maui.Controls.ImageSource)GetValue(DropDownIconProperty); }
            set { SetValue(DropDownIconProperty, value); }
        }
        /// <summary>
        /// Forwards a property change from the icon source as an IconType.DropDown notification,
        /// keeping the original property name.
        /// </summary>
        void OnDropDownIconPropertyChanged(object? sender, PropertyChangedEventArgs e) {
            RaiseIconPropertyChanged(IconType.DropDown, e.PropertyName);
        }
        /// <summary>
        /// Gets or sets the string comparison type. The default value is StringComparison.CurrentCultureIgnoreCase.
        /// </summary>
        public static readonly BindableProperty FilterComparisonTypeProperty = builder.Create(it => it.FilterComparisonType).WithDefaultValue(StringComparison.CurrentCultureIgnoreCase).AsProperty();
        public StringComparison FilterComparisonType {
            get { return (StringComparison)GetValue(FilterComparisonTypeProperty); }
            set { SetValue(FilterComparisonTypeProperty, value); }
        }
        /// <summary>
        /// Gets or sets the search text command. 
        /// </summary>
        public static readonly BindableProperty FilterTextChangedCommandProperty = builder.Create(it => it.FilterTextChangedCommand).WithDefaultValue(null).AsProperty();

        public System.Windows.Input.ICommand FilterTextChangedCommand {
            get { return (System.Windows.Input.ICommand)GetValue(FilterTextChangedCommandProperty); }
            set { SetValue(FilterTextChangedCommandProperty, value); }
        }

        /// <summary>
        /// Hides the base member with a direct cast, so it throws InvalidCastException when the
        /// base appearance is not a ComboBoxEditBaseActualAppearance.
        /// </summary>
        public new ComboBoxEditBaseActualAppearance ActualAppearance => (ComboBoxEditBaseActualAppearance)base.ActualAppearance;

        public event EventHandler<FilterTextChangedEventArgs> FilterTextChanged;
        /// <summary>
        /// All three steps use the current FilterText, in order: first the display text is written
        /// through its property key, then the event is raised, then the command runs.
        /// </summary>
        protected virtual void OnFilterTextChanged() {
            MauiReflection.Element.SetValueFromRenderer(this, EditBase.DisplayTextPropertyKey, FilterText);
            FilterTextChanged?.Invoke(this, new FilterTextChangedEventArgs(FilterText));
            ExecuteCommand(FilterTextChangedCommand, FilterText);
        }
        /// <summary>
        /// Empty by default; subclasses override it to react when IsFilterEnabled changes.
        /// </summary>
        protected virtual void OnFilterEnabledChanged() { }
        /// <summary>
        /// Creates the inner editor only once and parents it to this control, then resets it on
        /// every call. Example: when IsFilterEnabled is false, the editor is emptied and left
        /// unsubscribed, and the provider's filter is not touched.
        /// </summary>
        internal void EnsureFilterTextEditor() {
            if (FilterTextEditor == null) {
                FilterTextEditor = new TextEdit();
                FilterTextEditor.Parent = this;
            }
            // Unsubscribing before clearing Text keeps the clear from reaching the provider as a
            // filter change. It also stops repeated calls from attaching the handler twice.
            UnsubscribeFilterTextEditor();
            FilterTextEditor.Text = string.Empty;
            // Filtering by typed text is wired up only when a content display mode is set and
            // filtering is enabled.
            if (!ActualContentDisplayMode.HasValue || !IsFilterEnabled)
                return;
            // The provider's filter is reset to empty before resubscribing, so filtering restarts
            // from the full item list.
            DataProvider.ApplyFilterText(string.Empty);
            SubscribeFilterTextEditor();
        }
        void UnsubscribeFilterTextEditor() {
            if (FilterTextEditor == null)
                return;
            FilterTextEditor.TextChanged -= OnFilterTextChanged;
        }
        void SubscribeFilterTextEditor() {
            if (FilterTextEditor == null)
                return;
            FilterTextEditor.TextChanged += OnFilterTextChanged;
        }
        /// <summary>
        /// Ignores text changes while there is no DataProvider. It pushes the editor's text to the
        /// provider but does not update the FilterText property.
        /// </summary>
        void OnFilterTextChanged(object? sender, EventArgs e) {
            if (DataProvider == null) return;
            DataProvider.ApplyFilterText(FilterTextEditor.Text);
        }
    }
}
