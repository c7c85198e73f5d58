// Stand-in for the Facebook Android SDK binding. LogInWithReadPermissions asks the device for the
// account ("account-facebook", answered "id name email"); the answer comes back to the activity as
// an activity result (LoginManager.LoginRequestCode) that the head hands to its ICallbackManager.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Org.Json;
using StandIn.Device;
using Xamarin.Facebook.Login;

namespace Xamarin.Facebook
{
    public class FacebookException : Java.Lang.Exception
    {
        public FacebookException(string message) : base(message) { }
    }

    public class AccessToken : Java.Lang.Object
    {
        internal AccessToken(string token, string userId, string email) { Token = token; UserId = userId; Email = email; }

        public static AccessToken CurrentAccessToken { get; internal set; }

        public string Token { get; }
        public string UserId { get; }
        internal string Email { get; }
    }

    public class Profile : Java.Lang.Object
    {
        public static Profile CurrentProfile { get; internal set; }

        public string Id { get; internal set; }
        public string FirstName { get; internal set; }
        public string MiddleName { get; internal set; }
        public string LastName { get; internal set; }
        public string Name { get; internal set; }
        public Android.Net.Uri LinkUri { get; internal set; }
    }

    public interface IFacebookCallback : Android.Runtime.IJavaObject
    {
        void OnCancel();
        void OnError(FacebookException error);
        void OnSuccess(Java.Lang.Object result);
    }

    public interface ICallbackManager : Android.Runtime.IJavaObject
    {
        bool OnActivityResult(int requestCode, int resultCode, Intent data);
    }

    public static class CallbackManagerFactory
    {
        public static ICallbackManager Create() => new CallbackManager();
    }

    /// <summary>Hands an activity result to the callback registered for its request code.</summary>
    internal class CallbackManager : Java.Lang.Object, ICallbackManager
    {
        internal readonly Dictionary<int, Action<int, Intent>> Handlers = new Dictionary<int, Action<int, Intent>>();

        public bool OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            if (!Handlers.TryGetValue(requestCode, out var handler)) return false;
            handler(resultCode, data);
            return true;
        }
    }

    public class GraphResponse : Java.Lang.Object
    {
        internal GraphResponse(JSONObject json) { JSONObject = json; }

        public JSONObject JSONObject { get; }
    }

    public class GraphRequest : Java.Lang.Object
    {
        readonly AccessToken accessToken;
        readonly IGraphJSONObjectCallback callback;

        GraphRequest(AccessToken accessToken, IGraphJSONObjectCallback callback) { this.accessToken = accessToken; this.callback = callback; }

        public Bundle Parameters { get; set; }

        public static GraphRequest NewMeRequest(AccessToken accessToken, IGraphJSONObjectCallback callback) => new GraphRequest(accessToken, callback);

        /// <summary>
        /// Answers "me" for the signed-in account later on the main loop: id and name, and email
        /// when the fields ask for it; without a valid token the object is null.
        /// </summary>
        public void ExecuteAsync()
        {
            JSONObject json = null;
            var profile = Profile.CurrentProfile;
            // Unlike the SDK, no network request is sent: the answer comes from the current
            // profile, and is null when the request's token is not the current one.
            if (accessToken != null && accessToken == AccessToken.CurrentAccessToken && profile != null)
            {
                json = new JSONObject().Put("id", profile.Id).Put("name", profile.Name);
                var fields = Parameters?.GetString("fields") ?? "";
                if (accessToken.Email != null && Array.IndexOf(fields.Split(','), "email") >= 0) json.Put("email", accessToken.Email);
            }
            DeviceBus.Post(() => callback?.OnCompleted(json, new GraphResponse(json)));
        }

        public interface IGraphJSONObjectCallback : Android.Runtime.IJavaObject
        {
            void OnCompleted(JSONObject @object, GraphResponse response);
        }
    }
}

namespace Xamarin.Facebook.Login
{
    public class LoginResult : Java.Lang.Object
    {
        internal LoginResult(AccessToken accessToken) { AccessToken = accessToken; }

        public AccessToken AccessToken { get; }
    }

    public class LoginManager : Java.Lang.Object
    {
        /// <summary>The request code of the sign-in screen's activity result.</summary>
        public const int LoginRequestCode = 0x7E02;
        const string AccountExtra = "facebook.account";

        public static LoginManager Instance { get; } = new LoginManager();

        public void RegisterCallback(ICallbackManager callbackManager, IFacebookCallback callback) =>
            ((CallbackManager)callbackManager).Handlers[LoginRequestCode] = (resultCode, data) => OnLoginResult(resultCode, data, callback);

        public void UnregisterCallback(ICallbackManager callbackManager) =>
            ((CallbackManager)callbackManager).Handlers.Remove(LoginRequestCode);

        /// <summary>
        /// Unlike the SDK, no sign-in screen opens and the permissions are ignored: the device is
        /// asked for the account, and an empty or failed answer comes back as a canceled result.
        /// </summary>
        public void LogInWithReadPermissions(Activity activity, ICollection<string> permissions)
        {
            DeviceBus.Ask("account-facebook", "Facebook 계정 (id name email)").ContinueWith(t =>
            {
                var answer = t.IsCompletedSuccessfully ? t.Result?.Trim() : null;
                var data = new Intent();
                data.PutExtra(AccountExtra, answer);
                activity.DeliverActivityResult(LoginRequestCode, string.IsNullOrEmpty(answer) ? Result.Canceled : Result.Ok, data);
            });
        }

        public void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
            Profile.CurrentProfile = null;
        }

        static void OnLoginResult(int resultCode, Intent data, IFacebookCallback callback)
        {
            var parts = (data?.GetStringExtra(AccountExtra) ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (resultCode != (int)Result.Ok || parts.Length == 0)
            {
                callback.OnCancel();
                return;
            }
            var email = parts.Length > 1 && parts[^1].Contains('@') ? parts[^1] : null;
            var names = parts[1..(parts.Length - (email == null ? 0 : 1))];
            // The token is a random string, not one issued by Facebook.
            AccessToken.CurrentAccessToken = new AccessToken(Guid.NewGuid().ToString("N"), parts[0], email);
            Profile.CurrentProfile = new Profile
            {
                Id = parts[0],
                FirstName = names.Length > 0 ? names[0] : "",
                MiddleName = names.Length > 2 ? string.Join(" ", names[1..^1]) : "",
                LastName = names.Length > 1 ? names[^1] : "",
                Name = names.Length > 0 ? string.Join(" ", names) : parts[0],
                LinkUri = Android.Net.Uri.Parse("https://www.facebook.com/" + parts[0]),
            };
            callback.OnSuccess(new LoginResult(AccessToken.CurrentAccessToken));
        }
    }
}

namespace Xamarin.Facebook.Login.Widget
{
    /// <summary>The SDK's sign-in button; the device shows no native views.</summary>
    public class LoginButton : Android.Widget.Button
    {
        /// <summary>
        /// Unlike the SDK's button, a click starts no sign-in.
        /// </summary>
        public LoginButton(Context context) : base(context) { }
    }
}

namespace Xamarin.Facebook.Internal
{
    public static class ImageRequest
    {
        public static Android.Net.Uri GetProfilePictureUri(string userId, int width, int height) =>
            Android.Net.Uri.Parse($"https://graph.facebook.com/{userId}/picture?width={width}&height={height}");
    }
}
