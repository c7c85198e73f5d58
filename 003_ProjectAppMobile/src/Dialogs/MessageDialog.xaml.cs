/*
 * Shows a popup with one message and a single button, and returns a task that completes with true
 * however the popup is dismissed, so callers await it only to learn when it is done. The
 * constructor is private, so Show is the only way to create one, and Show pushes the popup without
 * awaiting the push.
 */
using System;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;

namespace Project.App.Mobile.Dialogs
{
    public partial class MessageDialog : PopupPage
    {
        TaskCompletionSource<bool> DialogCompletionSource { get; set; }

        MessageDialog(string message)
        {
            InitializeComponent();

            ctl_message.Text = message;


            // 초기화
            DialogCompletionSource = new TaskCompletionSource<bool>();
        }

        /// <summary>
        /// Here the base class's return value decides whether the popup closes. The task is
        /// completed right away, before any removal finishes.
        /// </summary>
        protected override bool OnBackgroundClicked()
        {
            bool Result = base.OnBackgroundClicked();
            DialogCompletionSource.TrySetResult(true);
            return Result;
        }

        protected override bool OnBackButtonPressed()
        {
            var Result = base.OnBackButtonPressed();
            DialogCompletionSource.TrySetResult(true);
            return Result;
        }

        async void Button_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopPopupAsync();
            DialogCompletionSource.TrySetResult(true);
        }



        public static Task<bool> Show(string message)
        {
            MessageDialog Dialog = new MessageDialog(message);
            Application.Current.MainPage.Navigation.PushPopupAsync(Dialog);
            return Dialog.DialogCompletionSource.Task;
        }
    }
}
