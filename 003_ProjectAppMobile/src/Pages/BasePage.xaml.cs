/*
 * A content page base that, each time a page appears on Android, sets the app's soft keyboard mode
 * to resize before running the normal appearing logic.
 */
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Project.App.Mobile.Pages
{
	public partial class BasePage : ContentPage
	{
		public BasePage()
		{
			InitializeComponent();
		}

        protected override void OnAppearing()
        {
            // The mode is set on Application.Current, so it applies app-wide; other platforms are
            // left unchanged.
            if (DeviceInfo.Platform == DevicePlatform.Android)
                Xamarin.Forms.PlatformConfiguration.AndroidSpecific.Application.UseWindowSoftInputModeAdjust(Application.Current.On<Xamarin.Forms.PlatformConfiguration.Android>(), Xamarin.Forms.PlatformConfiguration.AndroidSpecific.WindowSoftInputModeAdjust.Resize);
            base.OnAppearing();
        }

    }
}
