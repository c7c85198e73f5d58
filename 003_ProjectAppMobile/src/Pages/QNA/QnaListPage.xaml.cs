/*
 * Shows the user's list of questions. On the first appearance, OnRefresh shows the list view's
 * refresh spinner while ListsAsync replaces PageData.Lists with what the server returns for the
 * stored API key. Tapping a row opens QnaViewPage for that entry, and the add button pushes
 * QnaCreatePage. Load failures are shown as a toast and are never thrown to the caller.
 */
using Project.App.Mobile.Extensions;
using Project.App.Mobile.Handlers;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using DefaultResult = Project.Share.DefaultResult;

namespace Project.App.Mobile.Pages.QNA
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QnaListPage : BasePage, Xamarin.Forms.IReloadable
    {
        /// <summary>
        /// This is set on the first OnAppearing so the automatic load runs once per page instance.
        /// Coming back from a pushed page does not reload, so a newly created question shows only
        /// after a manual refresh.
        /// </summary>
        private bool iif_Inited = false;

        public QnaListPage()
        {
            InitializeComponent();
        }

        public bool Init()
        {
            try
            {
                PageData.IsInit = true;
                return true;
            }
            catch { return false; }
        }
        public void OnLoaded()
        {
            //컨트롤러 초기화
            if (PageData.IsInit == false) Init();
        }
        private async Task ListsAsync()
        {
            try
            {
                // The list is cleared before the request, so a failed load leaves it empty instead
                // of keeping the old rows.
                PageData.Lists.Clear();
                using (var server = new ServerHandler())
                {
                    var param = new { ApiKey = Settings.ApiKey };
                    var response = await server.GetAsync<ResultGetQnaList>("/api/Qna/GetQnaList", param);
                    if(response.Status == true)
                    {
                        foreach (var item in response.Qnalists)
                        {
                            PageData.Lists.Add(item);
                        }                        
                    }
                    else
                    {
                        // The server's message is dropped here, and the user sees this fixed text
                        // through the catch below.
                        throw new Exception("오류가 발생했습니다.");
                    }
                }
            }
            catch (Exception ex)
            {
                App.DeviceHandler.Toast(ex.Message);
            }
        }
        #region [+] Event : OnBackButton_Clicked 이전 버튼을 클릭했을 때 작동하는 메서드입니다.
        /// <summary>
        /// 이전 버튼을 클릭했을 때 작동하는 메서드입니다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnBackButton_Clicked(Object sender, EventArgs e) => Navigation.PopAsync(); //상단네비게이션 이전 버튼을 클릭했을 때
        #endregion

        #region [+] Event : OnHomeButton_Clicked 홈 버튼을 클릭했을 때 작동하는 메서드입니다.
        /// <summary>
        /// 홈 버튼을 클릭했을 때 작동하는 메서드입니다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnAddButton_Clicked(object sender, EventArgs e) => Navigation.PushAsync(new QnaCreatePage());
        void OnHomeButton_Clicked(Object sender, EventArgs e) => Navigation.PopToRootAsync(); //상단네비게이션 홈 버튼를 클릭했을 때
        #endregion

        #region [+] Event : On_Sending 문의내역 목록을 불러올 때 작동하는 메서드입니다.
        /// <summary>
        /// 문의내역 목록을 불러올 때 작동하는 메서드입니다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        async void On_Sending(object sender, EventArgs e)
        {
            // ListsAsync runs on a thread-pool task after a 10 ms wait. OnRefresh, by contrast,
            // awaits it directly and manages the spinner.
            await Task.Run(async () =>
            {
                await Task.Delay(10);
                await ListsAsync();
            });
        }
        #endregion


        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (iif_Inited == false)
            {
                iif_Inited = true;
                // Passing null for the sender and args works because OnRefresh uses neither.
                OnRefresh(null, null);
            }
        }

        public async void OnRefresh(object sender, EventArgs e)
        {
            ctr_ListView.IsRefreshing = true;
            await Task.Delay(10);
            // ListsAsync catches its own exceptions, so the spinner is turned off below after a
            // failed load as well.
            await ListsAsync();
            
            ctr_ListView.IsRefreshing = false;
        }

        private async void ctr_ListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The entry is looked up by the tapped index, so this relies on the list view rows
            // being in the same order as PageData.Lists.
            await Navigation.PushAsync(new QnaViewPage((PageData.Lists.ElementAt(e.ItemIndex))));
            
            // This runs once the push has completed and clears the selection so the tapped row
            // does not stay highlighted.
            ctr_ListView.SelectedItem = null;
        }
    }
}
