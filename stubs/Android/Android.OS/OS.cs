// Stand-in for Android.OS.Build and Environment: the device reports API level 29; the public
// storage folders live under the device's data folder.
using StandIn.Device;

namespace Android.OS
{
    public enum BuildVersionCodes { M = 23, N = 24, O = 26, P = 28, Q = 29 }

    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Q;
        }
    }

    public static class Environment
    {
        public const string DirectoryPictures = "Pictures";

        internal static string PublicRoot => System.IO.Path.GetFullPath(System.IO.Path.Combine(DeviceBus.DataDir, "storage"));

        public static Java.IO.File GetExternalStoragePublicDirectory(string type)
        {
            var dir = new Java.IO.File(System.IO.Path.Combine(PublicRoot, type));
            dir.Mkdirs();
            return dir;
        }
    }
}
