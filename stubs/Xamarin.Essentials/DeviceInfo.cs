// Stands in for Xamarin.Essentials' DeviceInfo, DevicePlatform, DeviceDisplay and AppInfo: the device
// is an Android phone of density 2.
namespace Xamarin.Essentials
{
    public static class DeviceInfo
    {
        public static DevicePlatform Platform => DevicePlatform.Android;
    }

    public readonly struct DevicePlatform
    {
        readonly string name;

        DevicePlatform(string name) => this.name = name;

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");

        public static bool operator ==(DevicePlatform left, DevicePlatform right) => left.name == right.name;
        public static bool operator !=(DevicePlatform left, DevicePlatform right) => left.name != right.name;
        public override bool Equals(object obj) => obj is DevicePlatform other && other.name == name;
        public override int GetHashCode() => name?.GetHashCode() ?? 0;
        public override string ToString() => name ?? string.Empty;
    }

    public static class DeviceDisplay
    {
        public static DisplayInfo MainDisplayInfo => new DisplayInfo(2.0);
    }

    public readonly struct DisplayInfo
    {
        public DisplayInfo(double density) => Density = density;

        /// <summary>Device pixels per device-independent unit.</summary>
        public double Density { get; }
    }

    public static class AppInfo
    {
        /// <summary>The head's package name (as the Android stand-in names it: the head assembly, lower case).</summary>
        public static string PackageName => "project.app.mobile.droid";
    }
}
