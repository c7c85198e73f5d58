// Stand-in for Android.Content.Context: the package name and the shared content resolver,
// resources and package manager of the one app the device runs.
using System;
using Android.Content.PM;
using Android.Content.Res;

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        static string packageName;
        static readonly ContentResolver contentResolver = new ContentResolver();
        static readonly Resources resources = new Resources();
        static readonly PackageManager packageManager = new PackageManager();

        public Context()
        {
            // The package is named after the assembly of the first activity created (the head).
            if (packageName == null && this is Android.App.Activity)
                packageName = GetType().Assembly.GetName().Name.ToLowerInvariant();
        }

        public virtual string PackageName => packageName ?? "android.app";
        public virtual Context ApplicationContext => Android.App.Application.Context;
        public virtual ContentResolver ContentResolver => contentResolver;
        public virtual Resources Resources => resources;
        public virtual PackageManager PackageManager => packageManager;
    }

    /// <summary>Opens what a content Uri points at; here every Uri is a file.</summary>
    public class ContentResolver : Java.Lang.Object
    {
        public System.IO.Stream OpenInputStream(Android.Net.Uri uri) => System.IO.File.OpenRead(uri.LocalPath ?? throw new Java.IO.FileNotFoundException(uri.ToString()));
    }

    public class ComponentName : Java.Lang.Object
    {
        public string ClassName { get; }
        public ComponentName(string className) { ClassName = className; }
    }
}
