/*
 * Runs the app's main screen. It loads startup data from the server: push setting, member points,
 * advertisements, the first batch of tickets and a set of popups. It shows a ticket list that can
 * be narrowed by category menu, date range and area, and drives a slide-in left menu that opens
 * other pages. All ticket loading goes through GetItems, which reads the filters in PageData and
 * uses the current item count as the skip offset. Handlers that change a filter clear TicketItems
 * first, and the more button appends. OnAppearing shows whatever MainPopups Init has stored, once
 * only, guarded by IsInit under LockData. Push token changes reported by Settings are sent to the
 * server.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Project.App.Mobile.Pages.Main
{
    using Apis;
    using Models;
    using System.Diagnostics;
    using Types;
    using Views;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : BasePage
    {
        #region Main Member

        /// <summary>
        /// Lock object for OnAppearing, so the check of IsInit and setting it happen as one step.
        /// </summary>
        private Object LockData;

        /// <summary>메인페이지 데이터</summary>
        private MainPageData PageData { get; set; }

        /// <summary>메인팝업</summary>
        private MainPopup[] MainPopups { get; set; }

        /// <summary>초기화 여부</summary>
        public Boolean IsInit { get; private set; }

        #endregion

        /// <summary>생성자</summary>
        public MainPage()
        {
            this.LockData = new Object();

            // Must run before Resources["selector"] and the ctr_ controls are used, because both
            // come from the XAML.
            InitializeComponent();

            // [설명] 티켓 행과 광고 배너 템플릿은 코드로 만듭니다 (MainPage.Templates.cs).
            var selector = (MainPageTemplateSelector)this.Resources["selector"];
            // Each template object is given this page as root, and its LoadDataTemplate method
            // becomes the factory the DataTemplate calls to build each row.
            selector.ItemTemplate = new DataTemplate(new TicketItemTemplate { root = this }.LoadDataTemplate);
            // One advertisement template serves as both the list header and the selector's
            // ADTemplate.
            this.ctr_ListView.HeaderTemplate = selector.ADTemplate = new DataTemplate(new CarouselAdvertisementTemplate { root = this }.LoadDataTemplate);

            // The page binds to its own PageData, while the action bar binds to the shared
            // App.AppData, so points and push state set elsewhere in this file show there.
            this.BindingContext = this.PageData = new MainPageData();
            this.ctr_ActionBar.BindingContext = App.AppData;
            // Every new push token that Settings reports triggers Settings_OnNewPushToken.
            Settings.OnNewPushToken += Settings_OnNewPushToken;
        }

        /// <summary>초기화</summary>
        public Task Init()
        {
            // The whole load runs on a thread-pool task. The returned Task completes once the
            // server call and all collection updates are done.
            return Task.Run(async () =>
            {
                // The push token is fetched first so it can be sent along with the init request.
                var token_push = await App.DeviceHandler.GetPushToken();

                using (var _server = new Handlers.ServerHandler())
                {
                    var _result = await _server.GetAsync<ResultGetAppInitData>("/api/Init/GetInitData", new
                    {
                        ApiKey = Settings.ApiKey,
                        OS = Settings.OS,
                        PushToken = token_push,
                    });

                    // When Status is false, only the server's message is shown, and PageData,
                    // AppData and MainPopups keep their current values.
                    if (_result.Status)
                    {
                        App.AppData.IsReceivePush = _result.IsReceivePush;
                        App.AppData.MemberPoint = _result.Point;

                        #region AD
                        // Every advertisement goes into the app-wide list, but only MainSlide ones
                        // feed this page's carousel. With no slide ads, the carousel collection
                        // stays empty.
                        foreach (var ad in _result.Advertisements)
                            App.AppData.Advertisements.Add(ad);

                        var _sliderBanners = _result.Advertisements.Where(x => x.Type == Models.Advertisement.AdvertisementTypes.MainSlide).ToArray();
                        if (_sliderBanners != null && _sliderBanners.Length > 0)
                        {
                            foreach (var _banner in _sliderBanners)
                                this.PageData.Advertisements.Add(_banner);
                        }
                        #endregion

                        #region Ticket
                        foreach (var _item in _result.Tickets)
                            this.PageData.TicketItems.Add(_item);

                        // 20 is treated as the page size. A full batch of 20 shows the more button
                        // and 13 hides it. If the total is an exact multiple of 20, the last tap
                        // returns nothing and hides it then.
                        this.PageData.IsVisibleMoreButton = (_result.Tickets.Length == 20);
                        #endregion

                        #region MainPopup
                        // Stored for OnAppearing rather than shown here. If Init has not finished
                        // by the first appearance, MainPopups is still null and IsInit still
                        // becomes true.
                        MainPopups = _result.MainPopups;

                        // The #,##0 format adds thousands separators, so 1500 is shown as 1,500.
                        if (_result.DailyPoint > 0)
                        {
                            App.DeviceHandler.Toast($"출석체크 물고기가 {_result.DailyPoint:#,##0} 지급되었습니다.");
                        }
                        #endregion
                    }
                    else
                    {
                        App.DeviceHandler.Toast(_result.Message);
                    }
                }
            });
        }

        /// <summary>
        /// Runs each time the page becomes visible, including on return from pushed pages. The
        /// IsInit flag limits the popup display to the first time.
        /// </summary>
        protected override void OnAppearing()
        {
            lock (this.LockData)
            {
                if (this.IsInit) return;

                this.IsInit = true;

                // Called without await, so the lock is held only while the sequence starts, and
                // the popups carry on after OnAppearing returns.
                this.ShowMainPopups();
            }

            base.OnAppearing();
        }

        /// <summary>
        /// Awaits each popup's Show before starting the next, so they appear one at a time in array
        /// order. A null or empty array shows nothing.
        /// </summary>
        public async Task ShowMainPopups()
        {
            if (this.MainPopups != null && this.MainPopups.Length > 0)
            {
                foreach (var _mainpopup in this.MainPopups)
                {
                    await MainPopupPage.Show(_mainpopup);
                }
            }
        }

        private void Settings_OnNewPushToken(string token)
        {
            // Fire-and-forget: the request sends the ApiKey, OS and Settings.PushToken, and a
            // failure only produces a toast.
            Task.Run(async () =>
            {
                using (var _server = new Handlers.ServerHandler())
                {
                    var _result = await _server.GetAsync<ResultGetAppInitData>("/api/Init/UpdateMemberPushToken", new
                    {
                        ApiKey = Settings.ApiKey,
                        OS = Settings.OS,
                        PushToken = Settings.PushToken,
                    });

                    if (!_result.Status)
                    {
                        App.DeviceHandler.Toast(_result.Message);
                        return;
                    }
                }
            });
        }

        /// <summary>좌측메뉴 보이기</summary>
        private async void ShowLeftMenu()
        {
            // Made visible before animating, so the fade and slide can be seen.
            this.ctr_Leftmenu.IsVisible = true;

            // Takes the first BoxView and the first ScrollView inside ctr_Leftmenu, so the layout
            // must contain one of each.
            var back = this.ctr_Leftmenu.Children.FirstOrDefault(x => x is BoxView);
            var menu = this.ctr_Leftmenu.Children.FirstOrDefault(x => x is ScrollView);

            // Both 500 ms animations run in parallel. WhenAny resumes as soon as the first of them
            // completes.
            await Task.WhenAny(back.FadeTo(1, 500, Easing.CubicOut),
                               menu.TranslateTo(0, 0, 500, Easing.CubicOut));
        }

        /// <summary>좌측메뉴 숨기기</summary>
        private async void HideLeftMenu()
        {
            var back = this.ctr_Leftmenu.Children.FirstOrDefault(x => x is BoxView);
            var menu = this.ctr_Leftmenu.Children.FirstOrDefault(x => x is ScrollView);

            // Slides the menu left by its own width, so a width of 280 moves it to x = -280. The
            // container is hidden once the first animation ends.
            await Task.WhenAny(menu.TranslateTo(menu.Width * -1, 0, 500, Easing.CubicIn),
                               back.FadeTo(0, 500, Easing.CubicIn));

            this.ctr_Leftmenu.IsVisible = false;
        }

        /// <summary>
        /// Builds the query from the current PageData filters. Because Skip equals the loaded
        /// count, repeated calls append the next batch, and callers wanting a fresh list clear
        /// TicketItems first.
        /// </summary>
        private async Task GetItems()
        {
            using (var _server = new Handlers.ServerHandler())
            {
                var type = PageData.CurrentTicketType;
                // Unset dates are sent as null. Set dates are formatted as a four-digit year,
                // two-digit month and two-digit day.
                var startdate = this.PageData.StartDate.HasValue ? PageData.StartDate.Value.ToString("yyyy-MM-dd") : null;
                var enddate = this.PageData.EndDate.HasValue ? PageData.EndDate.Value.ToString("yyyy-MM-dd") : null;
                var area = this.PageData.SelectArea;
                // For example, with 40 tickets already listed the request asks the server to skip
                // 40.
                var skip = this.PageData.TicketItems.Count;

                var _result = await _server.GetAsync<ResultGetTicketList>("/api/Ticket/GetTicketList", new
                {
                    Type = type,
                    StartDate = startdate,
                    EndDate = enddate,
                    Area = area,
                    Skip = skip,
                });

                if (_result.Status)
                {
                    foreach (var _ticket in _result.Tickets)
                        PageData.TicketItems.Add(_ticket);

                    this.PageData.IsVisibleMoreButton = (_result.Tickets.Length == 20);
                }
                else
                {
                    App.DeviceHandler.Toast(_result.Message);
                }
            }
        }

        /// <summary>앱 종료 확인</summary>
        private async Task ConfirmFinishApp()
        {
            // DisplayAlert returns true only for the accept button, so the app finishes only on
            // that choice.
            if (await this.DisplayAlert("알림", "앱을 종료하시겠습니까?", "종료", "취소"))
            {
                App.DeviceHandler.FinishApp();
            }
        }

        #region Event Handler

        /// <summary>
        /// Returning true marks the back press as handled, which stops the default back navigation.
        /// The first press closes an open menu; otherwise it asks whether to exit.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (this.ctr_Leftmenu.IsVisible)
            {
                this.HideLeftMenu();
            }
            else
            {
                // Not awaited, so true is returned at once while the dialog is still open.
                this.ConfirmFinishApp();
            }

            return true;
        }

        /// <summary>셀 나타났을때</summary>
        private void ViewCell_Appearing(object sender, EventArgs e)
        {
            // On Android only, asks the cell to recalculate its size when it appears, so each
            // row's height matches its content.
            if (Device.RuntimePlatform == Device.Android)
            {
                (sender as ViewCell)?.ForceUpdateSize();
            }
        }

        /// <summary>메뉴0 눌렀을때</summary>
        private async void Menu0_Tapped(object sender, EventArgs e)
        {
            // Each category handler follows the same steps: set MenuIndex and CurrentTicketType,
            // hide the more button, clear the list, then load from offset 0. Menu0 sends a null
            // type.
            this.ctr_LoadingIndicator.Show();

            this.PageData.MenuIndex = 0;
            this.PageData.CurrentTicketType = null;
            this.PageData.IsVisibleMoreButton = false;
            this.PageData.TicketItems.Clear();

            await this.GetItems();

            this.ctr_LoadingIndicator.Hide();
        }

        /// <summary>메뉴1 눌렀을때</summary>
        private async void Menu1_Tapped(object sender, EventArgs e)
        {
            this.ctr_LoadingIndicator.Show();

            this.PageData.MenuIndex = 1;
            this.PageData.CurrentTicketType = TicketTypes.Movie;
            this.PageData.IsVisibleMoreButton = false;
            this.PageData.TicketItems.Clear();

            await this.GetItems();

            this.ctr_LoadingIndicator.Hide();
        }

        /// <summary>메뉴2 눌렀을때</summary>
        private async void Menu2_Tapped(object sender, EventArgs e)
        {
            this.ctr_LoadingIndicator.Show();

            this.PageData.MenuIndex = 2;
            this.PageData.CurrentTicketType = TicketTypes.Drama;
            this.PageData.IsVisibleMoreButton = false;
            this.PageData.TicketItems.Clear();

            await this.GetItems();

            this.ctr_LoadingIndicator.Hide();
        }

        /// <summary>메뉴3 눌렀을때</summary>
        private async void Menu3_Tapped(object sender, EventArgs e)
        {
            this.ctr_LoadingIndicator.Show();

            this.PageData.MenuIndex = 3;
            this.PageData.CurrentTicketType = TicketTypes.Exhibit;
            this.PageData.IsVisibleMoreButton = false;
            this.PageData.TicketItems.Clear();

            await this.GetItems();

            this.ctr_LoadingIndicator.Hide();
        }

        /// <summary>메뉴4 눌렀을때</summary>
        private async void Menu4_Tapped(object sender, EventArgs e)
        {
            this.ctr_LoadingIndicator.Show();

            this.PageData.MenuIndex = 4;
            this.PageData.CurrentTicketType = TicketTypes.Ext;
            this.PageData.IsVisibleMoreButton = false;
            this.PageData.TicketItems.Clear();

            await this.GetItems();

            #region Android Placeholder Image Bug
            // After a 100 ms pause, the list is emptied and refilled with the same tickets so its
            // rows are built again. The region name ties this step to placeholder images on
            // Android.
            await Task.Delay(100);
            // The snapshot must be taken before Clear, or the items would be lost.
            var copy_ticket_items = this.PageData.TicketItems.ToArray();

            this.PageData.TicketItems.Clear();

            foreach (var item in copy_ticket_items)
                this.PageData.TicketItems.Add(item);
            #endregion

            this.ctr_LoadingIndicator.Hide();
        }

        /// <summary>좌측메뉴 호출 눌렀을때</summary>
        private void CallLeftMenu_Tapped(object sender, EventArgs e)
        {
            this.ShowLeftMenu();
        }

        /// <summary>좌측메뉴 감추기 눌렀을때</summary>
        private void HideLeftMenu_Tapped(object sender, EventArgs e)
        {
            this.HideLeftMenu();
        }

        /// <summary>좌측메뉴 푸쉬토글</summary>
        private void TogglePushReceive_Click(object sender, EventArgs e)
        {
            // The switch flips at once for quick feedback. The server's answer then sets the final
            // value on success; on failure the flip is undone and a toast is shown.
            App.AppData.IsReceivePush = !App.AppData.IsReceivePush;

            // The server call runs in the background, and its result overrides the flip made
            // above.
            Task.Run(async () =>
            {
                using (var _server = new Handlers.ServerHandler())
                {
                    var _result = await _server.PostAsync<ResultMemberIsPushReceiveToggle>("/api/Member/MemberIsPushReceiveToggle", new
                    {
                        ApiKey = Settings.ApiKey,
                    });

                    if (_result.Status)
                    {
                        App.AppData.IsReceivePush = _result.IsReceivePush;
                        return;
                    }
                    else
                    {
                        App.AppData.IsReceivePush = !App.AppData.IsReceivePush;
                        App.DeviceHandler.Toast(_result.Message);
                        return;
                    }
                }
            });
        }

        /// <summary>좌측메뉴: 공지사항 눌렀을때</summary>
        private async void LeftMenu_Notice_Tapped(object sender, EventArgs e)
        {
            // Each left-menu handler follows the same steps: close the menu, show the loading
            // indicator, prepare the target page, then push it. The finally block hides the
            // indicator even if Init or PushAsync throws.
            try
            {
                this.HideLeftMenu();
                this.ctr_LoadingIndicator.Show();

                var _page = new NoticeList.NoticeListPage();

                await _page.Init();

                await this.Navigation.PushAsync(_page);

            }
            finally
            {
                this.ctr_LoadingIndicator.Hide();
            }
        }

        /// <summary>좌측메뉴: 나의 티켓 눌렀을때</summary>
        private async void LeftMenu_MyTicket_Tapped(object sender, EventArgs e)
        {
            try
            {
                this.HideLeftMenu();
                this.ctr_LoadingIndicator.Show();

                var _page = new MyTicket.MyTicketPage();

                await _page.Init();

                await this.Navigation.PushAsync(_page);

            }
            finally
            {
                this.ctr_LoadingIndicator.Hide();
            }
        }

        /// <summary>좌측메뉴: 마이 페이지 눌렀을때</summary>
        private async void LeftMenu_MyPage_Tapped(object sender, EventArgs e)
        {
            try
            {
                this.HideLeftMenu();
                this.ctr_LoadingIndicator.Show();

                var _page = new Pages.Member.MemberPage();

                await _page.Init();

                await this.Navigation.PushAsync(_page);

            }
            finally
            {
                this.ctr_LoadingIndicator.Hide();
            }
        }

        /// <summary>좌측메뉴: 공연장 후기 눌렀을때</summary>
        private async void LeftMenu_AdmissionComment_Tapped(object sender, EventArgs e)
        {

            try
            {
                this.HideLeftMenu();
                this.ctr_LoadingIndicator.Show();

                // Yields once, so the rest of the method continues asynchronously before the page
                // is built.
                await Task.Delay(1);

                var _page = new Attendance.AttendanceListPage();

                await _page.Init();

                await this.Navigation.PushAsync(_page);

            }
            finally
            {
                this.ctr_LoadingIndicator.Hide();
            }
        }

        /// <summary>좌측메뉴: 거래장터 눌렀을때</summary>
        private async void LeftMenu_Market_Tapped(object sender, EventArgs e)
        {

            try
            {
                this.HideLeftMenu();
                this.ctr_LoadingIndicator.Show();

                var _page = new TradeList.TradeListPage();

                await _page.Init();

                await this.Navigation.PushAsync(_page);

            }
            finally
            {
                this.ctr_LoadingIndicator.Hide();
            }
        }

        /// <summary>좌측메뉴: 낙찰 게임 눌렀을때</summary>
        private async void LeftMenu_Roulette_Tapped(object sender, EventArgs e)
        {
            try
            {
                this.HideLeftMenu();
                this.ctr_LoadingIndicator.Show();

                var _page = new Roulette.RoulettePage();

                // This Init returns a flag, and the page is pushed only when it is true.
                if (await _page.Init())
                {
                    await this.Navigation.PushAsync(_page);
                }
            }
            finally
            {
                this.ctr_LoadingIndicator.Hide();
            }
        }

        /// <summary>좌측메뉴: FAQ</summary>
        private async void LeftMenu_FAQ_Tapped(object sender, EventArgs e)
        {
            try
            {
                this.HideLeftMenu();
                this.ctr_LoadingIndicator.Show();

                var _page = new FAQ.FAQPage();

                if (await _page.Init())
                {
                    await this.Navigation.PushAsync(_page);
                }
            }
            finally
            {
                this.ctr_LoadingIndicator.Hide();
            }
        }

        /// <summary>좌측메뉴: 제휴문의</summary>
        private async void LeftMenu_PartnerQna_Tapped(object sender, EventArgs e)
        {
            try
            {
                this.HideLeftMenu();
                this.ctr_LoadingIndicator.Show();

                var _page = new PartnerQna.PartnerQnaCreatePage();

                // This page's Init is synchronous and returns a flag that decides whether to push.
                if (_page.Init())
                {
                    await this.Navigation.PushAsync(_page);
                }
            }
            finally
            {
                this.ctr_LoadingIndicator.Hide();
            }
        }

        /// <summary>리스트 항목 눌렀을때</summary>
        private async void ListItem_Tapped(object sender, EventArgs e)
        {
            this.ctr_LoadingIndicator.Show();

            try
            {
                // The tapped sender is expected to be a Grid bound to a Ticket. Anything else
                // returns early, and the finally block still hides the indicator.
                var _ticket = (sender as Grid)?.BindingContext as Ticket;
                if (_ticket == null)
                    return;

                var page = new TicketDetail.TicketDetailPage();

                // The detail page loads its data by ticket Id before it is pushed.
                await page.Init(_ticket.Id);

                await this.Navigation.PushAsync(page);
            }
            finally
            {
                this.ctr_LoadingIndicator.Hide();
            }
        }

        /// <summary>필터 버튼 눌렀을때</summary>
        private async void FilterButton_Tapped(object sender, EventArgs e)
        {
            // A null result leaves both the filters and the list as they were.
            var _result = await MainPageFilterPopup.Show(PageData.StartDate, PageData.EndDate, PageData.SelectArea);

            if (_result != null)
            {
                try
                {
                    this.ctr_LoadingIndicator.Show();

                    // Keeps the loading indicator on screen for at least 500 ms before the filters
                    // are applied.
                    await Task.Delay(500);

                    this.PageData.StartDate = _result.StartDate;
                    this.PageData.EndDate = _result.EndDate;
                    this.PageData.SelectArea = _result.SelectArea;

                    // Clearing resets the skip offset to 0, so GetItems starts over with the new
                    // dates and area. The current category is kept.
                    this.PageData.TicketItems.Clear();

                    await this.GetItems();
                }
                finally
                {
                    this.ctr_LoadingIndicator.Hide();
                }
            }
        }

        /// <summary>더보기 눌렀을때</summary>
        private async void GetMoreItems_Tapped(object sender, EventArgs e)
        {
            this.ctr_LoadingIndicator.Show();
            try
            {
                // No clearing here, so the request skips the tickets already shown and appends the
                // next batch.
                await this.GetItems();
            }
            finally
            {
                this.ctr_LoadingIndicator.Hide();
            }
        }

        /// <summary>구매내역</summary>
        private async void LeftMenu_Purchase_Tapped(object sender, EventArgs e)
        {
            this.HideLeftMenu();
            this.ctr_LoadingIndicator.Show();
            try
            {
                // Unlike the other menu entries, this page is pushed without an Init call first.
                await this.Navigation.PushAsync(new Purchase.PurchasePage());
            }
            finally
            {
                this.ctr_LoadingIndicator.Hide();
            }
        }

        #endregion
    }
}
