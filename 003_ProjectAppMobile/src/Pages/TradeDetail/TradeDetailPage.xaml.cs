/*
 * Loads one trade post from the server by id. It shows the post's attached images as tappable
 * cached images and lists its comments and replies in one vertical container, building each row
 * from XAML data templates. Init must run after construction; it fills PageData.Trade, which the
 * report, comment and reply handlers later read. Full comment rows appear only when the viewer
 * owns the trade or the comment; every other top-level comment gets a placeholder row. A reply tap
 * stores a parent id in ParentTradeCommentId, and CommentSubmit_Clicked sends it with the text,
 * inserts the returned comment in place and recounts.
 */
using Project.App.Mobile.Extensions;
using Project.App.Mobile.Handlers;
using Project.App.Mobile.Models;
using Project.App.Mobile.Types;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Project.App.Mobile.Pages.TradeDetail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TradeDetailPage : BasePage
    {
        /// <summary>
        /// One-way bindable property whose default is null; the constructor replaces that default
        /// with an empty TradeDetailPageData.
        /// </summary>
        public static readonly BindableProperty PageDataProperty = BindableProperty.Create(nameof(PageData), typeof(TradeDetailPageData), typeof(TradeDetailPage), default(TradeDetailPageData), BindingMode.OneWay);

        public TradeDetailPageData PageData
        {
            get { return (TradeDetailPageData)GetValue(PageDataProperty); }
            set { SetValue(PageDataProperty, value); }
        }

        /// <summary>
        /// Null means a new comment is top-level. CreateSubComment_Tapped sets it to a top-level
        /// comment's id, so replies never nest deeper than one level.
        /// </summary>
        private int? ParentTradeCommentId { get; set; }

        public TradeDetailPage()
        {
            // The binding context is assigned before InitializeComponent, so XAML bindings start
            // against this instance. Init later changes PageData.Trade rather than replacing
            // PageData.
            BindingContext = PageData = new TradeDetailPageData();
            InitializeComponent();
        }

        /// <summary>
        /// Returns true once the trade is shown. On a failed status it shows the server message as
        /// a toast and returns false, leaving the page empty.
        /// </summary>
        public async Task<bool> Init(int tradeId)
        {
            using (var server = new ServerHandler())
            {
                var result = await server.GetAsync<ResultGetTrade>("/api/Trade/GetTrade", new { ApiKey = Settings.ApiKey, TradeId = tradeId });

                if (result.Status)
                {
                    PageData.Trade = result.Trade;

                    //게시글 첨부 이미지
                    if (PageData.Trade.TradeImages != null && PageData.Trade.TradeImages.Count > 0)
                    {
                        // Each image gets its own tap recognizer, and the handler reads the URL
                        // back from the tapped image's Source.
                        foreach (var item in PageData.Trade.TradeImages)
                        {
                            var img = new FFImageLoading.Forms.CachedImage
                            {
                                Source = item.ImageUrl,
                            };
                            var tapGestureRecognizer = new TapGestureRecognizer();
                            tapGestureRecognizer.Tapped += ImageView_TapGesture_Tapped;
                            img.GestureRecognizers.Add(tapGestureRecognizer);
                            ctr_ImagesContainer.Children.Add(img);
                        }
                    }

                    //댓글 추가
                    if (PageData.Trade.TradeComments != null && PageData.Trade.TradeComments.Count > 0)
                    {
                        foreach (var comment in PageData.Trade.TradeComments)
                        {
                            // Only the trade's owner sees every comment; other viewers see only
                            // their own comments in full.
                            if (PageData.Trade.IsMyTrade || comment.IsMyComment)
                            {
                                if(string.IsNullOrWhiteSpace(comment.Member.Thumbnail))
                                {
                                    // A blank thumbnail is replaced with the bundled default
                                    // picture before the row is built, so the template always has
                                    // an image to bind.
                                    comment.Member.Thumbnail = "resource://Project.App.Mobile.Images.pic_default.png";
                                }

                                // Scrolling is off during the initial load, so the view does not
                                // jump once per comment.
                                await AddTradeComment(comment, isScroll: false);

                                if (comment.ChildTradeComments != null && comment.ChildTradeComments.Count > 0)
                                {
                                    foreach (var childComment in comment.ChildTradeComments)
                                    {
                                        if (string.IsNullOrWhiteSpace(childComment.Member.Thumbnail))
                                        {
                                            childComment.Member.Thumbnail = "resource://Project.App.Mobile.Images.pic_default.png";
                                        }

                                        // Replies are added after their parent row exists, so
                                        // AddTradeComment can place them right under it.
                                        await AddTradeComment(childComment, isScroll: false);
                                    }
                                }
                            }
                            else
                            {
                                // A hidden comment's replies get no rows at all, yet they are
                                // still counted below.
                                AddHideComment(comment);
                            }
                        }

                        ctr_CommentsContainer.IsVisible = true;
                        // The count includes hidden comments and their replies. For example, three
                        // top-level comments with 2, 0 and 1 replies give 3 + 3 = 6, and the
                        // format shows 1234 as "1,234".
                        var totalCommentsCount = PageData.Trade.TradeComments.Count + PageData.Trade.TradeComments.Sum(x => x.ChildTradeComments?.Count ?? 0);
                        ctr_CommentsCountText.Text = $"댓글 {totalCommentsCount:#,##0}개";
                    }

                    return true;
                }
                else
                {
                    App.DeviceHandler.Toast(result.Message);
                    return false;
                }
            }
        }

        //댓글 추가
        private async Task AddTradeComment(TradeComment commentItem, bool isScroll = true)
        {
            // A set parent id marks a reply, which must sit inside its thread instead of at the
            // end.
            if (commentItem.ParentTrandCommentId.HasValue)
            {
                var item = (View)((DataTemplate)ctr_CommentsContainer.Resources["subItemTemplate"]).CreateContent(); item.BindingContext = commentItem;

                // Only StackLayout children are checked. Among them it finds the last row whose
                // comment has the same parent, which is the thread's newest reply so far.
                var ctrLastReply = ctr_CommentsContainer.Children.Where(x =>
                {
                    if (x is StackLayout)
                    {
                        return (x.BindingContext as TradeComment).ParentTrandCommentId == commentItem.ParentTrandCommentId;
                    }

                    return false;
                }).LastOrDefault();

                if (ctrLastReply != null)
                {
                    // With the parent at index 2 and replies at 3 and 4, the new reply goes to
                    // index 5, keeping replies in posting order.
                    var idx = ctr_CommentsContainer.Children.IndexOf(ctrLastReply);
                    ctr_CommentsContainer.Children.Insert(idx + 1, item);
                }
                else
                {
                    // With no reply yet, the parent's own row is the anchor. If no StackLayout row
                    // matches, IndexOf returns -1 and the reply is inserted at index 0.
                    var ctrParentComment = ctr_CommentsContainer.Children.Where(x =>
                    {
                        if (x is StackLayout)
                        {
                            return (x.BindingContext as TradeComment).Id == commentItem.ParentTrandCommentId;
                        }

                        return false;
                    }).LastOrDefault();

                    var parentIdx = ctr_CommentsContainer.Children.IndexOf(ctrParentComment);
                    ctr_CommentsContainer.Children.Insert(parentIdx + 1, item);
                }

                if (isScroll)
                {
                    // Centers the new row without animation so the user sees where it landed.
                    await ctr_ScrollView.ScrollToAsync(item, ScrollToPosition.Center, false);
                }
            }
            else
            {
                // Top-level comments are simply appended, so they appear in the order they are
                // added.
                var item = (View)((DataTemplate)ctr_CommentsContainer.Resources["itemTemplate"]).CreateContent(); item.BindingContext = commentItem;
                ctr_CommentsContainer.Children.Add(item);

                if (isScroll)
                {
                    await ctr_ScrollView.ScrollToAsync(item, ScrollToPosition.Center, false);
                }
            }
        }

        //댓글 숨기기 댓글 추가
        private void AddHideComment(TradeComment commentItem)
        {
            // Placeholder row for a comment the viewer may not read. It keeps the comment as its
            // binding context but shows no replies.
            var item = (View)((DataTemplate)ctr_CommentsContainer.Resources["hideTemplate"]).CreateContent(); item.BindingContext = commentItem;
            ctr_CommentsContainer.Children.Add(item);
        }

        //BackButton Clicked
        private void BackButton_Clicked(object sender, EventArgs e)
        {
            // Navigation is started without awaiting; the handler returns right away.
            Navigation.PopAsync();
        }
        //신고하기
        private async void AlertButton_Clicked(object sender, EventArgs e)
        {
            var dialog = new TradeDetailAlertDalog();
            var dialogResult = await dialog.Show();

            // AlertTypes.None from the dialog means nothing was chosen, and no request is sent.
            if (dialogResult.SelectAlertType != AlertTypes.None)
            {
                try
                {
                    ctr_LoadingIndicator.Show();
                    // Awaiting a delay yields once, so the loading indicator can appear before the
                    // request starts.
                    await Task.Delay(1);

                    using (var server = new ServerHandler())
                    {
                        var result = await server.PostAsync<ResultCreateTradeAlert>("/api/Trade/CreateTradeAlert", new
                        {
                            ApiKey = Settings.ApiKey,
                            TradeId = PageData.Trade.Id,
                            AlertType = dialogResult.SelectAlertType,
                            Comment = dialogResult.Comment
                        });

                        if (result.Status)
                        {
                            App.DeviceHandler.Toast("해당 게시글이 신고되었습니다.");
                        }
                        else
                        {
                            App.DeviceHandler.Toast(result.Message);
                        }
                    }
                }
                finally
                {
                    // Runs even when the request throws, so the indicator never stays on screen.
                    ctr_LoadingIndicator.Hide();
                }
            }
        }

        //ImageView TabGesture Tapped
        private async void ImageView_TapGesture_Tapped(object sender, EventArgs e)
        {
            // Assumes the image source is a UriImageSource, which the string URLs set in Init
            // become. Non-http URLs are ignored.
            var url = ((sender as FFImageLoading.Forms.CachedImage).Source as UriImageSource).Uri.AbsoluteUri;

            if (url.StartsWith("http"))
            {
                // Opens the image in the platform's preferred in-app browser, tinted with the
                // app's primary color.
                await Browser.OpenAsync(url, new BrowserLaunchOptions
                {
                    LaunchMode = BrowserLaunchMode.SystemPreferred,
                    TitleMode = BrowserTitleMode.Hide,
                    PreferredToolbarColor = (Color)App.Instance.Resources["ColorPrimary"],
                    PreferredControlColor = (Color)App.Instance.Resources["ColorPrimary"]
                });
            }
        }

        //댓글 Submit Clicked
        private async void CommentSubmit_Clicked(object sender, EventArgs e)
        {
            var comment = ctr_NewComment.Text;
            // Blank input is ignored without a request; text is trimmed only after this check.
            if (!string.IsNullOrWhiteSpace(comment))
            {
                try
                {
                    ctr_LoadingIndicator.Show();
                    await Task.Delay(100);

                    comment = comment.Trim();

                    using (var server = new ServerHandler())
                    {
                        // A null parent id posts a top-level comment; otherwise it posts a reply
                        // to that comment.
                        var result = await server.PostAsync<ResultCreateTradeComment>("/api/Trade/CreateTradeComment", new
                        {
                            ApiKey = Settings.ApiKey,
                            TradeId = PageData.Trade.Id,
                            Content = comment,
                            ParentTrandCommentId = ParentTradeCommentId
                        });

                        if (result.Status)
                        {
                            if (string.IsNullOrWhiteSpace(result.TradeComment.Member.Thumbnail))
                            {
                                result.TradeComment.Member.Thumbnail = "resource://Project.App.Mobile.Images.pic_default.png";
                            }

                            // Scrolling is on here, so the freshly posted comment is centered.
                            await AddTradeComment(result.TradeComment);

                            // [설명] 댓글수에 반영되도록 원글 또는 부모 댓글의 목록에 추가합니다.
                            var parent = PageData.Trade.TradeComments?.FirstOrDefault(x => x.Id == result.TradeComment.ParentTrandCommentId);
                            // The parent is searched only among top-level comments. Missing lists
                            // are created on the fly, so the count below never meets a null list.
                            if (parent != null)
                                (parent.ChildTradeComments ?? (parent.ChildTradeComments = new System.Collections.ObjectModel.ObservableCollection<TradeComment>())).Add(result.TradeComment);
                            else
                                (PageData.Trade.TradeComments ?? (PageData.Trade.TradeComments = new System.Collections.ObjectModel.ObservableCollection<TradeComment>())).Add(result.TradeComment);
                            // The input is cleared only on success, so failed text stays for
                            // another try.
                            ctr_NewComment.Text = string.Empty;
                        }
                        else
                        {
                            App.DeviceHandler.Toast(result.Message);
                            // Returning skips the recount, while the finally block still hides the
                            // indicator.
                            return;
                        }

                        // The container may still be hidden when the trade had no comments at
                        // load.
                        ctr_CommentsContainer.IsVisible = true;

                        //댓글수
                        var totalCommentsCount = PageData.Trade.TradeComments.Count + PageData.Trade.TradeComments.Sum(x => x.ChildTradeComments?.Count ?? 0);
                        ctr_CommentsCountText.Text = $"댓글 {totalCommentsCount:#,##0}개";
                    }
                }
                finally
                {
                    ctr_LoadingIndicator.Hide();
                }
            }
        }

        //답글 쓰기 Clicked
        private async void CreateSubComment_Tapped(object sender, EventArgs e)
        {
            // The tapped element's binding context is the comment of the row that holds the reply
            // button.
            var commentItem = (sender as View).BindingContext as TradeComment;

            // Replying to reply 7 under comment 3 stores 3, and replying to comment 3 also stores
            // 3, so every reply joins a top-level thread.
            ParentTradeCommentId = commentItem.ParentTrandCommentId.HasValue ? commentItem.ParentTrandCommentId.Value : commentItem.Id;
            ctr_NewComment.Text = null;
            ctr_NewComment.Placeholder = $"{commentItem.Member.Nickname}님에게 댓글을 작성하세요";

            await ctr_ScrollView.ScrollToAsync(ctr_NewComment, ScrollToPosition.Center, false);
        }

        //댓글 입력 Focus
        private async void NewComment_Focus(object sender, FocusEventArgs e)
        {
            // Waits half a second after focus, then scrolls the input to the center with
            // animation.
            await Task.Delay(500);
            await ctr_ScrollView.ScrollToAsync(ctr_NewComment, ScrollToPosition.Center, true);
        }
    }
}
