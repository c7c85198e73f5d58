// Stand-in for the auth part of the Obnenix sign-in SDK's binding. Session.Open asks the device for
// the account ("account-obnenix", answered "id nickname email"); the answer comes back to the
// activity as an activity result (SignInRequestCode) that the head hands to HandleActivityResult.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Com.Obnenix.Util.Exception;
using StandIn.Device;

namespace Com.Obnenix.Auth
{
    public enum AuthType { ObnenixTalk, ObnenixAccount, ObnenixLoginAll }

    public enum ApprovalType { Individual, Project }

    public interface ISessionConfig : Android.Runtime.IJavaObject
    {
        ApprovalType ApprovalType { get; }
        bool IsSaveFormData { get; }
        bool IsSecureMode { get; }
        bool IsUsingWebviewTimer { get; }
        AuthType[] GetAuthTypes();
    }

    public interface IApplicationConfig : Android.Runtime.IJavaObject
    {
        Context ApplicationContext { get; }
    }

    public interface ISessionCallback : Android.Runtime.IJavaObject
    {
        void OnSessionOpened();
        void OnSessionOpenFailed(ObnenixException exception);
    }

    public abstract class ObnenixAdapter : Java.Lang.Object
    {
        public virtual ISessionConfig SessionConfig => null;
        public abstract IApplicationConfig ApplicationConfig { get; }
    }

    public static class ObnenixSDK
    {
        public static ObnenixAdapter Adapter { get; private set; }

        public static void Init(ObnenixAdapter adapter) { Adapter = adapter; }
    }

    public class Session : Java.Lang.Object
    {
        /// <summary>The request code of the sign-in screen's activity result.</summary>
        public const int SignInRequestCode = 0x7E01;
        const string AccountExtra = "obnenix.account";

        readonly List<ISessionCallback> callbacks = new List<ISessionCallback>();

        public static Session CurrentSession { get; } = new Session();

        /// <summary>The signed-in account (null while closed).</summary>
        internal (long Id, string Nickname, string Email)? Account { get; private set; }

        public bool IsOpened => Account != null;

        public void AddCallback(ISessionCallback callback) { lock (callbacks) callbacks.Add(callback); }
        public void RemoveCallback(ISessionCallback callback) { lock (callbacks) callbacks.Remove(callback); }
        public void Close() { Account = null; }

        public void Open(AuthType authType, Activity activity)
        {
            DeviceBus.Ask("account-obnenix", "Obnenix 계정 (id nickname email)").ContinueWith(t =>
            {
                var answer = t.IsCompletedSuccessfully ? t.Result?.Trim() : null;
                var data = new Intent();
                data.PutExtra(AccountExtra, answer);
                activity.DeliverActivityResult(SignInRequestCode, string.IsNullOrEmpty(answer) ? Result.Canceled : Result.Ok, data);
            });
        }

        /// <summary>True when the result was the sign-in's; then the session callbacks are told.</summary>
        public bool HandleActivityResult(int requestCode, int resultCode, Intent data)
        {
            if (requestCode != SignInRequestCode) return false;

            var parts = (data?.GetStringExtra(AccountExtra) ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries);
            ObnenixException error = null;
            if (resultCode != (int)Result.Ok)
                error = new ObnenixException("로그인이 취소되었습니다.");
            else if (parts.Length == 0 || !long.TryParse(parts[0], out var id))
                error = new ObnenixException("계정 형식이 올바르지 않습니다. (id nickname email)");
            else
            {
                var email = parts.Length > 1 && parts[^1].Contains('@') ? parts[^1] : null;
                var nickname = string.Join(" ", parts, 1, parts.Length - 1 - (email == null ? 0 : 1));
                Account = (id, nickname, email);
            }

            ISessionCallback[] targets;
            lock (callbacks) targets = callbacks.ToArray();
            foreach (var callback in targets)
            {
                if (error == null) callback.OnSessionOpened();
                else callback.OnSessionOpenFailed(error);
            }
            return true;
        }
    }

    public class AuthService : Java.Lang.Object
    {
        public sealed class AgeLimit : Java.Lang.Object { }
        public sealed class AgeAuthLevel : Java.Lang.Object { }
    }
}

namespace Com.Obnenix.Auth.Network
{
    public interface IAuthorizedRequest : Android.Runtime.IJavaObject { }
}

namespace Com.Obnenix.Auth.Authorization.Accesstoken
{
    public interface IAccessToken : Android.Runtime.IJavaObject { }
}

namespace Com.Obnenix.Util.Exception
{
    public class ObnenixException : Java.Lang.Exception
    {
        public ObnenixException(string message) : base(message) { }
    }
}
