// Stand-in for Java.Lang.Object (Mono.Android): the base of every Android peer. There is no JVM, so a
// handle is only a number in a table (JniHandles) that maps it back to its managed object.
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    public class Object : IJavaObject, IJavaPeerable, IDisposable
    {
        static readonly JniPeerMembers members = new XAPeerMembers("java/lang/Object", typeof(Object));

        public IntPtr Handle { get; private set; }

        public Object() { }
        public Object(IntPtr handle, JniHandleOwnership transfer) { SetHandle(handle, transfer); }

        public virtual JniPeerMembers JniPeerMembers => members;
        protected virtual IntPtr ThresholdClass => JniPeerMembers.JniPeerType.PeerReference.Handle;
        protected virtual Type ThresholdType => JniPeerMembers.ManagedPeerType;

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            Handle = value;
            if (value != IntPtr.Zero) JniHandles.Set(value, this);
        }

        /// <summary>The managed object a handle stands for; null for a null handle or another type.</summary>
        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject => JniHandles.Get(handle) as T;
        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject => GetObject<T>(handle, transfer);

        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
        protected virtual void Dispose(bool disposing) { }
    }

    /// <summary>java.lang.Throwable: a managed exception that is also a peer.</summary>
    public class Throwable : System.Exception, IJavaObject, IJavaPeerable
    {
        static readonly JniPeerMembers members = new XAPeerMembers("java/lang/Throwable", typeof(Throwable));

        public IntPtr Handle { get; private set; }

        public Throwable() { }
        public Throwable(string message) : base(message) { }
        public Throwable(IntPtr handle, JniHandleOwnership transfer) { SetHandle(handle, transfer); }

        public virtual JniPeerMembers JniPeerMembers => members;
        protected virtual IntPtr ThresholdClass => JniPeerMembers.JniPeerType.PeerReference.Handle;
        protected virtual Type ThresholdType => JniPeerMembers.ManagedPeerType;

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            Handle = value;
            if (value != IntPtr.Zero) JniHandles.Set(value, this);
        }

        public void Dispose() { }
    }

    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
        public Exception(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    public sealed class Boolean : Object
    {
        public bool Value { get; }
        public Boolean(bool value) { Value = value; }
    }

    public static class Thread
    {
        public static void Sleep(long millis) => System.Threading.Thread.Sleep((int)millis);
    }
}
