// Stand-in for Android's Activity: the device (stubs/Device) starts it through Launch and forwards
// results and the back button to it; requests for another activity are answered at the device.
using System;
using System.Threading.Tasks;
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

        public FragmentManager FragmentManager { get; } = new FragmentManager();

        /// <summary>
        /// The camera (ACTION_IMAGE_CAPTURE, asks "photo-camera") and the content picker (a chooser of
        /// ACTION_GET_CONTENT, asks "photo-gallery") are answered at the device with a file path; an
        /// empty answer or a missing file cancels. Any other activity is not present: Canceled.
        /// </summary>
        public virtual void StartActivityForResult(Intent intent, int requestCode)
        {
            var target = intent.Action == Intent.ActionChooser ? intent.GetExtra(Intent.ExtraIntent) as Intent : intent;
            Task<string> answer;
            if (target?.Action == Android.Provider.MediaStore.ActionImageCapture)
                answer = DeviceBus.Ask("photo-camera", "카메라 사진 (파일 경로)");
            else if (target?.Action == Intent.ActionGetContent)
                answer = DeviceBus.Ask("photo-gallery", "갤러리 사진 (파일 경로)");
            else
            {
                DeliverActivityResult(requestCode, Result.Canceled, null);
                return;
            }
            answer.ContinueWith(t =>
            {
                var path = t.IsCompletedSuccessfully ? t.Result?.Trim() : null;
                if (string.IsNullOrEmpty(path) || !System.IO.File.Exists(path))
                {
                    DeliverActivityResult(requestCode, Result.Canceled, null);
                    return;
                }
                if (target.GetExtra(Android.Provider.MediaStore.ExtraOutput) is Android.Net.Uri output)
                {
                    // The camera writes its photo into the file the caller named.
                    System.IO.File.Copy(path, output.LocalPath, true);
                    DeliverActivityResult(requestCode, Result.Ok, null);
                }
                else
                    DeliverActivityResult(requestCode, Result.Ok, new Intent { Data = Android.Net.Uri.FromFile(new Java.IO.File(path)) });
            });
        }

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
