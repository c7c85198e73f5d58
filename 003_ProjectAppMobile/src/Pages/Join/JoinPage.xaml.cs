/*
 * Drives sign-up: the page binds its controls to one JoinPageData instance, Init fills it from an
 * optional external profile and loads the sign-up point value into the popup, and Submit_Tapped
 * checks the terms before Submit posts the form. When phone, area and birth date are all left out,
 * the popup appears first, and its Skip or Confirm events either submit as is or move to the
 * second menu. A successful join stores the returned API key and replaces the navigation stack
 * with the main page.
 */
using Project.App.Mobile.Handlers;
using Project.App.Mobile.Interfaces;
using Project.App.Mobile.Models;
using Project.App.Mobile.Pages.Main;
using Project.App.Mobile.Pages.Policy;
using Project.App.Mobile.Types;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Project.App.Mobile.Pages.Join
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class JoinPage : BasePage
    {
        #region 바인딩
        /// <summary>
        /// Backed by a bindable property, so XAML bindings see the same instance the code mutates.
        /// </summary>
        public JoinPageData PageData
        {
            get => (JoinPageData)GetValue(PageDataProperty);
            set => SetValue(PageDataProperty, value);
        }
        #endregion 바인딩

        #region 속성
        /// <summary>
        /// 국가 핸드폰 번호를 가져오기 위한 키 값
        /// </summary>
        public string PhoneCodeKey { get; private set; }
        #endregion 속성

        #region 초기화
        public JoinPage()
        {
            // Setting BindingContext before InitializeComponent lets the XAML bindings resolve
            // against this instance as soon as they are created.
            BindingContext = PageData = new JoinPageData();
            InitializeComponent();
        }
        /// <summary>
        /// A null profile means a native account. A Obnenix or Facebook profile sets the account type
        /// and copies the profile's email, id, nickname and thumbnail.
        /// </summary>
        public async Task Init(IOAuthUserProfile profile = null)
        {
            if (profile == null)
            {
                PageData.AccountType = AccountTypes.TicketWings;
            }
            else
            {
                // A profile of any other type leaves AccountType at its current value, but its
                // fields are still copied below.
                if (profile is ObnenixUserProfile)
                {
                    PageData.AccountType = AccountTypes.Obnenix;
                }
                else if (profile is FacebookUserProfile)
                {
                    PageData.AccountType = AccountTypes.Facebook;
                }

                PageData.Email = profile.Email;
                PageData.AccountId = profile.Id;
                PageData.Nickname = profile.Nickname;
                PageData.Thumbnail = profile.Thumbnail;
            }

            // Builds 80 birth-year choices, newest first: in year Y the list runs from Y-10 (i =
            // 0) down to Y-89 (i = 79).
            for (int i = 0; i < 80; i++)
            {
                var year = (DateTime.Today.Year - (i + 10)).ToString();
                PageData.Years.Add(year);
            }

            // The request runs through Task.Run; a failed result shows the server message and
            // yields 0, so the popup always receives a number.
            var point = await Task.Run(async () =>
            {
                using (var server = new ServerHandler())
                {
                    var result = await server.GetAsync<ResultGetJoinPoint>("/api/Setting/GetJoinPoint");
                    if (result.Status)
                    {
                        return result.Point;
                    }
                    else
                    {
                        App.DeviceHandler.Toast(result.Message);
                    }
                }

                return 0;
            });
            ctr_joinPopupView.Point = point;
        }
        #endregion 초기화

        #region 함수
        /// <summary>
        /// The indicator is hidden in finally, so the early return on an invalid date and any
        /// thrown exception both clear it.
        /// </summary>
        private async Task Submit()
        {
            ctr_Indicator.Show();

            try
            {
                using (var server = new ServerHandler())
                {
                    // Stays null unless year, month and day are all set, so a partial date is sent
                    // as no birthday.
                    DateTime? birthday = null;
                    if (PageData.Year != null && PageData.Month != null && PageData.Day != null)
                    {
                        // This runs only when all three fields are set. int.Parse throws on
                        // non-numeric text; a date that does not exist, such as February 30, is
                        // toasted and nothing is sent.
                        if (int.Parse(PageData.Day) > DateTime.DaysInMonth(int.Parse(PageData.Year), int.Parse(PageData.Month)))
                        {
                            App.DeviceHandler.Toast("생년월일을 확인해 주세요.");
                            return;
                        }
                        birthday = new DateTime(int.Parse(PageData.Year), int.Parse(PageData.Month), int.Parse(PageData.Day));
                    }

                    // Anonymous-object members take their names from the PageData properties, so
                    // those names are the field names the server receives.
                    var result = await server.PostAsync<ResultMemberJoin>("/api/Member/MemberJoin", new
                    {
                        Platform = DeviceInfo.Platform.ToString(),
                        PageData.AccountId,
                        PageData.AccountType,
                        PageData.Nickname,
                        PageData.Email,
                        PageData.Password,
                        PageData.Gender,
                        PageData.Phone,
                        PageData.Area,
                        Birthday = birthday,
                        PageData.IsReceiveEmail,
                        PageData.IsReceivePush,
                        PageData.Thumbnail,
                        PageData.Recommender
                    });

                    // A join counts as successful only with both a true status and a non-blank API
                    // key; otherwise the server message is shown and the user stays on this page.
                    if (result.Status && string.IsNullOrWhiteSpace(result.ApiKey) == false)
                    {
                        Settings.ApiKey = result.ApiKey;

                        var mainPage = new MainPage();
                        await mainPage.Init();
                        await Navigation.PushAsync(mainPage);

                        // After MainPage is pushed, every other page is removed so back navigation
                        // cannot return to sign-up; ToArray snapshots the stack because RemovePage
                        // changes it during the loop.
                        foreach (var page in Navigation.NavigationStack.Where(x => (x is MainPage) == false).ToArray())
                        {
                            Navigation.RemovePage(page);
                        }
                    }
                    else
                    {
                        App.DeviceHandler.Toast(result.Message);
                    }
                }
            }
            finally
            {
                ctr_Indicator.Hide();
            }
        }
        #endregion 함수

        #region 이벤트
        private void Menu1_Tapped(object sender, EventArgs e)
        {
            PageData.MenuIndex = 0;
        }
        private void Menu2_Tapped(object sender, EventArgs e)
        {
            PageData.MenuIndex = 1;
        }
        private void Male_Tapped(object sender, EventArgs e)
        {
            PageData.Gender = GenderTypes.Male;
        }
        private void Female_Tapped(object sender, EventArgs e)
        {
            PageData.Gender = GenderTypes.Female;
        }
        private void IsCheckTerms_Tapped(object sender, EventArgs e)
        {
            // Toggles the flag on each tap; Submit_Tapped refuses to continue while it is false.
            PageData.IsCheckTerms = PageData.IsCheckTerms == false;
        }
        private void Terms_Tapped(object sender, EventArgs e)
        {
            Navigation.PushAsync(new PolicyPage(PolicyTypes.Terms));
        }
        private void Privacy_Tapped(object sender, EventArgs e)
        {
            Navigation.PushAsync(new PolicyPage(PolicyTypes.Privacy));
        }
        /// <summary>
        /// Skip submits the form with the optional fields left empty.
        /// </summary>
        private async void JoinPopupView_Skip(object sender, EventArgs e)
        {
            await Submit();
        }
        private void JoinPopupView_Confirm(object sender, EventArgs e)
        {
            // Confirm switches to menu index 1 instead of submitting, leaving the user to fill in
            // the missing details.
            PageData.MenuIndex = 1;
        }
        private async void Submit_Tapped(object sender, EventArgs e)
        {
            if (PageData.IsCheckTerms == false)
            {
                App.DeviceHandler.Toast("이용약관 및 개인정보 취급방침에 동의해야 합니다.");
                return;
            }

            // 휴대전화 번호(지역)와 생년월일이 모두 입력되지 않으면.
            if (string.IsNullOrWhiteSpace(PageData.Phone) && string.IsNullOrWhiteSpace(PageData.Area))
            {
                // The popup appears only when phone and area are both blank and at least one
                // birth-date part is blank; filling in either phone or area skips this check
                // entirely.
                if (string.IsNullOrWhiteSpace(PageData.Year) || string.IsNullOrWhiteSpace(PageData.Month) || string.IsNullOrWhiteSpace(PageData.Day))
                {
                    ctr_joinPopupView.Show();
                    return;
                }
            }

            await Submit();
        }
        #endregion 이벤트
    }
}
