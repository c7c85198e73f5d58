// Stand-in for the Android support library v4: permission checks and requests (the device grants
// what is asked, but what a test had denied), notifications (printed by the device) and the camera's
// file provider.
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using StandIn.Device;

namespace Android.Support.V4.Content
{
    public static class ContextCompat
    {
        internal static readonly HashSet<string> Granted = new HashSet<string>();
        internal static readonly HashSet<string> DeniedNext = new HashSet<string>();

        public static Permission CheckSelfPermission(Context context, string permission)
        {
            lock (Granted) return Granted.Contains(permission) ? Permission.Granted : Permission.Denied;
        }
    }

    public static class ContentResolverCompat { }

    public class FileProvider : Java.Lang.Object
    {
        /// <summary>A content Uri of the provider's authority that opens the given file.</summary>
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file) =>
            new Android.Net.Uri("content://" + authority + "/files/" + System.IO.Path.GetFileName(file.AbsolutePath), file.AbsolutePath);
    }
}

namespace Android.Support.V4.App
{
    public static class ActivityCompat
    {
        /// <summary>
        /// The device grants every permission, but one a test denied (DenyNextForTest), which it denies
        /// once; the answer is delivered later on the main loop.
        /// </summary>
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            var results = new Permission[permissions.Length];
            lock (Android.Support.V4.Content.ContextCompat.Granted)
                for (int i = 0; i < permissions.Length; i++)
                {
                    if (Android.Support.V4.Content.ContextCompat.DeniedNext.Remove(permissions[i]))
                    {
                        results[i] = Permission.Denied;
                        continue;
                    }
                    Android.Support.V4.Content.ContextCompat.Granted.Add(permissions[i]);
                    results[i] = Permission.Granted;
                }
            activity.DeliverPermissionsResult(requestCode, permissions, results);
        }

        /// <summary>Only tests call this: the permission is taken back, and the person denies it at its next request.</summary>
        public static void DenyNextForTest(string permission)
        {
            lock (Android.Support.V4.Content.ContextCompat.Granted)
            {
                Android.Support.V4.Content.ContextCompat.Granted.Remove(permission);
                Android.Support.V4.Content.ContextCompat.DeniedNext.Add(permission);
            }
        }
    }

    public static class NotificationCompat
    {
        public class Builder : Java.Lang.Object
        {
            readonly Notification notification = new Notification();

            public Builder(Context context, string channelId) { notification.ChannelId = channelId; }

            public Builder SetContentIntent(PendingIntent intent) { notification.ContentIntent = intent; return this; }
            public Builder SetContentTitle(string title) { notification.Title = title; return this; }
            public Builder SetContentText(string text) { notification.Text = text; return this; }
            public Builder SetSmallIcon(int icon) { notification.SmallIcon = icon; return this; }
            public Builder SetAutoCancel(bool autoCancel) { notification.AutoCancel = autoCancel; return this; }
            public Builder SetSound(Android.Net.Uri sound) { notification.Sound = sound; return this; }
            public Builder SetVibrate(long[] pattern) { notification.Vibrate = pattern; return this; }
            public Builder SetLargeIcon(Android.Graphics.Bitmap icon) { notification.LargeIcon = icon; return this; }
            public Notification Build() => notification;
        }
    }

    public class NotificationManagerCompat : Java.Lang.Object
    {
        public static NotificationManagerCompat From(Context context) => new NotificationManagerCompat();

        /// <summary>Shown by the device as "title: content", with " [image WxH]" for a large icon.</summary>
        public void Notify(int id, Notification notification)
        {
            var text = notification.Title + ": " + notification.Text;
            if (notification.LargeIcon != null) text += $" [image {notification.LargeIcon.Width}x{notification.LargeIcon.Height}]";
            DeviceBus.Print("notification", text);
        }
    }
}
