// Stand-in for Android.App.Application (the app-wide Context) and the attributes that mark
// activities for the manifest.
using System;

namespace Android.App
{
    public class Application : Android.Content.Context
    {
        static Android.Content.Context context;

        /// <summary>
        /// Made on first read here; on Android the runtime supplies the app's Application.
        /// </summary>
        public static Android.Content.Context Context => context ??= new Application();

        public override Android.Content.Context ApplicationContext => this;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public bool MainLauncher { get; set; }
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
    }
}
