/*
 * Gives the abstract AccessTokenCallback a concrete implementation that calls into an existing
 * Java object. Each override packs its single argument into a one-slot JNI argument buffer. It
 * then calls the Java method of the same name and signature through InvokeAbstractVoidMethod. As a
 * result, a call made from .NET runs the Java object's own implementation, and a null argument
 * reaches Java as a null reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Obnenix.Auth {
	[global::Android.Runtime.RegisterAttribute ("com/obnenix/auth/AccessTokenCallback", DoNotGenerateAcw=true)]
	internal class AccessTokenCallbackInvoker : AccessTokenCallback {

		public AccessTokenCallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// This class keeps its own JniPeerMembers, bound to the same Java class, so the method
		/// lookups below resolve against com/obnenix/auth/AccessTokenCallback.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/obnenix/auth/AccessTokenCallback", typeof (AccessTokenCallbackInvoker));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		[Register ("onAccessTokenFailure", "(Lcom/obnenix/network/ErrorResult;)V", "GetOnAccessTokenFailure_Lcom_obnenix_network_ErrorResult_Handler")]
		public unsafe override void OnAccessTokenFailure (global::Com.Obnenix.Network.ErrorResult errorResult)
		{
			// The Java method name and its JNI signature, joined by a dot, together select the
			// exact method; the parameter type is an ErrorResult and the return type is void.
			const string __id = "onAccessTokenFailure.(Lcom/obnenix/network/ErrorResult;)V";
			// The buffer lives on the stack only until this method returns, which is long enough
			// because the call is synchronous.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((errorResult == null) ? IntPtr.Zero : ((global::Java.Lang.Object) errorResult).Handle);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		[Register ("onAccessTokenReceived", "(Lcom/obnenix/auth/authorization/accesstoken/AccessToken;)V", "GetOnAccessTokenReceived_Lcom_obnenix_auth_authorization_accesstoken_AccessToken_Handler")]
		public unsafe override void OnAccessTokenReceived (global::Com.Obnenix.Auth.Authorization.Accesstoken.IAccessToken accessToken)
		{
			const string __id = "onAccessTokenReceived.(Lcom/obnenix/auth/authorization/accesstoken/AccessToken;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The explicit cast to Java.Lang.Object gets the JNI handle; if the argument's runtime
			// type is not a Java.Lang.Object, the cast throws InvalidCastException before Java is
			// called.
			__args [0] = new JniArgumentValue ((accessToken == null) ? IntPtr.Zero : ((global::Java.Lang.Object) accessToken).Handle);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		[Register ("onSuccess", "(Ljava/lang/Object;)V", "GetOnSuccess_Ljava_lang_Object_Handler")]
		public unsafe override void OnSuccess (global::Java.Lang.Object result)
		{
			// Here the parameter is the untyped java.lang.Object, so any Java object, or null, can
			// be passed as the success result.
			const string __id = "onSuccess.(Ljava/lang/Object;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((result == null) ? IntPtr.Zero : ((global::Java.Lang.Object) result).Handle);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

	}
}
