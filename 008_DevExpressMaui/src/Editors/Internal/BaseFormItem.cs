/*
 * Base for form items that keep their visual parts in step through a list of connectors filled by
 * the subclass. Property changes are forwarded to each connector by name, and binding-context
 * changes are passed on. Handler changes, parent changes and appearance notifications trigger a
 * full refresh of every connector.
 */
namespace DevExpress.Maui.Editors.Internal {
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using DevExpress.Maui.Core.Internal;
    using Microsoft.Maui.Controls;
    public abstract class BaseFormItem : Layout, IAppearanceOwner {
        List<IFormItemConnector> Connectors { get; }
        protected BaseFormItem() {
            DisableLayout = true;
#nullable disable
            // The list must exist before CreateConnectors fills it; the subclass hooks then run in
            // a fixed order: connectors, then appearance instance, then default view.
            Connectors = new List<IFormItemConnector>();
            CreateConnectors(Connectors);
            CreateActualAppearanceInstance();
            CreateDefaultView();
        }
        protected abstract void CreateConnectors(IList<IFormItemConnector> connectors);
        protected abstract void CreateActualAppearanceInstance();
        protected abstract void CreateDefaultView();
        protected override void OnHandlerChanged() {
            base.OnHandlerChanged();
            UpdateAppearance();
        }
        protected override void OnParentSet() {
            base.OnParentSet();
            UpdateAppearance();
        }
        protected override void OnBindingContextChanged() {
            base.OnBindingContextChanged();
            Connectors.ForEach(x => x.OnBindingContextChanged());
        }
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null) {
            base.OnPropertyChanged(propertyName);
            // The null check covers property changes raised before the constructor has assigned
            // Connectors.
            Connectors?.ForEach(x => x.UpdateProperty(propertyName));
        }
        protected virtual void UpdateAppearance() {
            Connectors.ForEach(x => x.UpdateAll());
        }
        void IAppearanceOwner.OnAppearanceChanged(bool isThemeChanged) {
            UpdateAppearance();
        }
        bool IAppearanceOwner.IsLoaded { get => IsLoaded; }
    }
}
