/*
 * Paints a white card with quarter-circle notches cut into its top corners, inset from the canvas
 * edges and drawn with a gray drop shadow.
 */
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Project.App.Mobile.Pages.MyTicket
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MyTicketDetailInfoView : Grid
	{
		public MyTicketDetailInfoView()
		{
			InitializeComponent();
		}

		private void SKCanvasView_PaintSurface(object sender, SKPaintSurfaceEventArgs e)
		{
			// Density turns the unit sizes into pixels; at density 3 the offset is 15 and the
			// notch radius 75.
			var scale = (float)DeviceDisplay.MainDisplayInfo.Density;
			var offset = 5 * scale;    // 라운드처리된 이미지를 전체 캔버스에서 오프셋

			// The bitmap is inset on each side to leave room for the shadow; a 300-pixel-wide
			// canvas at density 3 gives a 270-wide bitmap.
			using (SKBitmap bitmap = new SKBitmap((int)(e.Info.Width - offset * 2), (int)(e.Info.Height - offset * 2), false))
			{
				using (SKCanvas round_canvas = new SKCanvas(bitmap))
				{
					round_canvas.Clear();

					using (SKPaint paint = new SKPaint())
					{
						paint.IsAntialias = true;
						paint.Color = SKColors.White;

						round_canvas.DrawRect(bitmap.Info.Rect, paint);
					}


					using (SKPaint paint = new SKPaint())
					{
						paint.IsAntialias = true;
						// Clear blend mode erases the circles to transparency, cutting the
						// notches.
						paint.BlendMode = SKBlendMode.Clear;

						round_canvas.DrawCircle(0, 0, 25 * scale, paint);
						round_canvas.DrawCircle(bitmap.Info.Width, 0, 25 * scale, paint);
					}

					using (SKPaint paint = new SKPaint())
					{
						paint.ImageFilter = SKImageFilter.CreateDropShadow(1 * scale, 1 * scale, 2 * scale, 2 * scale, SKColors.Gray);

						e.Surface.Canvas.Clear();
						e.Surface.Canvas.DrawBitmap(bitmap, offset, offset, paint);
					}
				}
			}

		}
	}
}
