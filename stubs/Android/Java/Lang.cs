// Stand-in for the Java.Lang types of the Android runtime (Mono.Android) that the project's files use.
using System;

namespace Java.Lang {
    /// <summary>Root of the Java peer types; the handle is a plain counter here.</summary>
    public partial class Object : IDisposable {
        static long lastHandle;
        public Object() { Handle = (IntPtr)System.Threading.Interlocked.Increment(ref lastHandle); }
        public Object(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) { Handle = handle; }
        public IntPtr Handle { get; }
        public void Dispose() { Dispose(true); }
        protected virtual void Dispose(bool disposing) { }
    }

    public sealed partial class Boolean : Object {
        public static readonly Boolean True = new Boolean(true);
        public static readonly Boolean False = new Boolean(false);
        public Boolean(bool value) { Value = value; }
        public bool Value { get; }
        public bool BooleanValue() => Value;
    }
}
