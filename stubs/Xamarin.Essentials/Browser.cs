// Stands in for Xamarin.Essentials' Browser and Share: the device prints the page it would open and
// the text it would share.
using System.Threading.Tasks;
using StandIn.Device;

namespace Xamarin.Essentials
{
    public static class Browser
    {
        /// <summary>
        /// Unlike Essentials, opens nothing: prints the uri, ignores the options and always answers
        /// true.
        /// </summary>
        public static Task<bool> OpenAsync(string uri, BrowserLaunchOptions options)
        {
            DeviceBus.Print("browser", uri);
            return Task.FromResult(true);
        }

        public static Task<bool> OpenAsync(string uri, BrowserLaunchMode launchMode) =>
            OpenAsync(uri, new BrowserLaunchOptions { LaunchMode = launchMode });
    }

    public class BrowserLaunchOptions
    {
        public BrowserLaunchMode LaunchMode { get; set; }
        public BrowserTitleMode TitleMode { get; set; }
        public System.Drawing.Color? PreferredToolbarColor { get; set; }
        public System.Drawing.Color? PreferredControlColor { get; set; }
    }

    public enum BrowserLaunchMode
    {
        SystemPreferred,
        External
    }

    public enum BrowserTitleMode
    {
        Show,
        Hide
    }

    public static class Share
    {
        public static Task RequestAsync(string text)
        {
            DeviceBus.Print("share", text);
            return Task.CompletedTask;
        }
    }
}
