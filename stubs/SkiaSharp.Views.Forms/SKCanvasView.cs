// Stands in for SkiaSharp.Views.Forms' SKCanvasView: paints through SkiaSharp into a surface of the
// view's size in device pixels (density of the Essentials stand-in) whenever it is invalidated or
// resized, on the main thread, and keeps the last picture for the device and tests (LastSnapshot).
using System;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SkiaSharp.Views.Forms
{
    public class SKCanvasView : View
    {
        SKBitmap pixels;

        public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;

        /// <summary>The picture of the last paint; null before the first one.</summary>
        public SKImage LastSnapshot { get; private set; }

        protected virtual void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
            PaintSurface?.Invoke(this, e);
        }

        /// <summary>Repaints; callable from any thread (the paint runs on the main thread).</summary>
        public void InvalidateSurface()
        {
            if (Device.IsInvokeRequired) Device.BeginInvokeOnMainThread(Paint);
            else Paint();
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            InvalidateSurface();
        }

        void Paint()
        {
            var density = DeviceDisplay.MainDisplayInfo.Density;
            var info = new SKImageInfo((int)(Width * density), (int)(Height * density));
            if (info.Width <= 0 || info.Height <= 0) return;

            // The pixels are kept while the size stays, so earlier drawing remains as on a phone.
            if (pixels == null || pixels.Width != info.Width || pixels.Height != info.Height)
            {
                pixels?.Dispose();
                pixels = new SKBitmap(info);
            }
            using (var surface = SKSurface.Create(info, pixels.GetPixels(), info.RowBytes))
            {
                OnPaintSurface(new SKPaintSurfaceEventArgs(surface, info));
                surface.Canvas.Flush();
            }
            LastSnapshot = SKImage.FromBitmap(pixels);
        }
    }

    public class SKPaintSurfaceEventArgs : EventArgs
    {
        public SKPaintSurfaceEventArgs(SKSurface surface, SKImageInfo info)
        {
            Surface = surface;
            Info = info;
        }

        public SKSurface Surface { get; }
        public SKImageInfo Info { get; }
    }

    public static class Extensions
    {
        public static SKColor ToSKColor(this Color color) =>
            new SKColor((byte)(color.R * 255), (byte)(color.G * 255), (byte)(color.B * 255), (byte)(color.A * 255));
    }
}
