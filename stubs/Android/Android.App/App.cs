// Stand-in for the rest of Android.App the head uses: fragments, services and their manifest
// attributes, pending intents and notifications.
using System;
using System.Collections.Generic;
using Android.Content;

namespace Android.App
{
    public class Fragment : Java.Lang.Object { }

    public class FragmentManager : Java.Lang.Object
    {
        /// <summary>The fragments added so far: (container view id, fragment, tag).</summary>
        public List<(int ContainerId, Fragment Fragment, string Tag)> Added { get; } = new List<(int, Fragment, string)>();

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager manager;
        readonly List<(int, Fragment, string)> pending = new List<(int, Fragment, string)>();
        readonly List<Fragment> removed = new List<Fragment>();

        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }

        /// <summary>As on Android, a container view without an id (-1) is refused.</summary>
        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag)
        {
            if (containerViewId == -1) throw new ArgumentException($"Can't add fragment {tag} to container view with no id");
            pending.Add((containerViewId, fragment, tag));
            return this;
        }
        public FragmentTransaction Remove(Fragment fragment) { removed.Add(fragment); return this; }
        /// <summary>
        /// Here the transaction applies at once and returns the count of added fragments. Android
        /// schedules a commit to run later and returns a back-stack id, or a negative number when
        /// the transaction was not added to the back stack.
        /// </summary>
        public int Commit()
        {
            manager.Added.AddRange(pending);
            manager.Added.RemoveAll(added => removed.Contains(added.Fragment));
            return manager.Added.Count;
        }
        public int CommitAllowingStateLoss() => Commit();
    }

    public class Service : Context { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public bool Exported { get; set; }
        public string Name { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public string[] Actions { get; }
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
    }

    [Flags]
    public enum PendingIntentFlags { OneShot = 0x40000000, UpdateCurrent = 0x8000000, Immutable = 0x4000000 }

    public sealed class PendingIntent : Java.Lang.Object
    {
        public Intent Intent { get; }
        public int RequestCode { get; }

        PendingIntent(int requestCode, Intent intent) { RequestCode = requestCode; Intent = intent; }

        /// <summary>
        /// This stub ignores context and flags and always makes a new object. Android uses the
        /// flags, so that UpdateCurrent, for example, updates a matching PendingIntent that already
        /// exists.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(requestCode, intent);
    }

    /// <summary>A built notification (NotificationCompat.Builder fills it).</summary>
    public class Notification : Java.Lang.Object
    {
        public string ChannelId { get; internal set; }
        public string Title { get; internal set; }
        public string Text { get; internal set; }
        public int SmallIcon { get; internal set; }
        public bool AutoCancel { get; internal set; }
        public Android.Net.Uri Sound { get; internal set; }
        public long[] Vibrate { get; internal set; }
        public Android.Graphics.Bitmap LargeIcon { get; internal set; }
        public PendingIntent ContentIntent { get; internal set; }
    }
}
