/*
 * Wraps the Java builder com/obnenix/auth/AgeAuthParamBuilder in both directions. Calls from .NET
 * go through the Set* and Build methods, which find the Java method by name and signature in
 * _members and invoke it virtually. Each setter returns the builder object that Java gives back,
 * so calls can be chained and finished with Build, which returns an Android Bundle. Calls from
 * Java into a managed subclass go through the static Get*Handler methods. Each one creates and
 * caches a delegate to an n_* method, which turns JNI handles into managed objects, calls the
 * virtual method and returns its result to Java as a new local reference.
 */
using System;
using Android.Runtime;
using Android.OS;
using Java.Interop;
using Java.Lang;

namespace Com.Obnenix.Auth {
	[global::Android.Runtime.RegisterAttribute ("com/obnenix/auth/AgeAuthParamBuilder", DoNotGenerateAcw=true)]
	public class AgeAuthParamBuilder : global::Java.Lang.Object {

		/// <summary>
		/// typeof(AgeAuthParamBuilder) becomes ManagedPeerType, which ThresholdType returns, so
		/// Java objects of this class are wrapped as this type.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/obnenix/auth/AgeAuthParamBuilder", typeof (AgeAuthParamBuilder));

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
		/// Wraps a Java builder that already exists, for example one returned by a setter below;
		/// transfer decides whether this peer owns that reference.
		/// </summary>
		protected AgeAuthParamBuilder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public unsafe AgeAuthParamBuilder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a peer is already attached, so no second Java builder is
			// created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Passing GetType() lets a managed subclass be created as its own Java type rather
				// than as the base builder.
				var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// The local reference from StartCreateInstance is handed to this peer before
				// FinishCreateInstance runs the Java no-argument constructor.
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		[Register ("build", "()Landroid/os/Bundle;", "GetBuildHandler")]
		public virtual unsafe global::Android.OS.Bundle Build ()
		{
			const string __id = "build.()Landroid/os/Bundle;";
			try {
				// The call is virtual, so a Java subclass's override of build() is the one that
				// runs.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef gives the Bundle wrapper ownership of the returned local
				// reference, so the reference is not released separately here.
				return global::Java.Lang.Object.GetObject<global::Android.OS.Bundle> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Held in a static field so the delegate is built once and stays referenced for as long as
		/// Java may call through it.
		/// </summary>
		static Delegate cb_build;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on Build names this method as its connector; it wraps n_Build in
		/// a delegate with JNINativeWrapper.CreateDelegate.
		/// </summary>
		static Delegate GetBuildHandler ()
		{
			// The check is made without a lock, so concurrent first calls may each build a
			// delegate; every one of them targets the same n_Build.
			if (cb_build == null)
				cb_build = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Build);
			return cb_build;
		}

		/// <summary>
		/// Runs when Java calls build() on an object that has a managed peer. DoNotTransfer leaves
		/// the incoming this reference owned by Java.
		/// </summary>
		static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
		{
			AgeAuthParamBuilder __this = global::Java.Lang.Object.GetObject<Com.Obnenix.Auth.AgeAuthParamBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle gives Java a new local reference to the Bundle, separate from the
			// one the managed wrapper holds.
			return JNIEnv.ToLocalJniHandle (__this.Build ());
		}
#pragma warning restore 0169

		[Register ("setAdultsOnly", "(Ljava/lang/Boolean;)Lcom/obnenix/auth/AgeAuthParamBuilder;", "GetSetAdultsOnly_Ljava_lang_Boolean_Handler")]
		public virtual unsafe global::Com.Obnenix.Auth.AgeAuthParamBuilder SetAdultsOnly (global::Java.Lang.Boolean adultsOnly)
		{
			// The Java signature takes a boxed java.lang.Boolean and returns the builder type.
			const string __id = "setAdultsOnly.(Ljava/lang/Boolean;)Lcom/obnenix/auth/AgeAuthParamBuilder;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Because the parameter is boxed, a null adultsOnly reaches Java as null, which is a
			// third state distinct from TRUE and FALSE; SetIsWesternAge and SetSkipTerm take a
			// primitive bool and cannot pass null.
			__args [0] = new JniArgumentValue ((adultsOnly == null) ? IntPtr.Zero : ((global::Java.Lang.Object) adultsOnly).Handle);
			global::Com.Obnenix.Auth.AgeAuthParamBuilder __rm;
			try {
				var __rm_ref = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The builder returned is whatever object Java hands back; this method does not
				// return this instance itself.
				__rm = global::Java.Lang.Object.GetObject<global::Com.Obnenix.Auth.AgeAuthParamBuilder> (__rm_ref.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
			return __rm;
		}

		static Delegate cb_setAdultsOnly_Ljava_lang_Boolean_;
#pragma warning disable 0169
		/// <summary>
		/// This method is the connector named in the Register attribute on SetAdultsOnly and
		/// follows the same build-once caching as GetBuildHandler.
		/// </summary>
		static Delegate GetSetAdultsOnly_Ljava_lang_Boolean_Handler ()
		{
			if (cb_setAdultsOnly_Ljava_lang_Boolean_ == null)
				cb_setAdultsOnly_Ljava_lang_Boolean_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetAdultsOnly_Ljava_lang_Boolean_);
			return cb_setAdultsOnly_Ljava_lang_Boolean_;
		}

		/// <summary>
		/// Both handles stay owned by Java (DoNotTransfer). The Boolean handle is wrapped before
		/// the virtual setter is called, so an override receives a managed value, or null if Java
		/// passed null.
		/// </summary>
		static IntPtr n_SetAdultsOnly_Ljava_lang_Boolean_ (IntPtr jnienv, IntPtr native__this, IntPtr native_adultsOnly)
		{
			AgeAuthParamBuilder __this = global::Java.Lang.Object.GetObject<Com.Obnenix.Auth.AgeAuthParamBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Boolean adultsOnly = global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (native_adultsOnly, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetAdultsOnly (adultsOnly));
		}
#pragma warning restore 0169

		[Register ("setAgeLimit", "(Lcom/obnenix/auth/AuthService$AgeLimit;)Lcom/obnenix/auth/AgeAuthParamBuilder;", "GetSetAgeLimit_Lcom_obnenix_auth_AuthService_AgeLimit_Handler")]
		public virtual unsafe global::Com.Obnenix.Auth.AgeAuthParamBuilder SetAgeLimit (global::Com.Obnenix.Auth.AuthService.AgeLimit ageLimit)
		{
			const string __id = "setAgeLimit.(Lcom/obnenix/auth/AuthService$AgeLimit;)Lcom/obnenix/auth/AgeAuthParamBuilder;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// An AuthService.AgeLimit value is passed by its JNI handle like any other Java
			// object, and a null ageLimit is sent to Java as null.
			__args [0] = new JniArgumentValue ((ageLimit == null) ? IntPtr.Zero : ((global::Java.Lang.Object) ageLimit).Handle);
			global::Com.Obnenix.Auth.AgeAuthParamBuilder __rm;
			try {
				var __rm_ref = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				__rm = global::Java.Lang.Object.GetObject<global::Com.Obnenix.Auth.AgeAuthParamBuilder> (__rm_ref.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
			return __rm;
		}

		static Delegate cb_setAgeLimit_Lcom_obnenix_auth_AuthService_AgeLimit_;
#pragma warning disable 0169
		/// <summary>
		/// Same caching pattern as the other handlers; this one serves Java calls to setAgeLimit.
		/// </summary>
		static Delegate GetSetAgeLimit_Lcom_obnenix_auth_AuthService_AgeLimit_Handler ()
		{
			if (cb_setAgeLimit_Lcom_obnenix_auth_AuthService_AgeLimit_ == null)
				cb_setAgeLimit_Lcom_obnenix_auth_AuthService_AgeLimit_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetAgeLimit_Lcom_obnenix_auth_AuthService_AgeLimit_);
			return cb_setAgeLimit_Lcom_obnenix_auth_AuthService_AgeLimit_;
		}

		static IntPtr n_SetAgeLimit_Lcom_obnenix_auth_AuthService_AgeLimit_ (IntPtr jnienv, IntPtr native__this, IntPtr native_ageLimit)
		{
			AgeAuthParamBuilder __this = global::Java.Lang.Object.GetObject<Com.Obnenix.Auth.AgeAuthParamBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The AgeLimit handle is wrapped without taking ownership, because the reference still
			// belongs to the Java caller.
			global::Com.Obnenix.Auth.AuthService.AgeLimit ageLimit = global::Java.Lang.Object.GetObject<global::Com.Obnenix.Auth.AuthService.AgeLimit> (native_ageLimit, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetAgeLimit (ageLimit));
		}
#pragma warning restore 0169

		/// <summary>
		/// This is the only setter that must allocate a Java object before the call, because a .NET
		/// string has no JNI handle of its own.
		/// </summary>
		[Register ("setAuthFrom", "(Ljava/lang/String;)Lcom/obnenix/auth/AgeAuthParamBuilder;", "GetSetAuthFrom_Ljava_lang_String_Handler")]
		public virtual unsafe global::Com.Obnenix.Auth.AgeAuthParamBuilder SetAuthFrom (string authFrom)
		{
			const string __id = "setAuthFrom.(Ljava/lang/String;)Lcom/obnenix/auth/AgeAuthParamBuilder;";
			// NewString creates a local reference to a new Java string; this method owns that
			// reference until the finally block.
			IntPtr native_authFrom = JNIEnv.NewString (authFrom);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_authFrom);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Ownership of the returned builder reference passes to its wrapper, which is
				// separate from the argument string's reference.
				return global::Java.Lang.Object.GetObject<global::Com.Obnenix.Auth.AgeAuthParamBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// The string's local reference is deleted even when the Java call throws, so
				// repeated calls do not accumulate local references.
				JNIEnv.DeleteLocalRef (native_authFrom);
			}
		}

		static Delegate cb_setAuthFrom_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetAuthFrom_Ljava_lang_String_Handler ()
		{
			if (cb_setAuthFrom_Ljava_lang_String_ == null)
				cb_setAuthFrom_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetAuthFrom_Ljava_lang_String_);
			return cb_setAuthFrom_Ljava_lang_String_;
		}

