/*
 * Shows a modal yes/no popup and gives the caller a task that completes with true for accept and
 * false for cancel, the back button or a tap outside. Show creates the dialog, fills its bound
 * data model with the four texts, pushes it onto the main page's popup stack and returns the task
 * at once. Every way of closing the popup goes through OnPageClose, so removing the popup and
 * completing the task stay in one place.
 */
using System.Threading.Tasks;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using Rg.Plugins.Popup.Pages;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup;

namespace Project.App.Mobile.Dialogs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfirmDialog : PopupPage
    {
        /// <summary>
        /// The task that callers of Show await. Init creates it once per dialog instance, so each
        /// instance yields a single result.
        /// </summary>
        public TaskCompletionSource<bool> ResultTaskCompletionSource { get; private set; }
        /// <summary>
        /// The same object is the page's BindingContext, so setting its properties updates whatever
        /// the XAML binds to them.
        /// </summary>
        public PageDataModel PageData { get; private set; }

        public ConfirmDialog()
        {
            InitializeComponent();

            Init();
        }
        /// <summary>
        /// Called only from the constructor. It gives each dialog a new completion source and a new
        /// model, and sets the model as the binding context.
        /// </summary>
        void Init()
        {
            ResultTaskCompletionSource = new TaskCompletionSource<bool>();
            BindingContext = PageData = new PageDataModel();
        }
        /// <summary>
        /// The popup is removed before the result is set, so code awaiting Show resumes only after
        /// the dialog is gone. A second close request on the same dialog leaves the first result.
        /// </summary>
        async void OnPageClose(bool result)
        {
            await Navigation.PopPopupAsync();
            ResultTaskCompletionSource.TrySetResult(result);
        }

        protected override bool OnBackButtonPressed()
        {
            OnPageClose(false);
            // Returning true stops the default back handling, because OnPageClose removes the
            // popup itself.
            return true;
        }

        /// <summary>
        /// A tap outside the frame is treated as cancel, the same as the back button; false, since
        /// OnPageClose closes the popup itself.
        /// </summary>
        protected override bool OnBackgroundClicked()
        {
            OnPageClose(false);
            return false;
        }


        /// <summary>
        /// The cancel and accept handlers resolve false and true through the same close path as the
        /// back button.
        /// </summary>
        void Cancel_Clicked(object sender, EventArgs e)
        {
            OnPageClose(false);
        }
        void Accept_Clicked(object sender, EventArgs e)
        {
            OnPageClose(true);
        }

        public static Task<bool> Show(string title, string message, string accept, string cancel)
        {
            var dialog = new ConfirmDialog();
      
            dialog.PageData.Title = title;
            dialog.PageData.Message = message;
            dialog.PageData.Accept = accept;
            dialog.PageData.Cancel = cancel;

            // The push is not awaited, so the returned task may still be pending while the popup
            // animates in. It completes only when the user chooses.
            Application.Current.MainPage.Navigation.PushPopupAsync(dialog);
            return dialog.ResultTaskCompletionSource.Task;
        }


        // DataModel
        public class PageDataModel : BindableObject
        {
            /// <summary>
            /// Each of the four texts is a bindable property with a null default. Show assigns all
            /// four, so a null argument stays null in the bound view.
            /// </summary>
            public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(PageDataModel), default(string));
            public string Title
            {
                get
                {
                    return (string)GetValue(TitleProperty);
                }
                set
                {
                    SetValue(TitleProperty, value);
                }
            }


            public static readonly BindableProperty MessageProperty = BindableProperty.Create(nameof(Message), typeof(string), typeof(PageDataModel), default(string));
            public string Message
            {
                get
                {
                    return (string)GetValue(MessageProperty);
                }
                set
                {
                    SetValue(MessageProperty, value);
                }
            }


            public static readonly BindableProperty AcceptProperty = BindableProperty.Create(nameof(Accept), typeof(string), typeof(PageDataModel), default(string));
            public string Accept
            {
                get
                {
                    return (string)GetValue(AcceptProperty);
                }
                set
                {
                    SetValue(AcceptProperty, value);
                }
            }

            public static readonly BindableProperty CancelProperty = BindableProperty.Create(nameof(Cancel), typeof(string), typeof(PageDataModel), default(string));
            public string Cancel
            {
                get
                {
                    return (string)GetValue(CancelProperty);
                }
                set
                {
                    SetValue(CancelProperty, value);
                }
            }
        }
    }
}
