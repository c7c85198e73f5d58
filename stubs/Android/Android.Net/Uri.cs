// Stand-in for Android.Net.Uri: a Uri text and, for file and file-provider Uris, the local file it names.
namespace Android.Net
{
    public class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        readonly string text;

        internal Uri(string text, string localPath) { this.text = text; LocalPath = localPath; }

        public static Uri FromFile(Java.IO.File file) => new Uri(new System.Uri(file.AbsolutePath).AbsoluteUri, file.AbsolutePath);
        public static Uri Parse(string uriString) =>
            new Uri(uriString, System.Uri.TryCreate(uriString, System.UriKind.Absolute, out var u) && u.IsFile ? u.LocalPath : null);

        /// <summary>The local file behind the Uri (what ContentResolver opens), or null.</summary>
        public string LocalPath { get; }
        public string Scheme => text.Contains(":") ? text.Substring(0, text.IndexOf(':')) : null;

        public override string ToString() => text;
    }
}
