/*
 * Shows a paged list of attendance posts fetched from the server and lets the user load more, open
 * one, or add one. Init and the "more" tap both call GetItems, which requests the next page
 * starting at the count of items already in pageData.Items and appends the results, so the loaded
 * list also acts as the paging cursor. Each tap handler shows the loading indicator, toasts any
 * exception message, and hides the indicator in finally. After a new item is appended, the list is
 * cleared and refilled from the start.
 */
using System.Threading.Tasks;
using FFImageLoading.Transformations;
using Project.App.Mobile.Extensions;
using Project.App.Mobile.Handlers;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Project.App.Mobile.Pages.Attendance
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    /// <summary>
    /// 관람인증 리스트
    /// </summary>
    public partial class AttendanceListPage : BasePage
    {
        /// <summary>
        /// Backing store for GetMoreButtonView, so the view can be set through XAML binding.
        /// </summary>
        public static readonly BindableProperty GetMoreButtonViewProperty =
            BindableProperty.Create(nameof(GetMoreButtonView), typeof(View), typeof(AttendanceListPage));

        public View GetMoreButtonView
        {
            get => (View)GetValue(GetMoreButtonViewProperty);
            set => SetValue(GetMoreButtonViewProperty, value);
        }
        public AttendanceListPage()
        {
            InitializeComponent();
        }

        internal Task Init()
        {
            return GetItems();
        }

        async Task GetItems()
        {
            using var server = new ServerHandler();

            // StartIndex is the number of items already loaded; with 20 items loaded, the server
            // is asked for records from index 20 onward, so Items should only change through this
            // append or a full clear.
            var result = await server.GetAsync<Share.Results.AttendanceItemsResult>("/api/Attendance/Items", new
            {
                StartIndex = pageData.Items.Count
            });
            // When Status is false nothing is changed, HasMore included, and no error is raised.
            if (result.Status)
            {
                pageData.HasMore = result.HasMore;

                foreach (var p in result.Items)
                {
                    pageData.Items.Add(new AttendanceItemModel
                    {
                        Id = p.Id,
                        MemberNickname = p.MemberNickname,
                        MemberThumbanil = p.MemberThumbanil,
                        ThumbnailUrl = p.ThumbnailUrl,
                        Title = p.Title,
                        Content = p.Content,
                        CreateTime = p.CreateTime,
                        Images = p.Images
                    });
                }
            }
        }

        void BackButton_Clicked(object sender, System.EventArgs e)
        {
            Navigation.PopAsync();
        }

        void HomeButton_Clicked(object sender, System.EventArgs e)
        {
            Navigation.PopToRootAsync();
        }

        async void GetMoreItems_Tapped(object sender, System.EventArgs e)
        {
            try
            {
                ctr_LoadingIndicator.Show();
                // The one-millisecond wait yields control so the indicator can render before the
                // request starts.
                await Task.Delay(1);

                await GetItems();
            }
            catch (System.Exception ex)
            {
                App.DeviceHandler.Toast(ex.Message);
            }
            finally
            {
                ctr_LoadingIndicator.Hide();
            }
        }

        void ViewCell_Appearing(object sender, System.EventArgs e)
        {
            // Only on Android is the cell asked to recompute its size when it appears.
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                (sender as ViewCell)?.ForceUpdateSize();
            }
        }

        async void Item_Tapped(object sender, System.EventArgs e)
        {
            try
            {
                ctr_LoadingIndicator.Show();
                await Task.Delay(1);

                // A sender that is not a ViewCell throws a NullReferenceException here, which the
                // catch turns into a toast.
                var model = (sender as ViewCell).BindingContext as AttendanceItemModel;
                var page = new AttendanceDetailPage();
                page.Init(model);
                await Navigation.PushAsync(page);
            }
            catch (System.Exception ex)
            {
                App.DeviceHandler.Toast(ex.Message);
            }
            finally
            {
                ctr_LoadingIndicator.Hide();
            }
        }

        async void AppendButton_Tapped(object sender, System.EventArgs e)
        {
            try
            {
                ctr_LoadingIndicator.Show();
                await Task.Delay(1);

                var page = new AttendanceAppendPage();
                page.AppendItemComplete += () =>
                {
                    // Clearing first makes GetItems request from StartIndex 0, so the first page
                    // is reloaded with the new item; the async void handler runs without being
                    // awaited.
                    pageData.Items.Clear();
                    GetMoreItems_Tapped(null, System.EventArgs.Empty);
                };
                await Navigation.PushAsync(page);
            }
            catch (System.Exception ex)
            {
                App.DeviceHandler.Toast(ex.Message);
            }
            finally
            {
                ctr_LoadingIndicator.Hide();
            }
        }
    }
}
