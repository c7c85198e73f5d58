/*
 * Handles Firebase Cloud Messaging for the app: each incoming message becomes a local
 * notification, and each new registration token is stored in Settings.PushToken. The
 * notification's title, text and optional picture come from the message's data entries "title",
 * "content" and "image". Tapping the notification opens MainActivity. The class is also registered
 * with the Xamarin.Forms DependencyService.
 */
using System;
using System.Linq;
using System.Net;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Firebase.Messaging;
using Java.Net;
using Project.App.Mobile.Droid;
using Project.App.Mobile.Droid.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using static Android.App.Notification;
using static Android.Support.V4.Content.ContentResolverCompat;
using Application = Android.App.Application;
using NotificationCompat = Android.Support.V4.App.NotificationCompat;
using NotificationManagerCompat = Android.Support.V4.App.NotificationManagerCompat;

[assembly: Dependency(typeof(AppFirebaseMessagingService))]

namespace Project.App.Mobile.Droid.Services
{
    /// <summary>
    ///     Firebase 메시징 서비스
    ///     <see cref="FirebaseMessagingService" />
    /// </summary>
    [Service(Exported = false), IntentFilter(new[] {"com.google.firebase.MESSAGING_EVENT"})]
    public class AppFirebaseMessagingService
        : FirebaseMessagingService
    {
        /// <summary>
        ///     푸시 메시지 수신
        /// </summary>
        /// <param name="message"></param>
        public override void OnMessageReceived(RemoteMessage message)
        {
            ShowNotification(message);
            
            base.OnMessageReceived(message);
        }

        /// <summary>
        ///     새 푸시 토큰 수신
        /// </summary>
        /// <param name="token"></param>
        public override void OnNewToken(string token)
        {
            // Overwrites any earlier token, so Settings holds the latest one Firebase issued.
            Settings.PushToken = token;
        }

        public void ShowNotification(RemoteMessage message)
        {
            // Each lookup takes the first matching data entry. A missing key gives null, which
            // leaves that part of the notification empty.
            var title = (from x in message.Data where x.Key.Equals("title") select x.Value).FirstOrDefault();
            
            var body = (from x in message.Data where x.Key.Equals("content") select x.Value).FirstOrDefault();

            var image = (from x in message.Data where x.Key.Equals("image") select x.Value).FirstOrDefault();

            byte[] bytes = null;

            Bitmap bitmap = null;

            // The image is downloaded synchronously on the messaging thread, so a slow address
            // delays the notification; one that cannot be fetched leaves it without a picture.
            if (image != null)
            {
                try
                {
                    using (var webClient = new WebClient())
                    {
                        bytes = webClient.DownloadData(image);

                        // DecodeByteArray returns null when the bytes are not a decodable image,
                        // and the later check treats that the same as having no picture.
                        bitmap = BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);
                    }
                }
                catch (WebException)
                { }
            }

            var intent = new Intent(this, typeof(MainActivity));
            
			// When the notification is tapped, this closes any activities above an existing
			// MainActivity.
			intent.AddFlags(ActivityFlags.ClearTop);

            // OneShot lets the pending intent be used only once. The request code 2074 is also the
            // notification id used below.
            var pendingIntent = PendingIntent.GetActivity(this, 2074, intent, PendingIntentFlags.OneShot);
            
            // The channel id comes from string resources, and on newer Android versions a channel
            // with that id must already exist for the notification to appear. The vibration
            // pattern waits 1000 ms, vibrates for 500 ms, then waits 1000 ms.
            var notificationBuilder = new NotificationCompat.Builder(this, Resources.GetString(Resource.String.notification_channel_id))
                .SetContentIntent(pendingIntent)
                .SetContentTitle(title)
                .SetContentText(body)
                .SetSmallIcon(2131231043)
                .SetAutoCancel(true)
                .SetSound(RingtoneManager.GetDefaultUri(RingtoneType.Notification))
                .SetVibrate(new long[] {1000, 500, 1000})
                ;
            
            if (image != null && bitmap != null)
            {
                notificationBuilder.SetLargeIcon(bitmap);
            }

            // Because the id 2074 is fixed, each new message replaces the previous notification
            // instead of adding another.
            NotificationManagerCompat.From(this).Notify(2074, notificationBuilder.Build());
        }
    }
}
