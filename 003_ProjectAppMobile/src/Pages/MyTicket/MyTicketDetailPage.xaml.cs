/*
 * Shows the details of one of the user's tickets and lets the user return it. Init fetches the
 * ticket from the server and copies it into PageData. A timer handler counts ApplyTime down to
 * zero. Leaving through the back or home buttons raises PageClosed with the like flag and the
 * ticket id. Returning a ticket asks for confirmation, posts to the server, updates the member
 * point balance, raises OnReturnTicket and pops the page.
 */
using Newtonsoft.Json;
using Project.App.Mobile.Dialogs;
using Project.App.Mobile.Extensions;
using Project.App.Mobile.Handlers;
using Project.App.Mobile.Models;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Threading.Tasks;
using System.Timers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Project.App.Mobile.Pages.MyTicket
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MyTicketDetailPage : BasePage
	{
		private Timer Timer { get; set; }

		public event Action<bool, int> PageClosed;
		public event Action OnReturnTicket;

		public MyTicketDetailPage()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The request and the PageData writes run on a thread-pool task. When status is false,
		/// PageData keeps its previous values.
		/// </summary>
		public Task Init(int ticketId)
		{
			return Task.Run(async () =>
			{
				using (var server = new ServerHandler())
				{
					// The anonymous template fixes the expected JSON shape, and status stays false
					// when the response lacks it.
					var res = JsonConvert.DeserializeAnonymousType(await server.GetAsync("/api/Ticket/GetMyTicket", new { ApiKey = Settings.ApiKey, TicketId = ticketId }),
						new
						{
							status = false,
							message = (string)null,
							data = (MyTicketDetailPageData)null,
						});
                   
					if (res.status == true)
					{
						PageData.ApplyTime = res.data.ApplyTime;
						PageData.IsLikeTicket = res.data.IsLikeTicket;
						PageData.Ticket = res.data.Ticket;
						PageData.TicketData = res.data.TicketData;
						// Only the first image becomes the background, so with no images
						// TicketBgImage keeps its earlier value.
						if(res.data.Ticket.TicketImages.Count > 0)
						{
							PageData.TicketBgImage = res.data.Ticket.TicketImages[0].ImageUrl;
						}
					}
				}
			});
		}

        /// <summary>
        /// Each tick subtracts one second, so 00:00:02 becomes 00:00:01 and then zero. The next
        /// tick after zero stops and releases the timer and nulls ApplyTime.
        /// </summary>
        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
			if(PageData.ApplyTime.Value.TotalSeconds <= 0)
            {
				Timer.Stop();
				Timer.Dispose();
				Timer = null;
				PageData.ApplyTime = null;
				return;
			}

			PageData.ApplyTime = PageData.ApplyTime.Value.Add(TimeSpan.FromSeconds(-1));
        }

        public void ShowLoadingIndicator()
		{
			ctr_LoadingIndicator.Show();
		}

		public void HideLoadingIndicator()
		{
			ctr_LoadingIndicator.Hide();
		}

		protected override bool OnBackButtonPressed()
		{
			PageClosed?.Invoke(PageData.IsLikeTicket, PageData.Ticket.Id);
			Navigation.PopAsync();
			if (Timer != null)
			{
				Timer.Stop();
				Timer.Dispose();
				Timer = null;
			}
			// Returning true marks the back press as handled, so the platform does not pop the
			// page a second time.
			return true;
		}

        private void BackButton_Clicked(object sender, EventArgs e)
        {
            Navigation.PopAsync();
			PageClosed?.Invoke(PageData.IsLikeTicket, PageData.Ticket.Id);
            if (Timer != null)
            {
                Timer.Stop();
                Timer.Dispose();
                Timer = null;
            }
        }
		private void HomeButton_Clicked(object sender, EventArgs e)
        {
            Navigation.PopToRootAsync();
            PageClosed?.Invoke(PageData.IsLikeTicket, PageData.Ticket.Id);
        }

        private void ScrollView_Scrolled(object sender, ScrolledEventArgs e)
		{
            // The bar fades in over the first 108 units of scroll: ScrollY 54 gives 0.5, and
            // anything past 108 clamps to 1.
            var opacity = e.ScrollY / 108;
			ctl_TopBarBackground.Opacity = opacity > 1 ? 1 : opacity;
		}

		/// <summary>
		/// This is an async void handler, so exceptions from ReturnTicket are caught and shown as a
		/// toast rather than escaping.
		/// </summary>
		private async void BigTicketView_Apply(object sender, EventArgs e)
		{
			try
			{
				await ReturnTicket();
			}
			catch (Exception ex)
			{
				App.DeviceHandler.Toast(ex.Message);
			}
		}

		private async Task ReturnTicket()
		{
			if (!await ConfirmDialog.Show("알림", string.Format("티켓 반환시 {0:#,##0}물고기를 돌려받습니다.\n반환하시겠습니까?", PageData.Ticket.ReturnPoint), "예", "아니오"))
			{
				return;
			}
			using (var server = new ServerHandler())
			{
				var response = await server.PostAsync<ResultReturnTicket>("/api/Ticket/ReturnTicket", new { ApiKey = Settings.ApiKey, TicketId = PageData.Ticket.Id });

				if (response.Status)
				{
					// The balance from the server replaces the local point count.
					App.AppData.MemberPoint = response.MemberPoint;
					App.DeviceHandler.Toast(string.Format("티켓을 반납 보상으로 {0:#,##0} 물고기를 획득했습니다.", response.TakePoint));
                    OnReturnTicket?.Invoke();
					await Navigation.PopAsync();
					return;
				}

				// A failed status becomes an exception carrying the server message, which
				// BigTicketView_Apply shows as a toast.
				throw new Exception(response.Message);
			}
		}
	}
}
