/*
 * Shows a paged list of notices loaded from the server in batches, each appended to the page data
 * that the XAML binds to. Init loads the first batch. Tapping the footer hides it, shows a loading
 * indicator and fetches the next batch. Tapping a notice opens it in a popup detail page, and the
 * back and home buttons pop navigation.
 */
using Newtonsoft.Json;
using Project.App.Mobile.Handlers;
using Project.App.Mobile.Models;
using Project.App.Mobile.Pages.NoticeDetail;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Project.App.Mobile.Pages.NoticeList
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NoticeListPage : BasePage
    {
        public static readonly BindableProperty PageDataProperty = BindableProperty.Create(nameof(PageData), typeof(NoticeListPageData), typeof(NoticeListPage));

        public NoticeListPageData PageData
        {
            get { return (NoticeListPageData)GetValue(PageDataProperty); }
            set { SetValue(PageDataProperty, value); }
        }

        public NoticeListPage()
        {
            // The same data object becomes the binding context before the XAML loads, so its
            // bindings resolve against it.
            BindingContext = PageData = new NoticeListPageData();
            InitializeComponent();
        }

        private void BackButton_Clicked(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void HomeButton_Clicked(object sender, EventArgs e)
        {
            Navigation.PopToRootAsync();
        }

        public Task Init()
        {
            return GetNotices();
        }

        #region Server Request

        public async Task GetNotices()
        {
            using (ServerHandler server = new ServerHandler())
            {
                // The number of notices already shown is the server offset; after two full
                // batches, index is 40.
                int index = PageData.Notices.Count;

                var result = await server.GetAsync<ResultGetNotices>("/api/Notice/GetNotices", new { index });
                if (result.Status)
                {
                    foreach (var notice in result.Notices)
                    {
                        PageData.Notices.Add(notice);
                    }
                    // Only a full batch of 20 keeps the footer; 13 returned hides it for good.
                    PageData.HasMoreItems = result.Notices.Length == 20;
                }
                else
                {
                    // A failed later batch shows the footer again, so it can be tapped to retry.
                    PageData.HasMoreItems = index > 0;
                    App.DeviceHandler.Toast(result.Message);
                }
            }
        }

        #endregion

        #region Event Handler

        private void ViewCell_Appearing(object sender, EventArgs e)
        {
            // On Android each cell is forced to recompute its size as it appears.
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                (sender as ViewCell)?.ForceUpdateSize();
            }
        }

        private void NoticeItem_Tapped(object sender, ItemTappedEventArgs e)
        {
            var item = e.Item as Notice;
            // The item's show-content flag flips before the detail popup gets the item.
            item.IsShowContent = !item.IsShowContent;

            NoticeDetailPage noticeDetailPage = new NoticeDetailPage();
            noticeDetailPage.Init(item);
            Navigation.PushPopupAsync(noticeDetailPage);
        }

        private async void GetMoreItems_Tapped(object sender, EventArgs e)
        {
            // Hiding the footer first stops a second tap from starting an overlapping request.
            PageData.HasMoreItems = false;
            ctr_LoadingIndicator.Show();
            await GetNotices();
            ctr_LoadingIndicator.Hide();
        }

        #endregion

    }
}
