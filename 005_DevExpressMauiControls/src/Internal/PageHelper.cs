/*
 * Attaches a page to the nearest page or application at or above a given element, and lets it take
 * that element's binding context when it has none. FindBindingContext returns the first non-null
 * binding context up a parent chain.
 */
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Controls.Internal {
    public static class PageHelper {
        public static void SetPageParent(Page page, Element tabView) {
            // The walk starts at tabView itself, so a Page or Application passed in becomes the
            // parent directly.
            Element current = tabView;
            while(current is not Page and not Application && current is not null) {
                current = current.Parent;
            }
            if(current != null) {
                if(current is Page || current is Application) {
                    page.Parent = current;
                }
            }
            if (page.BindingContext == null)
                page.BindingContext = tabView.BindingContext;
        }
        public static object FindBindingContext(Element element) {
            while (element != null && element.BindingContext == null) {
                element = element.Parent;
            }
            return element?.BindingContext;
        }
    }
}
