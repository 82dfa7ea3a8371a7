using System;
using DevExpress.Maui.Core.Internal;

namespace DevExpress.Maui.Editors.Internal {
    /// <summary>The editors' uses of the core Locker: run an action only while nobody holds it.</summary>
    static class LockerExtensions {
        /// <summary>Runs the action unless the locker is held, without taking it.</summary>
        public static void DoIfNotLocked(this Locker locker, Action action) {
            if(!locker.IsLocked)
                action();
        }
        /// <summary>Runs the action holding the locker, unless it is already held.</summary>
        public static void DoLockedActionIfNotLocked(this Locker locker, Action action) {
            if(!locker.IsLocked)
                locker.DoLockedAction(action);
        }
    }
}
