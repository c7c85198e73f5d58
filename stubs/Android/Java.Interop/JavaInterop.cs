// Stand-in for Java.Interop (the JNI layer of Mono.Android). There is no JVM: creating an instance
// hands out a fresh handle, and calls into Java return defaults (0, a null reference).
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Java.Interop
{
    public interface IJavaPeerable { }

    public struct JniObjectReference
    {
        public IntPtr Handle { get; }
        public JniObjectReference(IntPtr handle) { Handle = handle; }
    }

    public struct JniArgumentValue
    {
        readonly long value;
        public JniArgumentValue(IntPtr value) { this.value = (long)value; }
        public JniArgumentValue(int value) { this.value = value; }
        public JniArgumentValue(long value) { this.value = value; }
        public JniArgumentValue(bool value) { this.value = value ? 1 : 0; }
    }

    public class JniType
    {
        public string Name { get; }
        public JniObjectReference PeerReference { get; }
        /// <summary>
        /// The peer reference is a handle to the name string in the table, not a Java class
        /// reference.
        /// </summary>
        internal JniType(string name) { Name = name; PeerReference = new JniObjectReference(JNIEnv.NewString(name)); }
    }

    public class JniPeerMembers
    {
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            JniPeerType = new JniType(jniPeerTypeName);
            ManagedPeerType = managedPeerType;
        }

        public JniType JniPeerType { get; }
        public Type ManagedPeerType { get; }
        public JniStaticFields StaticFields { get; } = new JniStaticFields();
        public JniInstanceMethods InstanceMethods { get; } = new JniInstanceMethods();

        public sealed class JniStaticFields
        {
            public JniObjectReference GetObjectValue(string encodedMember) => default;
        }

        public sealed unsafe class JniInstanceMethods
        {
            /// <summary>
            /// The handle's table entry is the type's full name until a SetHandle call with that
            /// handle replaces it with the peer.
            /// </summary>
            public JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters) =>
                new JniObjectReference(JNIEnv.NewString(declaringType.FullName));
            public void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters) { }
            public long InvokeVirtualInt64Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => 0;
            public JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
            public void InvokeAbstractVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { }
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method)]
    public sealed class JavaTypeParametersAttribute : Attribute
    {
        public string[] TypeParameters { get; }
        public JavaTypeParametersAttribute(string[] typeParameters) { TypeParameters = typeParameters; }
    }

    /// <summary>Keeps the package lookups a binding registers; "java/Name:Managed.Name" entries.</summary>
    public static class TypeManager
    {
        static readonly Dictionary<string, Converter<string, Type>> packages = new Dictionary<string, Converter<string, Type>>();

        public static void RegisterPackages(string[] packageNames, Converter<string, Type>[] lookups)
        {
            lock (packages)
                for (int i = 0; i < packageNames.Length; i++) packages[packageNames[i]] = lookups[i];
        }

        public static string LookupTypeMapping(string[] mappings, string javaType)
        {
            foreach (var m in mappings)
            {
                int colon = m.IndexOf(':');
                if (colon > 0 && m.Substring(0, colon) == javaType) return m.Substring(colon + 1);
            }
            return null;
        }
    }
}
