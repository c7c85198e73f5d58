// Stand-in for Android's Activity: the device (stubs/Device) starts it through Launch and forwards
// results and the back button to it; requests for another activity are answered at the device.
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using StandIn.Device;

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

    public class Activity : Context
    {
        public bool IsFinishing { get; private set; }

        /// <summary>Raised when the activity finishes (the device ends the app).</summary>
        public static event Action<Activity> Finished;

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnDestroy() { }
        protected virtual void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [Android.Runtime.GeneratedEnum] Permission[] grantResults) { }
        public virtual void OnBackPressed() => Finish();

        public virtual void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            OnDestroy();
            Finished?.Invoke(this);
        }

        /// <summary>Device side: creates the activity on the main loop, as Android does for the launcher.</summary>
        public static void Launch(Activity activity, Bundle savedInstanceState = null) => activity.OnCreate(savedInstanceState);

        /// <summary>Device side: delivers a result to the activity on the main loop.</summary>
        public void DeliverActivityResult(int requestCode, Result resultCode, Intent data) => DeviceBus.Post(() => OnActivityResult(requestCode, resultCode, data));

        /// <summary>Device side: delivers a permission answer to the activity on the main loop.</summary>
        public void DeliverPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) => DeviceBus.Post(() => OnRequestPermissionsResult(requestCode, permissions, grantResults));
    }
}
