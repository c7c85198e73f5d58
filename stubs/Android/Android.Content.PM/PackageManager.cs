// Stand-in for Android.Content.PM: permission results and the package manager.
namespace Android.Content.PM
{
    public enum Permission { Denied = -1, Granted = 0 }

    public class PackageManager : Java.Lang.Object { }
}
