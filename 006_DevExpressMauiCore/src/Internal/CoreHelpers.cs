/*
 * Gathers small static helpers the controls share: unset and common color constants, a
 * change-checked field setter, element-wise list comparison, reflection over list item types and
 * public properties, running an action on a dispatcher's thread, screen size in device-independent
 * units, and wrappers over MAUI members, two of them reached by reflection. The classes are
 * independent of each other and keep no mutable state; the only cached values are reflection
 * lookups stored once in static readonly fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Dispatching;

namespace DevExpress.Maui.Core.Internal {
    /// <summary>Colors that mean "not set": MAUI keeps an unset color as null.</summary>
    public static class DXColor {
        public static readonly Microsoft.Maui.Graphics.Color Default = null;
        public static readonly Microsoft.Maui.Graphics.Color NullColor = null;
        public static readonly Microsoft.Maui.Graphics.Color Transparent = Microsoft.Maui.Graphics.Colors.Transparent;
        public static readonly Microsoft.Maui.Graphics.Color Black = Microsoft.Maui.Graphics.Colors.Black;
        public static readonly Microsoft.Maui.Graphics.Color White = Microsoft.Maui.Graphics.Colors.White;
        public static readonly Microsoft.Maui.Graphics.Color Red = Microsoft.Maui.Graphics.Colors.Red;
        public static readonly Microsoft.Maui.Graphics.Color Gray = Microsoft.Maui.Graphics.Colors.Gray;
        public static readonly Microsoft.Maui.Graphics.Color LightGray = Microsoft.Maui.Graphics.Colors.LightGray;
    }

    public static class SetPropertyHelper {
        /// <summary>Stores the value and runs changed only when it differs from the old one.</summary>
        public static bool Set<T>(ref T field, T value, Action changed) {
            // The default comparer uses IEquatable<T> when T has it, else Equals, and treats two
            // nulls as equal: field 5 and value 5 return false without calling changed.
            if(EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            // Runs after the assignment, so the callback already sees the new value; a null
            // callback is allowed.
            changed?.Invoke();
            return true;
        }
    }

    public static class ListHelper {
        public static bool AreEqual<T>(IList<T> first, IList<T> second) {
            // Also covers both lists being null, which counts as equal.
            if(ReferenceEquals(first, second)) return true;
            if(first == null || second == null || first.Count != second.Count) return false;
            for(int i = 0; i < first.Count; i++)
                if(!Equals(first[i], second[i])) return false;
            return true;
        }
    }

    public static class TypeHelper {
        /// <summary>The item type of a generic list or enumerable type, or null.</summary>
        public static Type GetRowType(Type listType, out Type enumerableType) {
            // A type's own IEnumerable<T> is not among its GetInterfaces, so that case is checked
            // first. For a type with several IEnumerable<> interfaces, FirstOrDefault takes
            // whichever reflection lists first.
            enumerableType = listType.IsGenericType && listType.GetGenericTypeDefinition() == typeof(IEnumerable<>)
                ? listType
                : listType.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
            // List<string> gives IEnumerable<string> and row type string; a non-generic type such
            // as ArrayList gives null for both.
            return enumerableType?.GetGenericArguments()[0];
        }
    }

    public static class ReflectionUtils {
        /// <summary>
        /// Only public instance properties match; a null item yields null, so the callers report
        /// the property as missing.
        /// </summary>
        static PropertyInfo FindProperty(object item, string name) => item?.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
        public static bool TryGetPropertyValue(object item, string propertyName, out object value) {
            var property = FindProperty(item, propertyName);
            value = property?.GetValue(item);
            return property != null;
        }
        /// <summary>
        /// Returns null both for a missing property and for a property whose value is null; callers
        /// that must tell these apart use TryGetPropertyValue.
        /// </summary>
        public static object GetPropertyValue(object item, string propertyName) {
            TryGetPropertyValue(item, propertyName, out var value);
            return value;
        }
        public static bool TrySetPropertyValue(object item, string propertyName, object value) {
            var property = FindProperty(item, propertyName);
            // A read-only property returns false instead of making SetValue throw; a value of the
            // wrong type still throws.
            if(property == null || !property.CanWrite) return false;
            property.SetValue(item, value);
            return true;
        }
    }

    public static class DispatcherExtensions {
        /// <summary>Runs the action at once on the dispatcher's thread, or dispatches it there.</summary>
        public static void DispatchIfRequered(this IDispatcher dispatcher, Action action) {
            // A null dispatcher runs the action inline on the calling thread, as does one whose
            // thread is already the current one.
            if(dispatcher == null || !dispatcher.IsDispatchRequired)
                action();
            else
                dispatcher.Dispatch(action);
        }
    }

    public static class DisplayHelper {
        public static event EventHandler<DisplayInfoChangedEventArgs> MainDisplayInfoChanged {
            add => DeviceDisplay.Current.MainDisplayInfoChanged += value;
            remove => DeviceDisplay.Current.MainDisplayInfoChanged -= value;
        }
        static DisplayInfo Info => DeviceDisplay.Current.MainDisplayInfo;
        /// <summary>
        /// Pixels are divided by density to give device-independent units: 1080 px at density 2.625
        /// gives about 411.4. A density of zero or less returns the raw pixel width.
        /// </summary>
        public static double CurrentScreenWidth => Info.Density > 0 ? Info.Width / Info.Density : Info.Width;
        public static double CurrentScreenHeight => Info.Density > 0 ? Info.Height / Info.Density : Info.Height;
    }

    /// <summary>Access to MAUI members that controls call from their handlers.</summary>
    public static class MauiReflection {
        public static class VisualElement {
            /// <summary>
            /// The cast reaches PlatformSizeChanged through the IVisualElementController interface.
            /// </summary>
            public static void PlatformSizeChanged(Microsoft.Maui.Controls.VisualElement element) => ((IVisualElementController)element).PlatformSizeChanged();
        }
        public static class Element {
            public static void SetValueFromRenderer(Microsoft.Maui.Controls.Element element, BindableProperty property, object value) => element.SetValueFromRenderer(property, value);
            public static void SetValueFromRenderer(Microsoft.Maui.Controls.Element element, BindablePropertyKey property, object value) => element.SetValueFromRenderer(property, value);
        }
        public static class IElementController {
            public static void SetValueFromRenderer(Microsoft.Maui.Controls.IElementController element, BindableProperty property, object value) => element.SetValueFromRenderer(property, value);
            public static void SetValueFromRenderer(Microsoft.Maui.Controls.IElementController element, BindablePropertyKey property, object value) => element.SetValueFromRenderer(property, value);
        }
        public static class BindableObject {
            /// <summary>
            /// Looked up once, by name and by the exact parameter list (property, value, flags);
            /// the invoke below depends on this lookup having found the method.
            /// </summary>
            static readonly MethodInfo setValueCore = typeof(Microsoft.Maui.Controls.BindableObject).GetMethod("SetValueCore", BindingFlags.Instance | BindingFlags.NonPublic,
                new[] { typeof(BindableProperty), typeof(object), typeof(SetValueFlags) });
            public static void SetInheritedBindingContext(Microsoft.Maui.Controls.BindableObject bindable, object value) => Microsoft.Maui.Controls.BindableObject.SetInheritedBindingContext(bindable, value);
            /// <summary>
            /// Invoke boxes the flags into the argument array, and an exception thrown inside
            /// SetValueCore arrives wrapped in a TargetInvocationException.
            /// </summary>
            public static void SetValueCore(Microsoft.Maui.Controls.BindableObject bindable, BindableProperty property, object value, SetValueFlags flags) => setValueCore.Invoke(bindable, new[] { property, value, flags });
        }
        /// <summary>MAUI's internal style of an element: its implicit and class styles.</summary>
        public static class MergedStyle {
            /// <summary>
            /// Loaded by name from the assembly that defines Style; the type is not reachable at
            /// compile time, so Create returns a plain object.
            /// </summary>
            static readonly Type type = typeof(Microsoft.Maui.Controls.Style).Assembly.GetType("Microsoft.Maui.Controls.MergedStyle");
            /// <summary>
            /// Activator picks the constructor that takes a target Type and the BindableObject it
            /// styles.
            /// </summary>
            public static object Create(Type targetType, Microsoft.Maui.Controls.BindableObject target) => Activator.CreateInstance(type, targetType, target);
        }
    }
}
