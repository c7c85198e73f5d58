/*
 * Draws the ticket stub header and opens the comment page from the ticket detail view. The paint
 * handler renders a white card with two notched top corners onto an off-screen bitmap, then copies
 * it to the surface with a drop shadow. Tapping comments shows the detail page's loading
 * indicator, then builds and initializes a comment page for the bound ticket. The page is pushed
 * only when that succeeds, and its add and remove events keep the bound CommentCount in step.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Project.App.Mobile.Pages.TicketDetail
{
    public partial class TicketDetailInfoView : Grid
    {
        public TicketDetailInfoView()
        {
            InitializeComponent();
        }

        #region ####################### 상단부 꼬리표 ###########################
        private void SKCanvasView_PaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            var density = (float)DeviceDisplay.MainDisplayInfo.Density;
            // The inset is 5 units scaled to pixels. At density 3 it is 15 px, so a 300x120 px
            // canvas gives a 270x90 bitmap drawn at (15,15), leaving a margin for the shadow.
            var x = 5 * density;
            using (var bitmap = new SKBitmap((int)(e.Info.Width - x * 2), (int)(e.Info.Height - x * 2), false))
            using (var canvas = new SKCanvas(bitmap))
            {
                canvas.Clear();

                using (var paint = new SKPaint())
                {
                    paint.IsAntialias = true;
                    paint.Color = SKColors.White;
                    canvas.DrawRect(bitmap.Info.Rect, paint);
                }

                using (var paint = new SKPaint())
                {
                    paint.IsAntialias = true;
                    // The Clear blend mode erases pixels, so circles centred on the two top
                    // corners cut quarter-circle notches of radius 25 units.
                    paint.BlendMode = SKBlendMode.Clear;
                    canvas.DrawCircle(0, 0, 25 * density, paint);
                    canvas.DrawCircle(bitmap.Info.Width, 0, 25 * density, paint);
                }

                using (var paint = new SKPaint())
                {
                    paint.ImageFilter = SKImageFilter.CreateDropShadow(1 * density, 1 * density, 2 * density, 2 * density, SKColors.Gray, SKDropShadowImageFilterShadowMode.DrawShadowAndForeground);
                    // Wipes the surface before the shadowed bitmap is drawn, so nothing from an
                    // earlier paint shows through.
                    e.Surface.Canvas.Clear();

                    e.Surface.Canvas.DrawBitmap(bitmap, x, x, paint);

                }
            }
        }
        #endregion ####################### 상단부 꼬리표 ###########################
        #region ####################### 기대평 ###########################
        private async void TicketComments_Tapped(object sender, EventArgs e)
        {
            // No TicketDetailPage may be on the stack, hence the null-conditional indicator calls.
            var ticketPage = (Navigation.NavigationStack.FirstOrDefault(x => x is TicketDetailPage) as TicketDetailPage);
            try
            {
                //로딩표시
                ticketPage?.ShowLoadingIndicator();
                //로딩 인터벌 주기
                await Task.Delay(100);
                //데이터 로딩
                var data = this.BindingContext as TicketDetailPageData;
                //페이지 생성
                var page = new TicketDetailCommentPage();
                //기대평 추가/삭제시 이벤트 등록
                page.OnAppendTicketComment += Page_OnAppendTicketComment;
                page.OnRemoveTicketComment += Page_OnRemoveTicketComment;
                //페이지 로딩
                var result = await page.Init(data.Ticket.Id);
                // Init's result gates navigation, and the finally block hides the indicator on
                // every path, including exceptions.
                if (result) await this.Navigation.PushAsync(page);
            }
            finally
            {
                //로딩표시숨김
                ticketPage?.HideLoadingIndicator();
            }
        }
        /// <summary>
        /// Each event moves the bound count by exactly one, so the displayed total follows
        /// additions and removals without a reload.
        /// </summary>
        private void Page_OnAppendTicketComment()
        {
            (this.BindingContext as TicketDetailPageData).CommentCount++;
        }
        private void Page_OnRemoveTicketComment()
        {
            (this.BindingContext as TicketDetailPageData).CommentCount--;
        }
        #endregion ####################### 기대평 ###########################
    }
}
