/*
 * Works out each appearance value that an owner uses. If a bindable object has the property
 * explicitly set, that value wins. Otherwise a fallback is computed, usually the theme resource
 * under a key and then the property's default. Subclasses supply the light or dark resource
 * dictionary and the cache dictionary that GetResource fills.
 */
using System;
using System.Collections.Generic;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Core.Internal {
    /// <summary>
    /// Effective appearance values of an owner: a value set on the element (or on an appearance
    /// object) wins; otherwise the current theme's resource under the key, or the fallback.
    /// </summary>
    public abstract partial class ActualAppearanceBase {
        protected ActualAppearanceBase(IAppearanceOwner owner) {
            Owner = owner;
        }
        protected IAppearanceOwner Owner { get; }
        /// <summary>
        /// If the owner is not a BindableObject, this is null and the source-taking overloads go
        /// straight to the fallback.
        /// </summary>
        protected virtual BindableObject Element => Owner as BindableObject;

        protected abstract ResourceDictionary GetThemeResources(bool isLight);
        protected abstract Dictionary<string, object> GetResourceCache();

        /// <summary>
        /// Every theme except Dark counts as light, including Unspecified and having no current
        /// Application.
        /// </summary>
        protected static bool IsLightTheme => Application.Current?.RequestedTheme != AppTheme.Dark;

        /// <summary>
        /// Reads without the IsSet check, so an unset property yields its own default and never a
        /// theme resource.
        /// </summary>
        protected object GetValue(BindableProperty property) {
            return Element.GetValue(property);
        }
        protected object GetValue(BindableProperty property, string resourceKey) {
            return GetValue(Element, property, resourceKey);
        }
        protected object GetValue(BindableProperty property, Func<object> defaultValue) {
            return GetValue(Element, property, defaultValue);
        }
        /// <summary>
        /// If the resource is missing or null, the property's DefaultValue is used.
        /// </summary>
        protected object GetValue(BindableObject source, BindableProperty property, string resourceKey) {
            return GetValue(source, property, () => GetResource(resourceKey) ?? property.DefaultValue);
        }
        protected object GetValue(BindableObject source, BindableProperty property, Func<object> defaultValue) {
            if(source != null && source.IsSet(property))
                return source.GetValue(property);
            return defaultValue();
        }
        protected object GetValue(string resourceKey) {
            return GetResource(resourceKey);
        }

        /// <summary>Theme resources are cached per theme and key.</summary>
        object GetResource(string key) {
            bool isLight = IsLightTheme;
            var cache = GetResourceCache();
            // For example, key "X" is cached as "Dark:X" under the dark theme, so a theme switch
            // reads a separate entry rather than the other theme's value.
            string cacheKey = (isLight ? "Light:" : "Dark:") + key;
            if(cache.TryGetValue(cacheKey, out var value))
                return value;
            // A missing key leaves value null, and that null is cached too, so each theme
            // dictionary is searched at most once per key.
            GetThemeResources(isLight).TryGetValue(key, out value);
            cache[cacheKey] = value;
            return value;
        }
    }
}
