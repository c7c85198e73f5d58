// Stand-in for Android.Runtime (Mono.Android): the attributes and helpers of the binding glue.
// There is no JVM: strings and objects handed "to Java" are kept in a handle table, nothing is called.
using System;
using System.Collections.Generic;
using Java.Interop;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class GeneratedEnumAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Constructor | AttributeTargets.Field)]
    public sealed class RegisterAttribute : Attribute
    {
        public string Name { get; }
        public string Signature { get; }
        public string Connector { get; }
        public bool DoNotGenerateAcw { get; set; }

        public RegisterAttribute(string name) { Name = name; }
        public RegisterAttribute(string name, string signature, string connector) { Name = name; Signature = signature; Connector = connector; }
    }

    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }

    public static class JNIEnv
    {
        public static IntPtr NewString(string text) => text == null ? IntPtr.Zero : JniHandles.Add(text);
        /// <summary>
        /// The ownership is ignored and the entry stays in the table, where Mono.Android releases a
        /// transferred reference.
        /// </summary>
        public static string GetString(IntPtr handle, JniHandleOwnership transfer) => JniHandles.Get(handle) as string;
        public static void DeleteLocalRef(IntPtr handle) => JniHandles.Remove(handle);
        public static IntPtr ToLocalJniHandle(IJavaObject value) => value?.Handle ?? IntPtr.Zero;
    }

    public static class JNINativeWrapper
    {
        /// <summary>
        /// Returns the delegate as given; Mono.Android wraps it to marshal managed exceptions.
        /// </summary>
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }

    public class XAPeerMembers : JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType) { }
    }

    /// <summary>Resource ids are the head's own constants; nothing to update.</summary>
    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }

    /// <summary>The handle table that stands in for JNI references.</summary>
    static class JniHandles
    {
        /// <summary>
        /// Weak entries: a collected object's handle reads as null, whereas a JNI reference keeps
        /// its object alive.
        /// </summary>
        static readonly Dictionary<IntPtr, WeakReference> table = new Dictionary<IntPtr, WeakReference>();
        static long next;

        public static IntPtr Add(object value)
        {
            var handle = new IntPtr(System.Threading.Interlocked.Increment(ref next));
            Set(handle, value);
            return handle;
        }

        public static void Set(IntPtr handle, object value) { lock (table) table[handle] = new WeakReference(value); }
        public static object Get(IntPtr handle) { lock (table) return handle != IntPtr.Zero && table.TryGetValue(handle, out var w) ? w.Target : null; }
        public static void Remove(IntPtr handle) { lock (table) table.Remove(handle); }
    }
}
