// Stand-in for Android.Graphics.Bitmap and BitmapFactory, decoded through SkiaSharp.
using SkiaSharp;

namespace Android.Graphics
{
    public sealed class Bitmap : Java.Lang.Object
    {
        public SKBitmap Image { get; }
        public int Width => Image.Width;
        public int Height => Image.Height;

        internal Bitmap(SKBitmap image) { Image = image; }
    }

    public static class BitmapFactory
    {
        /// <summary>Null when the bytes are not a decodable image, as on Android.</summary>
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            var bytes = new byte[length];
            System.Array.Copy(data, offset, bytes, 0, length);
            using var codec = SKCodec.Create(new SKMemoryStream(bytes));
            var image = codec == null ? null : SKBitmap.Decode(codec);
            return image == null ? null : new Bitmap(image);
        }
    }
}
