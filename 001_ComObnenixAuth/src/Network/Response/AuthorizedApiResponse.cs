/*
 * Binds the abstract Java class AuthorizedApiResponse and its nested SessionClosedException, an
 * ApiResponseStatusError subclass, to managed types. Each type keeps its own static _members table
 * naming its Java class, and every handle lookup and constructor call goes through that table.
 * Constructors create the Java object and bind the managed peer to it, unless a handle is already
 * set. AuthorizedApiResponseInvoker is registered under the same Java name and is the concrete
 * type that wraps Java instances, because the abstract class cannot be instantiated.
 */
using Android.Runtime;
using Com.Obnenix.Network.Response;
using Java.Interop;
using System;

namespace Com.Obnenix.Auth.Network.Response
{
    [global::Android.Runtime.Register("com/obnenix/auth/network/response/AuthorizedApiResponse", DoNotGenerateAcw = true)]
    public abstract class AuthorizedApiResponse : Java.Lang.Object
    {
        /// <summary>
        /// Handle of the Java class reference held by _members; ThresholdClass below returns the
        /// same handle.
        /// </summary>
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

        /// <summary>
        /// ThresholdClass and ThresholdType tell the runtime which Java class and managed type this
        /// binding level corresponds to.
        /// </summary>
        protected override global::System.Type ThresholdType
        {
            get
            {
                return _members.ManagedPeerType;
            }
        }

        protected AuthorizedApiResponse(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        [Register(".ctor", "()V", "")]
        public unsafe AuthorizedApiResponse()
            : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A handle that is already set means the Java object exists, so construction stops
            // here rather than creating a second one.
            if (Handle != IntPtr.Zero)
                return;
            // "()V" selects the no-argument Java constructor, so no argument array is passed.
            global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
            SetHandle(__result.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance("()V", this, null);
        }

        internal static readonly JniPeerMembers _members = new XAPeerMembers("com/obnenix/auth/network/response/AuthorizedApiResponse", typeof(AuthorizedApiResponse));

        /// <summary>
        /// A separate binding for the nested Java class, whose name uses '$'. It keeps its own
        /// _members table, distinct from the outer class's table.
        /// </summary>
        [global::Android.Runtime.Register("com/obnenix/auth/network/response/AuthorizedApiResponse$SessionClosedException", DoNotGenerateAcw = true)]
        public class SessionClosedException : ApiResponseStatusError
        {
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

            protected SessionClosedException(IntPtr javaReference, JniHandleOwnership transfer)
                : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// Takes the error code, message and HTTP status in the order of the signature
            /// (ILjava/lang/String;I)V.
            /// </summary>
            [Register(".ctor", "(ILjava/lang/String;I)V", "")]
            public unsafe SessionClosedException(int errorCode, string errorMsg, int httpStatusCode)
                : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                if (Handle != IntPtr.Zero)
                    return;
                // errorMsg becomes a Java local string reference. The finally block deletes it
                // after the constructor call, even if that call fails.
                IntPtr native_errorMsg = JNIEnv.NewString(errorMsg);
                try
                {
                    // Three stack slots filled in signature order. For example, errorCode 7,
                    // errorMsg "closed" and httpStatusCode 401 give __args[0]=7, __args[1]=the
                    // handle of the Java string "closed", and __args[2]=401.
                    global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[3];
                    __args[0] = new global::Java.Interop.JniArgumentValue(errorCode);
                    __args[1] = new global::Java.Interop.JniArgumentValue(native_errorMsg);
                    __args[2] = new global::Java.Interop.JniArgumentValue(httpStatusCode);
                    global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.StartCreateInstance("(ILjava/lang/String;I)V", GetType(), __args);
                    SetHandle(__result.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance("(ILjava/lang/String;I)V", this, __args);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_errorMsg);
                }
            }

            /// <summary>
            /// Message-only overload that uses one argument slot and the same create, bind and
            /// finish sequence as the three-argument constructor.
            /// </summary>
            [Register(".ctor", "(Ljava/lang/String;)V", "")]
            public unsafe SessionClosedException(string errorMsg)
                : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                if (Handle != IntPtr.Zero)
                    return;
                IntPtr native_errorMsg = JNIEnv.NewString(errorMsg);
                try
                {
                    global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[1];
                    __args[0] = new global::Java.Interop.JniArgumentValue(native_errorMsg);
                    global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.StartCreateInstance("(Ljava/lang/String;)V", GetType(), __args);
                    SetHandle(__result.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance("(Ljava/lang/String;)V", this, __args);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_errorMsg);
                }
            }

            /// <summary>
            /// Built from the nested Java name and the nested managed type; the outer table would
            /// point at the wrong Java class.
            /// </summary>
            internal static readonly JniPeerMembers _members = new XAPeerMembers("com/obnenix/auth/network/response/AuthorizedApiResponse$SessionClosedException", typeof(AuthorizedApiResponse.SessionClosedException));
        }
    }

    [global::Android.Runtime.Register("com/obnenix/auth/network/response/AuthorizedApiResponse", DoNotGenerateAcw = true)]
    internal class AuthorizedApiResponseInvoker : AuthorizedApiResponse
    {
        /// <summary>
        /// Only wraps an existing Java reference; the invoker never creates a Java object itself.
        /// </summary>
        public AuthorizedApiResponseInvoker(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer)
        {
        }

        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get
            {
                return _members;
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
        /// Uses the same Java class name as the base with the invoker as the managed peer type.
        /// ThresholdType therefore reports the invoker, while the inherited ThresholdClass still
        /// returns the base class handle.
        /// </summary>
        internal static readonly JniPeerMembers _members = new XAPeerMembers("com/obnenix/auth/network/response/AuthorizedApiResponse", typeof(AuthorizedApiResponseInvoker));
    }
}
