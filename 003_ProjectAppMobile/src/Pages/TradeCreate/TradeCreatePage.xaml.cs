/*
 * Lets the user compose a trade post by picking images from the gallery or camera, removing them
 * by tapping their thumbnails, and submitting. Each image lives in two places, a view in
 * ctr_ImageContainer and an entry in PageData.Images, linked by a negative id given when it is
 * added. Submitting checks the trade type, title and content, then posts them with the image
 * buffers as attachments under a loading indicator, and goes back a page on success. A SkiaSharp
 * paint handler draws a grey border around a background control.
 */
using System;
using System.Threading.Tasks;

using System.Linq;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using Xamarin.Essentials;
using Project.App.Mobile.Models;
using Project.App.Mobile.Handlers;
using Project.App.Mobile.Types;
using Project.App.Mobile.Dialogs;

using FFImageLoading;
using FFImageLoading.Forms;

namespace Project.App.Mobile.Pages.TradeCreate
{
    public partial class TradeCreatePage : BasePage
    {
        public TradeCreatePage() : base()
        {
            InitializeComponent();
        }


        #region Methods

        /// <summary>
        /// Pushes this page onto its own navigation stack and completes once the push finishes.
        /// </summary>
        public async Task Show() => await this.Navigation.PushAsync(this);

        #endregion


        #region Control Event Handlers

        private void UserControlBackground_PaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            e.Surface.Canvas.Clear();

            using (var paint = new SKPaint { IsAntialias = true })
            {
                paint.IsStroke = true;
                // One device-independent unit is scaled to pixels, so at density 3 the stroke is 3
                // pixels wide.
                paint.StrokeWidth = (float)(1 * DeviceDisplay.MainDisplayInfo.Density);
                paint.Color = SKColor.Parse("#a9a9a9");

                // A stroke is centred on its path, so insetting by half the width keeps the whole
                // line on the canvas: with a 3 pixel stroke the rectangle starts at 1.5 and is 3
                // narrower, so its outer edges fall exactly on the canvas edges.
                e.Surface.Canvas.DrawRect(paint.StrokeWidth / 2, paint.StrokeWidth / 2, e.Info.Width - paint.StrokeWidth, e.Info.Height - paint.StrokeWidth, paint);
            }
        }

        private void BackButton_Clicked(object sender, EventArgs e) => this.Navigation.PopAsync();

        private void HomeButton_Clicked(object sender, EventArgs e) => this.Navigation.PopToRootAsync();

        private async void NewImage_Tapped(object sender, EventArgs e)
        {
            // Cancelling returns text that matches neither case below, so source stays null and
            // nothing is added.
            string selectedSource = await this.DisplayActionSheet("선택하세요", "취소", null, "갤러리", "카메라");
            byte[] source = null;

            switch (selectedSource)
            {
                case "갤러리":
                    {
                        source = await App.DeviceHandler.GetGallaySource();
                        break;
                    }
                case "카메라":
                    {
                        source = await App.DeviceHandler.GetCameraSource();
                        break;
                    }
            }

            if (source != null)
            {
                Random rnd = new Random();
                // Negative ids in -9999..-1000 mark images not yet on the server. An id already
                // drawn is drawn again, so removal finds the tapped picture's own entry.
                int imageId;
                do imageId = rnd.Next(1000, 10000) * -1;
                while (this.PageData.Images.Any(x => x.ImageId == imageId));
                
                TradeCreatePageSelectImageView selectImage = new TradeCreatePageSelectImageView(imageId, source);
                selectImage.Tapped += Image_Tapped;

                // Inserting at Count - 1 places the new thumbnail just before the current last
                // child, which stays at the end.
                this.ctr_ImageContainer.Children.Insert(this.ctr_ImageContainer.Children.Count - 1, selectImage);

                this.PageData.Images.Add(new TradeCreatePageImageData
                {
                    ImageId = imageId,
                    Buffer = source
                });
            }
        }

        /// <summary>
        /// The sender is the thumbnail view that raised the event, and imageId is the id it was
        /// created with.
        /// </summary>
        private async void Image_Tapped(object sender, int imageId)
        {
            if (await this.DisplayAlert("알림", $"선택한 이미지를 제외하시겠습니까?", "예", "아니오"))
            {
                // The view removed is the one tapped, and the data entry is found by its unique id.
                this.ctr_ImageContainer.Children.Remove((View) sender);

                TradeCreatePageImageData data = this.PageData.Images.FirstOrDefault(x => x.ImageId == imageId);

                if (data != null)
                {
                    this.PageData.Images.Remove(data);
                }
            }
        }

        private async void Submit_Tapped(object sender, EventArgs e)
        {
            try
            {
                this.ctr_LoadingIndicator.Show();

                // Awaiting a short delay hands control back to the UI loop so the indicator can
                // appear before the checks and the upload run.
                await Task.Delay(1);

                // Each failed check throws, which the catch below shows as a toast, and the
                // finally block hides the indicator on every path.
                if (!this.PageData.TradeType.HasValue)
                {
                    throw new Exception("거래 구분을 선택하세요");
                }

                if (String.IsNullOrWhiteSpace(this.PageData.Title))
                {
                    throw new Exception("제목을 입력하세요");
                }

                if (String.IsNullOrWhiteSpace(this.PageData.Content))
                {
                    throw new Exception("내용을 입력하세요");
                }

                using (ServerHandler server = new ServerHandler())
                {
                    // Attachments keep the order of PageData.Images, and every one is sent under
                    // the same name.
                    AttachFile[] attachments = new AttachFile[this.PageData.Images.Count];

                    for (int i = 0; i < attachments.Length; i++)
                    {
                        attachments[i] = new AttachFile
                        {
                            Name = "Image",
                            Buffer = this.PageData.Images[i].Buffer
                        };
                    }

                    ResultCreateTrade result = await server.PostAsync<ResultCreateTrade>("/api/Trade/CreateTrade", new
                    {
                        ApiKey = Settings.ApiKey,
                        Content = this.PageData.Content,
                        Title = this.PageData.Title,
                        TradeType = this.PageData.TradeType
                        
                    }, attachments);

                    // On success the page closes only after the dialog has finished; on failure
                    // the server's message is toasted and the page stays open for the user to
                    // edit.
                    if (result.Status)
                    {
                        await MessageDialog.Show("글이 등록되었습니다.");
                        await this.Navigation.PopAsync();
                    }
                    else App.DeviceHandler.Toast(result.Message);
                }
            }
            catch (Exception ex)
            {
                App.DeviceHandler.Toast(ex.Message);
            }
            finally
            {
                this.ctr_LoadingIndicator.Hide();
            }
        }

        #endregion
    }
}
