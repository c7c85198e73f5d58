/*
 * Implements the shared device interface on Android by passing each call to platform helpers.
 * Toasts go through the main thread, push tokens come from Firebase, and logins go to the Obnenix
 * and Facebook handler singletons. Camera and gallery images go to the static image-pickup helper.
 * Login results are copied into the app's own profile models, so callers get one IOAuthUserProfile
 * shape whichever provider answered.
 */
using Project.App.Mobile.Droid.Modules.Facebook;
using Project.App.Mobile.Droid.Modules.Obnenix;
using Project.App.Mobile.Interfaces;
using Project.App.Mobile.Models;
using Android.Widget;
using System.Threading.Tasks;
using System;
using Xamarin.Essentials;

namespace Project.App.Mobile.Droid.Handlers
{
    /// <summary>
    /// Android implementation of the device services, delegating to the Obnenix, Facebook and
    /// image-pickup handlers.
    /// </summary>
    public class DeviceHandler : IDeviceHandler
    {
        public void Toast(string message)
        {
            // Android toasts must be shown from the UI thread, so a call from any other thread
            // re-posts itself there and returns at once; the caller does not wait for the toast.
            if(!MainThread.IsMainThread)
            {
                MainThread.BeginInvokeOnMainThread(() => Toast(message));
                return;
            }

            // Empty or whitespace-only messages are dropped without showing anything.
            if (!string.IsNullOrWhiteSpace(message))
            {
                global::Android.Widget.Toast.MakeText(MainActivity.Instance, message, ToastLength.Short).Show();
            }
        }

        public async Task<string> GetPushToken()
        {
            // Awaits the Play services task that yields the Firebase instance ID result and
            // returns only its token string.
            var instanceIdResult = await Android.Gms.Extensions.TasksExtensions.AsAsync<Firebase.Iid.IInstanceIdResult>(Firebase.Iid.FirebaseInstanceId.Instance.GetInstanceId());
            return instanceIdResult.Token;
        }

        public async Task<IOAuthUserProfile> ObnenixLogin()
        {
            var profile = await ObnenixSDKHandler.Instance.LoginAsync();
            // A null SDK profile, as from a failed or cancelled login, is passed on as null.
            if(profile != null)
            {
                // Thumbnail and ThumbnailImagePath both take the SDK's thumbnail image value.
                return new Models.ObnenixUserProfile
                {
                    Id = profile.Id,
                    Email = profile.Email,
                    Nickname = profile.Nickname,
                    ProfileImagePath = profile.ProfileImage,
                    ThumbnailImagePath = profile.ThumbnailImage,
                    Thumbnail = profile.ThumbnailImage,
                };
            }

            return null;
        }

        public void FacebookLogin()
        {
            // Only starts the Facebook login flow; the resulting profile arrives later through the
            // handler's LoginSuccess event, not through this call.
            FacebookHandler.Instance.Login();
        }

        /// <summary>
        /// Tries Obnenix first and falls back to Facebook only when the Obnenix login yields no
        /// profile.
        /// </summary>
        public async Task<IOAuthUserProfile> GetOAuthProfile()
        {
            var obnenixProfile = await ObnenixSDKHandler.Instance.LoginAsync();
            if (obnenixProfile != null)
            {
                return new Models.ObnenixUserProfile
                {
                    Id = obnenixProfile.Id,
                    Email = obnenixProfile.Email,
                    Nickname = obnenixProfile.Nickname,
                    ProfileImagePath = obnenixProfile.ProfileImage,
                    ThumbnailImagePath = obnenixProfile.ThumbnailImage,
                    Thumbnail = obnenixProfile.ThumbnailImage,
                };
            }

            // This waits until the Facebook profile request completes, which waits for a current
            // profile while signed in.
            var facebookProfile = await FacebookHandler.Instance.GetUserProfile();
            if (facebookProfile != null)
            {
                // The Facebook id is copied through ToString, and the picture URL serves as both
                // the profile picture and the thumbnail.
                return new Models.FacebookUserProfile
                {
                    Id = facebookProfile.Id.ToString(),
                    Email = facebookProfile.Email,
                    Nickname = facebookProfile.Name,
                    ProfilePictureUrl = facebookProfile.PictureUrl,
                    Thumbnail = facebookProfile.PictureUrl,
                };
            }

            return null;
        }

        public void OAuthLogout()
        {
            // Only the Facebook session is signed out here; the Obnenix session is left as it is.
            FacebookHandler.Instance.Logout();
        }

        public void FinishApp()
        {
            MainActivity.Instance.Finish();
        }

        public Task<byte[]> GetCameraSource()
        {
            return ImagePickupHandler.GetCameraSource();
        }

        public Task<byte[]> GetGallaySource()
        {
            return ImagePickupHandler.GetGallaySource();
        }
    }
}
