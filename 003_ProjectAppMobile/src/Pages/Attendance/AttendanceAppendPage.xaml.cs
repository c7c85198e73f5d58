/*
 * Builds and submits an attendance entry: the title and content are read from pageData, and images
 * are picked from the gallery or camera. Each picked image is kept twice: as a view in
 * ctr_ImageContainer and as an entry in pageData.Images. Both share one random negative id, so
 * tapping a view can remove its matching data. Submit checks the input, uploads the images as
 * attachments, and on success pops the page before raising AppendItemComplete. The paint handler
 * draws a gray border whose width scales with display density.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Project.App.Mobile.Handlers;
using Project.App.Mobile.Models;
using Project.Share.Results;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Project.App.Mobile.Pages.Attendance
{
    /// <summary>
    /// 인증목록 등록 화면
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AttendanceAppendPage : BasePage
    {
        #region EVENT

        /// <summary>
        /// 항목 부착 완료 이벤트
        /// </summary>
        public event Action AppendItemComplete;

        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// 생성자
        /// </summary>
        public AttendanceAppendPage()
        {
            this.InitializeComponent();
        }

        #endregion

        #region METHOD

        /// <summary>
        /// 뒤로가기 버튼 클릭 이벤트를 처리합니다
        /// </summary>
        private void BackButton_Clicked(object sender, EventArgs e)
        {
            // 스택에서 페이지 제거
            this.Navigation.PopAsync();
        }

        /// <summary>
        /// 홈버튼 클릭 이벤트를 처리합니다
        /// </summary>
        private void HomeButton_Clicked(object sender, EventArgs e)
        {
            // 홈으로 호출
            this.Navigation.PopToRootAsync();
        }

        /// <summary>
        /// 인증 등록
        /// </summary>
        private async void Submit_Tapped(object sender, EventArgs e)
        {
            try
            {
                this.ctr_LoadingIndicator.Show();
                // Yields to the UI loop before the checks run, so the loading indicator has a
                // chance to be drawn.
                await Task.Delay(1);

                // 값 검증
                if (string.IsNullOrWhiteSpace(this.pageData.Title))
                    throw new Exception("제목을 입력하세요");
                // Each failed check throws, and the catch shows its message as a toast. The
                // finally hides the indicator on every path, including success.
                if (string.IsNullOrWhiteSpace(this.pageData.Content))
                    throw new Exception("내용을 입력하세요");
                else if (this.pageData.Images.Count == 0)
                    throw new Exception("인증용 사진 1장을 등록해야 합니다");

                using (ServerHandler server = new ServerHandler())
                {
                    // Builds one attachment per image, in pageData.Images order, and every
                    // attachment carries the same name "Image".
                    AttachFile[] attachs = new AttachFile[this.pageData.Images.Count];
                    for (int i = 0; i < attachs.Length; i++)
                    {
                        attachs[i] = new AttachFile()
                        {
                            Name = "Image",
                            Buffer = this.pageData.Images[i].Buffer,
                        };
                    }

                    var result = await server.PostAsync<AttendancesAppendResult>("/api/Attendance/Append", new
                    {
                        ApiKey = Settings.ApiKey,
                        Content = this.pageData.Content,
                        Title = this.pageData.Title
                    }, attachs);

                    // On success the page is popped first and AppendItemComplete fires afterwards.
                    // On failure the server message is toasted and the page stays open with its
                    // input intact.
                    if (result.Status)
                    {
                        await Dialogs.MessageDialog.Show("글이 등록되었습니다.");
                        await this.Navigation.PopAsync();
                        this.AppendItemComplete?.Invoke();
                    }
                    else App.DeviceHandler.Toast(result.Message);
                }
            }
            catch (Exception ex)
            {
                App.DeviceHandler.Toast(ex.Message);
            }
            finally { this.ctr_LoadingIndicator.Hide(); }
        }

        /// <summary>
        /// 이미지 추가버튼 클릭 이벤트를 처리합니다
        /// </summary>
        private async void NewImage_Tapped(object sender, EventArgs e)
        {
            // Cancelling or dismissing the sheet matches neither case, so buffer stays null and
            // the method returns early.
            var result = await this.DisplayActionSheet("선택하세요", "취소", null, "갤러리", "카메라");
            byte[] buffer = null;

            // 선택
            switch (result)
            {
                // 갤러리 선택
                case "갤러리": buffer = await App.DeviceHandler.GetGallaySource(); break;
                // 카메라 선택
                case "카메라": buffer = await App.DeviceHandler.GetCameraSource(); break;
            }

            // 파일 선택되지 않은 경우 처리
            if (buffer == null) return;

            // 네 자리 음수 임시 ID 생성
            Random random = new Random();
            // Next excludes its upper bound, so ids fall between -1000 and -9999. For example, a
            // draw of 4321 gives -4321.
            int imageId = -1 * random.Next(1000, 10000);

            // 컨트롤 생성
            var control = new AttendanceAppendPageSelectImageView(imageId, buffer);
            // The view reports its own id back through Tapped, which is how Image_Tapped finds the
            // matching pageData entry.
            control.Tapped += this.Image_Tapped;

            // 임시 보관
            this.ctr_ImageContainer.Children.Insert(this.ctr_ImageContainer.Children.Count - 1, control);
            this.pageData.Images.Add(new AttendanceAppendPageImageData()
            {
                ImageId = imageId,
                Buffer = buffer
            });
        }

        /// <summary>
        /// 이미지 클릭 이벤트를 처리합니다
        /// </summary>
        private async void Image_Tapped(object sender, int imageId)
        {
            var result = await this.DisplayAlert("알림", "선택한 이미지를 제외하시겠습니까?", "예", "아니오");
            if (!result) return;

            // The view and the data are removed separately. Only the first entry with a matching
            // id is dropped.
            this.ctr_ImageContainer.Children.Remove(sender as View);
            var data = this.pageData.Images.FirstOrDefault(x => x.ImageId == imageId);
            if (data != null)
                this.pageData.Images.Remove(data);
        }

        /// <summary>
        /// 배경 그리기
        /// </summary>
        private void UserControlBackground_PaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            e.Surface.Canvas.Clear();
            using (SKPaint paint = new SKPaint() { IsAntialias = true })
            {
                paint.IsStroke = true;
                // The stroke is one density-independent unit expressed in pixels; at a density of
                // 3 it is 3 px.
                paint.StrokeWidth = (float)(1 * DeviceDisplay.MainDisplayInfo.Density);
                paint.Color = SKColor.Parse("#a9a9a9");
                // Insetting by half the stroke keeps the stroke inside the canvas. With a 3 px
                // stroke on a 300x200 canvas, the rect runs from 1.5,1.5 with size 297x197, so the
                // painted edges reach exactly 0 and 300.
                e.Surface.Canvas.DrawRect(
                    paint.StrokeWidth / 2,
                    paint.StrokeWidth / 2,
                    e.Info.Width - paint.StrokeWidth,
                    e.Info.Height - paint.StrokeWidth,
                    paint);
            }
        }

        #endregion
    }
}
