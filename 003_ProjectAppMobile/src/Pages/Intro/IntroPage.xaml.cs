/*
 * Startup page that decides whether to open the main page or offer login choices. After a
 * one-second delay it checks any stored API key with the server. A valid key replaces the whole
 * navigation stack with the main page; otherwise the OAuth session is logged out and the login
 * buttons are shown. Every OAuth login path ends in InvokeOAuthLoginSuccess, which asks the server
 * for the API key tied to that account and then opens either the main page or the join page.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Project.App.Mobile.Handlers;
using Project.App.Mobile.Handlers.Models;
using Project.App.Mobile.Interfaces;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Project.App.Mobile.Pages.Intro
{
    public partial class IntroPage : BasePage
    {
        public IntroPage() {
            InitializeComponent();

            // The returned task is not awaited, so the constructor finishes while the key check
            // runs in the background.
            InitializeData();
        }

        private async Task InitializeData() {

            await Task.Delay(1 * 1000);

            string apiKey = Settings.ApiKey;
            if(string.IsNullOrWhiteSpace(apiKey) == false) {

                var result = default(ResultCheckApiKey);
                using(var server = new ServerHandler()) {

                    result = await server.GetAsync<ResultCheckApiKey>("/api/Member/CheckApiKey", new {
                        id = apiKey
                    });
                }

                // A successful call that reports no key shows no toast and falls through to logout
                // and the login panel, as does an empty stored key.
                if(result.Status && result.HasApikey) {

                    await ShowMainPage();

                    return;

                } else if(!result.Status) {

                    App.DeviceHandler.Toast(result.Message);
                }
            }

            App.DeviceHandler.OAuthLogout();

            ShowLoginPanel();
        }

        private void ShowLoginPanel() {

            // This can be reached after awaits in InitializeData, so when it is off the UI thread
            // it re-posts itself there and returns.
            if(!MainThread.IsMainThread) {

                MainThread.BeginInvokeOnMainThread(ShowLoginPanel);

                return;
            }

            ctr_indicator.IsVisible = false;
            ctr_buttons.IsVisible = true;
        }

        private async Task ShowJoinPage(IOAuthUserProfile profile = null) {

            var page = new Join.JoinPage();
            await page.Init(profile);
            await Navigation.PushAsync(page);
        }

        private async Task ShowMainPage() {

            // The stack is captured before the push, so removing those pages afterwards leaves
            // MainPage alone on the stack. Removing them before the push would empty the stack
            // first.
            var pages = Navigation.NavigationStack.ToArray();

            var page = new Main.MainPage();
            await page.Init();
            await Navigation.PushAsync(page);

            foreach(var p in pages) {

                Navigation.RemovePage(p);
            }
        }

        /// <summary>
        /// Because this is async void, callers cannot await it. The indicator is hidden after every
        /// branch, including after a navigation has finished.
        /// </summary>
        public async void InvokeOAuthLoginSuccess(IOAuthUserProfile profile) {

            ctr_LoadingIndicator.Show();

            using(var server = new ServerHandler()) {

                // Both type checks run independently. Any other profile type leaves oauthType
                // null.
                var oauthType = default(string);
                if(profile is Models.ObnenixUserProfile) {

                    oauthType = "obnenix";
                }
                if(profile is Models.FacebookUserProfile) {

                    oauthType = "facebook";
                }

                var result = await server.GetAsync<ResultGetApiKeyFromOAuthId>("/api/Member/GetApiKeyFromAccountId", new {
                    oauthType = oauthType,
                    oauthId = profile.Id
                });

                // A failed call only shows a toast. An empty key means no account matches, so the
                // join page receives the profile.
                if(!result.Status) {

                    App.DeviceHandler.Toast(result.Message);

                } else if(string.IsNullOrWhiteSpace(result.ApiKey) == false) {

                    Settings.ApiKey = result.ApiKey;

                    await ShowMainPage();

                } else {

                    await ShowJoinPage(profile);
                }
            }

            ctr_LoadingIndicator.Hide();
        }

        private async void EmailButton_Tapped(object sender, EventArgs e) {

            await ShowJoinPage();
        }

        private async void Obnenix_Tapped(object sender, EventArgs e) {

            var profile = await App.DeviceHandler.ObnenixLogin();
            if(profile != null) {

                InvokeOAuthLoginSuccess(profile);
            }
        }

        /// <summary>
        /// Exchanges the authorization code for a token, uses that token to fetch member info, and
        /// converts the numeric id to a string for the shared profile flow.
        /// </summary>
        private async void Obnenix_LoginSuccess(string authorizeCode) {

            using(var obnenix = new ObnenixHandler(authorizeCode)) {

                var tokenInfo = await obnenix.GetTokenInfoAsync();
                var memberInfo = await obnenix.GetMemberInfoAsync(tokenInfo.AccessToken);

                var profile = new Models.ObnenixUserProfile {
                    Email = memberInfo.Email,
                    Id = memberInfo.Id.ToString(),
                    Nickname = memberInfo.Nickname,
                    ProfileImagePath = memberInfo.ProfileImage,
                    ThumbnailImagePath = memberInfo.ThumbnailImage
                };

                InvokeOAuthLoginSuccess(profile);
            }
        }

        private void FaceBook_Tapped(object sender, EventArgs e) {

            App.DeviceHandler.FacebookLogin();
        }

        private void FacebookLoginButton_LoginComplete(Models.FacebookUserProfile profile) {

            InvokeOAuthLoginSuccess(profile);
        }

        private void ObnenixTalkLoginButton_LoginComplete(Models.ObnenixUserProfile profile) {

            InvokeOAuthLoginSuccess(profile);
        }
    }
}
