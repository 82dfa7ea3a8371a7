/*
 * Base for appearance objects that attach to one owner at a time and tell that owner when they
 * change. Attaching sets the owner, which also becomes the element's Parent, and reports a change
 * at once. Property callbacks reach the owner through RaiseChanged.
 */
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui.Controls;
using System;

namespace DevExpress.Maui.Core {
    public abstract class AppearanceBase : Element, IAppearanceElement {
        IAppearanceOwner owner;
        readonly object mergedStyle;

        /// <summary>
        /// The parameters take the shape of a property-change callback: the element, the old value
        /// and the new value. The old and new values are ignored, and only the owner is notified.
        /// </summary>
        protected static void RaiseChanged<T, TProperty>(T b, TProperty ov, TProperty nv) where T : AppearanceBase {
            b.RaiseChanged();
        }
        protected IAppearanceOwner Owner {
            get { return owner; }
            set {
                owner = value;
                // An owner that is not an Element leaves Parent null, and detaching clears Parent
                // as well.
                Parent = owner as Element;
            }
        }
        protected AppearanceBase() {
            mergedStyle = MauiReflection.MergedStyle.Create(GetType(), this);
        }
        void RaiseChanged() {
            // OnAppearanceChanged is always passed false here, and with no owner the change is
            // dropped.
            if (Owner != null) Owner.OnAppearanceChanged(false);
        }
        void IAppearanceElement.Attach(IAppearanceOwner owner) {
            // An appearance already attached cannot attach to a second owner, so sharing one
            // instance, as a style would, throws.
            if (Owner != null) {
                throw new InvalidOperationException("Don't use styles!");
            }
            Owner = owner;
            RaiseChanged();
        }
        void IAppearanceElement.Detach() {
            Owner = null;
        }
        internal bool TestIsAttached {
            get { return owner != null; }
        }
    }
}
