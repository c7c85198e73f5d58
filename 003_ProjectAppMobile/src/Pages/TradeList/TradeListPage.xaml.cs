/*
 * Shows a paged list of buy or sell trades fetched from the server, with an advert row added after
 * every fifth trade and one randomly chosen bar advert. Init selects Buy, picks the bar advert and
 * loads the first page. Later pages load when the last row appears, and each menu tap clears the
 * list and reloads it for its trade type. PageData.Trades holds both trade and advert rows, so
 * paging counts only content rows. Deleting a trade asks for confirmation, posts the delete, and
 * then removes the row.
 */
using Project.App.Mobile.Dialogs;
using Project.App.Mobile.Extensions;
using Project.App.Mobile.Handlers;
using Project.App.Mobile.Models;
using Project.App.Mobile.Pages.TradeCreate;
using Project.App.Mobile.Pages.TradeDetail;
using Project.App.Mobile.Pages.TicketDetail;
using Project.App.Mobile.Types;
using Project.App.Mobile.Views;
using Project.Share;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Project.App.Mobile.Pages.TradeList
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TradeListPage : BasePage
    {
        /// <summary>
        /// One-way bindable property holding the page's data object, which is also the
        /// BindingContext.
        /// </summary>
        public static BindableProperty PageDataProperty = BindableProperty.Create(
            nameof(PageData)
            , typeof(TradeListPageData)
            , typeof(TradeListPage)
            , default(TradeListPageData)
            , BindingMode.OneWay);

        public TradeListPageData PageData
        {
            get => (TradeListPageData)GetValue(PageDataProperty);
            // The setter is private, so only this class can replace the data object.
            private set => SetValue(PageDataProperty, value);
        }

        // The last row the next page was asked for.
        ITradeListItem requestedItem;

        // One generator for the list's ads, so ads inserted in quick succession are drawn apart.
        readonly Random adRandom = new Random();

        public TradeListPage()
        {
            // BindingContext and PageData are given the same instance, so XAML bindings and
            // code-behind read and change one object.
            BindingContext = PageData = new TradeListPageData();

            InitializeComponent();
        }

        public async Task Init()
        {
            // The list always starts on the Buy tab.
            PageData.TradeType = TradeTypes.Buy;

            // Bar adverts are filtered up front only to learn the count; if there are none,
            // Advertisement is left as it was.
            var advertisements = App.AppData.Advertisements.Where(x => x.Type == Models.Advertisement.AdvertisementTypes.Bar).ToArray();
            if(advertisements.Length > 0)
            {
                var random = new Random();
                
                // Skipping a random number of bar adverts picks one at random. With 3 bar adverts,
                // Next(3) returning 2 skips two and takes the third.
                PageData.Advertisement = App.AppData.Advertisements
                    .Where(x => x.Type == Models.Advertisement.AdvertisementTypes.Bar)
                    .Skip(random.Next(advertisements.Length)).FirstOrDefault();
            }

            await GetTrades();
        }

        public async Task GetTrades()
        {
            using (var server = new ServerHandler())
            {
                // Skip counts only content rows, so inserted adverts do not shift server paging.
                // With 10 trades and 2 advert rows listed, Skip is 10.
                var result = await server.GetAsync<ResultGetTrades>("/api/Trade/GetTrades", new
                {
                    ApiKey = Settings.ApiKey,
                    TradeType = PageData.TradeType,
                    Skip = PageData.Trades.Count(x => x.TradeListItemType == TradeListItemType.Content),
                });

                if (result.Status)
                {
                    foreach (var item in result.Trades)
                    {
                        // Trades without a thumbnail show an embedded default image instead.
                        if(string.IsNullOrWhiteSpace(item.ThumbnailUrl))
                        {
                            item.ThumbnailUrl = "resource://Project.App.Mobile.Images.myticket_default.png";
                        }

                        PageData.Trades.Add(item);

                        // The content count is checked after each trade is added, so an advert row
                        // follows the 5th, 10th and 15th trade. No advert row is added when there
                        // are no list-item adverts.
                        if (PageData.Trades.Count(x => x.TradeListItemType == TradeListItemType.Content) % 5 == 0)
                        {
                            var advertisements = App.AppData.Advertisements.Where(x => x.Type == Models.Advertisement.AdvertisementTypes.ListItem).ToArray();

                            if (advertisements.Length > 0)
                            {
                                // Next(0, Length) returns an index from 0 to Length - 1, and the
                                // advert at that position is taken.
                                var ad = advertisements.Skip(adRandom.Next(0, advertisements.Length)).FirstOrDefault();

                                if (ad != null)
                                {
                                    PageData.Trades.Add(new TradeAdvertisement { Image = ad.Image, Link = ad.Link });
                                }
                            }
                        }
                    }
                }
                else
                {
                    // On failure the server message is shown as a toast and the list is left
                    // unchanged.
                    App.DeviceHandler.Toast(result.Message);
                }
            }
        }

        /// <summary>
        /// Throws with the server message when the delete fails, so the caller's catch shows it and
        /// the row stays in the list.
        /// </summary>
        async Task RemoveItem(Trade data)
        {
            using (var server = new ServerHandler())
            {
                var result = await server.PostAsync<DefaultResult>("/api/Trade/DeleteTrade", new { ApiKey = Settings.ApiKey, TradeId = data.Id });

                if (!result.Status)
                {
                    throw new Exception(result.Message);
                }
            }
        }

        void BackButton_Clicked(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        void HomeButton_Clicked(object sender, EventArgs e)
        {
            Navigation.PopToRootAsync();
        }

        /// <summary>
        /// Switches to Buy. Clearing Trades makes the next Skip zero, so loading starts again from
        /// the first page.
        /// </summary>
        async void Menu0_Tapped(object sender, EventArgs e)
        {
            try
            {
                ctr_LoadingIndicator.Show();
                // Waits 100 ms after showing the indicator, before the list is cleared and
                // reloaded.
                await Task.Delay(100);

                PageData.TradeType = TradeTypes.Buy;
                PageData.Trades.Clear();

                await GetTrades();
            }
            finally
            {
                ctr_LoadingIndicator.Hide();
            }
        }

        /// <summary>
        /// Same as Menu0_Tapped, but for the Sell list.
        /// </summary>
        async void Menu1_Tapped(object sender, EventArgs e)
        {
            try
            {
                ctr_LoadingIndicator.Show();
                await Task.Delay(100);

                PageData.TradeType = TradeTypes.Sell;
                PageData.Trades.Clear();

                await GetTrades();
            }
            finally
            {
                ctr_LoadingIndicator.Hide();
            }
        }

        void CreateButton_Tapped(object sender, EventArgs e)
        {
            var page = new TradeCreatePage();
            Navigation.PushAsync(page);
        }

        async void ViewCell_Appearing(object sender, EventArgs e)
        {
            // On Android the cell is asked to recalculate its size each time it appears.
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                (sender as ViewCell)?.ForceUpdateSize();
            }

            // The last row asks for the next page once: while the call runs, or when it brought
            // nothing new, the last row is still the one already asked for.
            var item = (sender as ViewCell)?.BindingContext as ITradeListItem;
            if (item == PageData.Trades.LastOrDefault() && item != requestedItem)
            {
                requestedItem = item;
                await GetTrades();
            }
        }

        /// <summary>
        /// Opens the detail page only when its Init returns true. The indicator is hidden in
        /// finally, even on the early return for advert rows.
        /// </summary>
        async void ListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                ctr_LoadingIndicator.Show();
                await Task.Delay(100);

                var page = new TradeDetailPage();
                // An advert row opens through its own tap gesture.
                if (!(e.Item is Trade item))
                {
                    return;
                }

                if (await page.Init(item.Id))
                {
                    await Navigation.PushAsync(page);
                }
            }
            finally
            {
                ctr_LoadingIndicator.Hide();
            }
        }

        /// <summary>
        /// A link that starts with "http" opens in the browser with the app's primary colour. Any
        /// other link is read as a ticket id, so "123" opens ticket 123.
        /// </summary>
        async void BarAdvertisement_Tapped(object sender, EventArgs e)
        {
            var ad = PageData.Advertisement;

            if (ad.Link.IndexOf("http") == 0)
            {
                await Browser.OpenAsync(ad.Link, new BrowserLaunchOptions
                {
                    LaunchMode = BrowserLaunchMode.SystemPreferred,
                    TitleMode = BrowserTitleMode.Hide,
                    PreferredToolbarColor = (System.Drawing.Color)(Xamarin.Forms.Color)App.Instance.Resources["ColorPrimary"],
                    PreferredControlColor = (System.Drawing.Color)(Xamarin.Forms.Color)App.Instance.Resources["ColorPrimary"]
                });
            }
            else
            {
                ctr_LoadingIndicator.Show();

                var page = new TicketDetailPage();

                // A link that is not a number opens no page.
                if (int.TryParse(ad.Link, out int ticketId))
                {
                    await page.Init(ticketId);
                    await Navigation.PushAsync(page);
                }

                ctr_LoadingIndicator.Hide();
            }
        }

        async void RemoveItem_Clicked(object sender, EventArgs e)
        {
            try
            {
                ctr_LoadingIndicator.Show();
                await Task.Delay(100);

                // Nothing is deleted unless the user confirms.
                if (await ConfirmDialog.Show("알림", "해당 거래를 삭제하시겠습니까?", "삭제", "취소"))
                {
                    var data = (sender as View)?.BindingContext as Trade;
                    // The row is removed only after RemoveItem returns. When RemoveItem throws,
                    // the catch below shows the message and the row stays.
                    await RemoveItem(data);
                    PageData.Trades.Remove(data);
                }
            }
            catch (Exception ex)
            {
                App.DeviceHandler.Toast(ex.Message);
            }
            finally
            {
                ctr_LoadingIndicator.Hide();
            }
        }

        /// <summary>
        /// Tapping an advert row opens its link in the external browser. Rows whose binding context
        /// is not a TradeAdvertisement are ignored.
        /// </summary>
        void AdvertisementTemplete_Tapped(object sender, EventArgs e)
        {
            var ad = (sender as View)?.BindingContext as TradeAdvertisement;

            if (ad == null)
            {
                return;
            }

            Browser.OpenAsync(ad.Link, BrowserLaunchMode.External);
        }
    }
}
