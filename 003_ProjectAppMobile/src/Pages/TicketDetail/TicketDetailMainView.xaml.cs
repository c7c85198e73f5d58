/*
 * Draws the ticket detail view's card pieces with SkiaSharp and handles taps on the view. Each
 * PaintSurface handler renders into an off-screen bitmap that is narrower than its canvas. It cuts
 * transparent circles out of that bitmap with the Clear blend mode, then draws it onto the surface
 * through a gray drop-shadow filter so the shadow falls into the margins. The tap handlers raise
 * Apply, open links in the system browser, or toggle the ticket's like on the server and update
 * the bound TicketDetailPageData.
 */
using Project.App.Mobile.Handlers;
using SkiaSharpView = SkiaSharp.Views.Forms;
using SkiaSharp;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Project.App.Mobile.Pages.TicketDetail
{
    /// <summary>
    /// 티겟 상세보기 메인뷰
    /// </summary>
    public partial class TicketDetailMainView : ContentView
    {
        /// <summary>
        /// 응모하기
        /// </summary>
        public event EventHandler Apply;

        /// <summary>
        /// 생성자
        /// </summary>
        public TicketDetailMainView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 티켓 상단 렌더링
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TicketTop_PaintSurface(object sender, SkiaSharpView.SKPaintSurfaceEventArgs e)
        {
            // Sizes are scaled by the display density because the paint surface is measured in
            // device pixels; for example, density 3 gives a 15-pixel margin.
            float density = (float)DeviceDisplay.MainDisplayInfo.Density;
            float margin = 5 * density;

            // The bitmap is one margin narrower on each side and one margin shorter. Drawn at
            // (margin, margin), it sits flush with the canvas bottom and leaves room above and
            // beside it for the shadow.
            using (var bmp = new SKBitmap((int)(e.Info.Width - (margin * 2)), (int)(e.Info.Height - margin)))
            {
                // 배경
                using (var cv = new SKCanvas(bmp))
                {
                    // 캔버스 지우기
                    cv.Clear();

                    // 배경
                    using (var paint = new SKPaint())
                    {
                        paint.IsAntialias = true;
                        paint.Color = SKColors.White;
                        cv.DrawRect(bmp.Info.Rect, paint);
                    }

                    // The Clear blend mode erases pixels to transparent instead of painting, so
                    // each circle cuts a notch out of the white card.
                    using (var paint = new SKPaint() { IsAntialias = true, BlendMode = SKBlendMode.Clear })
                    {
                        // Circles centered on the top-left corner, the top middle and the
                        // top-right corner leave quarter-circle bites at the corners and a
                        // half-circle bite in the middle of the top edge.
                        cv.DrawCircle(0, 0, 25 * density, paint);
                        cv.DrawCircle(bmp.Info.Width / 2, 0, 25 * density, paint);
                        cv.DrawCircle(bmp.Info.Width, 0, 25 * density, paint);
                    }

                    // The shadow is offset one density unit right and down and blurred by two, and
                    // DrawShadowAndForeground draws the card itself on top of its shadow.
                    using (var paint = new SKPaint() { ImageFilter = SKImageFilter.CreateDropShadow(1 * density, 1 * density, 2 * density, 2 * density, SKColors.Gray, SKDropShadowImageFilterShadowMode.DrawShadowAndForeground, null, null) })
                    {
                        // Clearing first keeps anything already on the surface from showing
                        // through the transparent notches.
                        e.Surface.Canvas.Clear();
                        e.Surface.Canvas.DrawBitmap(bmp, margin, margin, paint);
                    }
                }
            }
        }

        /// <summary>
        /// 티켓 펀치 렌더링
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TicketPunch_PaintSurface(object sender, SkiaSharpView.SKPaintSurfaceEventArgs e)
        {
            float density = (float)DeviceDisplay.MainDisplayInfo.Density;
            float margin = 5 * density;

            // Unlike the top piece, the strip keeps the full canvas height and is drawn at y 0, so
            // only the sides leave room for the shadow.
            using (var bmp = new SKBitmap((int)(e.Info.Width - (margin * 2)), e.Info.Height))
            {
                // 배경
                using (var cv = new SKCanvas(bmp))
                {
                    // 캔버스 지우기
                    cv.Clear();

                    // 배경
                    using (var paint = new SKPaint())
                    {
                        paint.IsAntialias = true;
                        paint.Color = SKColors.White;
                        cv.DrawRect(bmp.Info.Rect, paint);
                    }

                    using (var paint = new SKPaint() { IsAntialias = true, BlendMode = SKBlendMode.Clear })
                    {
                        // 원들 그리기
                        float width = 5 * density * 2;
                        // Example with density 2 and a 400-pixel canvas: the hole diameter is 20
                        // and the bitmap width is 380. The integer division 380 / 2 gives 190, and
                        // 190 / 20 = 9.5 rounds up to a count of 10.
                        double count = Math.Ceiling(bmp.Width / 2 / width);
                        // In the example, padding = (380 - 200) / 10 = 18, so hole centers are 38
                        // pixels apart.
                        float padding = (float)((bmp.Width - width * count) / count);
                        // Looping count + 1 times places centers at 0, 38, …, 380 in the example.
                        // The first and last centers sit on the left and right edges and show as
                        // half-holes, all on the strip's vertical center line.
                        for (int i = 0; i < count + 1; i++)
                        {
                            cv.DrawCircle(i * (width + padding), bmp.Height / 2, width / 2, paint);
                        }
                    }

                    using (var paint = new SKPaint() { ImageFilter = SKImageFilter.CreateDropShadow(1 * density, 1 * density, 2 * density, 2 * density, SKColors.Gray, SKDropShadowImageFilterShadowMode.DrawShadowAndForeground, null, null) })
                    {
                        e.Surface.Canvas.Clear();
                        e.Surface.Canvas.DrawBitmap(bmp, margin, 0, paint);
                    }
                }
            }
        }

        /// <summary>
        /// 바닥 렌더링
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TicketBottom_PaintSurface(object sender, SkiaSharpView.SKPaintSurfaceEventArgs e)
        {
            float density = (float)DeviceDisplay.MainDisplayInfo.Density;
            float margin = 5 * density;

            // Same layout as the punch strip, full height and drawn at y 0, but plain white with
            // no cut-outs, only the shadow.
            using (var bmp = new SKBitmap((int)(e.Info.Width - (margin * 2)), e.Info.Height))
            {
                // 배경
                using (var cv = new SKCanvas(bmp))
                {
                    // 캔버스 지우기
                    cv.Clear();

                    // 배경
                    using (var paint = new SKPaint())
                    {
                        paint.IsAntialias = true;
                        paint.Color = SKColors.White;
                        cv.DrawRect(bmp.Info.Rect, paint);
                    }

                    using (var paint = new SKPaint() { ImageFilter = SKImageFilter.CreateDropShadow(1 * density, 1 * density, 2 * density, 2 * density, SKColors.Gray, SKDropShadowImageFilterShadowMode.DrawShadowAndForeground, null, null) })
                    {
                        e.Surface.Canvas.Clear();
                        e.Surface.Canvas.DrawBitmap(bmp, margin, 0, paint);
                    }
                }
            }
        }

        /// <summary>
        /// 버튼 렌더링
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_PaintSurface(object sender, SkiaSharpView.SKPaintSurfaceEventArgs e)
        {
            float density = (float)DeviceDisplay.MainDisplayInfo.Density;
            float margin = 5 * density;

            // The bitmap is shortened by one margin and drawn at y 0, so the free band for the
            // shadow lies below the button.
            using (var bmp = new SKBitmap((int)(e.Info.Width - margin * 2), (int)(e.Info.Height - margin)))
            {
                // 배경
                using (var cv = new SKCanvas(bmp))
                {
                    // 캔버스 지우기
                    cv.Clear();

                    // 배경
                    using (var paint = new SKPaint())
                    {
                        paint.IsAntialias = true;
                        // The fill comes from the app's ColorPrimary resource, a Xamarin.Forms
                        // Color converted to SKColor. The indexer throws if the key is missing,
                        // and the cast throws if the resource is not a Color.
                        paint.Color = SkiaSharpView.Extensions.ToSKColor((Color)Application.Current.Resources["ColorPrimary"]);
                        cv.DrawRect(bmp.Info.Rect, paint);
                    }

                    using (var paint = new SKPaint() { IsAntialias = true, BlendMode = SKBlendMode.Clear })
                    {
                        // Notches at the bottom-left and bottom-right corners mirror the corner
                        // bites of the top piece.
                        cv.DrawCircle(0, bmp.Height, 25 * density, paint);
                        cv.DrawCircle(bmp.Width, bmp.Height, 25 * density, paint);
                    }

                    // The font manager is asked for a typeface that contains a Hangul character,
                    // so the Korean label has glyphs to draw.
                    using (var paint = new SKPaint() )
                    using(var typeface = SKFontManager.CreateDefault().MatchCharacter('가'))
                    {
                        string text = "티켓 지금바로 응모하기";
                        paint.IsAntialias = true;
                        paint.Color = SKColors.White;
                        paint.TextSize = 16 * density;
                        paint.TextAlign = SKTextAlign.Center;
                        paint.Typeface = typeface;
                        SKRect rect = new SKRect();
                        // MeasureText fills rect with the text's bounds relative to the baseline,
                        // so its top is negative.
                        paint.MeasureText(text, ref rect);
                        // Subtracting MidY centers the glyphs vertically: in a 100-pixel-high
                        // bitmap with bounds from -24 to 4, MidY is -10 and the baseline lands at
                        // 60. TextAlign Center handles horizontal centering at half the width.
                        cv.DrawText(text, bmp.Width / 2, bmp.Height / 2 - rect.MidY, paint);
                    }

                    using (var paint = new SKPaint() { ImageFilter = SKImageFilter.CreateDropShadow(1 * density, 1 * density, 2 * density, 2 * density, SKColors.Gray, SKDropShadowImageFilterShadowMode.DrawShadowAndForeground, null, null) })
                    {
                        e.Surface.Canvas.Clear();
                        e.Surface.Canvas.DrawBitmap(bmp, margin, 0, paint);
                    }
                }
            }
        }


        /// <summary>
        /// 응모 버튼 탭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Apply_Tapped(object sender, EventArgs e)
        {
            // Raises Apply with this view as the sender; if nothing is subscribed, nothing
            // happens.
            Apply?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// 공유 버튼 탭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void ShareButton_Tapped(object sender, EventArgs e)
        {
            // Opens the bound ticket's web link in the system-preferred browser with the title
            // hidden. The toolbar and controls are tinted with ColorPrimary, explicitly converted
            // from a Forms Color to System.Drawing.Color.
            await Browser.OpenAsync((BindingContext as TicketDetailPageData).Ticket.WebLinkUrl, new BrowserLaunchOptions
            {
                LaunchMode = BrowserLaunchMode.SystemPreferred,
                TitleMode = BrowserTitleMode.Hide,
                PreferredToolbarColor = (System.Drawing.Color)(Color)App.Instance.Resources["ColorPrimary"],
                PreferredControlColor = (System.Drawing.Color)(Color)App.Instance.Resources["ColorPrimary"]
            });
        }

        /// <summary>
        /// 티켓 좋아요 토글
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void LikeButton_Tapped(object sender, EventArgs e)
        {
            // The server call runs on a thread-pool thread, so the tap handler does not hold the
            // UI thread while it waits.
            await Task.Run(async () =>
            {
                // The handler is disposed when the request finishes, whether it succeeded or
                // failed.
                using (var server = new ServerHandler())
                {
                    // If the binding context is not a TicketDetailPageData, TicketId is sent as
                    // null.
                    TicketDetailPageData dataContext = BindingContext as TicketDetailPageData;
                    // Sends the stored API key with the ticket id. The reply is read as
                    // TicketLikeToggleResult, whose Status and Message are inherited from
                    // DefaultResult.
                    var returnValue = await server.PostAsync<TicketLikeToggleResult>("/api/Ticket/TicketLikeToggle", new
                    {
                        ApiKey = Settings.ApiKey,
                        TicketId = dataContext?.Ticket.Id
                    });
                    // The count is adjusted only when the server reports success, and it follows
                    // the server's returned state. A like adds one and an unlike subtracts one,
                    // without reloading the ticket; the bound values change on the UI thread.
                    if (returnValue.Status)
                    {
                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            dataContext.IsLikeTicket = returnValue.IsLike;
                            if (returnValue.IsLike)
                                dataContext.Ticket.LikeCount++;
                            else
                                dataContext.Ticket.LikeCount--;
                        });
                    }
                    else
                        (App.DeviceHandler).Toast(returnValue.Message);
                }
            });
        }

        /// <summary>
        /// 티켓 슬라이드 이미지 탭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void SlideImage_Tapped(object sender, EventArgs e)
        {
            // Each slide item's BindingContext is a TicketImage. A sender that is not a View, or a
            // context of another type, yields null here.
            var dataContext = (sender as View).BindingContext as Models.TicketImage;
            // A null, empty or whitespace URL is ignored, so tapping an image without a link does
            // nothing.
            if (!string.IsNullOrWhiteSpace(dataContext?.ImageUrl))
            {
                // Uses the same browser options as the share button, tinted with ColorPrimary.
                await Browser.OpenAsync(dataContext?.ImageUrl, new BrowserLaunchOptions
                {
                    LaunchMode = BrowserLaunchMode.SystemPreferred,
                    TitleMode = BrowserTitleMode.Hide,
                    PreferredToolbarColor = (System.Drawing.Color)(Color)App.Instance.Resources["ColorPrimary"],
                    PreferredControlColor = (System.Drawing.Color)(Color)App.Instance.Resources["ColorPrimary"]
                });
            }
        }

        /// <summary>
        /// 티켓 좋아요 결과
        /// </summary>
        public class TicketLikeToggleResult : Share.DefaultResult
        {
            /// <summary>
            /// 좋아요 여부
            /// </summary>
            public bool IsLike { get; set; }
        }
    }
}
