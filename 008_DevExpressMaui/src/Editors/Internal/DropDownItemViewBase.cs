/*
 * Abstract base for drop-down item views that holds an appearance context and an ItemFormatter,
 * and notifies subclasses through OnItemFormatterChanged.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui;

namespace DevExpress.Maui.Editors.Internal {
    public abstract class DropDownItemViewBase : ContentView {
        public DropDownItemsAppearanceContext Appearance { get; set; }
        ItemFormatter itemFormatter;
        internal ItemFormatter ItemFormatter {
            get => itemFormatter;
            set {
                // This is a reference comparison, so assigning the same instance again raises no
                // notification.
                if(itemFormatter == value)
                    return;
                itemFormatter = value;
                OnItemFormatterChanged(itemFormatter);
            }
        }
        protected abstract void OnItemFormatterChanged(object newValue);
    }
}
