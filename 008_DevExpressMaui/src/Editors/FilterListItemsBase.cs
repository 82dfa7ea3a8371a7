/*
 * Defines two concrete filter items that pair a list-backed filter model with a default template
 * and an appearance object. The radio list item builds a FilterListModel, and the checked chip
 * group item builds a FilterCheckedListModel. Each passes GetCustomDisplayText into its model so
 * the model's display texts go through the CustomDisplayText event.
 */
using System.Linq.Expressions;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Editors.Internal;
using Microsoft.Maui.Controls;
namespace DevExpress.Maui.Editors {
    public class FilterRadioListItem : FilterListItemBase {
        internal static void Init() { }
        static readonly BindableRegistrar<FilterRadioListItem> builder = BindableRegistrar.New<FilterRadioListItem>();
        /// <summary>
        /// ShowRadioButtons has no change callback, so toggling it does not resync the model.
        /// </summary>
        public static readonly BindableProperty ShowRadioButtonsProperty = builder.Create(it => it.ShowRadioButtons)
            .WithDefaultValue(true)
            .AsProperty();
        public bool ShowRadioButtons {
            get { return (bool)GetValue(ShowRadioButtonsProperty); }
            set { SetValue(ShowRadioButtonsProperty, value); }
        }
        /// <summary>
        /// This cast matches CreateFilterModel below, which always returns a FilterListModel.
        /// </summary>
        public new FilterListModel FilterModel { get { return (FilterListModel)base.FilterModel; } }
        public new FilterRadioListItemActualAppearance ActualAppearance { get { return (FilterRadioListItemActualAppearance)base.ActualAppearance; } }
        /// <summary>
        /// The default template is looked up by resource key on each access.
        /// </summary>
        protected override DataTemplate DefaultFilterModelTemplate { get { return FilterModelTemplateResourceHelper.GetTemplate("FilterRadioListModelTemplate"); } }
        internal override Core.FilterModelBase CreateFilterModel(FilterModelClient client) {
            // The method group binds to this instance, so the model calls back into this item's
            // CustomDisplayText subscribers.
            return new FilterListModel(client, this, GetCustomDisplayText);
        }
        internal override FilterItemBaseActualAppearance CreateActualAppearance() {
            return new FilterRadioListItemActualAppearance(this);
        }
    }
    public class FilterCheckedChipGroupItem : FilterChipGroupItemBase {
        internal static void Init() { }
        static readonly BindableRegistrar<FilterCheckedChipGroupItem> builder = BindableRegistrar.New<FilterCheckedChipGroupItem>();
        /// <summary>
        /// Unlike IsMultiline, this value feeds the model, so changing it resyncs.
        /// </summary>
        public static readonly BindableProperty SelectAllWhenFilterIsNullProperty = builder.Create(it => it.SelectAllWhenFilterIsNull)
            .WhenChanged(e => e.SyncModel()).AsProperty();
        public static readonly BindableProperty IsMultilineProperty = builder.Create(it => it.IsMultiline)
            .WithDefaultValue(true)
            .AsProperty();
        public bool SelectAllWhenFilterIsNull {
            get { return (bool)GetValue(SelectAllWhenFilterIsNullProperty); }
            set { SetValue(SelectAllWhenFilterIsNullProperty, value); }
        }
        public bool IsMultiline {
            get { return (bool)GetValue(IsMultilineProperty); }
            set { SetValue(IsMultilineProperty, value); }
        }
        /// <summary>
        /// The narrowing cast holds because CreateFilterModel below returns a
        /// FilterCheckedListModel.
        /// </summary>
        public new FilterCheckedListModel FilterModel { get { return (FilterCheckedListModel)base.FilterModel; } }
        public new FilterCheckedChipGroupItemActualAppearance ActualAppearance { get { return (FilterCheckedChipGroupItemActualAppearance)base.ActualAppearance; } }
        internal override DataTemplate DefaultFilterModelTemplate { get { return FilterModelTemplateResourceHelper.GetTemplate("FilterCheckedChipGroupModelTemplate"); } }
        internal override Core.FilterModelBase CreateFilterModel(FilterModelClient client) {
            return new FilterCheckedListModel(client, this, GetCustomDisplayText);
        }
        /// <summary>
        /// Extends the base sync. SelectAllWhenFilterIsNull is copied unconditionally, so an unset
        /// value reaches the model as false rather than null.
        /// </summary>
        internal override void SyncModelCore() {
            base.SyncModelCore();
            FilterModel.SelectAllWhenFilterIsNull = SelectAllWhenFilterIsNull;
        }
        protected override FormItemBaseActualAppearance CreateActualAppearance() {
            return new FilterCheckedChipGroupItemActualAppearance(this);
        }
    }
}
