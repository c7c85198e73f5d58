/*
 * A page that registers a partnership inquiry from the email, title and content held in PageData.
 * Submitting checks that none of the three is blank, then posts them with the API key to the
 * server. On success it shows a confirmation toast and closes the page; any failure is shown as a
 * toast and the page stays open. OnLoaded runs Init only while PageData is not yet marked as
 * initialized.
 */
using Project.App.Mobile.Handlers;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Project.App.Mobile.Pages.PartnerQna
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PartnerQnaCreatePage : BasePage
    {
        public PartnerQnaCreatePage()
        {
            InitializeComponent();
        }
        public bool Init()
        {
            try
            {

                // Init only sets this flag, so OnLoaded calls Init on the first load and skips it
                // on later loads.
                PageData.IsInit = true;
                return true;
            }
            catch (Exception e)
            {
                App.DeviceHandler.Toast(e.Message);
                return false;
            }
        }
        public void OnLoaded()
        {
            if (!PageData.IsInit)
                this.Init();
        }


        #region Utils
        /// <summary>
        /// 제휴 문의를 등록합니다.
        /// </summary>
        async Task<bool> CreatePartnerQna()
        {
            try
            {
                // The checks throw so the single catch shows the message as a toast and returns
                // false. They run in the order email, title, content, so only the first blank
                // field is reported.
                if (string.IsNullOrWhiteSpace(PageData.Email))
                    throw new Exception("이메일을 입력하세요");

                if (string.IsNullOrWhiteSpace(PageData.Title))
                    throw new Exception("제목을 입력하세요");

                if (string.IsNullOrWhiteSpace(PageData.Content))
                    throw new Exception("내용을 입력하세요");

                // The using block disposes the ServerHandler after the request, whether the
                // request succeeds or throws.
                using (ServerHandler server = new ServerHandler())
                {
                    var result = await server.PostAsync<ResultCreatePartnerQna>("/api/PartnerQna/CreatePartnerQna", new
                    {
                        ApiKey = Settings.ApiKey,
                        PageData.Email,
                        PageData.Title,
                        PageData.Content,
                    });

                    // A response with Status false becomes an exception carrying the server's
                    // message, which reaches the same toast.
                    if (result.Status == false)
                        throw new Exception(result.Message);
                }
                return true;
            }
            catch(Exception e)
            {
                App.DeviceHandler.Toast(e.Message);
                return false;
            }
        }
        #endregion Utils

        #region Event
        /// <summary>
        /// 이전 버튼 클릭
        /// </summary>
        void BackButton_Clicked(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }
        /// <summary>
        /// 홈버튼 클릭
        /// </summary>
        void HomeButton_Clicked(object sender, EventArgs e)
        {
            Navigation.PopToRootAsync();
        }
        /// <summary>
        /// 문의하기 버튼 클릭
        /// </summary>
        async void Submit_Tapped(object sender, EventArgs e)
        {
            try
            {
                this.ctr_LoadingIndicator.Show();
                // The one-millisecond await yields to the UI so the indicator can appear before
                // the request starts.
                await Task.Delay(1);

                // 제휴 문의를 등록합니다.
                if (await CreatePartnerQna())
                {
                    App.DeviceHandler.Toast($"제휴 문의가 등록되었습니다.");
                    // The page is closed only when CreatePartnerQna returns true; on false it has
                    // already shown the reason.
                    await this.Navigation.PopAsync();
                }
            }
            finally
            {
                // The indicator is hidden here whether the request succeeds, fails or the
                // navigation throws.
                this.ctr_LoadingIndicator.Hide();
            }
        }
        #endregion Event
    }
}
