/*
 * Loads one ticket from the server into a bound data object and runs a one-second countdown of the
 * wait before the ticket can be applied for again. Init fills PageData, which is also the
 * BindingContext, and starts the timer when the server reports a remaining wait; Timer_Elapsed
 * counts that wait down and then releases the timer. The apply handler either opens the ticket's
 * web link or posts an apply request and reacts to a win, a loss with a new 90-minute wait and an
 * optional retry, a short balance, or another error. Each way of leaving the page raises
 * PageClosed and releases the timer.
 */
using Project.App.Mobile.Dialogs;
using Project.App.Mobile.Handlers;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using System.Timers;

namespace Project.App.Mobile.Pages.TicketDetail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TicketDetailPage : BasePage
    {
        /// <summary>
        /// Same object as the BindingContext, so setting its properties updates the bound views.
        /// </summary>
        private TicketDetailPageData PageData { get; set; }
        /// <summary>
        /// Current countdown timer, or null when no countdown runs; it is created, replaced and
        /// released in several handlers.
        /// </summary>
        private Timer Timer { get; set; }

        /// <summary>
        /// Raised when the page is left, with the ticket's like flag and its id.
        /// </summary>
        public event Action<bool, int> PageClosed;

        public TicketDetailPage()
        {
            this.BindingContext = (this.PageData = new TicketDetailPageData());

            InitializeComponent();
        }

        public Task Init(int ticketId)
        {
            // The request runs on the thread pool and PageData is filled from there; when Status
            // is false nothing on the page changes.
            return Task.Run(async () =>
            {
                using (ServerHandler server = new ServerHandler())
                {
                    ResultGetTicketItem result = await server.GetAsync<ResultGetTicketItem>("/api/Ticket/GetTicketItem", new { ApiKey = Settings.ApiKey, TicketId = ticketId });

                    if (result.Status == true)
                    {
                        this.PageData.IsLikeTicket = result.IsLikeTicket;
                        this.PageData.Ticket = result.Ticket;
                        this.PageData.CommentCount = result.CommentCount;

                        // The first image becomes the background; with no images the background
                        // keeps its earlier value.
                        if (result.Ticket.TicketImages.Count > 0)
                        {
                            this.PageData.TicketBgImage = result.Ticket.TicketImages[0].ImageUrl;
                        }

                        // A non-null ApplyTime is the wait left before a re-apply, so the
                        // countdown starts here.
                        if (result.ApplyTime != null)
                        {
                            this.PageData.ApplyTime = result.ApplyTime;
                            this.Timer = new Timer(1000);
                            this.Timer.Elapsed += Timer_Elapsed;
                            this.Timer.Start();
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Runs on a timer thread once a second. It counts ApplyTime down to zero, then clears it
        /// and releases the timer, which ends the retry wait. A tick queued after the countdown
        /// ended finds nothing to count.
        /// </summary>
        void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Read once into a local so the null check, the zero test and the decrement all use
            // the same value.
            var applyTime = this.PageData.ApplyTime;
            if (applyTime == null) return;

            // Starting at 2 seconds, the ticks give 1, then 0, and the third tick stops the timer
            // and clears ApplyTime.
            if (applyTime.Value.TotalSeconds <= 0)
            {
                ((Timer)sender).Stop();
                ((Timer)sender).Dispose();
                // The field is cleared only if it still holds this timer, so a newer timer started
                // by the apply handler is kept.
                if (this.Timer == sender) this.Timer = null;

                this.PageData.ApplyTime = null;
            }
            else
            {
                this.PageData.ApplyTime = applyTime.Value.Add(TimeSpan.FromSeconds(-1));
            }
        }

        public void ShowLoadingIndicator()
        {
            this.ctr_LoadingIndicator.Show();
        }

        public void HideLoadingIndicator()
        {
            this.ctr_LoadingIndicator.Hide();
        }

        protected override bool OnBackButtonPressed()
        {
            // PageData.Ticket is read here, so this expects a ticket already loaded by Init.
            this.PageClosed?.Invoke(PageData.IsLikeTicket, PageData.Ticket.Id);

            this.Navigation.PopAsync();

            if (this.Timer != null)
            {
                this.Timer.Stop();
                this.Timer.Dispose();
                this.Timer = null;
            }

            // Returning true marks the press as handled, so the platform does not pop the page a
            // second time.
            return true;
        }

        private void BackButton_Clicked(object sender, EventArgs e)
        {
            // Same teardown as the hardware back button, except the page is popped before
            // PageClosed is raised.
            this.Navigation.PopAsync();
            this.PageClosed?.Invoke(PageData.IsLikeTicket, PageData.Ticket.Id);

            if (this.Timer != null)
            {
                this.Timer.Stop();
                this.Timer.Dispose();
                this.Timer = null;
            }
        }

        /// <summary>
        /// Goes to the root page and releases the countdown timer, as the back button does.
        /// </summary>
        private void HomeButton_Clicked(object sender, EventArgs e)
        {
            this.Navigation.PopToRootAsync();
            this.PageClosed?.Invoke(PageData.IsLikeTicket, PageData.Ticket.Id);

            if (this.Timer != null)
            {
                this.Timer.Stop();
                this.Timer.Dispose();
                this.Timer = null;
            }
        }

        private void ScrollView_Scrolled(object sender, ScrolledEventArgs e)
        {
            // The top bar fades in over the first 108 units of scroll: ScrollY 54 gives opacity
            // 0.5, and 216 is capped at 1.
            var val = e.ScrollY / (double)108;
            this.ctl_TopBarBackground.Opacity = val > 1 ? 1 : val;
        }

        private async void BigTicketView_Apply(object sender, EventArgs e)
        {
            try
            {
                // The finally block hides the indicator on every exit, including the early returns
                // and any exception.
                this.ctr_LoadingIndicator.Show();

                bool retry;

                // The loop repeats only when the user chooses to retry after a loss.
                do
                {
                    retry = false;

                    // Tickets whose type text contains this word open WebLinkUrl in the browser
                    // instead of being applied for; a launch failure is shown as a toast.
                    if (PageData.Ticket?.TicketTypeText?.Contains("시사회") == true)
                    {
                        try
                        {
                            var To = this.PageData.Ticket.WebLinkUrl;
                            var options = new BrowserLaunchOptions
                            {
                                LaunchMode = BrowserLaunchMode.SystemPreferred,
                                TitleMode = BrowserTitleMode.Show,
                                PreferredControlColor = (System.Drawing.Color)Color.Accent,
                                PreferredToolbarColor = (System.Drawing.Color)Color.Accent,
                            };

                            await Browser.OpenAsync(To, options);
                        }
                        catch (Exception ex)
                        {
                            App.DeviceHandler.Toast(ex.Message);
                        }
                    }
                    else
                    {
                        // During a wait the user may still apply by spending ApplyPoint, after
                        // confirming; with no point cost the handler shows a message and stops.
                        if (this.PageData.ApplyTime != null)
                        {
                            if (PageData.Ticket.ApplyPoint > 0)
                            {
                                // The format "#,##0" shows 1500 as "1,500".
                                var result = await ConfirmDialog.Show("알림", $"재응모 대기시간이 남아있습니다.\n응모시 {PageData.Ticket.ApplyPoint:#,##0}물고기가 소진됩니다", "응모하기", "취소");

                                if (result == false)
                                {
                                    return;
                                }
                            }
                            else
                            {
                                await MessageDialog.Show("재응모 대기시간이 남아있습니다.");
                                return;
                            }
                        }


                        var data = await Task.Run(async () =>
                        {
                            using (ServerHandler server = new ServerHandler())
                            {
                                return await server.PostAsync<ResultApplyTiket>("/api/Ticket/ApplyTiket"
                                                                                    , new { ApiKey = Settings.ApiKey, TicketId = this.PageData.Ticket.Id });
                            }
                        });

                        // On a win the counts are lowered locally and ApplyPoint is taken from the
                        // member's points, without reloading from the server.
                        if (data.Status == true && data.IsApplySuccess == true)
                        {
                            this.PageData.Ticket.TicketCount--;
                            this.PageData.Ticket.TempTicketCount--;

                            await MessageDialog.Show("당첨되었습니다!\n마이 티켓 메뉴에서 확인하세요");

                            App.AppData.MemberPoint = App.AppData.MemberPoint - PageData.Ticket.ApplyPoint;
                        }
                        else if (data.Status == true && data.IsApplySuccess == false)
                        {
                            // A loss starts a new 90-minute wait on the page.
                            this.PageData.ApplyTime = TimeSpan.FromMinutes(90);

                            // The old timer is released first so that two timers never count the
                            // same ApplyTime down together.
                            if (this.Timer != null)
                            {
                                this.Timer.Stop();
                                this.Timer.Dispose();
                                this.Timer = null;
                            }

                            this.Timer = new Timer(1000);
                            this.Timer.Elapsed += Timer_Elapsed;
                            this.Timer.Start();

                            // On retry, ApplyTime is now set, so the next pass goes through the
                            // wait confirmation above.
                            if (await ConfirmDialog.Show("알림", "아쉽습니다!\n90분 뒤에 다시 신청해 주세요 ㅠㅠ", "재응모", "닫기") == true)
                            {
                                retry = true;
                            }
                        }
                        else if (data.Status == false && data.Message == "보유 물고기가 부족합니다")
                        {
                            // When the message equals this fixed text, the purchase page is
                            // opened.
                            await this.Navigation.PushAsync(new Purchase.PurchasePage());
                        }
                        else
                        {
                            // Any other failure shows the server's message as a toast.
                            App.DeviceHandler.Toast(data.Message);
                        }
                    }
                }
                while (retry);
            }
            finally
            {
                this.ctr_LoadingIndicator.Hide();
            }
        }
    }
}
