/*
 * Starts the app on an IntroPage inside a NavigationPage and gives static access to the device
 * handler, the running App and its AppData.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Project.App.Mobile.Pages.Intro;
using Project.App.Mobile.Interfaces;

[assembly: XamlCompilation(XamlCompilationOptions.Compile)]

namespace Project.App.Mobile {
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class App : Application {
		public static IDeviceHandler DeviceHandler => Xamarin.Forms.DependencyService.Get<IDeviceHandler>();

		public static App Instance => (App)Current;

		/// <summary>
		/// Yields null while Application.Current is null instead of throwing.
		/// </summary>
		public static AppData AppData => Instance?.appData;

		public App () {
			InitializeComponent();
		}

		protected override void OnStart () {
			IntroPage intro = new IntroPage();

			MainPage = new NavigationPage(intro);
		}

		protected override void OnSleep () {
		}

		protected override void OnResume () {
		}
	}
}
