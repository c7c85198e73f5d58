// Stand-in for the network part of the Obnenix sign-in SDK's binding: the types that 001/002 name
// and no file of theirs holds, and ErrorResult, which the head reads.
using System;
using Android.Runtime;

namespace Com.Obnenix.Network
{
    public class ErrorResult : Java.Lang.Object
    {
        public ErrorResult(string errorMessage) { ErrorMessage = errorMessage; }

        public string ErrorMessage { get; }
    }
}

namespace Com.Obnenix.Network.Response
{
    public class ResponseStringConverter : Java.Lang.Object
    {
        protected ResponseStringConverter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class JSONObjectResponse : Java.Lang.Object
    {
        protected JSONObjectResponse(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class ApiResponseStatusError : Java.Lang.Exception
    {
        protected ApiResponseStatusError(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}

namespace Com.Obnenix.Network.Callback
{
    public class ResponseCallback : Java.Lang.Object { }
}

namespace Com.Obnenix.Network.Tasks
{
    public class ObnenixResultTask : Java.Lang.Object { }
}
