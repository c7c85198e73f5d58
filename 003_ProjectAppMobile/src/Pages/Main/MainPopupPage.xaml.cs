/*
 * Shows a popup for one MainPopup item and lets the caller await its closing. Show builds the page
 * and creates the completion source before pushing the page. It starts the push without awaiting
 * it and returns the source's task. That task completes with true when the back button, a
 * background tap or the button handler fires.
 */
using Project.App.Mobile.Apis;
using Project.App.Mobile.Models;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Project.App.Mobile.Pages.Main
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPopupPage : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Assigned only by Show, so a page built with the constructor alone has none, and its
        /// close handlers would then throw.
        /// </summary>
        TaskCompletionSource<bool> PageCloseTaskCompletionSource { get; set; }

        public MainPopupPage(MainPopup mainPopupData)
        {
            this.BindingContext = mainPopupData;

            this.InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            var baseBool = base.OnBackButtonPressed();
            // TrySetResult, so a second close gesture leaves the task as the first one set it.
            this.PageCloseTaskCompletionSource.TrySetResult(true);
            return baseBool;
        }

        protected override bool OnBackgroundClicked()
        {
            var baseBool = base.OnBackgroundClicked();
            this.PageCloseTaskCompletionSource.TrySetResult(true);
            return baseBool;
        }

        void Button_Clicked(object sender, EventArgs e)
        {
            // The pop is not awaited, so the awaiting caller may resume before the popup has left
            // the screen.
            this.Navigation.PopPopupAsync();
            this.PageCloseTaskCompletionSource.TrySetResult(true);
        }

        public static Task Show(MainPopup mainPopupData)
        {
            var mainPopup = new MainPopupPage(mainPopupData);
            mainPopup.PageCloseTaskCompletionSource = new TaskCompletionSource<bool>();
            Application.Current.MainPage.Navigation.PushPopupAsync(mainPopup);
            return mainPopup.PageCloseTaskCompletionSource.Task;
        }
    }
}
