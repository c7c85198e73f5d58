/*
 * Runs a roulette screen. Init asks the server for the member's points, the spin cost and the
 * free-spin flags, and shows the last log message. A start tap spins for free when a flag allows
 * it, and otherwise opens a confirmation overlay. Confirming either spins by spending points or,
 * when the balance is short, opens the purchase page. During a spin, a background request draws
 * the prize while the wheel laps. The wheel then slows onto the sector mapped from the prize, and
 * PageData.UseRoulette blocks overlapping spins.
 */
using System;
using System.Linq;

using System.Threading.Tasks;

using Xamarin.Forms;

using FFImageLoading.Forms;

using Project.App.Mobile.Handlers;

namespace Project.App.Mobile.Pages.Roulette
{
    public partial class RoulettePage : BasePage
    {
        /// <summary>
        /// Assigned once in the constructor; every later read and write in the page goes through
        /// this one instance.
        /// </summary>
        private RoulettePageData PageData { get; set; }

        public RoulettePage()
        {
            // The same object serves as the binding context and as the PageData the code writes
            // to, so the view binds to the values set here.
            this.BindingContext = this.PageData = new RoulettePageData();

            InitializeComponent();
        }

        /// <summary>
        /// Clears UseRoulette first so spins are allowed again, then returns true only when the
        /// server reports success; on failure it toasts the server message and returns false.
        /// </summary>
        public async Task<bool> Init()
        {
            PageData.UseRoulette = false;

            using (var server = new ServerHandler())
            {
                var result = await server.GetAsync<ResultGetRouletteInitData>("/api/Roulette/GetRouletteInitData",
                new
                {
                    ApiKey = Settings.ApiKey
                });
                if (result.Status)
                {
                    // A null or whitespace message leaves the log bar and scroll margin untouched;
                    // otherwise the text goes into the first Label child of ctr_LogMessage.
                    if (!string.IsNullOrWhiteSpace(result.LastRouletteLogMessage))
                    {
                        this.ctr_ScrollView.Margin = new Thickness(0, 54, 0, 50);
                        this.ctr_LogMessage.IsVisible = true;
                        (this.ctr_LogMessage.Children.FirstOrDefault(x => x is Label) as Label).Text = result.LastRouletteLogMessage;
                    }
                    App.AppData.MemberPoint = result.MemberPoint;
                    PageData.RoulettePoint = result.RoulettePoint;
                    this.PageData.HasDailyRoulette = result.HasDailyRoulette;
                    this.PageData.HasTicketViewRoulette = result.HasTicketViewRoulette;

                    return true;
                }
                else
                {
                    App.DeviceHandler.Toast(result.Message);
                }
                return false;
            }
        }

        private void BackButton_Clicked(object sender, EventArgs e)
        {
            this.Navigation.PopAsync();
        }

        /// <summary>
        /// Requests a spin without spending points; the returned task is not awaited.
        /// </summary>
        private void Start_Tapped(object sender, EventArgs e)
        {
            DoRoulette(false);
        }

