using Project.App.Mobile.Dialogs;
using Project.App.Mobile.Extensions;
using Project.App.Mobile.Handlers;
using Project.App.Mobile.Models;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Project.App.Mobile.Pages.MyTicket
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MyTicketPage : BasePage
	{
        /// <summary>
        /// 페이지 데이터
        /// </summary>
        public MyTicketPageData PageData { get; set; }
        
        public MyTicketPage()
        {
            // PageData is created before InitializeComponent so the XAML bindings resolve against
            // it from the first layout.
            BindingContext = PageData = new MyTicketPageData();
			InitializeComponent();
		}

        /// <summary>
        /// 뒤로 가기 버튼 클릭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BackButton_Clicked(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        /// <summary>
        /// 홈으로 버튼 클릭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HomeButton_Clicked(object sender, EventArgs e)
        {
            Navigation.PopToRootAsync();
        }

        /// <summary>
        /// 디바이스에 맞는 셀 높이를 지정
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ViewCell_Appearing(object sender, EventArgs e)
        {
            //디바이스 확인
            if (DeviceInfo.Platform != DevicePlatform.Android)
                return;

            //셀 높이 강제 지정
            (sender as ViewCell)?.ForceUpdateSize();
        }
        #region 초기화
        /// <summary>
        /// 초기화
        /// </summary>
        public Task Init()
        {
            //티켓 목록 조회
            return GetTickets();
        }

        /// <summary>
        /// 티켓 목록 조회
        /// </summary>
        private async Task GetTickets()
        {
            //서버 핸들러
            using (ServerHandler server = new ServerHandler())
            {
                //데이터 설정
                var apiKey = Settings.ApiKey;
                var listType = (int)PageData.ListType;
                // The server pages by offset: the number of tickets already loaded is the skip
                // count, so the list must be cleared before reloading a different list type or the
                // offset will be wrong.
                var skip = PageData.Tickets.Count;

                //서버 호출
                var result = await server.GetAsync<ResultGetTickets>("/api/Ticket/GetMyTickets", new { apiKey, listType, skip });
                // When Status is false nothing is added and the more button keeps its previous
                // state.
                if (result.Status)
                {
                    //티켓 목록
                    foreach (Ticket t in result.Tickets)
                    {
                        // Tickets are flagged by the list they were loaded into, so the flag
                        // reflects the tab active when the page was fetched.
                        t.IsMyTicket = PageData.ListType == MyTicketPageData.ListTypes.MyTicket;
                        PageData.Tickets.Add(t);
                    }

                    //더보기 버튼 표시 여부 설정
                    PageData.IsVisibleMoreButton = result.Tickets.Length == 20;
                }
            }
        }
        #endregion

        #region 티켓 핸들러
        /// <summary>
        /// 티켓 반환
        /// </summary>
        /// <param name="ticket">뽑기 티켓</param>
        private async Task ReturnTicket(Ticket ticket)
        {
            //서버 핸들러
            using (ServerHandler server = new ServerHandler())
            {
                //데이터 설정
                var apiKey = Settings.ApiKey;
                // No files are sent with a return, so an empty attachment array is passed.
                var attach = new AttachFile[0];
                var parameter = new { apiKey, ticketId = ticket.Id };

                //서버 호출
                var result = await server.PostAsync<ResultReturnTicket>("/api/Ticket/ReturnTicket", parameter, attach);
                // On success the shared point balance is replaced with the server's value and the
                // ticket leaves the list; on failure the server message is thrown for the caller
                // to show as a toast.
                if (result.Status)
                {
                    //유저 정보 설정
                    App.AppData.MemberPoint = result.MemberPoint;

                    //토스트
                    App.DeviceHandler.Toast($"티켓을 반납 보상으로 {result.TakePoint:#,##0} 물고기를 획득했습니다.");

                    //리스트 삭제
                    PageData.Tickets.Remove(ticket);
                }

                //실패 안내
                else throw new Exception(result.Message);
            }
        }
        #endregion

        #region 컨텍스트 메뉴
        /// <summary>
        /// 내 티켓 메뉴 클릭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void Menu_MyTicket_Tapped(object sender, EventArgs e)
        {
            // The tab switch resets the more button and the list before fetching, so the first
            // page of the new type starts at skip 0.
            try
            {
                //표시
                ctr_LoadingIndicator.Show();
                
                //타입 설정
                PageData.ListType = MyTicketPageData.ListTypes.MyTicket;

                //더보기 버튼 표시 여부 설정
                PageData.IsVisibleMoreButton = false;

                //기존 티켓 목록 제거
                PageData.Tickets.Clear();

                //티켓 목록 조회
                await GetTickets();
            }
            finally
            {
                //숨김
                ctr_LoadingIndicator.Hide();
            }
        }

        /// <summary>
        /// 관심 티켓 메뉴 클릭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void Menu_LikeTicket_Tapped(object sender, EventArgs e)
        {
            // Same sequence as the won-ticket tab: reset the more button and the list, then load
            // the first page from skip 0.
            try
            {
                //표시
                ctr_LoadingIndicator.Show();

                //타입 설정
                PageData.ListType = MyTicketPageData.ListTypes.LikeTicket;

                //더보기 버튼 표시 여부 설정
                PageData.IsVisibleMoreButton = false;

                //기존 티켓 목록 제거
                PageData.Tickets.Clear();

                //티켓 목록 조회
                await GetTickets();
            }
            finally
            {
                //숨김
                ctr_LoadingIndicator.Hide();
            }
        }
        #endregion
        #region 포스터 티켓 클릭
        /// <summary>
        /// 티켓 클릭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void ListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Both branches open a screen for the tapped ticket; which one depends on the list
            // type active at the moment of the tap.
            try
            {
                //표시
                ctr_LoadingIndicator.Show();

                //보유 티켓 클릭시
                if (PageData.ListType == MyTicketPageData.ListTypes.MyTicket)
                {
                    //이벤트 데이터에서 티켓 데이터를 추출함
                    var data = e.Item as Models.Ticket;

                    //내 티켓 상세 화면 초기화
                    MyTicketDetailPage page = new MyTicketDetailPage();
                    // The detail page reports a return through this callback; the ticket captured
                    // here is removed from the list when it fires.
                    page.OnReturnTicket += () =>
                    {
                        //리스트 삭제
                        PageData.Tickets.Remove(data);
                    };
                    // The detail page is initialized before it is pushed, so a failure in Init
                    // leaves the current page in place, is shown as a toast, and the loading
                    // indicator is hidden by the finally block.
                    await page.Init(data.Id);

                    //내 티켓 상세 화면 표시
                    await Navigation.PushAsync(page);
                }

                //관싱 티켓 클릭시
                else
                {
                    //선택 데이터 설정
                    var data = e.Item as Models.Ticket;

                    //티켓 채팅 화면 초기화
                    Pages.TicketDetail.TicketDetailPage page = new Pages.TicketDetail.TicketDetailPage();
                    // Closing the chat screen reports whether the ticket is still watched;
                    // Page_PageClosed drops it from the list when it is not.
                    page.PageClosed += Page_PageClosed;
                    await page.Init(data.Id);

                    //티켓 채팅 화면 표시
                    await Navigation.PushAsync(page);
                }
            }
            catch (Exception exception)
            {
                //실패시 토스트 표시
                App.DeviceHandler.Toast(exception.Message);
            }
            finally
            {
                //숨김
                ctr_LoadingIndicator.Hide();
            }
        }

        /// <summary>
        /// 채팅 화면이 닫힘
        /// </summary>
        /// <param name="isLike">관심 등록 여부</param>
        /// <param name="ticketId">티켓 번호</param>
        private void Page_PageClosed(bool isLike, int ticketId)
        {
            //관심 티켓 등록이 아니다.
            if(isLike == false)
            {
                //선택 티켓 번호 목록
                var ticket = PageData.Tickets.FirstOrDefault(x => x.Id == ticketId);

                //관심 티켓에서 이탈함.
                PageData.Tickets.Remove(ticket);
            }
        }
        #endregion

        #region 버튼 리스트
        /// <summary>
        /// 티켓 반납 버튼 클릭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void ReleaseButton_Clicked(object sender, EventArgs e)
        {
            // Every failure, including a failed return, ends as a toast with the exception
            // message, and the loading indicator is hidden even when the user declines the
            // confirmation.
            try
            {
                //표시
                ctr_LoadingIndicator.Show();

                //기우기 방지를 위해 대기
                await Task.Delay(100);

                //선택 티켓 데이터 확인
                var button = sender as Button;
                // The clicked button carries the ticket it belongs to as its binding context.
                var data = button.BindingContext as Ticket;

                //확인 대화상자
                if (await ConfirmDialog.Show("알림", $"티켓 반환시 {data.ReturnPoint:#,##0}물고기를 돌려받습니다.\n반환하시겠습니까?", "예", "아니오") == false)
                    return;

                //티켓 반납
                await ReturnTicket(data);
            }
            catch (Exception exception)
            {
                //실패시 토스트 표시
                App.DeviceHandler.Toast(exception.Message);
            }
            finally
            {
                //숨김
                ctr_LoadingIndicator.Hide();
            }
        }

        /// <summary>
        /// 추가 리스트 가져오기
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void GetMoreItems_Tapped(object sender, EventArgs e)
        {
            // The next page starts after the tickets already shown, because GetTickets uses the
            // current count as its skip value.
            try
            {
                //표시
                ctr_LoadingIndicator.Show();

                //티켓 목록 조회
                await GetTickets();
            }
            finally 
            {
                //숨김
                ctr_LoadingIndicator.Hide();
            }
        }
        #endregion
    }
}
