/*
 * Registers bindable properties through a fluent chain. New<T>() gives a registrar for owner type
 * T, and Create reads the property name from a lambda such as x => x.Title. The returned builder
 * gathers a default value, a default binding mode, changing and changed handlers, and a coercion.
 * AsProperty or AsReadOnlyProperty then passes them to BindableProperty.Create or CreateReadOnly.
 * The typed handlers are wrapped into MAUI delegates that cast the bindable to T and the values to
 * TProperty, so the builder must be fully configured before registration.
 */
using System;
using System.Linq.Expressions;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Core.Internal {
    /// <summary>
    /// Fluent builder of bindable properties: Create names the property by a member expression of
    /// the owner type T, and AsProperty (or AsReadOnlyProperty) registers it.
    /// </summary>
    public static class BindableRegistrar {
        public static BindableRegistrar<T> New<T>() where T : BindableObject => new BindableRegistrar<T>();
    }

    public partial class BindableRegistrar<T> where T : BindableObject {
        public BindablePropertyBuilder<T, TProperty> Create<TProperty>(Expression<Func<T, TProperty>> property) {
            // A lambda whose result is converted, for example to object, has a Convert node around
            // the member access, which is stripped here. Any body that is not a member access
            // throws InvalidCastException.
            var body = property.Body is UnaryExpression unary ? unary.Operand : property.Body;
            return new BindablePropertyBuilder<T, TProperty>(((MemberExpression)body).Member.Name);
        }
    }

    public class BindablePropertyBuilder<T, TProperty> where T : BindableObject {
        readonly string name;
        /// <summary>
        /// Unless a With call changes them, a property defaults to default(TProperty) with OneWay
        /// binding.
        /// </summary>
        object defaultValue = default(TProperty);
        BindingMode defaultBindingMode = BindingMode.OneWay;
        Action<T, TProperty, TProperty> changed;
        Action<T, TProperty, TProperty> changing;
        Func<T, TProperty, TProperty> coerce;

        internal BindablePropertyBuilder(string name) {
            this.name = name;
        }

        public BindablePropertyBuilder<T, TProperty> WithDefaultValue(TProperty value) {
            defaultValue = value;
            return this;
        }
        /// <summary>
        /// Called with no argument, it makes the default binding TwoWay.
        /// </summary>
        public BindablePropertyBuilder<T, TProperty> WithDefaultBinding(BindingMode mode = BindingMode.TwoWay) {
            defaultBindingMode = mode;
            return this;
        }
        public BindablePropertyBuilder<T, TProperty> WhenChanged(Action<T> action) {
            return WhenChanged((e, o, n) => action(e));
        }
        public BindablePropertyBuilder<T, TProperty> WhenChanged(Action<T, TProperty, TProperty> action) {
            // Handlers accumulate, so several WhenChanged calls all run in the order they were
            // added. WithCoerce, by contrast, replaces the previous coercion.
            changed += action;
            return this;
        }
        public BindablePropertyBuilder<T, TProperty> WhenChanging(Action<T> action) {
            return WhenChanging((e, o, n) => action(e));
        }
        public BindablePropertyBuilder<T, TProperty> WhenChanging(Action<T, TProperty, TProperty> action) {
            changing += action;
            return this;
        }
        public BindablePropertyBuilder<T, TProperty> WithCoerce(Func<T, TProperty, TProperty> coerce) {
            this.coerce = coerce;
            return this;
        }

        public BindableProperty AsProperty() {
            return BindableProperty.Create(name, typeof(TProperty), typeof(T), defaultValue, defaultBindingMode,
                propertyChanging: Changing(), propertyChanged: Changed(), coerceValue: Coerce());
        }
        public BindablePropertyKey AsReadOnlyProperty() {
            return BindableProperty.CreateReadOnly(name, typeof(TProperty), typeof(T), defaultValue, defaultBindingMode,
                propertyChanging: Changing(), propertyChanged: Changed(), coerceValue: Coerce());
        }

        /// <summary>
        /// A value that is not a TProperty, such as null for a value type, becomes default, so
        /// handlers receive 0 or false instead of failing.
        /// </summary>
        static TProperty Cast(object value) => value is TProperty typed ? typed : default;
        BindableProperty.BindingPropertyChangedDelegate Changed() {
            // Delegates are immutable, so this captures the current handler list; handlers added
            // after registration never reach the property. When no handlers exist, null is
            // returned and MAUI gets no callback.
            var action = changed;
            return action == null ? null : (b, o, n) => action((T)b, Cast(o), Cast(n));
        }
        BindableProperty.BindingPropertyChangingDelegate Changing() {
            var action = changing;
            return action == null ? null : (b, o, n) => action((T)b, Cast(o), Cast(n));
        }
        BindableProperty.CoerceValueDelegate Coerce() {
            var func = coerce;
            return func == null ? null : (b, v) => func((T)b, Cast(v));
        }
    }
}
