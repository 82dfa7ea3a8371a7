// Stand-in for the peer side of Java.Lang.Object in Mono.Android (the members the vendor's bindings use) and for the
// boxed Java values and runnables the project's files create.
using System;

namespace Java.Lang {
    public partial class Object : Android.Runtime.IJavaObject, Java.Interop.IJavaPeerable {
        public virtual Java.Interop.JniPeerMembers JniPeerMembers => null;
        protected virtual IntPtr ThresholdClass => IntPtr.Zero;
        protected virtual Type ThresholdType => typeof(Object);

        /// <summary>The managed peer a handle names, or null for a null or unknown handle.</summary>
        public static T GetObject<T>(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) where T : class {
            return Java.Interop.JniPeers.Resolve(handle) as T;
        }
        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, Android.Runtime.JniHandleOwnership transfer) where T : class {
            return GetObject<T>(handle, transfer);
        }

        public static implicit operator Object(int value) => new Integer(value);
    }

    public sealed partial class Integer : Object {
        public Integer(int value) { Value = value; }
        int Value { get; }
        public int IntValue() => Value;
        public override string ToString() => Value.ToString();
    }

    public partial interface IRunnable : Android.Runtime.IJavaObject {
        void Run();
    }

    /// <summary>A runnable that calls the given action.</summary>
    public sealed partial class Runnable : Object, IRunnable {
        readonly Action handler;
        public Runnable(Action handler) { this.handler = handler; }
        public void Run() { handler?.Invoke(); }
    }
}
