using Project.App.Mobile.Handlers;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Project.App.Mobile.Pages.QNA
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QnaViewPage : BasePage, Xamarin.Forms.IReloadable
    {
        private bool iif_Inited = false;

        /// <summary>
        /// The fields are copied once into PageData, so later changes to the passed item are not
        /// reflected on this page.
        /// </summary>
        public QnaViewPage(Project.Share.DefaultVO m)
        {
            InitializeComponent();
            PageData.IDX = m.IDX;
            PageData.Title = m.Title;
            PageData.Content = m.Content;
            PageData.Status = m.Status;
            // The date is formatted once into a fixed string, for example 2021-03-05 14:07:09,
            // using 24-hour time.
            PageData.CreateDate = m.CreateDate.ToString("yyyy-MM-dd HH:mm:ss");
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
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Only sets the flag; unlike the list page, nothing is loaded here because all data
            // arrives through the constructor.
            if (iif_Inited == false)
            {
                iif_Inited = true;
            }
        }
    }
}
