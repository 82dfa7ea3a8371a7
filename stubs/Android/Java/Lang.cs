// Stand-in for the Java.Lang types of the Android runtime (Mono.Android) that the project's files use.
using System;

namespace Java.Lang {
    /// <summary>Root of the Java peer types; the handle names the peer in the stand-in's handle table (Java/Interop.cs).</summary>
    public partial class Object : IDisposable {
        public Object() { Handle = Java.Interop.JniPeers.Add(this); }
        public Object(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) { SetHandle(handle, transfer); }
        public IntPtr Handle { get; private set; }
        protected void SetHandle(IntPtr value, Android.Runtime.JniHandleOwnership transfer) {
            Handle = value;
            Java.Interop.JniPeers.Register(value, this);
        }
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