        private async Task DoRoulette(bool usePoint)
        {
            // Taps made while a spin is running return here and are ignored.
            if (this.PageData.UseRoulette)
                return;

            try
            {
                this.PageData.UseRoulette = true;
                // A spin without points needs a ticket-view or daily flag; with neither, only the
                // confirmation overlay is shown.
                if (!usePoint && (!this.PageData.HasTicketViewRoulette && !this.PageData.HasDailyRoulette))
                {
                    this.ctr_ConfirmView.IsVisible = true;
                    this.PageData.UseRoulette = false;
                    return;
                }

                int linearDeg = -1;
                // Each idle lap lasts 300 ms, and the final deceleration lasts ten times that,
                // 3000 ms.
                uint interval = 300;
                int point = 0;

                // The draw runs in the background while the loop below keeps the wheel spinning.
                // The two share linearDeg and point, and linearDeg stays negative until the server
                // answers or the draw throws, which is toasted and ends the spin as a failure does.
                _ = Task.Run(async () =>
                {
                    await Task.Delay(2000);
                    using (var server = new ServerHandler())
                    {
                        var result = await server.GetAsync<ResultGetRoulettePoint>("/api/Roulette/GetRoulettePoint",
                         new
                         {
                             ApiKey = Settings.ApiKey,
                             UsePoint = usePoint
                         });
                        if (result.Status)
                        {
                            var random = new Random();
                            int align = 2;

                            App.AppData.MemberPoint = result.MemberPoint;
                            this.PageData.HasDailyRoulette = result.HasDailyRoulette;
                            this.PageData.HasTicketViewRoulette = result.HasTicketViewRoulette;

                            point = result.Point;
                            // The wheel is treated as six 60-degree sectors. Point 1 lands on
                            // sector 0 or 4, point 2 on sector 1, point 3 on sector 3, and any
                            // other value on sector 2 or 5.
                            switch (result.Point)
                            {
                                case 1:
                                    if (random.Next(0, 2) == 0)
                                    {
                                        align = 4;
                                    }
                                    else
                                    {
                                        align = 0;
                                    }
                                    break;
                                case 2:
                                    align = 1;
                                    break;
                                case 3:
                                    align = 3;
                                    break;
                                default:
                                    if (random.Next(0, 2) == 0)
                                    {
                                        align = 2;
                                    }
                                    else
                                    {
                                        align = 5;
                                    }
                                    break;
                            }

                            // Aims at the sector's centre; for example, align 3 gives 3*60+30 =
                            // 210 degrees.
                            linearDeg = align * 60 + 30;
                        }
                        else
                        {
                            App.DeviceHandler.Toast(result.Message);
                            // Zero ends the idle loop, while point stays 0, so the no-prize toast
                            // follows.
                            linearDeg = 0;
                        }
                    }
                }).ContinueWith(t =>
                {
                    App.DeviceHandler.Toast(t.Exception.InnerException.Message);
                    linearDeg = 0;
                }, TaskContinuationOptions.OnlyOnFaulted);

                // Each lap resets the rotation to 0 and turns to 360. The condition is checked
                // only between laps, so the stop waits for the current lap to finish.
                while (linearDeg < 0)
                {
                    this.ctr_Roulette.Rotation = 0;
                    await this.ctr_Roulette.RotateTo(360, interval, Easing.Linear);
                }

                this.ctr_Roulette.Rotation = 0;
                // Adds five full turns (1800 = 5×360) to the sector angle; for example, 210
                // rotates to 2010 with SinOut easing.
                await this.ctr_Roulette.RotateTo(linearDeg + 1800, interval * 10, Easing.SinOut);
                // A point of zero or less, which includes server failures and exceptions, shows
                // the no-prize toast.
                if (point <= 0)
                {
                    App.DeviceHandler.Toast("꽝!! 다음기회에...");
                    return;
                }

                // The prize is formatted with group separators, so 1500 shows as 1,500.
                App.DeviceHandler.Toast($"{point:#,##0}물고기에 당첨되셨습니다!!");
            }
            finally
            {
                // Runs on every exit, including the early returns above, so spinning is always
                // re-enabled.
                this.PageData.UseRoulette = false;
            }
        }

        private void DoUsePointConfirm_Tapped(object sender, EventArgs e)
        {
            // The paid spin starts only when the balance covers RoulettePoint; otherwise the
            // purchase page opens, and the overlay is hidden in both cases.
            if (App.AppData.MemberPoint >= this.PageData.RoulettePoint)
            {
#pragma warning disable CS4014
                DoRoulette(true);
#pragma warning restore CS4014
            }
            else
            {
                this.Navigation.PushAsync(new Purchase.PurchasePage());
            }

            this.ctr_ConfirmView.IsVisible = false;
        }

        /// <summary>
        /// Cancelling only hides the overlay and starts no spin.
        /// </summary>
        private void DoUsePointCancel_Tapped(object sender, EventArgs e)
        {
            this.ctr_ConfirmView.IsVisible = false;
        }
    }
}
