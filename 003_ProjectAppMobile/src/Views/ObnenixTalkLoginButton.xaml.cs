/*
 * Relays a finished Obnenix login: InvokeEventLoginComplete passes the user profile to
 * LoginComplete subscribers and does nothing when none are attached.
 */
using Project.App.Mobile.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Project.App.Mobile.Views {
	public partial class ObnenixTalkLoginButton : ContentView {
		public event System.Action<ObnenixUserProfile> LoginComplete;

		public ObnenixTalkLoginButton() {
			InitializeComponent();
		}

		public void InvokeEventLoginComplete(ObnenixUserProfile obnenixUserProfile) {
			LoginComplete?.Invoke(obnenixUserProfile);
		}
	}
}
