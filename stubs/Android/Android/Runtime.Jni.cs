// Stand-in for the JNI entry points of Mono.Android (Android.Runtime) that the vendor's bindings call. Handles name
// managed peers and strings in the stand-in's handle table (Java/Interop.cs); there is no JVM behind them.
using System;
using System.Linq;
using System.Reflection;
using Java.Interop;

namespace Android.Runtime {
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute {
        public RegisterAttribute(string name) { Name = name; }
        public RegisterAttribute(string name, string signature, string connector) : this(name) { Signature = signature; Connector = connector; }
        public string Name { get; }
        public string Signature { get; set; }
        public string Connector { get; set; }
        public bool DoNotGenerateAcw { get; set; }
    }

    public interface IJavaObject : IDisposable, IJavaPeerable {
        IntPtr Handle { get; }
    }

    public class XAPeerMembers : JniPeerMembers {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType) { }
    }

    public static class JNINativeWrapper {
        /// <summary>No marshalling across a VM is needed: the callback is used as given.</summary>
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }

    public static class JNIEnv {
        public static IntPtr NewString(string text) => text == null ? IntPtr.Zero : JniPeers.Add(text);
        public static string GetString(IntPtr handle, JniHandleOwnership transfer) {
            var text = JniPeers.Resolve(handle) as string;
            if(transfer == JniHandleOwnership.TransferLocalRef) DeleteLocalRef(handle);
            return text;
        }
        /// <summary>Local references to strings go; peers keep their handle for their whole life.</summary>
        public static void DeleteLocalRef(IntPtr handle) {
            if(JniPeers.Resolve(handle) is string) JniPeers.Remove(handle);
        }
        public static IntPtr NewGlobalRef(IntPtr handle) => handle;
        public static void DeleteGlobalRef(IntPtr handle) { }
        public static IntPtr ToLocalJniHandle(IJavaObject value) => value?.Handle ?? IntPtr.Zero;

        public static IntPtr StartCreateInstance(string jniClassName, string signature) => JniPeers.Add(null);
        public static void FinishCreateInstance(IntPtr handle, string signature) { }

        /// <summary>The class of a peer: the Java name its type (or a base type) is registered under.</summary>
        public static IntPtr GetObjectClass(IntPtr handle) => new JniType(GetClassNameFromInstance(handle)).PeerReference.Handle;
        public static string GetClassNameFromInstance(IntPtr handle) {
            var type = JniPeers.Resolve(handle)?.GetType();
            for(; type != null; type = type.BaseType)
                if(type.GetCustomAttribute<RegisterAttribute>(false) is RegisterAttribute register) return register.Name;
            return null;
        }
        /// <summary>True when the peer's type or one of its interfaces is registered under the class's Java name.</summary>
        public static bool IsInstanceOf(IntPtr handle, IntPtr classHandle) {
            var peer = JniPeers.Resolve(handle);
            var name = (JniPeers.Resolve(classHandle) as JniType)?.Name;
            if(peer == null || name == null) return false;
            var type = peer.GetType();
            return type.GetInterfaces().Concat(Enumerable.Repeat(type, 1))
                .Any(t => { for(; t != null; t = t.BaseType) if(t.GetCustomAttribute<RegisterAttribute>(false)?.Name == name) return true; return false; });
        }
        public static IntPtr GetMethodID(IntPtr classHandle, string name, string signature) => JniPeers.Add(name + "." + signature);
        /// <summary>Calls, on the peer, the interface method registered under the method id's Java name and signature.</summary>
        public static void CallVoidMethod(IntPtr handle, IntPtr methodId) {
            var id = JniPeers.Resolve(methodId) as string;
            int dot = id?.IndexOf('.') ?? -1;
            if(dot > 0) JniPeers.CallInterfaceMethod(JniPeers.Resolve(handle), id.Substring(0, dot), id.Substring(dot + 1));
        }
    }
}
