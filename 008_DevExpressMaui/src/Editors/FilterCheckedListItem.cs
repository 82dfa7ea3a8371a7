/*
 * Configures a checked-list filter item. It supplies a FilterCheckedListModel as its model, a
 * FilterCheckedListItemActualAppearance as its appearance and a named default template, and it
 * copies SelectAllWhenFilterIsNull onto the model each time the model is synced.
 */
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Editors.Internal;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Editors {
    public class FilterCheckedListItem : FilterListItemBase {
        private static readonly BindableRegistrar<FilterCheckedListItem> builder = BindableRegistrar.New<FilterCheckedListItem>();
        /// <summary>
        /// A change goes through SyncModel, which does nothing while no model exists; the value
        /// still reaches the model later because OnFilterModelChanged syncs again when a model is
        /// assigned.
        /// </summary>
        public static readonly BindableProperty SelectAllWhenFilterIsNullProperty = builder.Create(it => it.SelectAllWhenFilterIsNull).WhenChanged((e) => {
            e.SyncModel();
        }).AsProperty();
        public static readonly BindableProperty ShowCheckBoxesProperty = builder.Create(it => it.ShowCheckBoxes).WithDefaultValue(true).AsProperty();

        public bool SelectAllWhenFilterIsNull {
            get { return (bool)GetValue(SelectAllWhenFilterIsNullProperty); }
            set { SetValue(SelectAllWhenFilterIsNullProperty, value); }
        }
        public bool ShowCheckBoxes {
            get { return (bool)GetValue(ShowCheckBoxesProperty); }
            set { SetValue(ShowCheckBoxesProperty, value); }
        }

        /// <summary>
        /// These narrow the base members to the checked-list types; the casts rely on the objects
        /// produced by CreateFilterModel and CreateActualAppearance below.
        /// </summary>
        public new FilterCheckedListModel FilterModel => (FilterCheckedListModel)base.FilterModel;
        public new FilterCheckedListItemActualAppearance ActualAppearance => (FilterCheckedListItemActualAppearance)base.ActualAppearance;

        protected override DataTemplate DefaultFilterModelTemplate => FilterModelTemplateResourceHelper.GetTemplate("FilterCheckedListModelTemplate");

        /// <summary>
        /// The model receives this item and GetCustomDisplayText as a delegate along with the
        /// client.
        /// </summary>
        internal override FilterModelBase CreateFilterModel(FilterModelClient client) =>
            new FilterCheckedListModel(client, this, GetCustomDisplayText);
        internal override void SyncModelCore() {
            base.SyncModelCore();
            FilterModel.SelectAllWhenFilterIsNull = SelectAllWhenFilterIsNull;
        }
        internal override FilterItemBaseActualAppearance CreateActualAppearance() {
            return new FilterCheckedListItemActualAppearance(this);
        }
    }
}
