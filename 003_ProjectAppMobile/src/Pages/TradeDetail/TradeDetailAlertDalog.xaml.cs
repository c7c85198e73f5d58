/*
 * Shows a popup where the user picks a report type (fraud, wrong or other, with a comment for
 * other) and returns the choice as an awaited result. Show pushes the popup and returns a task.
 * Taps update the data object bound to the view. Confirm completes the task with that data, while
 * close, back or a background tap complete it with None. Show must run before any of these paths,
 * since it creates the completion source they use.
 */
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Threading.Tasks;
using Project.App.Mobile.Extensions;
using Project.App.Mobile.Types;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Project.App.Mobile.Pages.TradeDetail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TradeDetailAlertDalog : PopupPage
    {
        /// <summary>
        /// Replaced on each Show call, so each caller awaits its own task.
        /// </summary>
        TaskCompletionSource<TradeDetailAlertDalogResult> PageCompletionSource { get; set; }

        TradeDetailAlertDalogData PageData { get; set; }


        public TradeDetailAlertDalog()
        {
            // Set before InitializeComponent so the XAML bindings resolve against PageData from
            // the start.
            BindingContext = PageData = new TradeDetailAlertDalogData();

            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            // Only the first close path per Show call sets the result; a later one (a second tap or
            // back while the popup is closing) leaves it as it is.
            PageCompletionSource.TrySetResult(new TradeDetailAlertDalogResult() { SelectAlertType = AlertTypes.None });
            return base.OnBackButtonPressed();
        }

        protected override bool OnBackgroundClicked()
        {
            // A tap outside the popup counts as a cancel, the same as back.
            PageCompletionSource.TrySetResult(new TradeDetailAlertDalogResult() { SelectAlertType = AlertTypes.None });
            return base.OnBackgroundClicked();
        }

        public Task<TradeDetailAlertDalogResult> Show()
        {
            Navigation.PushPopupAsync(this);

            PageCompletionSource = new TaskCompletionSource<TradeDetailAlertDalogResult>();

            return PageCompletionSource.Task;
        }

        void Close_Tapped(object sender, EventArgs e)
        {
            PageCompletionSource.TrySetResult(new TradeDetailAlertDalogResult() { SelectAlertType = AlertTypes.None });

            Navigation.PopPopupAsync();
        }
        void Fraud_Tapped(object sender, EventArgs e)
        {
            PageData.SelectAlertType = AlertTypes.Fraud;
        }

        void Wrong_Tapped(object sender, EventArgs e)
        {
            PageData.SelectAlertType = AlertTypes.Wrong;
        }

        void Etc_Tapped(object sender, EventArgs e)
        {
            PageData.SelectAlertType = AlertTypes.Etc;

            // Moving focus to the comment editor raises EtcEditor_Focused, which scrolls it into
            // view.
            ctr_Comment.Focus();
        }

        async void EtcEditor_Focused(object sender, FocusEventArgs e)
        {
            // Waits half a second before scrolling the focused editor to the top of the scroll
            // view.
            await Task.Delay(500);

            await ctr_ScrollView.ScrollToAsync(sender as View, ScrollToPosition.Start, true);
        }

        void Confirm_Tapped(object sender, EventArgs e)
        {
            //기타 의견
            if (PageData.SelectAlertType == AlertTypes.Etc && string.IsNullOrWhiteSpace(PageData.Comment))
            {
                App.DeviceHandler.Toast("신고 내용을 입력하세요");
                return;
            }

            PageCompletionSource.TrySetResult(new TradeDetailAlertDalogResult() { SelectAlertType = PageData.SelectAlertType, Comment = PageData.Comment });

            Navigation.PopPopupAsync();
        }
    }
}
