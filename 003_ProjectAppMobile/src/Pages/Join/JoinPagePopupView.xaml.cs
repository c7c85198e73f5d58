/*
 * Shows a popup layer with skip and confirm buttons and a two-way bindable point value. Each
 * button handler hides the popup first and then raises its matching event.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Project.App.Mobile.Pages.Join
{
    public partial class JoinPagePopupView : Grid
    {
        /// <summary>
        /// Defaults to 0, and TwoWay lets a value set here flow back to the bound source.
        /// </summary>
        public static BindableProperty PointProperty =
          BindableProperty.Create("Point", typeof(int), typeof(JoinPagePopupView), 0, BindingMode.TwoWay);
        public int Point
        {
            get { return (int)GetValue(PointProperty); }
            set { SetValue(PointProperty, value); }
        }

        public event EventHandler Skip;
        public event EventHandler Confirm;

        public JoinPagePopupView()
        {
            InitializeComponent();
        }

        public void Show()
        {
            IsVisible = true;
        }
        public void Hide()
        {
            IsVisible = false;
        }

        private void Skip_Clicked(object sender, EventArgs e)
        {
            // Hiding before raising the event means a handler that calls Show leaves the popup
            // visible.
            IsVisible = false;

            Skip?.Invoke(this, new EventArgs());
        }
        private void Confirm_Clicked(object sender, EventArgs e)
        {
            IsVisible = false;

            Confirm?.Invoke(this, new EventArgs());
        }
    }
}
