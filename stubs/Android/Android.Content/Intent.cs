// Stand-in for Android.Content.Intent: an action, a type, data, extras and flags.
using System;
using System.Collections.Generic;
using Android.Content.PM;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags { ClearTop = 0x4000000, NewTask = 0x10000000, SingleTop = 0x20000000 }

    public class Intent : Java.Lang.Object, Android.OS.IParcelable
    {
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        readonly Dictionary<string, object> extras = new Dictionary<string, object>();

        public string Action { get; set; }
        public string Type { get; set; }
        public Android.Net.Uri Data { get; set; }
        public ActivityFlags Flags { get; set; }
        /// <summary>The activity class the intent names (ctor (Context, Type)).</summary>
        public Type ComponentType { get; }

        public Intent() { }
        public Intent(string action) { Action = action; }
        /// <summary>
        /// The context is ignored and only the class is kept; Android records a component name
        /// instead.
        /// </summary>
        public Intent(Context packageContext, Type type) { ComponentType = type; }

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent PutExtra(string name, Android.OS.IParcelable value) { extras[name] = value; return this; }
        public Intent PutExtra(string name, string value) { extras[name] = value; return this; }
        public object GetExtra(string name) => extras.TryGetValue(name, out var v) ? v : null;
        public string GetStringExtra(string name) => GetExtra(name) as string;

        /// <summary>The device handles the camera and the content picker, so both resolve.</summary>
        public ComponentName ResolveActivity(PackageManager pm) => new ComponentName(Action ?? ComponentType?.FullName);

        public static Intent CreateChooser(Intent target, string title) =>
            new Intent(ActionChooser).PutExtra(ExtraIntent, target).PutExtra(ExtraTitle, title);
    }
}
