/*
 * Relays a finished Facebook login: InvokeEventLoginComplete passes the user profile to
 * LoginComplete subscribers and does nothing when none are attached.
 */
using Project.App.Mobile.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Project.App.Mobile.Views {
	public partial class FacebookLoginButton : ContentView {
		public event System.Action<FacebookUserProfile> LoginComplete;

		public FacebookLoginButton() {
			InitializeComponent();
		}

		public void InvokeEventLoginComplete(FacebookUserProfile facebookUserProfile) {
			LoginComplete?.Invoke(facebookUserProfile);
		}
	}
}
