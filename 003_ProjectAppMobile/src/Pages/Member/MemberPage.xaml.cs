/*
 * Shows and edits the profile of the member identified by Settings.ApiKey. Init loads the member
 * record into the bindable PageData that the page binds to, then fetches the join point amount for
 * the join popup. Submit_Tapped decides whether to show that popup or send the update at once. The
 * popup's Skip leads to Submit, and its Confirm switches to the second menu tab. Submit posts
 * phone, area, birth date and notification flags, updates the app-wide point total and push
 * setting, then pops the page.
 */
namespace Project.App.Mobile.Pages.Member
{
    using System;
    using System.Threading.Tasks;
    using Project.App.Mobile.Extensions;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public partial class MemberPage : BasePage
    {
        /// <summary>
        /// 페이지 데이터
        /// </summary>
        public static BindableProperty PageDataProperty = BindableProperty.Create(nameof(PageData), typeof(MemberPageData), typeof(MemberPage));

        /// <summary>
        /// 페이지 데이터
        /// </summary>
        public MemberPageData PageData
        {
            get => (MemberPageData)GetValue(PageDataProperty);
            set => SetValue(PageDataProperty, value);
        }

        /// <summary>
        /// MemberPage
        /// </summary>
        public MemberPage()
        {
            // 데이터 설정
            BindingContext = PageData = new MemberPageData();

            // 컨트롤 초기화
            InitializeComponent();
        }

        /// <summary>
        /// 화면 초기화
        /// </summary>
        public async Task Init()
        {
            // 회원 정보 조회
            using (Handlers.ServerHandler server = new Handlers.ServerHandler())
            {
                // 회원 정보 조회
                var result = await server.GetAsync<ResultGetMember>("/api/Member/GetMember", new
                {
                    Key = Settings.ApiKey,
                });

                // 실패 시
                if (!result.Status)
                {
                    // 안내 메시지
                    App.DeviceHandler.Toast(result.Message);
                }
                else
                {
                    // 회원 정보를 표시
                    PageData.Nickname = result.Member.Nickname;
                    // These fields are filled only when the lookup succeeds. Nickname, Email and
                    // Gender are shown, but Submit does not send them back.
                    PageData.Email = result.Member.Email;
                    PageData.Gender = result.Member.Gender;
                    PageData.Area = result.Member.Area;
                    PageData.Phone = result.Member.Phone;
                    // A null BirthDay leaves all three picker values null, and Submit then sends a
                    // null birthday. For 1990-03-07 the strings become "1990", "03" and "07",
                    // zero-padded to fixed widths.
                    PageData.Year = result.Member.BirthDay?.Year.ToString("0000");
                    PageData.Month = result.Member.BirthDay?.Month.ToString("00");
                    PageData.Day = result.Member.BirthDay?.Day.ToString("00");
                    PageData.IsReceiveEmail = result.Member.IsReceiveEmail;
                    PageData.IsReceivePush = result.Member.IsReceivePush;
                    // Submit_Tapped reads this flag to decide whether to offer the join popup.
                    PageData.IsReceivedJoinPoint = result.Member.IsReceivedJoinPoint;
                }
            }

            // The join point request runs in a thread-pool task whose value is awaited. A failed
            // request toasts its message and yields 0, so the popup is given 0 points.
            var point = await System.Threading.Tasks.Task.Run(async () =>
            {
                // 가입 포인트 조회
                using (Handlers.ServerHandler server = new Handlers.ServerHandler())
                {
                    var result = await server.GetAsync<ResultGetJoinPoint>("/api/Setting/GetJoinPoint", null);
                    if (!result.Status)
                    {
                        // 안내 메시지
                        App.DeviceHandler.Toast(result.Message);
                        return 0;
                    }

                    // 가입 포인트를 표시
                    return result.Point;
                }
            });

            // This is set even when the member lookup above failed, because the two requests do
            // not depend on each other.
            ctr_joinPopupView.Point = point;
        }

        /// <summary>
        /// 수정하기
        /// </summary>
        private async Task Submit()
        {
            // The indicator is hidden in the finally block, so every exit clears it. That includes
            // the early returns for an invalid date or a failed update, and any exception.
            ctr_Indicator.Show();

            try
            {
                // 서버 연결
                using (Handlers.ServerHandler server = new Handlers.ServerHandler())
                {
                    // 생년월일
                    DateTime? birthday = null;
                    // A birth date is sent only when all three pickers have a value; otherwise
                    // Birthday goes as null. The day picker offers 01-31 for every month, so a
                    // choice like 02/30 is toasted and nothing is sent.
                    if (PageData.Year != null && PageData.Month != null && PageData.Day != null)
                    {
                        // For example, Year 2023, Month 02 and Day 30 give 30 > 28, so the toast
                        // shows and no request is posted. For 2024 the limit is 29.
                        if (int.Parse(PageData.Day) > DateTime.DaysInMonth(int.Parse(PageData.Year), int.Parse(PageData.Month)))
                        {
                            App.DeviceHandler.Toast("생년월일을 확인해 주세요.");
                            return;
                        }
                        birthday = new DateTime(int.Parse(PageData.Year), int.Parse(PageData.Month), int.Parse(PageData.Day));
                    }

                    // 수정하기
                    var result = await server.PostAsync<ResultMemberUpdate>("/api/Member/MemberUpdate", new
                    {
                        Key = Settings.ApiKey,
                        Phone = PageData.Phone,
                        Area = PageData.Area,
                        Birthday = birthday,
                        IsReceiveEmail = PageData.IsReceiveEmail,
                        IsReceivePush = PageData.IsReceivePush,
                    });

                    // 수정에 실패한 경우...
                    if (!result.Status)
                    {
                        // 안내 메시지
                        App.DeviceHandler.Toast(result.Message);
                        // On failure the page stays open and PageData keeps the entered values, so
                        // the user can try again.
                        return;
                    }

                    // 가입 포인트를 받은 경우...
                    if (result.IsReceivedJoinPoint)
                    {
                        // 가입 포인트 적용
                        App.AppData.MemberPoint += result.JoinPoint;

                        // 안내 메시지
                        App.DeviceHandler.Toast($"{result.JoinPoint:#,##0}물고기가 적립되었습니다.");
                    }
                    else
                    {
                        // 안내 메시지
                        App.DeviceHandler.Toast("적용되었습니다.");
                    }

                    // 푸시 설정을 받을 지 적용
                    App.AppData.IsReceivePush = PageData.IsReceivePush;

                    // 뒤로가기
                    await Navigation.PopAsync();
                }
            }
            finally
            {
                ctr_Indicator.Hide();
            }
        }

        private void BackButton_Clicked(object sender, EventArgs e)
        {
            // This leaves without calling Submit, so edits made on the page are not sent.
            Navigation.PopAsync();
        }

        private void HomeButton_Clicked(object sender, EventArgs e)
        {
            // This returns to the root page, also without sending edits.
            Navigation.PopToRootAsync();
        }

        private void Menu1_Tapped(object sender, EventArgs e)
        {
            // MenuIndex selects the visible tab. 0 is the first menu, and 1 is the additional-info
            // tab that JoinPopupView_Confirm also opens.
            PageData.MenuIndex = 0;
        }

        private void Menu2_Tapped(object sender, EventArgs e)
        {
            PageData.MenuIndex = 1;
        }

        private async void JoinPopupView_Skip(object sender, EventArgs e)
        {
            // Skipping the popup still saves whatever has been filled in, through the same Submit
            // path as the submit button.
            await Submit();
        }

        private void JoinPopupView_Confirm(object sender, EventArgs e)
        {
            // 부가정보 페이지로 이동
            PageData.MenuIndex = 1;
        }

        /// <summary>
        /// The popup is offered only when the join point has not been received, phone and area are
        /// both blank, and at least one birth date part is blank. In every other case the update is
        /// sent at once. For example, empty phone and area with a full birth date skip the popup
        /// and submit.
        /// </summary>
        private async void Submit_Tapped(object sender, EventArgs e)
        {
            // 가입 포인트를 받지 않고 부가정보가 비어있으면
            if (PageData.IsReceivedJoinPoint == false && string.IsNullOrWhiteSpace(PageData.Phone) && string.IsNullOrWhiteSpace(PageData.Area))
            {
                // 생년월일 정보가 비어있으면
                if (string.IsNullOrWhiteSpace(PageData.Year) || string.IsNullOrWhiteSpace(PageData.Month) || string.IsNullOrWhiteSpace(PageData.Day))
                {
                    // 가입 포인트 팝업 표시
                    ctr_joinPopupView.Show();
                    return;
                }
            }

            // 수정하기
            await Submit();
        }
    }
}
