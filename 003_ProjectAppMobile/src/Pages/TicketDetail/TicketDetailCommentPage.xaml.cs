/*
 * Shows a ticket's comment list and lets the user add or delete comments through server calls.
 * Init stores the ticket id in PageData and loads the comments. The button handlers show a loading
 * indicator, call AppendTicketComment or RemoveTicketComment, and turn any thrown exception into a
 * toast. Server failures come back as a false Status and are rethrown as exceptions carrying the
 * server message. Subscribers learn of changes through the two events.
 */
using Project.App.Mobile.Dialogs;
using Project.App.Mobile.Handlers;
using Project.App.Mobile.Models;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Project.App.Mobile.Pages.TicketDetail
{
    public partial class TicketDetailCommentPage : BasePage
    {
        /// View 이벤트 처리기
        public event Action OnAppendTicketComment;
        /// <summary>
        /// Raised after the server confirms a deletion. The caller removes the item from the local
        /// list only after this event has already fired.
        /// </summary>
        public event Action OnRemoveTicketComment;

        /// 생성자
        public TicketDetailCommentPage()
        {
            InitializeComponent();
        }

        /// 초기화 처리
        internal async Task<bool> Init(int ticketId)
        {
            try
            {
                // The id must be stored first, because GetTicketComments reads it from PageData to
                // build the request.
                this.PageData.TicketId = ticketId;

                // Any failure here, including a false server Status, is caught below, so Init
                // reports it as a toast and a false result instead of throwing.
                await this.GetTicketComments();
                return true;
            }
            catch (Exception e)
            {
                App.DeviceHandler.Toast(e.Message);
                return false;
            }
        }

        /// 기대평 목록 조회
        internal async Task GetTicketComments()
        {
            using var server = new ServerHandler();

            var result = await server.PostAsync<ResultGetTicketComments>(
                uri: "/api/Ticket/GetTicketComments",
                data: new { Settings.ApiKey, this.PageData.TicketId }
            );

            if (!result.Status)
                throw new Exception(result.Message);

            // Received comments are appended without clearing the list, so calling this again adds
            // the same comments a second time.
            foreach (var ticketComment in result.TicketComments)
            {
                // Comments with a null, empty or whitespace thumbnail get the bundled default
                // image. AppendTicketComment applies the same rule to new comments.
                if (string.IsNullOrWhiteSpace(ticketComment.Thumbnail))
                    ticketComment.Thumbnail = "resource://Project.App.Mobile.Images.pic_default.png";
                this.PageData.TicketComments.Add(ticketComment);
            }
        }

        /// 기대평 등록
        internal async Task AppendTicketComment()
        {
            using var server = new ServerHandler();

            var result = await server.PostAsync<ResultTicketAppendComment>(
                uri: "/api/Ticket/TicketAppendComment",
                data: new { Settings.ApiKey, this.PageData.TicketId, this.PageData.Comment }
            );

            // Throwing here leaves the list, the editor text and the member points untouched.
            if (!result.Status)
                throw new Exception(result.Message);

            if (string.IsNullOrWhiteSpace(result.Comment.Thumbnail))
                result.Comment.Thumbnail = "resource://Project.App.Mobile.Images.pic_default.png";
            // The returned comment is flagged as the user's own before it is added to the bound
            // list.
            result.Comment.IsMyContent = true;
            this.PageData.TicketComments.Add(result.Comment);
            // Clearing Comment after a successful post empties the input. If the post fails, the
            // typed text stays.
            this.PageData.Comment = null;

            await Task.Delay(500);
            // The comment was added to the list above, so ScrollTo can find it as an item.
            this.ctl_ListView.ScrollTo(
                item: result.Comment,
                position: ScrollToPosition.MakeVisible,
                animated: true
            );

            // Only a positive point value is announced and added to the member total. The format
            // pattern shows 1500 as "1,500".
            if (result.Point > 0)
            {
                App.DeviceHandler.Toast($"기대평 등록으로 {result.Point:#,##0} 물고기가 적립되었습니다.");
                App.AppData.MemberPoint += result.Point;
            }

            this.OnAppendTicketComment?.Invoke();
        }

        /// 콘텐츠 삭제
        internal async Task RemoveTicketComment(TicketComment itemData)
        {
            using var server = new ServerHandler();

            var result = await server.PostAsync<ResultRemoveTicketComment>(
                uri: "/api/Ticket/TicketRemoveComment",
                data: new { Settings.ApiKey, itemData.Id }
            );

            if (!result.Status)
                throw new Exception(result.Message);

            // The local list is not changed here; RemoveItem_Clicked removes the item after this
            // returns.
            this.OnRemoveTicketComment?.Invoke();
        }

        /// [이벤트 처리] 이전 버튼을 선택 했을 경우....
        private void BackButton_Clicked(object sender, EventArgs e)
        {
            this.Navigation.PopAsync();
        }

        /// [이벤트 처리] 홈 버튼을 선택 했을 경우....
        private void HomeButton_Clicked(object sender, EventArgs e)
        {
            this.Navigation.PopToRootAsync();
        }

        /// [이벤트 처리] ListItem이 나타날 경우...
        private void ListItem_Appearing(object sender, EventArgs e)
        {
            // 안드로이드 버젼의 경우 Text가 없는 아이템을 보여줄 경우 비정상 동작을 하는 문제를 대응하기 위해 호출함. (https://stackoverflow.com/questions/65068028/text-cell-workaround-missing-text-on-initial-load-android)
            if (DeviceInfo.Platform == DevicePlatform.Android)
                (sender as ViewCell)?.ForceUpdateSize();
        }

        /// [이벤트 처리] 기대평 추가 버튼을 선택 했을 경우....
        private async void AppendTicketComment_Clicked(object sender, EventArgs e)
        {
            try
            {
                this.ctr_LoadingIndicator.Show();
                // The short delay comes after Show and before the server call.
                await Task.Delay(100);
                await this.AppendTicketComment();
            }
            catch (Exception error)
            {
                App.DeviceHandler.Toast(error.Message);
            }
            finally
            {
                this.ctr_LoadingIndicator.Hide();
            }
        }

        /// [이벤트 처리] 기대평 입력 상자가 포커스를 얻었을 경우....
        private async void CommentEditor_Focused(object sender, FocusEventArgs e)
        {
            await Task.Delay(500);
            // LastOrDefault returns null on an empty list, so no scroll is attempted.
            var itemData = this.PageData.TicketComments.LastOrDefault();
            if (itemData != null)
                this.ctl_ListView.ScrollTo(item: itemData, position: ScrollToPosition.MakeVisible, animated: true);
        }

        /// [이벤트 처리] 기대평 삭제 버튼을 선택 했을 경우....
        private async void RemoveItem_Clicked(object sender, EventArgs e)
        {
            try
            {
                this.ctr_LoadingIndicator.Show();
                await Task.Delay(100);

                // If the user cancels, the return still passes through finally, so the indicator
                // shown above is hidden.
                if (!await ConfirmDialog.Show(title: "경고", message: "컨텐츠 삭제시 복구할 수 없습니다.\n해당 컨텐츠를 삭제하시겠습니까?", accept: "삭제", cancel: "취소"))
                    return;

                // A sender without a TicketComment binding context gives null. Reading its Id then
                // throws, and the catch turns that into a toast.
                var itemData = (sender as View)?.BindingContext as TicketComment;
                await this.RemoveTicketComment(itemData);
                // The item is removed locally only after the server delete succeeds.
                this.PageData.TicketComments.Remove(itemData);
            }
            catch (Exception error)
            {
                App.DeviceHandler.Toast(error.Message);
            }
            finally
            {
                this.ctr_LoadingIndicator.Hide();
            }
        }
    }
}
