// Stand-in for Java.Interop (the JNI layer under Mono.Android) as the vendor's bindings call it: there is no JVM, so
// handles name managed peers and strings in a table, and the "Java side" of a bound object is plain state per instance:
// a setter call (setX / field write) stores its argument, the matching getter (getX / isX / field read) returns it.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Java.Interop {
    public interface IJavaPeerable {
        JniPeerMembers JniPeerMembers { get; }
    }

    public readonly struct JniObjectReference {
        public JniObjectReference(IntPtr handle) { Handle = handle; }
        public IntPtr Handle { get; }
    }

    /// <summary>One JNI call argument: a primitive, or the handle of an object.</summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct JniArgumentValue {
        [FieldOffset(0)] bool z;
        [FieldOffset(0)] int i;
        [FieldOffset(0)] long j;
        [FieldOffset(0)] float f;
        [FieldOffset(0)] double d;
        [FieldOffset(0)] IntPtr l;
        public JniArgumentValue(bool value) { this = default; z = value; }
        public JniArgumentValue(int value) { this = default; i = value; }
        public JniArgumentValue(long value) { this = default; j = value; }
        public JniArgumentValue(float value) { this = default; f = value; }
        public JniArgumentValue(double value) { this = default; d = value; }
        public JniArgumentValue(IntPtr value) { this = default; l = value; }
        public JniArgumentValue(JniObjectReference value) { this = default; l = value.Handle; }

        /// <summary>The argument as a managed value, read by its JNI type letter.</summary>
        internal object ToObject(char type) => type switch {
            'Z' => z, 'I' or 'S' or 'B' or 'C' => i, 'J' => j, 'F' => f, 'D' => d, _ => JniPeers.Resolve(l),
        };
    }

    /// <summary>The table behind every handle: managed peers, strings and classes, held weakly.</summary>
    static class JniPeers {
        static readonly Dictionary<IntPtr, WeakReference<object>> table = new();
        static long lastHandle;

        internal static IntPtr Add(object value) {
            var handle = (IntPtr)System.Threading.Interlocked.Increment(ref lastHandle);
            Register(handle, value);
            return handle;
        }
        internal static void Register(IntPtr handle, object value) {
            if(handle == IntPtr.Zero) return;
            lock(table) table[handle] = new WeakReference<object>(value);
        }
        internal static void Remove(IntPtr handle) {
            lock(table) table.Remove(handle);
        }
        internal static object Resolve(IntPtr handle) {
            lock(table)
                return handle != IntPtr.Zero && table.TryGetValue(handle, out var reference) && reference.TryGetTarget(out var value) ? value : null;
        }
        /// <summary>A reference handed back to the binding: a peer's own handle, or a new handle for a string.</summary>
        internal static JniObjectReference ToReference(object value) => value switch {
            null => default,
            Java.Lang.Object peer => new JniObjectReference(peer.Handle),
            _ => new JniObjectReference(Add(value)),
        };
        /// <summary>
        /// A call from the Java side into a managed implementation of a bound Java interface: the interface method
        /// registered under the Java name and signature is invoked on the peer.
        /// </summary>
        internal static object CallInterfaceMethod(object peer, string name, string signature, params object[] arguments) {
            foreach(var type in peer?.GetType().GetInterfaces() ?? Type.EmptyTypes)
                foreach(var method in type.GetMethods())
                    if(Attribute.GetCustomAttribute(method, typeof(Android.Runtime.RegisterAttribute)) is Android.Runtime.RegisterAttribute r && r.Name == name && r.Signature == signature)
                        return method.Invoke(peer, arguments);
            return null;
        }
        /// <summary>The JNI type letters of the parameters of a signature such as "(ILjava/lang/String;Z)V".</summary>
        internal static List<char> ParameterTypes(string signature) {
            var types = new List<char>();
            int start = signature.IndexOf('(');
            for(int k = start + 1; k > 0 && k < signature.Length && signature[k] != ')'; k++) {
                char c = signature[k];
                while(signature[k] == '[') { c = 'L'; k++; }
                if(signature[k] == 'L') k = signature.IndexOf(';', k);
                types.Add(c);
            }
            return types;
        }
    }

    /// <summary>A Java class by name; its PeerReference is a handle the JNIEnv calls understand.</summary>
    public sealed class JniType {
        internal JniType(string name) { Name = name; PeerReference = new JniObjectReference(JniPeers.Add(this)); }
        public string Name { get; }
        public JniObjectReference PeerReference { get; }
    }

    public class JniPeerMembers {
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType) {
            JniPeerTypeName = jniPeerTypeName;
            ManagedPeerType = managedPeerType;
            JniPeerType = new JniType(jniPeerTypeName);
            InstanceMethods = new JniInstanceMethods(this);
            InstanceFields = new JniInstanceFields();
        }
        public string JniPeerTypeName { get; }
        public Type ManagedPeerType { get; }
        public JniType JniPeerType { get; }
        public JniInstanceMethods InstanceMethods { get; }
        public JniInstanceFields InstanceFields { get; }

        static readonly ConditionalWeakTable<object, Dictionary<string, object>> states = new();
        /// <summary>The Java-side state of one instance: property or field name to value.</summary>
        internal static Dictionary<string, object> StateOf(IJavaPeerable self) => states.GetOrCreateValue(self);
    }

    /// <summary>
    /// Method calls by "name.signature": "setX.(T)V" stores the argument as X, "getX.()T" and "isX.()Z" read it back,
    /// and any other method keeps its last arguments under its name (a getter of something never set yields the default).
    /// </summary>
    public sealed unsafe class JniInstanceMethods {
        readonly JniPeerMembers members;
        internal JniInstanceMethods(JniPeerMembers members) { this.members = members; }

        public JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters) {
            return new JniObjectReference(JniPeers.Add(null));
        }
        /// <summary>
        /// The Java constructor keeps its arguments as the properties their names give (found on the binding's
        /// constructor registered under the signature): groupName is then read by getGroupName, isVisible by isVisible.
        /// </summary>
        public void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters) {
            var types = JniPeers.ParameterTypes(constructorSignature);
            var constructor = Array.Find(members.ManagedPeerType.GetConstructors(),
                c => Attribute.GetCustomAttribute(c, typeof(Android.Runtime.RegisterAttribute)) is Android.Runtime.RegisterAttribute r && r.Signature == constructorSignature);
            if(constructor == null) return;
            var state = JniPeerMembers.StateOf(self);
            var names = constructor.GetParameters();
            for(int k = 0; k < types.Count && k < names.Length; k++) {
                string name = names[k].Name;
                if(name.Length > 2 && name.StartsWith("is") && char.IsUpper(name[2])) name = name.Substring(2);
                state[char.ToUpperInvariant(name[0]) + name.Substring(1)] = parameters[k].ToObject(types[k]);
            }
        }

        object Invoke(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) {
            int dot = encodedMember.IndexOf('.');
            string name = encodedMember.Substring(0, dot), signature = encodedMember.Substring(dot + 1);
            var types = JniPeers.ParameterTypes(signature);
            var state = JniPeerMembers.StateOf(self);
            string property = name.StartsWith("set") || name.StartsWith("get") ? name.Substring(3) : name.StartsWith("is") ? name.Substring(2) : null;
            if(property != null && property.Length > 0 && char.IsUpper(property[0])) {
                if(types.Count == 1 && name.StartsWith("set") && signature.EndsWith(")V")) {
                    state[property] = parameters[0].ToObject(types[0]);
                    return null;
                }
                if(types.Count == 0)
                    return state.TryGetValue(property, out var value) ? value : null;
            }
            var arguments = new object[types.Count];
            for(int k = 0; k < types.Count; k++)
                arguments[k] = parameters[k].ToObject(types[k]);
            state[name] = arguments;
            return null;
        }
        static T As<T>(object value) => value is T t ? t : default;

        public void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Invoke(encodedMember, self, parameters);
        public bool InvokeVirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => As<bool>(Invoke(encodedMember, self, parameters));
        public int InvokeVirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => As<int>(Invoke(encodedMember, self, parameters));
        public JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => JniPeers.ToReference(Invoke(encodedMember, self, parameters));
        public void InvokeNonvirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Invoke(encodedMember, self, parameters);
        public bool InvokeNonvirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => As<bool>(Invoke(encodedMember, self, parameters));
        public int InvokeNonvirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => As<int>(Invoke(encodedMember, self, parameters));
        public float InvokeNonvirtualSingleMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => As<float>(Invoke(encodedMember, self, parameters));
        public JniObjectReference InvokeNonvirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => JniPeers.ToReference(Invoke(encodedMember, self, parameters));
        public void InvokeAbstractVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Invoke(encodedMember, self, parameters);
        public int InvokeAbstractInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => As<int>(Invoke(encodedMember, self, parameters));
        public JniObjectReference InvokeAbstractObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => JniPeers.ToReference(Invoke(encodedMember, self, parameters));
    }

    /// <summary>Field access by "name.signature"; a field keeps what was last written to it.</summary>
    public sealed class JniInstanceFields {
        static string Name(string encodedMember) => encodedMember.Substring(0, encodedMember.IndexOf('.'));
        static object Read(string encodedMember, IJavaPeerable self) => JniPeerMembers.StateOf(self).TryGetValue(Name(encodedMember), out var value) ? value : null;

        public JniObjectReference GetObjectValue(string encodedMember, IJavaPeerable self) => JniPeers.ToReference(Read(encodedMember, self));
        public bool GetBooleanValue(string encodedMember, IJavaPeerable self) => Read(encodedMember, self) is bool value && value;
        public void SetValue(string encodedMember, IJavaPeerable self, JniObjectReference value) => JniPeerMembers.StateOf(self)[Name(encodedMember)] = JniPeers.Resolve(value.Handle);
        public void SetValue(string encodedMember, IJavaPeerable self, bool value) => JniPeerMembers.StateOf(self)[Name(encodedMember)] = value;
    }

    /// <summary>
    /// The binding's event plumbing: one listener implementor per object is given to the native setter; handlers are
    /// chained onto it, and the native listener is cleared when the last handler goes.
    /// </summary>
    public static class EventHelper {
        public static void AddEventHandler<TInterface, TImplementor>(ref WeakReference implementor, Func<TImplementor> creator, Action<TInterface> setListener, Action<TImplementor> add)
            where TImplementor : Java.Lang.Object, TInterface {
            if(implementor?.Target is not TImplementor impl) {
                impl = creator();
                implementor = new WeakReference(impl, true);
                setListener(impl);
            }
            add(impl);
        }
        public static void RemoveEventHandler<TInterface, TImplementor>(ref WeakReference implementor, Func<TImplementor, bool> empty, Action<TInterface> unsetListener, Action<TImplementor> remove)
            where TImplementor : Java.Lang.Object, TInterface {
            if(implementor?.Target is not TImplementor impl) return;
            remove(impl);
            if(!empty(impl)) return;
            unsetListener(impl);
            implementor = null;
            impl.Dispose();
        }
    }
}
