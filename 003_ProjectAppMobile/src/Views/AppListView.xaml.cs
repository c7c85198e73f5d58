/*
 * Adds a scroll event to a ListView: code that tracks scrolling calls InvokeScrolled with the top
 * offset to notify OnScrolled subscribers.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Project.App.Mobile.Views {
	public partial class AppListView : ListView {
		public event EventHandler<ScrolledEventArgs> OnScrolled;
		public class ScrolledEventArgs : EventArgs {
			public double Offset { get; set; }
			public double TopOffset { get; set; }
			public double LeftOffset { get; set; }

			public ScrolledEventArgs(double topOffset, double leftOffset = 0) {
				TopOffset = topOffset;
				LeftOffset = leftOffset;
			}
		}
		
		public AppListView() {
			InitializeComponent();
		}

		public void InvokeScrolled(double topOffset) {
			// Only the top offset is passed, so LeftOffset takes its default of 0.
			OnScrolled?.Invoke(this, new ScrolledEventArgs(topOffset));
		}
	}
}
