/*
 * Shows one attendance post with its images and comments, and lets the user add a comment. Init
 * copies the given item into PageData, adds one tappable cached image per image source, then
 * starts loading comments. Comments loaded from the server and newly posted ones take the same
 * path: each becomes a model in PageData.Comments and a view built from the commentTemplate
 * resource in the comments container. Init must run first, because both the comment fetch and the
 * post send PageData.Id. Posting runs under a loading indicator, and any error message is shown as
 * a toast.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Project.Share.Models;
using Project.Share.Results;
using Project.App.Mobile.Handlers;
using Project.App.Mobile.Models;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;

namespace Project.App.Mobile.Pages.Attendance
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AttendanceDetailPage : BasePage
    {
        public AttendanceDetailPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 데이터 초기화
        /// </summary>
        internal void Init(AttendanceItemModel data)
        {
            PageData.Content = data.Content;
            PageData.CreateTime = data.CreateTime;
            PageData.Id = data.Id;
            PageData.Images = data.Images;
            PageData.Title = data.Title;
            PageData.MemberNickname = data.MemberNickname;
            PageData.MemberThumbanil = data.MemberThumbanil;

            // A null or empty image array adds no image views, but the comments still load.
            if (PageData.Images != null && PageData.Images.Length > 0)
            {
                foreach (var x in PageData.Images)
                {
                    var imageView = new CachedImage()
                    {
                        Source = x,
                    };

                    var tapGesture = new TapGestureRecognizer();
                    // Every image gets its own recognizer but shares one handler, which finds the
                    // tapped URL from the sender.
                    tapGesture.Tapped += ImageView_TapGesture_Tapped;
                    imageView.GestureRecognizers.Add(tapGesture);

                    ctr_ImagesContainer.Children.Add(imageView);
                }
            }

            // GetComments is async void, so Init returns before the comments arrive.
            GetComments();
        }

        /// <summary>
        /// 이미지 클릭 이벤트
        /// </summary>
        private async void ImageView_TapGesture_Tapped(object sender, EventArgs e)
        {
            // Only URI image sources can be opened; any other source kind makes url null, so the
            // tap does nothing.
            var url = (sender as CachedImage).Source as UriImageSource;

            if (url == null) return;

            string uri = url.Uri.AbsoluteUri;

            // The prefix check lets both http and https through and stops other schemes.
            if (!uri.StartsWith("http")) return;

            // The ColorPrimary resource is cast first to a Xamarin Color and then to
            // System.Drawing.Color, the type the browser options take.
            await Browser.OpenAsync(uri, new BrowserLaunchOptions
            {
                LaunchMode = BrowserLaunchMode.SystemPreferred,
                TitleMode = BrowserTitleMode.Hide,
                PreferredToolbarColor = (System.Drawing.Color)(Color)App.Instance.Resources["ColorPrimary"],
                PreferredControlColor = (System.Drawing.Color)(Color)App.Instance.Resources["ColorPrimary"]
            });
        }

        /// <summary>
        /// 댓글 목록 가져오기
        /// </summary>
        internal async void GetComments()
        {
            using (var server = new ServerHandler())
            {
                var res = await server.GetAsync<AttendanceCommentsResult>($"/api/Attendance/Comments", new
                {
                    AttendanceId = PageData.Id
                });

                // Comments appear only when the call succeeds and returns at least one item;
                // otherwise the container keeps its current visibility.
                if (res.Status)
                    if (res.Items.Length > 0)
                    {
                        foreach (var x in res.Items)
                        {
                            var it = new AttendanceCommentItemModel
                            {
                                Content = x.Content,
                                CreateTime = x.CreateTime,
                                Id = x.Id,
                                MemberNickname = x.MemberNickname,
                                MemberThumbanil = x.MemberThumbanil
                            };

                            // Loaded and posted comments both go into PageData.Comments, so the
                            // count label counts both.
                            PageData.Comments.Add(it);
                            // Each CreateContent call makes a new view, bound to its own comment
                            // model.
                            var item = ((DataTemplate)Resources["commentTemplate"]).CreateContent() as View;
                            item.BindingContext = it;
                            ctr_CommentsContainer.Children.Add(item);
                        }

                        // The count is grouped with commas, so 1234 comments show as 1,234.
                        ctr_CommentsCountText.Text = string.Format("댓글 {0:#,##0}개", PageData.Comments.Count);
                        ctr_CommentsContainer.IsVisible = true;
                    }
            }
        }

        /// <summary>
        /// 댓글 등록
        /// </summary>
        internal async Task SetComment()
        {
            // This exception's message reaches the user as a toast through CommentSubmit_Clicked.
            if (string.IsNullOrWhiteSpace(ctr_NewComment.Text))
            {
                throw new Exception("내용을 입력하세요");
            }

            using (var server = new ServerHandler())
            {
                var res = await server.PostAsync<AttendanceAppendCommentResult>($"/api/Attendance/AppendComment", new
                {
                    ApiKey = Settings.ApiKey,
                    AttendanceId = PageData.Id,
                    Content = ctr_NewComment.Text,
                });

                if (res.Status)
                {
                    // The input is cleared only after a successful post, so the text stays for a
                    // retry if the post fails.
                    ctr_NewComment.Text = null;

                    // 코멘트 목록 갱신
                    var it = new AttendanceCommentItemModel
                    {
                        Content = res.Item.Content,
                        CreateTime = res.Item.CreateTime,
                        Id = res.Item.Id,
                        MemberNickname = res.Item.MemberNickname,
                        MemberThumbanil = res.Item.MemberThumbanil
                    };

                    // The new comment is added at the end of the list, after the loaded ones.
                    PageData.Comments.Add(it);
                    var item = ((DataTemplate)Resources["commentTemplate"]).CreateContent() as View;
                    item.BindingContext = it;
                    ctr_CommentsContainer.Children.Add(item);

                    ctr_CommentsCountText.Text = string.Format("댓글 {0:#,##0}개", PageData.Comments.Count);
                    ctr_CommentsContainer.IsVisible = true;
                } else
                {
                    // The server's message becomes the toast text in CommentSubmit_Clicked.
                    throw new Exception(res.Message);
                }
            }
        }

        /// <summary>
        /// 뒤로가기 클릭 이벤트
        /// </summary>
        void BackButton_Clicked(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        /// <summary>
        /// 홈으로가기 클릭 이벤트
        /// </summary>
        void HomeButton_Clicked(object sender, EventArgs e)
        {
            Navigation.PopToRootAsync();
        }

        /// <summary>
        /// 리스트 Appearing 이벤트
        /// </summary>
        void Item_Appearing(object sender, EventArgs e)
        {
            // Only on Android is the cell's size recalculated once it appears.
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                (sender as ViewCell)?.ForceUpdateSize();
            }
        }

        /// <summary>
        /// 이벤트
        /// </summary>
        async void CommentSubmit_Clicked(object sender, EventArgs e)
        {
            try
            {
                ctr_LoadingIndicator.Show();

                // The one-millisecond delay yields to the UI loop before the request starts,
                // giving the indicator a chance to appear.
                await Task.Delay(1);

                await SetComment();
            }
            catch (Exception ex)
            {
                App.DeviceHandler.Toast(ex.Message);
            }
            finally
            {
                // The indicator is hidden after both a successful post and a failed one.
                ctr_LoadingIndicator.Hide();
            }
        }

        /// <summary>
        /// 이벤트
        /// </summary>
        async void NewComment_Focus(object sender, FocusEventArgs e)
        {
            // After a half-second wait, the entry is scrolled to the center of the scroll view
            // with animation.
            await Task.Delay(500);
            await ctr_ScrollView.ScrollToAsync(ctr_NewComment, ScrollToPosition.Center, true);
        }
    }
}
