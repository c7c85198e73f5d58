/*
 * Wraps the Java class AccessTokenInfoResponse so managed code can build it from a response string
 * and read its expiry and user id as longs through JNI. Every member goes through the static
 * _members table. The property getters call the Java methods by their signatures. The n_
 * callbacks, with their lazily cached delegates, let Java calls to those getters reach managed
 * overrides. Construction creates the Java object first and then binds this managed peer to it.
 */
using Android.Runtime;
using System;
using Com.Obnenix.Network.Response;
using Java.Interop;

namespace Com.Obnenix.Auth.Network.Response
{
    [global::Android.Runtime.Register("com/obnenix/auth/network/response/AccessTokenInfoResponse", DoNotGenerateAcw = true)]
    public class AccessTokenInfoResponse : JSONObjectResponse
    {
        /// <summary>
        /// Each cb_ field is set on the first call to its handler method and reused afterwards, so
        /// only one delegate per Java method is created.
        /// </summary>
        private static Delegate cb_getExpiresInMillis;
        private static Delegate cb_getUserId;

        [Register("CONVERTER")]
        public static ResponseStringConverter Converter
        {
            get
            {
                // The Java static field is read on every access, and the wrapper takes ownership
                // of the returned local reference.
                return Java.Lang.Object.GetObject<ResponseStringConverter>(_members.StaticFields.GetObjectValue("CONVERTER.Lcom/obnenix/network/response/ResponseStringConverter;").Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        internal static IntPtr class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get
            {
                return _members;
            }
        }

        protected override IntPtr ThresholdClass
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        protected override global::System.Type ThresholdType
        {
            get
            {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// The runtime uses this to wrap an existing Java object; transfer says whether this peer
        /// takes over the reference.
        /// </summary>
        protected AccessTokenInfoResponse(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        [Register(".ctor", "(Ljava/lang/String;)V", "")]
        public unsafe AccessTokenInfoResponse(string stringData)
            : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A nonzero Handle means a Java object already backs this instance, so creating
            // another one here would give it a second, unrelated Java object.
            if (Handle != IntPtr.Zero)
                return;
            // The Java string is a local reference, deleted in the finally block whether or not
            // construction throws.
            IntPtr native_stringData = JNIEnv.NewString(stringData);
            try
            {
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[1];
                __args[0] = new global::Java.Interop.JniArgumentValue(native_stringData);
                // Creation is split around SetHandle so this peer is bound to the new Java object
                // before FinishCreateInstance completes the constructor call with the string
                // argument.
                global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.StartCreateInstance("(Ljava/lang/String;)V", GetType(), __args);
                SetHandle(__result.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance("(Ljava/lang/String;)V", this, __args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_stringData);
            }
        }

        static Delegate GetGetExpiresInMillisHandler()
        {
            if (cb_getExpiresInMillis == null)
                cb_getExpiresInMillis = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, long>)n_GetExpiresInMillis);
            return cb_getExpiresInMillis;
        }

        /// <summary>
        /// Java calls this entry point. It looks up the existing managed peer without taking
        /// ownership of native__this, then reads the property so that a managed override can
        /// answer.
        /// </summary>
        static long n_GetExpiresInMillis(IntPtr jnienv, IntPtr native__this)
        {
            return Java.Lang.Object.GetObject<AccessTokenInfoResponse>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).ExpiresInMillis;
        }

        public virtual unsafe long ExpiresInMillis
        {
            [Register("getExpiresInMillis", "()J", "GetGetExpiresInMillisHandler")]
            get
            {
                // "()J" means no arguments and a Java long result; the virtual call lets Java-side
                // overrides run.
                return _members.InstanceMethods.InvokeVirtualInt64Method("getExpiresInMillis.()J", this, null);
            }
        }

        static Delegate GetGetUserIdHandler()
        {
            if (cb_getUserId == null)
                cb_getUserId = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, long>)n_GetUserId);
            return cb_getUserId;
        }

        static long n_GetUserId(IntPtr jnienv, IntPtr native__this)
        {
            return Java.Lang.Object.GetObject<AccessTokenInfoResponse>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).UserId;
        }

        public virtual unsafe long UserId
        {
            [Register("getUserId", "()J", "GetGetUserIdHandler")]
            get
            {
                return _members.InstanceMethods.InvokeVirtualInt64Method("getUserId.()J", this, null);
            }
        }

        /// <summary>
        /// Static field initializers run before any static member is touched, so _members is ready
        /// even though it is declared last.
        /// </summary>
        internal static readonly JniPeerMembers _members = new XAPeerMembers("com/obnenix/auth/network/response/AccessTokenInfoResponse", typeof(AccessTokenInfoResponse));
    }
}
