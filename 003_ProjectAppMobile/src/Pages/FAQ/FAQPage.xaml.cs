/*
 * Shows a paged list of FAQ entries fetched from the server and routes taps to a detail popup, the
 * Q&A pages and a policy page. OnLoaded calls Init once, which flags the page as initialized and
 * fetches the first batch. Each later fetch sends the current item count as the offset, so new
 * items are appended to the list rather than replacing it. Handlers that await work show the
 * loading indicator around it.
 */
using Newtonsoft.Json;
using Project.App.Mobile.Handlers;
using Project.App.Mobile.Models;
using Project.App.Mobile.Pages.FAQ;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Project.App.Mobile.Pages.FAQ
{
    public partial class FAQPage : BasePage
    {
        #region Constructors

        public FAQPage()
        {
            // PageData is created before InitializeComponent, so it already exists when the XAML
            // components are built.
            PageData = new FAQPageData();
            InitializeComponent();
        }

        public Task<bool> Init()
        {
            // The flag is set before the request finishes, so another OnLoaded during the fetch
            // does not start a second one. It stays true even if the fetch fails.
            PageData.IsInit = true;

            return GetFaqs();
        }

        private async Task<bool> GetFaqs()
        {
            using (ServerHandler server = new ServerHandler())
            {
                // The offset is the number of FAQs already held. For example, with 20 loaded, the
                // next request asks for items from offset 20.
                var res = await server.GetAsync<ResultGetFAQList>("/api/FAQ/GetFAQList", new
                {
                    Offset = PageData.Faqs.Count
                });

                if (res.Status)
                {
                    PageData.HasMoreItems = res.HasMoreItems;

                    // A null list counts as empty, so a successful reply with no items still
                    // updates HasMoreItems and returns true.
                    foreach (Models.Faq faq in res.Faqs ?? new Models.Faq[0])
                    {
                        PageData.Faqs.Add(faq);
                    }
                    return true;
                }
                else
                {
                    // On failure the server's message is shown as a toast, and the list and
                    // HasMoreItems are left unchanged.
                    App.DeviceHandler.Toast(res.Message);
                }

                return false;
            }
        }

        #endregion //Constructors

        #region Page Lifecycle

        public void OnLoaded()
        {
            if (!PageData.IsInit)
            {
                // The returned task is not awaited, so OnLoaded returns before the items arrive.
                Init();
            }
        }

        #endregion //Page Lifecycle

        #region Events

        private void BackButton_Clicked(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void HomeButton_Clicked(object sender, EventArgs e)
        {
            Navigation.PopToRootAsync();
        }

        private void FaqItem_Appearing(object sender, EventArgs e)
        {
            var viewCell = sender as ViewCell;

            // Cell resizing happens only on Android.
            if (Xamarin.Essentials.DeviceInfo.Platform == Xamarin.Essentials.DevicePlatform.Android)
            {
                viewCell?.ForceUpdateSize();
            }
        }

        private async void FaqItem_Tapped(object sender, EventArgs e)
        {
            var viewCell = sender as ViewCell;
            Faq faq = viewCell?.BindingContext as Faq;

            FAQDetailPage faqDetailPage = new FAQDetailPage();

            // The popup opens only when the detail page accepts the tapped item.
            if (faqDetailPage.Init(faq))
            {
                await Navigation.PushPopupAsync(faqDetailPage);
            }
        }

        private async void GetMoreFaqs_Tapped(object sender, EventArgs e)
        {
            try
            {
                ctr_LoadingIndicator.Show();
                // The one-millisecond delay yields control once before the request starts.
                await Task.Delay(1);

                await GetFaqs();
            }
            finally
            {
                // The indicator is hidden even if the fetch throws.
                ctr_LoadingIndicator.Hide();
            }
        }

        private async void Qna_Tapped(object sender, EventArgs e)
        {
            try
            {
                ctr_LoadingIndicator.Show();
                await Task.Delay(1);

                var page = new Pages.QNA.QnaCreatePage();

                if (page.Init())
                {
                    await Navigation.PushAsync(page);
                }
            }
            finally
            {
                ctr_LoadingIndicator.Hide();
            }
        }

        private async void QnaList_Tapped(object sender, EventArgs e)
        {
            try
            {
                ctr_LoadingIndicator.Show();
                await Task.Delay(1);

                var page = new Pages.QNA.QnaListPage();

                if (page.Init())
                {
                    await Navigation.PushAsync(page);
                }
            }
            finally
            {
                ctr_LoadingIndicator.Hide();
            }
        }

        private void Policy_Tapped(object sender, EventArgs e)
        {
            var page = new Policy.PolicyInfoPage();
            Navigation.PushAsync(page);
        }

        #endregion //Events
    }
}
