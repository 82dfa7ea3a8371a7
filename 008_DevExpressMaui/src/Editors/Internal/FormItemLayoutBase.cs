/*
 * Base layout that ties bindable view properties to its children. Subclasses register each
 * property by name; when a registered property changes, the view previously stored for that name
 * leaves Children, and a new non-null value is added, so each property owns at most one child.
 * Registering the same property twice throws from Dictionary.Add.
 */
using Microsoft.Maui.Controls;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using View = Microsoft.Maui.Controls.View;

namespace DevExpress.Maui.Editors.Internal
{
    abstract class FormItemLayoutBase : Microsoft.Maui.Controls.Layout
    {
        Dictionary<string, View> Views { get; } = new Dictionary<string, View>();
        Dictionary<string, BindableProperty> RegisteredViews { get; } = new Dictionary<string, BindableProperty>();

        protected void RegisterViewProperty(BindableProperty viewProperty) {
            RegisteredViews.Add(viewProperty.PropertyName, viewProperty);
        }

        protected override void OnPropertyChanged([CallerMemberName] string? propertyName = null) {
            base.OnPropertyChanged(propertyName);
            if(RegisteredViews.TryGetValue(propertyName, out var property)) {
                UpdateView(propertyName, (Microsoft.Maui.Controls.View)GetValue(property));
            }
        }

        /// <summary>
        /// Null removes the existing child without a replacement; children are appended in the
        /// order their properties are set.
        /// </summary>
        protected void UpdateView(string name, View view) {
            if(Views.TryGetValue(name, out var prevV)) {
                Children.Remove(prevV);
                Views.Remove(name);
            }
            if(view != null) {
                Add(view);
                Views.Add(name, view);
            }
        }

        protected View GetView(string name) {
            if(Views.TryGetValue(name, out var view))
                return view;
            return null;
        }
    }
}
