/*
 * Shows one notice as a popup. The constructor installs a NoticeDetailPageData binding context,
 * Init copies a notice's title, content, keyword and link into it, and the link button opens the
 * stored link in the system browser with toolbar and controls tinted to match the app.
 */
using Rg.Plugins.Popup.Extensions;
using Xamarin.Essentials;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Project.App.Mobile.Pages.NoticeDetail
{
    public partial class NoticeDetailPage : PopupPage
    {
        public NoticeDetailPage()
        {
            // The binding context is set before InitializeComponent so the XAML bindings find this
            // object as soon as they are created.
            BindingContext = new NoticeDetailPageData();
            InitializeComponent();
        }

        public void Init(Models.Notice data)
        {
            var bindingContext = (BindingContext as NoticeDetailPageData);
            bindingContext.Title = data.Title;
            bindingContext.Content = data.Content;
            bindingContext.Keyword = data.Keyword;
            bindingContext.Link = data.Link;
        }

        /// <summary>
        /// Popping the popup and returning true replaces the platform's default back handling, so
        /// the back button only closes this popup.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            this.Navigation.PopPopupAsync();

            return true;
        }

        private async void LinkButton_Clicked(object sender, System.EventArgs e)
        {
            var url = (BindingContext as NoticeDetailPageData).Link;
            var options = new BrowserLaunchOptions
            {
                LaunchMode = BrowserLaunchMode.SystemPreferred,
                TitleMode = BrowserTitleMode.Show,
                PreferredControlColor = Color.FromHex("#0698ff"),
                PreferredToolbarColor = Color.FromHex("#0698ff")
            };

            await Browser.OpenAsync(url, options);
        }
    }
}
