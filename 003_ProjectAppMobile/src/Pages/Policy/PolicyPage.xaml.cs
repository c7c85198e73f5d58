/*
 * Shows either the terms or the privacy policy, fetched from the server. The constructor stores
 * the type, sets a PolicyPageData binding context with the title and home-button flag, and starts
 * the matching request without awaiting it. When the reply arrives, its text goes into the context
 * so bound views update; on failure the server message is shown as a toast. Init runs before
 * InitializeComponent, so the context already exists when the XAML loads.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Project.App.Mobile.Handlers;
using Project.App.Mobile.Types;
using Project.Share;

namespace Project.App.Mobile.Pages.Policy
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PolicyPage : BasePage
    {
        public PolicyTypes Type { get; }

        /// <summary>
        /// The one-argument form passes false, so the home button is hidden.
        /// </summary>
        public PolicyPage(PolicyTypes type) : this(type, false)
        {
        }

        public PolicyPage(PolicyTypes type, bool isShowHomeButton)
        {
            Type = type;
            Init(type, isShowHomeButton);
            InitializeComponent();
        }

        private void Init(PolicyTypes type, bool isShowHomeButton)
        {
            // Any type other than Terms gets the privacy title here and the privacy request below.
            BindingContext = new PolicyPageData() { Title = type == PolicyTypes.Terms ? "이용 약관" : "개인정보 처리방침", IsShowHomeButton = isShowHomeButton };

            if(type == PolicyTypes.Terms)
            {
                // Neither fetch is awaited, so the page appears first and its content fills in
                // later.
                GetTerms();
            }
            else
            {
                GetPrivacy();
            }
        }

        private async void GetTerms()
        {
            PolicyPageData context = BindingContext as PolicyPageData;

            // The handler is disposed only after the reply has been handled.
            using (ServerHandler server = new ServerHandler())
            {
                ResultPolicy result = await server.GetAsync<ResultPolicy>("/api/Policy/Terms");

                // When Status is false, Content keeps its earlier value.
                if (result.Status)
                {
                    context.Content = result.Content;
                }
                else
                {
                    //실패
                    App.DeviceHandler.Toast(result.Message);
                }
            }
        }

        private async void GetPrivacy()
        {
            PolicyPageData context = BindingContext as PolicyPageData;

            using (ServerHandler server = new ServerHandler())
            {
                ResultPolicy result = await server.GetAsync<ResultPolicy>("/api/Policy/Privacy");

                if (result.Status)
                {
                    context.Content = result.Content;
                }
                else
                {
                    //실패
                    App.DeviceHandler.Toast(result.Message);
                }
            }
        }

        private void BackButton_Clicked(object sender, EventArgs e)
        {
            // Closes this page by popping it off the navigation stack.
            Navigation.PopAsync();
        }
    }
}