		static IntPtr n_SetAuthFrom_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_authFrom)
		{
			AgeAuthParamBuilder __this = global::Java.Lang.Object.GetObject<Com.Obnenix.Auth.AgeAuthParamBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetString copies the Java string's contents into a .NET string; DoNotTransfer leaves
			// the argument reference for Java to release.
			string authFrom = JNIEnv.GetString (native_authFrom, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetAuthFrom (authFrom));
		}
#pragma warning restore 0169

		[Register ("setAuthLevel", "(Lcom/obnenix/auth/AuthService$AgeAuthLevel;)Lcom/obnenix/auth/AgeAuthParamBuilder;", "GetSetAuthLevel_Lcom_obnenix_auth_AuthService_AgeAuthLevel_Handler")]
		public virtual unsafe global::Com.Obnenix.Auth.AgeAuthParamBuilder SetAuthLevel (global::Com.Obnenix.Auth.AuthService.AgeAuthLevel authLevel)
		{
			const string __id = "setAuthLevel.(Lcom/obnenix/auth/AuthService$AgeAuthLevel;)Lcom/obnenix/auth/AgeAuthParamBuilder;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((authLevel == null) ? IntPtr.Zero : ((global::Java.Lang.Object) authLevel).Handle);
			global::Com.Obnenix.Auth.AgeAuthParamBuilder __rm;
			try {
				var __rm_ref = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				__rm = global::Java.Lang.Object.GetObject<global::Com.Obnenix.Auth.AgeAuthParamBuilder> (__rm_ref.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
			return __rm;
		}

		static Delegate cb_setAuthLevel_Lcom_obnenix_auth_AuthService_AgeAuthLevel_;
#pragma warning disable 0169
		/// <summary>
		/// Same caching pattern; this delegate forwards Java calls of setAuthLevel to the managed
		/// override.
		/// </summary>
		static Delegate GetSetAuthLevel_Lcom_obnenix_auth_AuthService_AgeAuthLevel_Handler ()
		{
			if (cb_setAuthLevel_Lcom_obnenix_auth_AuthService_AgeAuthLevel_ == null)
				cb_setAuthLevel_Lcom_obnenix_auth_AuthService_AgeAuthLevel_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetAuthLevel_Lcom_obnenix_auth_AuthService_AgeAuthLevel_);
			return cb_setAuthLevel_Lcom_obnenix_auth_AuthService_AgeAuthLevel_;
		}

		static IntPtr n_SetAuthLevel_Lcom_obnenix_auth_AuthService_AgeAuthLevel_ (IntPtr jnienv, IntPtr native__this, IntPtr native_authLevel)
		{
			AgeAuthParamBuilder __this = global::Java.Lang.Object.GetObject<Com.Obnenix.Auth.AgeAuthParamBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The AgeAuthLevel handle is wrapped without taking ownership before the virtual
			// setter runs.
			global::Com.Obnenix.Auth.AuthService.AgeAuthLevel authLevel = global::Java.Lang.Object.GetObject<global::Com.Obnenix.Auth.AuthService.AgeAuthLevel> (native_authLevel, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetAuthLevel (authLevel));
		}
#pragma warning restore 0169

		[Register ("setIsWesternAge", "(Z)Lcom/obnenix/auth/AgeAuthParamBuilder;", "GetSetIsWesternAge_ZHandler")]
		public virtual unsafe global::Com.Obnenix.Auth.AgeAuthParamBuilder SetIsWesternAge (bool isWesternAge)
		{
			// The Z in the signature is a JNI primitive boolean, so no Java object is created or
			// released for the argument.
			const string __id = "setIsWesternAge.(Z)Lcom/obnenix/auth/AgeAuthParamBuilder;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (isWesternAge);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Com.Obnenix.Auth.AgeAuthParamBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_setIsWesternAge_Z;
#pragma warning disable 0169
		static Delegate GetSetIsWesternAge_ZHandler ()
		{
			if (cb_setIsWesternAge_Z == null)
				cb_setIsWesternAge_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_SetIsWesternAge_Z);
			return cb_setIsWesternAge_Z;
		}

		/// <summary>
		/// The boolean arrives as a plain bool parameter, so only the this handle needs converting.
		/// </summary>
		static IntPtr n_SetIsWesternAge_Z (IntPtr jnienv, IntPtr native__this, bool isWesternAge)
		{
			AgeAuthParamBuilder __this = global::Java.Lang.Object.GetObject<Com.Obnenix.Auth.AgeAuthParamBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetIsWesternAge (isWesternAge));
		}
#pragma warning restore 0169

