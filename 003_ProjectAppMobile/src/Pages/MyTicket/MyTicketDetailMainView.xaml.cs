/*
 * Shows a ticket's details as a card drawn with SkiaSharp, and handles the card's taps. Four paint
 * handlers each draw one white card segment (top, punched divider, bottom, button) into an
 * off-screen bitmap. They cut transparent circles out with the Clear blend mode, then draw the
 * bitmap onto the surface with a gray drop shadow. The tap handlers read the bound
 * MyTicketDetailPageData or TicketImage to share the ticket link, toggle its like on the server,
 * or open an image URL in a browser, and one raises Apply.
 */
using FFImageLoading.Forms;
using PanCardView;
using Project.App.Mobile.Extensions;
using Project.App.Mobile.Handlers;
using Project.App.Mobile.Models;
using Project.App.Mobile.Pages.TicketDetail;
using Project.Share;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

namespace Project.App.Mobile.Pages.MyTicket
{
	public partial class MyTicketDetailMainView : ContentView
	{
        /// <summary>
        /// Raised with empty arguments when the apply control is tapped; subscribers decide what
        /// applying means.
        /// </summary>
        public event EventHandler Apply;

        public MyTicketDetailMainView()
		{
            InitializeComponent();
        }

        void TicketTop_PaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            float density = (float)DeviceDisplay.MainDisplayInfo.Density;
            // Five device-independent units in pixels, e.g. 15 px at density 3, reserved so the
            // shadow's offset and blur are not clipped at the canvas edges.
            float margin = 5 * density;
            // Narrower than the canvas by a margin on each side and shorter by one margin on top
            // only, e.g. 1080x300 at density 3 gives 1050x285.
            using (SKBitmap bitmap = new SKBitmap((int)(e.Info.Width - (margin * 2)), (int)(e.Info.Height - margin), false))
            {
                using (SKCanvas bitmapCanvas = new SKCanvas(bitmap))
                {
                    // Starts fully transparent so the later cut-outs reveal whatever lies behind
                    // the view.
                    bitmapCanvas.Clear();
                    using (SKPaint paint = new SKPaint())
                    {
                        paint.IsAntialias = true;
                        paint.Color = SKColors.White;
                        bitmapCanvas.DrawRect(bitmap.Info.Rect, paint);
                    }
                    using (SKPaint paint = new SKPaint())
                    {
                        paint.IsAntialias = true;
                        // Clear erases pixels to transparent instead of painting colour, so these
                        // circles become holes in the white card.
                        paint.BlendMode = SKBlendMode.Clear;
                        // Circles centred on the top edge at the left corner, middle and right
                        // corner; only their lower halves fall inside, giving notches of radius 25
                        // units.
                        bitmapCanvas.DrawCircle(0, 0, 25 * density, paint);
                        bitmapCanvas.DrawCircle(bitmap.Info.Width / 2, 0, 25 * density, paint);
                        bitmapCanvas.DrawCircle(bitmap.Info.Width, 0, 25 * density, paint);
                    }
                }
                using (SKPaint paint = new SKPaint())
                {
                    // Shadow is offset one unit right and down and blurred by two, and the bitmap
                    // itself is drawn too, so the notches get shadowed rims.
                    paint.ImageFilter = SKImageFilter.CreateDropShadow(1 * density, 1 * density, 2 * density, 2 * density, SKColors.Gray, SKDropShadowImageFilterShadowMode.DrawShadowAndForeground);
                    e.Surface.Canvas.Clear();
                    // Drawn at (margin, margin), leaving margin above and to both sides for the
                    // shadow.
                    e.Surface.Canvas.DrawBitmap(bitmap, margin, margin, paint);
                }
            }
        }
        void TicketPunch_PaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            float density = (float)DeviceDisplay.MainDisplayInfo.Density;
            float margin = 5 * density;
            // Full canvas height, so this segment meets its neighbours without a vertical gap.
            using (SKBitmap bitmap = new SKBitmap((int)(e.Info.Width - (margin * 2)), e.Info.Height, false))
            {
                using (SKCanvas bitmapCanvas = new SKCanvas(bitmap))
                {
                    bitmapCanvas.Clear();
                    using (SKPaint paint = new SKPaint())
                    {
                        paint.IsAntialias = true;
                        paint.Color = SKColors.White;
                        bitmapCanvas.DrawRect(bitmap.Info.Rect, paint);
                    }

                    using (SKPaint paint = new SKPaint())
                    {
                        paint.IsAntialias = true;
                        paint.BlendMode = SKBlendMode.Clear;

                        // Hole diameter of ten units, e.g. 30 px at density 3.
                        float circleSize = 5 * density * 2;
                        // Enough holes to cover about half the width, e.g. width 1050 gives 1050/2
                        // = 525, 525/30 = 17.5, rounded up to 18.
                        double punchCount = Math.Ceiling(bitmap.Width / 2 / circleSize);
                        // Gap left between holes, e.g. (1050 - 18*30)/18 ≈ 28.33 px.
                        float distance = (float)((bitmap.Width - (circleSize * punchCount)) / punchCount);
                        // Runs punchCount+1 times, so centres go from x=0 to 18*(30+28.33) = 1050
                        // and the first and last holes are half-cut at the edges.
                        for (int i = 0; i < punchCount + 1; i++)
                        {
                            // Holes sit on the horizontal midline with radius half the diameter.
                            bitmapCanvas.DrawCircle(i * (circleSize + distance), bitmap.Height / 2, circleSize / 2, paint);
                        }
                    }
                }
                using (SKPaint paint = new SKPaint())
                {
                    paint.ImageFilter = SKImageFilter.CreateDropShadow(1 * density, 1 * density, 2 * density, 2 * density, SKColors.Gray, SKDropShadowImageFilterShadowMode.DrawShadowAndForeground);
                    e.Surface.Canvas.Clear();
                    e.Surface.Canvas.DrawBitmap(bitmap, margin, 0, paint);
                }
            }
        }
        void TicketBottom_PaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            float density = (float)DeviceDisplay.MainDisplayInfo.Density;
            float margin = 5 * density;
            // The bottom segment is a plain rectangle with no cut-outs, full height and inset only
            // at the sides.
            using (SKBitmap bitmap = new SKBitmap((int)(e.Info.Width - (margin * 2)), e.Info.Height, false))
            {
                using (SKCanvas bitmapCanvas = new SKCanvas(bitmap))
                {
                    bitmapCanvas.Clear();
                    using (SKPaint paint = new SKPaint())
                    {
                        paint.IsAntialias = true;
                        paint.Color = SKColors.White;
                        bitmapCanvas.DrawRect(bitmap.Info.Rect, paint);
                    }
                }
                using (SKPaint paint = new SKPaint())
                {
                    paint.ImageFilter = SKImageFilter.CreateDropShadow(1 * density, 1 * density, 2 * density, 2 * density, SKColors.Gray, SKDropShadowImageFilterShadowMode.DrawShadowAndForeground);
                    e.Surface.Canvas.Clear();
                    e.Surface.Canvas.DrawBitmap(bitmap, margin, 0, paint);
                }
            }
        }
        void Button_PaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            float density = (float)DeviceDisplay.MainDisplayInfo.Density;
            float margin = 5 * density;
            // One margin shorter but drawn at y=0, so the spare margin lies below the button for
            // the shadow.
            using (SKBitmap bitmap = new SKBitmap((int)(e.Info.Width-(margin*2)), (int)(e.Info.Height - margin), false))
            {
                using (SKCanvas bitmapCanvas = new SKCanvas(bitmap))
                {
                    bitmapCanvas.Clear();
                    using (SKPaint paint = new SKPaint())
                    {
                        paint.IsAntialias = true;
                        paint.Color = SKColors.White;
                        bitmapCanvas.DrawRect(bitmap.Info.Rect, paint);
                    }
                    using (SKPaint paint = new SKPaint())
                    {
                        paint.IsAntialias = true;
                        paint.BlendMode = SKBlendMode.Clear;
                        // Circles centred on the bottom corners notch the lower corners with
                        // quarter circles.
                        bitmapCanvas.DrawCircle(0, bitmap.Height, 25 * density, paint);
                        bitmapCanvas.DrawCircle(bitmap.Width, bitmap.Height, 25 * density, paint);
                    }
                }
                using (SKPaint paint = new SKPaint())
                {
                    paint.ImageFilter = SKImageFilter.CreateDropShadow(1 * density, 1 * density, 2 * density, 2 * density, SKColors.Gray, SKDropShadowImageFilterShadowMode.DrawShadowAndForeground);
                    e.Surface.Canvas.Clear();
                    e.Surface.Canvas.DrawBitmap(bitmap, margin, 0, paint);
                }
            }
        }

        void Apply_Tapped(object sender, EventArgs e)
        {
            Apply?.Invoke(this, EventArgs.Empty);
        }

        async void ShareButton_Tapped(object sender, EventArgs e)
        {
            // The link is read from the bound page data before the share sheet is requested.
            string link = (this.BindingContext as MyTicketDetailPageData).Ticket.WebLinkUrl;
            // Marshals the share request onto the main thread.
            await Xamarin.Forms.Device.InvokeOnMainThreadAsync(async () =>
            {
                await Xamarin.Essentials.Share.RequestAsync
                (link);
            });
        }

        /// <summary>
        /// Adds the server's new like state to the Status and Message fields read from
        /// DefaultResult.
        /// </summary>
        public class TicketLikeToggleResult : DefaultResult
        {
            public bool IsLike { get; set; }
        }
        async void LikeButton_Tapped(object sender, EventArgs e)
        {
            // The request runs on a thread-pool task, and the bound data is updated from that
            // task.
            await Task.Run(async () =>
            {
                using (ServerHandler server = new ServerHandler())
                {
                    MyTicketDetailPageData dataContext = (this.BindingContext as MyTicketDetailPageData);
                    // Sends the API key and the ticket id; the server replies with whether the
                    // ticket is now liked.
                    TicketLikeToggleResult result = await server.PostAsync<TicketLikeToggleResult>("/api/Ticket/TicketLikeToggle", new { ApiKey = Settings.ApiKey, TicketId = dataContext?.Ticket.Id });
                    // On success the like flag follows the server and the count moves by one in
                    // the same direction; on failure only a toast with the server message is
                    // shown.
                    if (result.Status)
                    {
                        dataContext.IsLikeTicket = result.IsLike;
                        if (result.IsLike)
                            dataContext.Ticket.LikeCount++;
                        else
                            dataContext.Ticket.LikeCount--;
                    }
                    else
                        App.DeviceHandler.Toast(result.Message);
                }
            });
        }

        async void SlideImage_Tapped(object sender, EventArgs e)
        {
            // Each slide's binding context is its TicketImage.
            var ticketImageData = (sender as View).BindingContext as TicketImage;
            // A missing or blank image URL makes the tap do nothing.
            if (!string.IsNullOrWhiteSpace(ticketImageData?.ImageUrl))
            {
                var imageUrl = ticketImageData?.ImageUrl;

                // Opens in the system-preferred browser with the title shown, and tints its
                // toolbar and controls with the app's ColorPrimary resource.
                Xamarin.Essentials.BrowserLaunchOptions browserLaunchOptions = new Xamarin.Essentials.BrowserLaunchOptions()
                {
                    LaunchMode = Xamarin.Essentials.BrowserLaunchMode.SystemPreferred,
                    TitleMode = Xamarin.Essentials.BrowserTitleMode.Show,
                    PreferredToolbarColor = (Color)App.Instance.Resources["ColorPrimary"],
                    PreferredControlColor = (Color)App.Instance.Resources["ColorPrimary"]
                };
                await Browser.OpenAsync(imageUrl, browserLaunchOptions);
            }
        }
    }
}
