/*
 * Collects a question from the user and sends it. Submit_Tapped checks the email, title and
 * content fields, then shows a loading indicator and calls CreateQna. CreateQna posts those fields
 * with the stored API key and, on success, toasts and pops this page. Failures from either step
 * are shown as a toast and never passed on to the caller.
 */
using Project.App.Mobile.Handlers;
using Project.App.Mobile.Models;
using Project.Share;
using System;
using System.Threading.Tasks;
using ForShare = Project.Share;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Project.App.Mobile.Pages.QNA
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QnaCreatePage : BasePage, Xamarin.Forms.IReloadable
    {
        public QnaCreatePage()
        {
            InitializeComponent();
        }

        public bool Init()
        {
            PageData.IsInit = true;
            return true;
        }

        private async Task<bool> GetQnaCategories()
        {
            using (var server = new ServerHandler())
            {
                var res = await server.GetAsync<ResultGetQnaCategories>("/api/Qna/GetQnaCategories", null);
                if (res.Status)
                {
                    // Items are appended without clearing first, so a second call adds each
                    // category to PageData.Categories again.
                    foreach (var r in res.Categories)
                    {
                        PageData.Categories.Add(r);
                    }
                    return true;
                }
                else
                {
                    App.DeviceHandler.Toast(res.Message);
                    return false;
                }
            }
        }

        private async Task<bool> CreateQna()
        {
            try
            {
                using (var server = new ServerHandler())
                {
                    var param = new { ApiKey = Settings.ApiKey, Type = "일반", Content = PageData.Content, Email = PageData.Email, Title = PageData.Title };
                    var res = await server.PostAsync<Project.Share.DefaultResult>("/api/Qna/CreateQna", param);

                    if (res.Status)
                    {
                        App.DeviceHandler.Toast("문의 내용이 등록되었습니다.");
                        // The page closes only after the server confirms, so a failed post leaves
                        // the typed text in place for another try.
                        await Navigation.PopAsync();
                    }
                    else
                    {
                        // The exception is thrown only to reach the catch below, so a server
                        // refusal and a transport exception both end as a toast and a false
                        // result.
                        throw new Exception(res.Message);
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                App.DeviceHandler.Toast(ex.Message);
                return false;
            }
        }

        public void OnLoaded()
        {
            //컨트롤러 초기화
            if (PageData.IsInit == false) Init();
        }

        #region [+] Event : OnBackButton_Clicked 이전 버튼을 클릭했을 때 작동하는 메서드입니다.
        /// <summary>
        /// 이전 버튼을 클릭했을 때 작동하는 메서드입니다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void BackButton_Clicked(Object sender, EventArgs e) => Navigation.PopAsync(); //상단네비게이션 이전 버튼을 클릭했을 때
        #endregion

        #region [+] Event : OnHomeButton_Clicked 홈 버튼을 클릭했을 때 작동하는 메서드입니다.
        /// <summary>
        /// 홈 버튼을 클릭했을 때 작동하는 메서드입니다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void HomeButton_Clicked(Object sender, EventArgs e) => Navigation.PopToRootAsync(); //상단네비게이션 홈 버튼를 클릭했을 때
        #endregion

        private async void Submit_Tapped(object sender, EventArgs e)
        {
            try
            {
                // Fields are checked in the order email, title, content. The first blank or
                // whitespace-only field throws, the catch toasts it, and no request is sent.
                if (string.IsNullOrWhiteSpace(PageData.Email) == true) throw new Exception("이메일을 입력하세요");
                if (string.IsNullOrWhiteSpace(PageData.Title) == true) throw new Exception("제목을 입력하세요");
                if (string.IsNullOrWhiteSpace(PageData.Content) == true) throw new Exception("내용을 입력하세요");
                ctr_LoadingIndicator.Show();
                // This yields once so the indicator can draw before the network call starts.
                await Task.Delay(1);

                // The bool result is ignored because CreateQna toasts its own errors. This catch
                // therefore mostly handles the validation exceptions.
                await CreateQna();
            }
            catch (Exception ex)
            {
                App.DeviceHandler.Toast(ex.Message);
            }
            finally
            {
                // Hide runs on every path, including validation failures where Show was never
                // called.
                ctr_LoadingIndicator.Hide();
            }
        }
    }
}
