/*
 * Wraps drop-down item templates so that every created view sits inside a Grid whose background is
 * bound to the appearance context's DropDownSelectedItemBackgroundColor. Create picks the path: a
 * plain DataTemplate becomes a new DataTemplate that wraps its content. A DataTemplateSelector is
 * wrapped in this selector, which defers to the custom selector per item and wraps the content of
 * the template it returns.
 */
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Editors.Internal {
    class DropDownSelectedItemTemplateWrapper : DataTemplateSelector {
        public static DataTemplate Create(DataTemplate dataTemplate, DropDownItemsAppearanceContext appearanceContext) {
            if(dataTemplate is DataTemplateSelector customTemplateSelector)
                return new DropDownSelectedItemTemplateWrapper(customTemplateSelector, appearanceContext);
            return new DataTemplate(() => CreateWrapper((View)dataTemplate.CreateContent(), appearanceContext));
        }
        static object CreateWrapper(View customView, DropDownItemsAppearanceContext appearanceContext) {
            var wrapperGrid = new Grid();
            // The explicit source keeps the color tied to the context whatever BindingContext the
            // grid inherits from the item.
            Binding dropDownSelectedItemBackgroundColorBinding = new Binding(nameof(appearanceContext.DropDownSelectedItemBackgroundColor),
                source: appearanceContext);
            wrapperGrid.SetBinding(Grid.BackgroundColorProperty, dropDownSelectedItemBackgroundColorBinding
            );
            wrapperGrid.Children.Add(customView);
            return wrapperGrid;
        }
        public DropDownSelectedItemTemplateWrapper(DataTemplateSelector customTemplateSelector, DropDownItemsAppearanceContext appearanceContext) {
            CustomTemplateSelector = customTemplateSelector;
            AppearanceContext = appearanceContext;
        }
        DataTemplateSelector CustomTemplateSelector { get; }
        DropDownItemsAppearanceContext AppearanceContext { get; }
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container) {
            // Each call returns a fresh template, and the custom selector runs only when content
            // is created from that template.
            return new DataTemplate(() => {
                var result = CustomTemplateSelector.SelectTemplate(item, container);
                return CreateWrapper((View)result.CreateContent(), AppearanceContext);
            });
        }
    }
}
