using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Project.App.Mobile.Droid.Handlers;
using Project.App.Mobile.Droid.Modules.Facebook;
using Project.App.Mobile.Droid.Modules.Obnenix;
using Project.App.Mobile.Interfaces;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Project.App.Mobile.Droid
{
    /// <summary>
    ///     앱을 시작하는 액티비티
    /// </summary>
    [Activity(Label = "Project.App.Mobile", MainLauncher = true)]
    public class MainActivity : FormsAppCompatActivity
    {
        /// <summary>
        /// Set before anything else in OnCreate: the handlers and renderers reach the activity
        /// through it.
        /// </summary>
        public static MainActivity Instance { get; private set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            Instance = this;

            base.OnCreate(savedInstanceState);

            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);

            ObnenixSDKHandler.Init(this);
            FacebookHandler.Init(this);
            FacebookHandler.Instance.LoginSuccess += FacebookHandler_LoginSuccess;

            DependencyService.Register<IDeviceHandler, DeviceHandler>();

            LoadApplication(new App());
        }

        /// <summary>
        /// The Obnenix session takes its own results; the rest go to Facebook and the image pick-up.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (ObnenixSDKHandler.OnActivityResult(requestCode, resultCode, data))
                return;

            FacebookHandler.OnActivityResult(requestCode, resultCode, data);
            ImagePickupHandler.OnActivityResult(requestCode, resultCode, data);
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            ImagePickupHandler.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        protected override void OnDestroy()
        {
            ObnenixSDKHandler.Destroy();
            FacebookHandler.Instance.LoginSuccess -= FacebookHandler_LoginSuccess;

            base.OnDestroy();
        }

        /// <summary>
        /// An open popup takes the back button first and closes unless it handles it itself; the
        /// page asked is the one closed, even if its handler has opened the next popup.
        /// </summary>
        public override void OnBackPressed()
        {
            var popups = PopupNavigation.Instance.PopupStack;
            if (popups.Count > 0)
            {
                if (popups[popups.Count - 1].SendBackButtonPressed() == false)
                    PopupNavigation.Instance.RemovePageAsync(popups[popups.Count - 1]);

                return;
            }

            base.OnBackPressed();
        }

        /// <summary>
        /// A Facebook sign-in started from the intro page finishes there.
        /// </summary>
        void FacebookHandler_LoginSuccess(object sender, FacebookUserProfile profile)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                var intro = (global::Xamarin.Forms.Application.Current?.MainPage as NavigationPage)?.CurrentPage as Pages.Intro.IntroPage;
                intro?.InvokeOAuthLoginSuccess(new Models.FacebookUserProfile
                {
                    Id = profile.Id,
                    Email = profile.Email,
                    Nickname = profile.Name,
                    ProfilePictureUrl = profile.PictureUrl,
                    Thumbnail = profile.PictureUrl,
                });
            });
        }
    }
}
