// Stand-in for Xamarin.Forms.Platform.Android.FormsAppCompatActivity: the activity that hosts the
// Forms application. LoadApplication makes it current and starts it once the activity is created;
// the back button goes to the Forms page first.
using StandIn.Device;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        Application application;

        protected void LoadApplication(Application application)
        {
            this.application = application;
            Application.SetCurrentApplication(application);
            // Android starts the activity (and Forms the application) after OnCreate returns.
            DeviceBus.Post(application.SendStart);
        }

        public override void OnBackPressed()
        {
            if (application?.MainPage != null && application.MainPage.SendBackButtonPressed())
                return;
            base.OnBackPressed();
        }
    }
}
