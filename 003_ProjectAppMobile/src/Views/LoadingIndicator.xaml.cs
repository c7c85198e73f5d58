/*
 * A grid overlay that shows or hides itself and starts or stops its activity indicator together.
 * Show and Hide may be called from any thread.
 */
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Project.App.Mobile.Views
{
	public partial class LoadingIndicator : Grid
	{
        public LoadingIndicator()
		{
            InitializeComponent();
		}

        public void Show()
        {
            // Off the main thread, the call is queued onto it and returns at once, so the change
            // lands after Show returns.
            if (!MainThread.IsMainThread)
            {
                MainThread.BeginInvokeOnMainThread(() => Show());
                return;
            }

            this.IsVisible = true;
            this.ctr_indicator.IsRunning = true;
        }

        public void Hide()
        {
            if (!MainThread.IsMainThread)
            {
                MainThread.BeginInvokeOnMainThread(() => Hide());
                return;
            }

            this.IsVisible = false;
            this.ctr_indicator.IsRunning = false;
        }
    }
}
