/*
 * Wraps the Facebook Android SDK login and profile lookup in a single process-wide instance. Init
 * creates that instance once for the activity and registers a login callback, whose success starts
 * a Graph "me" request. Activity results must be passed to OnActivityResult so the SDK's callback
 * manager can finish the login. When a Graph request completes, the handler waits for the SDK's
 * current profile. It then completes a pending GetUserProfile task or, if none is pending, raises
 * LoginSuccess.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Java.Lang;
using System;
using System.Threading.Tasks;
using Xamarin.Facebook;
using Xamarin.Facebook.Login;
using static Xamarin.Facebook.GraphRequest;
using Exception = System.Exception;
using Object = Java.Lang.Object;

namespace Project.App.Mobile.Droid.Modules.Facebook
{
    public class FacebookHandler : IDisposable
    {
        public static FacebookHandler Instance { get; private set; }

        /// <summary>
        /// Later calls keep the first instance and the activity it was created with.
        /// </summary>
        public static void Init(Activity context)
        {
            if(Instance == null)
            {
                Instance = new FacebookHandler(context);
            }
        }

        public static void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Android.App.Result resultCode, Intent data)
        {
            // Passes the result to the SDK's callback manager, which routes login outcomes to the
            // registered FacebookLoginCallback.
            Instance.CallbackManager.OnActivityResult(requestCode, (int)resultCode, data);
        }

        FacebookLoginCallback FacebookLoginCallback { get; set; }
        /// <summary>
        /// Non-null only while a GetUserProfile request is outstanding; the completion handler
        /// clears it after setting the result.
        /// </summary>
        TaskCompletionSource<FacebookUserProfile> GetUserProfileCompletionSource { get; set; }

        Activity Context { get; set; }
        ICallbackManager CallbackManager { get; set; }

        public event EventHandler<FacebookUserProfile> LoginSuccess;

        FacebookHandler(Activity context)
        {
            Context = context;

            CallbackManager = CallbackManagerFactory.Create();

            FacebookLoginCallback = new FacebookLoginCallback();
            FacebookLoginCallback.Success += FacebookLoginCallback_Success;

            // Registering links login outcomes delivered through CallbackManager to
            // FacebookLoginCallback, whose Success event starts the profile request.
            LoginManager.Instance.RegisterCallback(CallbackManager, FacebookLoginCallback);
        }

        public void Login()
        {
            // Asks only for the email read permission; the outcome comes back through
            // OnActivityResult and FacebookLoginCallback.
            LoginManager.Instance.LogInWithReadPermissions(Context, new string[] { "email" });
        }

        /// <summary>
        /// A call made while a request is pending shares that request's task.
        /// </summary>
        internal Task<FacebookUserProfile> GetUserProfile()
        {
            if (GetUserProfileCompletionSource != null)
                return GetUserProfileCompletionSource.Task;

            GetUserProfileCompletionSource = new TaskCompletionSource<FacebookUserProfile>();

            var callback = new FacebookGraphJSONObjectCallback();
            callback.Completed += FacebookGraphJSONObjectCallback_Completed;

            // Uses the SDK's current access token, so this looks up whoever is already signed in.
            var request = GraphRequest.NewMeRequest(AccessToken.CurrentAccessToken, callback);

            Bundle parameters = new Bundle();
            // Requests only the email field; the name and id come from the SDK's current profile
            // in the completion handler.
            parameters.PutString("fields", "email");
            request.Parameters = parameters;
            request.ExecuteAsync();

            return GetUserProfileCompletionSource.Task;
        }

        public void Logout()
        {
            LoginManager.Instance.LogOut();
        }

        void FacebookLoginCallback_Success(object sender, LoginResult e)
        {
            var callback = new FacebookGraphJSONObjectCallback();
            callback.Completed += FacebookGraphJSONObjectCallback_Completed;

            // Same request as in GetUserProfile but with the token from the fresh login; when no
            // GetUserProfile call is pending, its result is raised as LoginSuccess.
            var request = GraphRequest.NewMeRequest(e.AccessToken, callback);

            Bundle parameters = new Bundle();
            parameters.PutString("fields", "email");
            request.Parameters = parameters;
            request.ExecuteAsync();
        }

        /// <summary>
        /// Polls once a second, without holding the thread, until the SDK has a current profile;
        /// signed out, the profile is null.
        /// </summary>
        async void FacebookGraphJSONObjectCallback_Completed(object sender, string email, string pictureUrl)
        {
            FacebookUserProfile profile = null;
            // The loop ends once a profile is built or the access token is gone, so a signed-out
            // user leaves profile null.
            while (AccessToken.CurrentAccessToken != null)
            {
                if(Profile.CurrentProfile != null)
                {
                    profile = new FacebookUserProfile
                    {
                        FirstName = Profile.CurrentProfile.FirstName,
                        Id = Profile.CurrentProfile.Id,
                        LastName = Profile.CurrentProfile.LastName,
                        LinkUri = Profile.CurrentProfile.LinkUri,
                        MiddleName = Profile.CurrentProfile.MiddleName,
                        Name = Profile.CurrentProfile.Name,
                        Email = email,
                        PictureUrl = pictureUrl
                    };

                    break;
                }

                await Task.Delay(1000);
            }
            
            // A pending GetUserProfile caller takes the result instead of the event, and the
            // source is cleared so the next call starts a fresh request.
            if (GetUserProfileCompletionSource != null)
            {
                GetUserProfileCompletionSource.SetResult(profile);
                GetUserProfileCompletionSource = null;
            }
            else
            {
                LoginSuccess?.Invoke(this, profile);
            }
        }

        public void Dispose()
        {
            if (Context != null)
                Context = null;

            if(CallbackManager != null)
            {
                // The callback is unregistered from the LoginManager before the callback manager
                // it was registered with is disposed.
                LoginManager.Instance.UnregisterCallback(CallbackManager);

                CallbackManager.Dispose();
                CallbackManager = null;
            }

            if(FacebookLoginCallback != null)
            {
                FacebookLoginCallback.Dispose();
                FacebookLoginCallback = null;
            }
        }

    }

    public class FacebookLoginCallback : Java.Lang.Object, IFacebookCallback
    {
        public event EventHandler<LoginResult> Success;

        /// <summary>
        /// Cancel and error outcomes raise nothing, so no profile request starts and no event
        /// fires.
        /// </summary>
        public void OnCancel()
        {
        }

        public void OnError(FacebookException error)
        {
        }

        public void OnSuccess(Object result)
        {
            // A result that is not a LoginResult is passed on as null.
            var loginResult = result as LoginResult;

            Success?.Invoke(this, loginResult);
        }
    }

    /// <summary>
    /// Holds the SDK's current profile data together with the email and picture URL handed to the
    /// Graph callback; the setters are internal, so only this assembly fills it in.
    /// </summary>
    public class FacebookUserProfile
    {
        public string FirstName { get;  internal set; }
        public string Id { get;  internal set; }
        public string LastName { get; internal set; }
        public global::Android.Net.Uri LinkUri { get; internal set; }
        public string MiddleName { get; internal set; }
        public string Name { get; internal set; }
        public string Email { get; internal set; }
        public string PictureUrl { get; internal set; }
    }
}
