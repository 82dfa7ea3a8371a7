/*
 * Defines a filter item for a date range, built on the shared range item base. It supplies a
 * date-range model, a default template looked up by key and an appearance object. Its one extra
 * setting is the display format string for the editors, which defaults to "d", the .NET short date
 * specifier.
 */
namespace DevExpress.Maui.Editors {
    using System.Linq.Expressions;
    using DevExpress.Maui.Core;
    using DevExpress.Maui.Core.Internal;
    using DevExpress.Maui.Editors.Internal;
    using Microsoft.Maui.Controls;

    public class FilterDateRangeItem : FilterRangeItemBase {
        static readonly BindableRegistrar<FilterDateRangeItem> builder = BindableRegistrar.New<FilterDateRangeItem>();
        /// <summary>
        /// Binds two-way by default, so a binding without an explicit mode also writes changes back
        /// to its source.
        /// </summary>
        public static readonly BindableProperty EditorDisplayFormatProperty = builder.Create(x => x.EditorDisplayFormat).WithDefaultValue("d").WithDefaultBinding(BindingMode.TwoWay).AsProperty();

        public string EditorDisplayFormat {
            get => (string)GetValue(EditorDisplayFormatProperty);
            set => SetValue(EditorDisplayFormatProperty, value);
        }
        public FilterDateRangeModel FilterModel => (FilterDateRangeModel)base.FilterModel;
        public FilterDateRangeItemActualAppearance ActualAppearance => (FilterDateRangeItemActualAppearance)base.ActualAppearance;

        internal override DataTemplate DefaultFilterModelTemplate => FilterModelTemplateResourceHelper.GetTemplate("FilterDateRangeModelTemplate");

        internal override FilterModelBase CreateFilterModel(FilterModelClient client) {
            // Passes this item to the model, matching the pattern that the other filter items use.
            return new FilterDateRangeModel(client, this);
        }
        protected override FormItemBaseActualAppearance CreateActualAppearance() {
            return new FilterDateRangeItemActualAppearance(this);
        }
    }
}
