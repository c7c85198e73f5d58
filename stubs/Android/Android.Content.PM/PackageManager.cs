// Stand-in for Android.Content.PM: permission results and the package manager.
namespace Android.Content.PM
{
    public enum Permission { Denied = -1, Granted = 0 }

    public class PackageManager : Java.Lang.Object { }
}

namespace Android.Content.PM
{
    [System.Flags]
    public enum ConfigChanges { Orientation = 0x80, ScreenSize = 0x400, UiMode = 0x200, ScreenLayout = 0x100, SmallestScreenSize = 0x800 }

    public enum ScreenOrientation { Unspecified = -1, Portrait = 1 }
}
