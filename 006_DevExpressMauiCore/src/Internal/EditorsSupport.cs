using System;
using System.Linq.Expressions;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Core.Internal {
    public partial class BindableRegistrar<T> {
        /// <summary>Starts a property of T without a registrar instance.</summary>
        public static BindablePropertyBuilder<T, TProperty> Register<TProperty>(Expression<Func<T, TProperty>> property) {
            return new BindableRegistrar<T>().Create(property);
        }
    }

    public abstract partial class ActualAppearanceBase {
        /// <summary>The current theme's resource under the key, or null.</summary>
        protected object FindResource(string resourceKey) {
            return GetValue(resourceKey);
        }
    }

    public static class InputHelper {
        /// <summary>
        /// Asks the soft keyboard to type into the focused view inside the element's native view;
        /// nothing happens while the element has no native view or nothing in it has focus.
        /// </summary>
        public static void ShowKeyboardOnAndroid(VisualElement element) {
            if(element.Handler?.PlatformView is not global::Android.Views.View view || view.FindFocus() is not global::Android.Views.View focused)
                return;
            var keyboard = view.Context.GetSystemService(global::Android.Content.Context.InputMethodService) as global::Android.Views.InputMethods.InputMethodManager;
            keyboard?.ShowSoftInput(focused, global::Android.Views.InputMethods.ShowFlags.Implicit);
        }
    }
}
