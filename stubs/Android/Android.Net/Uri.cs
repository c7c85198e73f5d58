// Stand-in for Android.Net.Uri: here every Uri is a file:// Uri.
namespace Android.Net
{
    public class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        readonly string text;

        Uri(string text) { this.text = text; }

        public static Uri FromFile(Java.IO.File file) => new Uri(new System.Uri(file.AbsolutePath).AbsoluteUri);
        public static Uri Parse(string uriString) => new Uri(uriString);

        /// <summary>The local path of a file Uri.</summary>
        public string Path => System.Uri.TryCreate(text, System.UriKind.Absolute, out var u) && u.IsFile ? u.LocalPath : text;

        public override string ToString() => text;
    }
}
