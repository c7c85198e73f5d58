// Stand-in for Android.Media: ExifInterface (only the orientation tag, read through SkiaSharp's
// codec) and RingtoneManager's default notification sound.
using System.IO;
using SkiaSharp;

namespace Android.Media
{
    public class ExifInterface : Java.Lang.Object
    {
        public const string TagOrientation = "Orientation";

        readonly int orientation;

        public ExifInterface(string filename) : this(File.ReadAllBytes(filename)) { }

        public ExifInterface(Stream inputStream) : this(ReadAll(inputStream)) { }

        ExifInterface(byte[] bytes)
        {
            using (var data = SKData.CreateCopy(bytes))
            using (var codec = SKCodec.Create(data))
                orientation = codec == null ? 0 : (int)codec.EncodedOrigin;
        }

        static byte[] ReadAll(Stream stream)
        {
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return memory.ToArray();
            }
        }

        /// <summary>The tag's value, or defaultValue when the image has no orientation tag.</summary>
        public int GetAttributeInt(string tag, int defaultValue) => tag == TagOrientation && orientation > 0 ? orientation : defaultValue;
    }

    public enum RingtoneType { Ringtone = 1, Notification = 2, Alarm = 4 }

    public static class RingtoneManager
    {
        /// <summary>
        /// Every type but Notification, Alarm included, gives the ringtone Uri in this stub, unlike
        /// Android, which has a separate default alarm sound.
        /// </summary>
        public static Android.Net.Uri GetDefaultUri(RingtoneType type) =>
            Android.Net.Uri.Parse(type == RingtoneType.Notification ? "content://settings/system/notification_sound" : "content://settings/system/ringtone");
    }
}
