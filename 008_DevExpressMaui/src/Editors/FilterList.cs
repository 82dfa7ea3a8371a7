/*
 * Defines two filter items for a form and the connector that shows a radio list picker's current
 * choice. FilterNumericRangeItem gets its numeric range model, its default template and its
 * appearance object by overriding members of its base class. FilterRadioListPickerItem wraps a
 * FilterRadioListItem, forwards ShowRadioButtons to it and closes the picker after a list tap. It
 * also hands its filter model to FilterListItemContentTemplatedConnector, whose default Label
 * binds to the model's selected value text and copies its styling from ActualAppearance.
 */
using System;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Maui.Controls;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Editors.Internal;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Editors {
    public class FilterNumericRangeItem : FilterRangeItemBase {
        static readonly BindableRegistrar<FilterNumericRangeItem> builder = BindableRegistrar.New<FilterNumericRangeItem>();

        /// <summary>
        /// Empty string by default; the value is only stored here, and nothing in this class reads
        /// it.
        /// </summary>
        public static readonly BindableProperty EditorDisplayFormatProperty = builder.Create<string>(t => t.EditorDisplayFormat).WithDefaultValue("").AsProperty();

        internal static void Init() { }
        public string EditorDisplayFormat {
            get { return (string)GetValue(EditorDisplayFormatProperty); }
            set { SetValue(EditorDisplayFormatProperty, value); }
        }
        /// <summary>
        /// The cast holds as long as the base model came from CreateFilterModel below, which always
        /// builds a FilterNumericRangeModel tied to this item and the given client.
        /// </summary>
        public new FilterNumericRangeModel FilterModel => (FilterNumericRangeModel)base.FilterModel;
        new public FilterNumericRangeItemActualAppearance ActualAppearance => (FilterNumericRangeItemActualAppearance)base.ActualAppearance;
        /// <summary>
        /// Looked up by resource key through the shared helper on every read of this property.
        /// </summary>
        internal override DataTemplate DefaultFilterModelTemplate => FilterModelTemplateResourceHelper.GetTemplate("FilterNumericRangeModelTemplate");
        
        internal override FilterModelBase CreateFilterModel(FilterModelClient client) {
            return new FilterNumericRangeModel(client, this);
        }

        protected override FormItemBaseActualAppearance CreateActualAppearance() {
            return new FilterNumericRangeItemActualAppearance(this);
        }

    }
    public class FilterRadioListPickerItem : FilterListPickerItemBase {
        static readonly BindableRegistrar<FilterRadioListPickerItem> builder = BindableRegistrar.New<FilterRadioListPickerItem>();
        /// <summary>
        /// Defaults to true; the change callback copies the new value onto the wrapped radio list
        /// element.
        /// </summary>
        public static readonly BindableProperty ShowRadioButtonsProperty = builder.Create<bool>(it => it.ShowRadioButtons).WithDefaultValue(true).WhenChanged(e => e.OnShowRadioButtonsChanged()).AsProperty();
        internal static void Init() { }
        public bool ShowRadioButtons {
            get { return (bool)GetValue(ShowRadioButtonsProperty); }
            set { SetValue(ShowRadioButtonsProperty, value); }
        }
        /// <summary>
        /// The radio list element is created here and handed to the base. The explicit call pushes
        /// the initial ShowRadioButtons value to it, so the constructor does not depend on the
        /// change callback to set that value.
        /// </summary>
        public FilterRadioListPickerItem() : base(new FilterRadioListItem()) {
            OnShowRadioButtonsChanged();
        }
        new public FilterListModel FilterModel => (FilterListModel)base.FilterModel;
        new public FormRadioListPickerItemActualAppearance ActualAppearance => (FormRadioListPickerItemActualAppearance)base.ActualAppearance;
        internal new FilterRadioListItem FilterElement => (FilterRadioListItem)base.FilterElement;
        internal new FilterListItemContentTemplatedConnector ContentConnector => (FilterListItemContentTemplatedConnector)base.ContentConnector;
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override VisibilityState ClearButtonVisibility { get => VisibilityState.Never; set { } }
        internal override IFormItemConnector CreateContentConnector() {
            return new FilterListItemContentTemplatedConnector(this);
        }
        internal override void OnFilterModelChanged(FilterModelBase oldValue, FilterModelBase newValue) {
            base.OnFilterModelChanged(oldValue, newValue);
            // After the base updates the inline connector and the tap command, the content
            // connector gets the same model, which becomes the binding context of its default
            // Label.
            ContentConnector.Content = FilterModel;
        }
        /// <summary>
        /// Reached through the TapCommand that the base attaches to each new model. After the base
        /// handling it executes Close, so one tap picks a value and dismisses the picker.
        /// </summary>
        internal override void OnListTap() {
            base.OnListTap();
            Commands.Close.Execute(null);
        }
        internal override IPickerContentViewModel CreateViewModel() {
            return new FilterRadioListPickerViewModel(this);
        }
        protected override FormItemBaseActualAppearance CreateActualAppearance() {
            return new FormRadioListPickerItemActualAppearance(this);
        }
        void OnShowRadioButtonsChanged() {
            FilterElement.ShowRadioButtons = ShowRadioButtons;
        }
    }
    class FilterListItemContentTemplatedConnector : FilterListItemBaseContentTemplatedConnector<Label> {
        static readonly Dictionary<string, Action<Label, FilterListPickerItemBase>> ContentConnectorMappers = new() {
            { "ActualAppearance", DefaultLabelAppearanceMappingHandler },
        };
        /// <summary>
        /// The connector places its control into FormItemLayout.Content. Its default Label gets a
        /// text binding to SelectedFilterValue.DisplayText, which resolves against the model set as
        /// Content.
        /// </summary>
        public FilterListItemContentTemplatedConnector(FilterRadioListPickerItem owner)
            : base(owner, (b, x) => b.FormItemLayout.Content = x, ContentConnectorMappers, FormPickerItemBase.ContentTemplateProperty,
                  x => x.SetBinding(Label.TextProperty, new Binding("SelectedFilterValue.DisplayText"))) { }
        /// <summary>
        /// Runs for the ActualAppearance mapping key and copies the text color, font size, font
        /// attributes, font family and margin from the owner's appearance onto the Label.
        /// </summary>
        internal static void DefaultLabelAppearanceMappingHandler(Label label, FilterListPickerItemBase x) {
            label.TextColor = x.ActualAppearance.TextColor;
            label.FontSize = x.ActualAppearance.TextFontSize;
            label.FontAttributes = x.ActualAppearance.TextFontAttributes;
            label.FontFamily = x.ActualAppearance.TextFontFamily;
            label.Margin = x.ActualAppearance.TextMargin;
        }
    }
}
