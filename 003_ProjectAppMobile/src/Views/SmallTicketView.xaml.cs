/*
 * Draws a ticket with SkiaSharp: a white inset rectangle with notched corners, a column of punch
 * holes and a light drop shadow. The holes are cut in an offscreen bitmap with the Clear blend
 * mode. The bitmap is then drawn to the surface through the shadow filter.
 */
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Project.App.Mobile.Views
{
    public partial class SmallTicketView : SKCanvasView
    {
        public static BindableProperty PunchPositionProperty = BindableProperty.Create(nameof(PunchPosition), typeof(int), typeof(SmallTicketView), default(int), BindingMode.TwoWay);

        public int PunchPosition
        {
            get { return (int)GetValue(PunchPositionProperty); }
            set { SetValue(PunchPositionProperty, value); }
        }

        public static BindableProperty PunchSizeProperty = BindableProperty.Create(nameof(PunchSize), typeof(int), typeof(SmallTicketView), 10, BindingMode.TwoWay);

        public int PunchSize
        {
            get { return (int)GetValue(PunchSizeProperty); }
            set { SetValue(PunchSizeProperty, value); }
        }

        public SmallTicketView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Scales device-independent units to pixels by display density, truncating; for example, 5
        /// at density 3 gives 15.
        /// </summary>
        int ToDpi(int value)
        {
            return (int)(value * DeviceDisplay.MainDisplayInfo.Density);
        }

        private void SKCanvasView_PaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            int width = e.Info.Width;
            int height = e.Info.Height;

            var ticketBody = new SKRect(ToDpi(5), ToDpi(5), width - ToDpi(5), height - ToDpi(5));

            using (SKBitmap bitmap = new SKBitmap(width, height))
            using (SKCanvas canvas = new SKCanvas(bitmap))
            using (SKPaint paint = new SKPaint())
            {
                canvas.Clear();

                // 몸체 그리기
                paint.IsAntialias = true;
                paint.Color = SKColors.White;
                canvas.DrawRect(ticketBody, paint);

                // 1/6 반지름 원 4개
                paint.BlendMode = SKBlendMode.Clear;
                // The radius is height/6 with integer division, centered on each body corner, so
                // each circle clears a quarter notch; at height 120 the radius is 20.
                canvas.DrawCircle(ticketBody.Left, ticketBody.Top, height / 6, paint);
                canvas.DrawCircle(ticketBody.Right, ticketBody.Top, height / 6, paint);
                canvas.DrawCircle(ticketBody.Right, ticketBody.Bottom, height / 6, paint);
                canvas.DrawCircle(ticketBody.Left, ticketBody.Bottom, height / 6, paint);

                // 펀치홀
                var punchSize = new SKSize(ToDpi(PunchSize), ToDpi(PunchSize));
                // Hole centers sit half a hole right of PunchPosition. They start at the body's
                // top and repeat every two hole heights until the canvas bottom.
                var punch = new SKPoint(ToDpi(PunchPosition) + punchSize.Height / 2, ticketBody.Top);
                while (punch.Y < height)
                {
                    canvas.DrawCircle(punch.X, punch.Y, punchSize.Width / 2, paint);
                    punch.Y += punchSize.Height * 2;
                }

                // 그림자 효과
                paint.BlendMode = SKBlendMode.SrcOver;
                paint.ImageFilter = SKImageFilter.CreateDropShadow(2, 2, ToDpi(2), ToDpi(2), new SKColor(0, 0, 0, 50), SKDropShadowImageFilterShadowMode.DrawShadowAndForeground);

                e.Surface.Canvas.Clear();
                // The shadow is applied at this draw, so it follows the cut-out outline, including
                // notches and holes.
                e.Surface.Canvas.DrawBitmap(bitmap, 0, 0, paint);
            }
        }
    }
}
