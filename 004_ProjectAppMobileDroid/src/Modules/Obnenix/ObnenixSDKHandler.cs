/*
 * Turns the Obnenix SDK's Java-style session and user callbacks into a task-based login. Init
 * hands the SDK an adapter that supplies session and application configuration, then creates the
 * single handler, which attaches its session callback to the current session. LoginAsync opens the
 * session and returns a task. When the session opens, the handler requests the account's email and
 * profile, and the success callback completes the task with an ObnenixUserProfile. An open
 * failure, a closed session or a failed profile request each raise Error and complete the task
 * with null. Destroy detaches the callback, closes the session and clears Instance.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Com.Obnenix.Auth;
using Com.Obnenix.Network;
using Com.Obnenix.Util.Exception;

namespace Project.App.Mobile.Droid.Modules.Obnenix
{
    /// <summary>
    /// Handed to ObnenixSDK.Init. Each read of either config property builds a new config object,
    /// and the application config wraps the context given here.
    /// </summary>
    public class ObnenixSDKAdapter : ObnenixAdapter
    {
        public Context Context { get; }
        
        public ObnenixSDKAdapter(Context context)
        {
            Context = context;
        }

        public override ISessionConfig SessionConfig => new ObnenixSDKSessionConfig();

        public override IApplicationConfig ApplicationConfig => new ObnenixSDKApplicationConfig(Context);
    }
    
    public class ObnenixSDKApplicationConfig : Java.Lang.Object, IApplicationConfig
    {
        public Context Context { get; }
        
        /// <summary>
        /// Read from the wrapped context on every access rather than stored.
        /// </summary>
        public Context ApplicationContext => Context.ApplicationContext;

        public ObnenixSDKApplicationConfig(Context context)
        {
            Context = context;
        }
    }

    public class ObnenixSDKHandler : IDisposable
    {
        /// <summary>
        /// Null before Init and after Destroy, so callers must check it before use.
        /// </summary>
        public static ObnenixSDKHandler Instance { get; private set; }

        /// <summary>
        /// The SDK is initialised before the handler is built because the constructor already uses
        /// Session.CurrentSession. The context is later cast to an Activity in LoginAsync, so any
        /// other kind of Context makes login throw an InvalidCastException.
        /// </summary>
        public static void Init(Context context)
        {
            ObnenixSDK.Init(new ObnenixSDKAdapter(context));

            Instance = new ObnenixSDKHandler(context);
        }

        public static void Destroy()
        {
            if (Instance != null)
            {
                Instance.Dispose();
                Instance = null;
            }
        }

        /// <summary>
        /// The result is passed on to the current Obnenix session; the return value tells whether the
        /// session handled it.
        /// </summary>
        public static bool OnActivityResult(int requestCode, [GeneratedEnum] Android.App.Result resultCode, Intent data)
        {
            // This method does not use Instance. The Android Result value is passed to the SDK as
            // its integer value.
            return Session.CurrentSession.HandleActivityResult(requestCode, (int) resultCode, data);
        }

        private Context Context { get; }

        private ObnenixSDKSessionCallback SessionCallback { get; set; }

        private ObnenixSDKMeV2ResponseCallback MeV2ResponseCallback { get; set; }

        /// <summary>
        /// Each LoginAsync call replaces this, so only the most recent call's task receives the
        /// outcome.
        /// </summary>
        private TaskCompletionSource<ObnenixUserProfile> LoginCompletionSource { get; set; }

        /// <summary>
        /// Raised with the SDK's message just before the login task completes with null, so
        /// subscribers see the reason first.
        /// </summary>
        public event Action<string> Error;

        private ObnenixSDKHandler(Context context)
        {
            Context = context;

            SessionCallback = new ObnenixSDKSessionCallback();
            SessionCallback.SessionOpened += SessionCallback_SessionOpened;
            SessionCallback.SessionOpenFailed += SessionCallback_SessionOpenFailed;

            MeV2ResponseCallback = new ObnenixSDKMeV2ResponseCallback();
            MeV2ResponseCallback.Success += MeV2ResponseCallback_Success;
            MeV2ResponseCallback.SessionClosed += MeV2ResponseCallback_SessionClosed;
            // A failed profile request is handled exactly like a closed session: Error, then a
            // null result.
            MeV2ResponseCallback.Failure += MeV2ResponseCallback_SessionClosed;

            // Added only after both callbacks are wired. Dispose removes this same instance.
            Session.CurrentSession.AddCallback(SessionCallback);
        }

        /// <summary>
        /// Destroy calls this and then clears Instance. Disposing directly leaves Instance set.
        /// </summary>
        public void Dispose()
        {
            Session.CurrentSession.RemoveCallback(SessionCallback);
            Session.CurrentSession.Close();
        }

        public Task<ObnenixUserProfile> LoginAsync()
        {
            // Opens with the same auth type the session config offers. The outcome arrives later
            // through SessionCallback and then MeV2ResponseCallback.
            Session.CurrentSession.Open(AuthType.ObnenixLoginAll, (Android.App.Activity)Context);
            
            LoginCompletionSource = new TaskCompletionSource<ObnenixUserProfile>();

            return LoginCompletionSource.Task;
        }

        private void SessionCallback_SessionOpened()
        {
            // Only these two account properties are requested, and the success handler reads its
            // email and profile fields from them.
            var properties = new System.Collections.Generic.List<string>()
            {
                "obnenix_account.email",
                "obnenix_account.profile"
            };
            
            Com.Obnenix.Usermgmt.UserManagement.Instance.Me(properties, MeV2ResponseCallback);
        }

        private void SessionCallback_SessionOpenFailed(ObnenixException obj)
        {
            Error?.Invoke(obj.Message);
        
            LoginCompletionSource.SetResult(null);
        }

        private void MeV2ResponseCallback_Success(Com.Obnenix.Usermgmt.Response.MeV2Response meV2Response)
        {   
            // The numeric Id becomes a string. Nickname and both image addresses come from the
            // account's profile.
            var user = new ObnenixUserProfile
            {
                Id = meV2Response.Id.ToString(),
                Email = meV2Response.ObnenixAccount.Email,
                Nickname = meV2Response.ObnenixAccount.Profile.Nickname,
                ProfileImage = meV2Response.ObnenixAccount.Profile.ProfileImageUrl,
                ThumbnailImage = meV2Response.ObnenixAccount.Profile.ThumbnailImageUrl
            };
        
            // Because of the null-conditional, a profile response that arrives with no login
            // started is ignored instead of throwing.
            LoginCompletionSource?.SetResult(user);
        }

        private void MeV2ResponseCallback_SessionClosed(ErrorResult obj)
        {
            Error?.Invoke(obj.ErrorMessage);

            LoginCompletionSource.SetResult(null);
        }
    }
    
    /// <summary>
    /// Adapts the SDK's abstract response callback to C# events. Each override only forwards its
    /// argument.
    /// </summary>
    public class ObnenixSDKMeV2ResponseCallback : Com.Obnenix.Usermgmt.Callback.MeV2ResponseCallback
    {
        public event Action<ErrorResult> SessionClosed;
        
        public event Action<ErrorResult> Failure;
        
        public event Action<Com.Obnenix.Usermgmt.Response.MeV2Response> Success;
        
        public override void OnSuccess(Com.Obnenix.Usermgmt.Response.MeV2Response meV2Response)
        {
            Success?.Invoke(meV2Response);
        }

        public override void OnSessionClosed(ErrorResult p0)
        {
            SessionClosed?.Invoke(p0);
        }

        public override void OnFailure(ErrorResult p0)
        {
            Failure?.Invoke(p0);
        }
    }
    
    /// <summary>
    /// Java-side session callback that forwards both notifications to events the handler subscribes
    /// to.
    /// </summary>
    public class ObnenixSDKSessionCallback : Java.Lang.Object, ISessionCallback
    {
        /// <summary>
        ///     세션이 열림
        /// </summary>
        public event Action SessionOpened;
        
        /// <summary>
        ///     세션이 실패함
        /// </summary>
        public event Action<ObnenixException> SessionOpenFailed;

        public void OnSessionOpened()
        {
            SessionOpened?.Invoke();
        }

        public void OnSessionOpenFailed(ObnenixException p0)
        {
            SessionOpenFailed?.Invoke(p0);
        }
    }

    class ObnenixSDKSessionConfig
        : Java.Lang.Object, ISessionConfig
    {
        /// <summary>
        /// Every login uses Obnenix login only, with form data saved and secure mode off.
        /// </summary>
        public ApprovalType ApprovalType => ApprovalType.Individual;

        public bool IsSaveFormData => true;
        public bool IsSecureMode => false;
        public bool IsUsingWebviewTimer => false;

        /// <summary>
        /// Offers only ObnenixLoginAll, the type LoginAsync opens with.
        /// </summary>
        public AuthType[] GetAuthTypes()
        {
            return new Com.Obnenix.Auth.AuthType[] { Com.Obnenix.Auth.AuthType.ObnenixLoginAll };
        }
    }

    /// <summary>
    /// Filled only by the handler's success path. The internal setters stop other assemblies from
    /// changing it.
    /// </summary>
    public class ObnenixUserProfile
    {
        public string Id { get; internal set; }
        public string Email { get; internal set; }
        public string Nickname { get; internal set; }
        public string ProfileImage { get; internal set; }
        public string ThumbnailImage { get; internal set; }
    }
}