		[Register ("setSkipTerm", "(Z)Lcom/obnenix/auth/AgeAuthParamBuilder;", "GetSetSkipTerm_ZHandler")]
		public virtual unsafe global::Com.Obnenix.Auth.AgeAuthParamBuilder SetSkipTerm (bool isSkipTerms)
		{
			// The same primitive-boolean pattern as SetIsWesternAge: the value is copied into the
			// argument buffer and needs no cleanup.
			const string __id = "setSkipTerm.(Z)Lcom/obnenix/auth/AgeAuthParamBuilder;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (isSkipTerms);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Com.Obnenix.Auth.AgeAuthParamBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_setSkipTerm_Z;
#pragma warning disable 0169
		static Delegate GetSetSkipTerm_ZHandler ()
		{
			if (cb_setSkipTerm_Z == null)
				cb_setSkipTerm_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_SetSkipTerm_Z);
			return cb_setSkipTerm_Z;
		}

		/// <summary>
		/// The delegate type Func&lt;IntPtr, IntPtr, bool, IntPtr&gt; must match this method's
		/// parameters exactly; changing one without the other breaks the Java-to-managed call path.
		/// </summary>
		static IntPtr n_SetSkipTerm_Z (IntPtr jnienv, IntPtr native__this, bool isSkipTerms)
		{
			AgeAuthParamBuilder __this = global::Java.Lang.Object.GetObject<Com.Obnenix.Auth.AgeAuthParamBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetSkipTerm (isSkipTerms));
		}
#pragma warning restore 0169

	}
}
