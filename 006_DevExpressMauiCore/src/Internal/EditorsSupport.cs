using System;
using System.Linq.Expressions;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Core.Internal {
    /// <summary>
    /// Registers bindable properties named after the CLR property that the expression selects.
    /// </summary>
    public partial class BindingUtils {
        public static BindingUtils Instance { get; } = new BindingUtils();

        public BindableProperty CreateBindableProperty<TOwner, TProperty>(Expression<Func<TOwner, TProperty>> property, TProperty defaultValue = default, BindingMode mode = BindingMode.OneWay) where TOwner : BindableObject {
            return BindableProperty.Create(GetName(property), typeof(TProperty), typeof(TOwner), defaultValue, mode);
        }
        public BindablePropertyKey CreateBindablePropertyReadOnly<TOwner, TProperty>(Expression<Func<TOwner, TProperty>> property, TProperty defaultValue = default) where TOwner : BindableObject {
            return BindableProperty.CreateReadOnly(GetName(property), typeof(TProperty), typeof(TOwner), defaultValue);
        }
        static string GetName(LambdaExpression property) {
            var body = property.Body is UnaryExpression unary ? unary.Operand : property.Body;
            return ((MemberExpression)body).Member.Name;
        }
    }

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

    /// <summary>Builds a MAUI font from an element's font attributes, family and size.</summary>
    public static class FontBuilder {
        public static Font CreateFont(FontAttributes attributes, string family, double size) {
            var weight = (attributes & FontAttributes.Bold) != 0 ? FontWeight.Bold : FontWeight.Regular;
            var slant = (attributes & FontAttributes.Italic) != 0 ? FontSlant.Italic : FontSlant.Default;
            return family == null ? Font.SystemFontOfSize(size, weight, slant) : Font.OfSize(family, size, weight, slant);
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
