/*
 * Sends a tapped carousel advertisement to the system browser or to a ticket detail page. Links
 * starting with "http" open in a browser tinted with the app's primary color. Other links are
 * parsed as a ticket id.
 */
using Project.App.Mobile.Models;
using Project.App.Mobile.Pages.TicketDetail;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Project.App.Mobile.Pages.Main
{
    public partial class MainPage : BasePage
    {
        private async void OpenAdvertisement(Advertisement data)
        {
            // IndexOf returning 0 means the link starts with "http", so "https" links match too.
            if (data.Link.IndexOf("http") == 0)
            {
                await Browser.OpenAsync(data.Link, new BrowserLaunchOptions
                {
                    LaunchMode = BrowserLaunchMode.SystemPreferred,
                    TitleMode = BrowserTitleMode.Hide,
                    PreferredToolbarColor = (System.Drawing.Color)(Color)App.Instance.Resources["ColorPrimary"],
                    PreferredControlColor = (System.Drawing.Color)(Color)App.Instance.Resources["ColorPrimary"]
                });
                return;
            }

            ctr_LoadingIndicator.Show();
            var ticketDetailPage = new TicketDetailPage();
            // A non-numeric link navigates nowhere, but the indicator is still shown and then
            // hidden.
            if (int.TryParse(data.Link, out int ticketId))
            {
                // Init runs before PushAsync so the page already has the ticket's data when it
                // appears.
                await ticketDetailPage.Init(ticketId);
                await Navigation.PushAsync(ticketDetailPage);
            }
            ctr_LoadingIndicator.Hide();
        }

        private void CarouselAdvertisement_Tapped(Advertisement data)
        {
            OpenAdvertisement(data);
        }
    }
}
