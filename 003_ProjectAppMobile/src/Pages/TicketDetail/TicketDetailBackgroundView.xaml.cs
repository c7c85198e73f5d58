/*
 * Downloads a picture from a URL, keeps its bytes and paints it over the whole canvas, optionally
 * blurred. Setting BGUrl starts DownloadBGImage on a worker thread. The result is posted back to
 * the main thread as BGRawBuffer, or as null on failure. A BGRawBuffer change invalidates the
 * surface, and OnPaintSurface decodes the bytes again on every paint. It crops them to the canvas
 * shape, blurs them by BlurPoint scaled to device pixels, and copies the result to the screen. The
 * file also holds the result payload types for ticket requests.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Project.App.Mobile.Pages.TicketDetail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TicketDetailBackgroundView : SKCanvasView
    {
        public static BindableProperty BGUrlProperty = BindableProperty.Create(nameof(BGUrl), typeof(string), typeof(TicketDetailBackgroundView), default(string), BindingMode.TwoWay);

        public string BGUrl
        {
            get => (string)GetValue(BGUrlProperty);

            set => SetValue(BGUrlProperty, value);
        }

        public static BindableProperty BGRawBufferProperty = BindableProperty.Create(nameof(BGRawBuffer), typeof(byte[]), typeof(TicketDetailBackgroundView), default(byte[]), BindingMode.TwoWay);

        public byte[] BGRawBuffer
        {
            get => (byte[])GetValue(BGRawBufferProperty);

            set => SetValue(BGRawBufferProperty, value);
        }

        public static BindableProperty BlurPointProperty = BindableProperty.Create(nameof(BlurPoint), typeof(int), typeof(TicketDetailBackgroundView), default(int), BindingMode.TwoWay);

        public int BlurPoint
        {
            get => (int)GetValue(BlurPointProperty);

            set => SetValue(BlurPointProperty, value);
        }

        public TicketDetailBackgroundView()
        {
            this.InitializeComponent();
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            switch (propertyName)
            {
                case nameof(this.BGUrl):
                    // Runs off the UI thread; a later URL change starts another download, and only
                    // the download of the current URL sets the buffer.
                    Task.Run(this.DownloadBGImage);
                    return;
                // A new buffer, including null after a failed download, only takes effect on the
                // next paint, so the surface is invalidated here.
                case nameof(this.BGRawBuffer):
                    this.InvalidateSurface();
                    return;
            }
        }

        protected override void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
            base.OnPaintSurface(e);

            // With no bytes, paint returns without drawing.
            if (this.BGRawBuffer == null) return;

            // Density converts BlurPoint from device-independent units into pixels, so the blur
            // looks the same on every screen.
            var density = (float)DeviceDisplay.MainDisplayInfo.Density;

            using (SKBitmap bitmap = SKBitmap.Decode(new MemoryStream(this.BGRawBuffer)))
            using (SKBitmap resizedBitmap = new SKBitmap(e.Info.Width, e.Info.Height))
            using (SKCanvas resizedBitmapCanvas = new SKCanvas(resizedBitmap))
            {
                // Bytes that are not a picture decode to nothing, and nothing is drawn for them.
                if (bitmap == null) return;

                using (var resizeBitmapPaint = new SKPaint())
                {
                    resizeBitmapPaint.IsAntialias = true;

                    if (this.BlurPoint > 0)
                    {
                        // For example, BlurPoint 5 on a density 3 display gives a blur sigma of 15
                        // pixels on both axes.
                        var blurPoint = this.BlurPoint * density;

                        resizeBitmapPaint.ImageFilter = SKImageFilter.CreateBlur(blurPoint, blurPoint);
                    }

                    // The source rectangle is the largest centred part of the picture that has the
                    // canvas's aspect ratio, stretched over the whole canvas. For example, a
                    // 1000x500 picture on a 400x400 canvas uses its centred 500x500 region, from x
                    // 250 to 750.
                    resizedBitmapCanvas.DrawBitmap(bitmap, bitmap.Info.Rect.AspectFit(resizedBitmap.Info.Size), resizedBitmap.Info.Rect, resizeBitmapPaint);

                    // The old picture is cleared first so that nothing of it stays on screen under
                    // the new one.
                    e.Surface.Canvas.Clear();
                    e.Surface.Canvas.DrawBitmap(resizedBitmap, 0, 0);
                }
            }
        }

        private async Task DownloadBGImage()
        {
            // The URL is read once, before any await, so the posted callbacks can compare it with
            // the URL current when they run.
            var url = this.BGUrl;
            try
            {
                // A blank URL throws on purpose, so it takes the catch path and clears the buffer
                // like a failed download.
                if (string.IsNullOrWhiteSpace(url)) throw new Exception();

                using (HttpClient httpClient = new HttpClient())
                using (MemoryStream memoryStream = new MemoryStream())
                using (var stream = await httpClient.GetStreamAsync(url))
                {
                    await stream.CopyToAsync(memoryStream);

                    var buffer = memoryStream.ToArray();
                    // The bindable property is set on the main thread, and only if BGUrl has not
                    // changed since this download began.
                    MainThread.BeginInvokeOnMainThread(() => { if (url == this.BGUrl) this.BGRawBuffer = buffer; });
                }
            }
            catch (Exception)
            {
                // Any failure, whether network, HTTP status or blank URL, clears the picture under
                // the same stale-URL check.
                MainThread.BeginInvokeOnMainThread(() => { if (url == this.BGUrl) this.BGRawBuffer = null; });
            }
        }
    }



    /// <summary>
    /// Result payloads for ticket requests, each adding its own fields to the shared DefaultResult
    /// base.
    /// </summary>
    public class ResultApplyTiket : Project.Share.DefaultResult
    {
        public bool IsApplySuccess { get; set; }
    }

    public class ResultGetTicketComments : Project.Share.DefaultResult
    {
        public Models.TicketComment[] TicketComments { get; set; }
    }

    public class ResultGetTicketItem : Project.Share.DefaultResult
    {
        public Models.Ticket Ticket { get; set; }

        public bool IsLikeTicket { get; set; }

        public int CommentCount { get; set; }

        public TimeSpan? ApplyTime { get; set; }
    }

    public class ResultRemoveTicketComment : Project.Share.DefaultResult { }

    public class ResultTicketAppendComment : Project.Share.DefaultResult
    {
        public Models.TicketComment Comment { get; set; }

        public int Point { get; set; }
    }

}
