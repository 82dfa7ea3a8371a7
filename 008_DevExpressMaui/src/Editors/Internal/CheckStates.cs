/*
 * Defines two immutable event-argument classes, each carrying an icon type and the name of a
 * changed property. One fixes the icon type to CheckEditIconType, and the other takes it as the
 * type parameter T.
 */
using System;

namespace DevExpress.Maui.Editors.Internal {
    class CheckEditIconPropertyChangedEventArgs : EventArgs {
        public CheckEditIconType IconType { get; }
        public string PropertyName { get; }
        public CheckEditIconPropertyChangedEventArgs(CheckEditIconType iconType, string propertyName) {
            IconType = iconType;
            this.PropertyName = propertyName;
        }
    }
    class IconPropertyChangedEventArgs<T> : EventArgs {
        public T IconType { get; }
        public string PropertyName { get; }
        public IconPropertyChangedEventArgs(T iconType, string propertyName) {
            IconType = iconType;
            this.PropertyName = propertyName;
        }
    }
}
