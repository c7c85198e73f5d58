/*
 * Declares the managed peer for the Java class com/obnenix/auth/AccessTokenCallback, so .NET code
 * can subclass it and receive a failure result, an access token or a generic success object
 * through three abstract methods. One shared JniPeerMembers instance ties this type to the Java
 * class. Its second argument names AccessTokenCallbackInvoker, the concrete class whose overrides
 * call into the Java object.
 */
using System;
using Android.Runtime;
using Com.Obnenix.Network;
using Java.Interop;
using Java.Lang;

namespace Com.Obnenix.Auth {
	[global::Android.Runtime.RegisterAttribute ("com/obnenix/auth/AccessTokenCallback", DoNotGenerateAcw=true)]
	public abstract class AccessTokenCallback : global::Java.Lang.Object {

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/obnenix/auth/AccessTokenCallback", typeof (AccessTokenCallbackInvoker));

		/// <summary>
		/// class_ref and ThresholdClass both return the handle of the same Java class reference,
		/// which is held by _members.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer says whether this peer takes over the
		/// incoming JNI reference.
		/// </summary>
		protected AccessTokenCallback (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public unsafe AccessTokenCallback () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle here means a peer is already attached, so the method returns
			// without creating a second Java instance.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// GetType() is passed rather than the declared type, so a managed subclass is
				// created as its own Java type.
				var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// The handle is bound to this peer between StartCreateInstance and
				// FinishCreateInstance, so the peer is attached before the Java ()V constructor
				// finishes.
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		[Register ("onAccessTokenFailure", "(Lcom/obnenix/network/ErrorResult;)V", "GetOnAccessTokenFailure_Lcom_obnenix_network_ErrorResult_Handler")]
		public abstract void OnAccessTokenFailure (global::Com.Obnenix.Network.ErrorResult errorResult);

		[Register ("onAccessTokenReceived", "(Lcom/obnenix/auth/authorization/accesstoken/AccessToken;)V", "GetOnAccessTokenReceived_Lcom_obnenix_auth_authorization_accesstoken_AccessToken_Handler")]
		public abstract void OnAccessTokenReceived (global::Com.Obnenix.Auth.Authorization.Accesstoken.IAccessToken accessToken);

		[Register ("onSuccess", "(Ljava/lang/Object;)V", "GetOnSuccess_Ljava_lang_Object_Handler")]
		public abstract void OnSuccess (global::Java.Lang.Object result);

	}
}
