// Stand-in for Android.Widget.Toast: shown by the device as a "toast" line.
using Android.Content;
using StandIn.Device;

namespace Android.Widget
{
    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast : Java.Lang.Object
    {
        readonly string text;

        Toast(string text) { this.text = text; }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

        public void Show() => DeviceBus.Print("toast", text);
    }
}
