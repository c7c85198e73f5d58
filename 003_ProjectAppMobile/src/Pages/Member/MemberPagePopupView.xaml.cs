/*
 * A grid overlay that shows a point count through the bindable Point property and offers skip and
 * confirm actions. Both button handlers hide the overlay before raising their event, so
 * subscribers always see it already hidden. Show and Hide only toggle visibility.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Project.App.Mobile.Pages.Member
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MemberPagePopupView : Grid
    {
        /// <summary>
        /// Defaults to 0 and binds one way, so the view reads Point from its source and never
        /// writes it back.
        /// </summary>
        public static BindableProperty PointProperty = BindableProperty.Create
            (
                "Point",
                typeof(int),
                typeof(MemberPagePopupView),
                defaultValue: 0,
                defaultBindingMode: BindingMode.OneWay
            );

        public int Point
        {
            get { return (int)this.GetValue(PointProperty); }
            set { this.SetValue(PointProperty, value); }
        }

        public event EventHandler Skip;
        public event EventHandler Confirm;

        public MemberPagePopupView()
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
            this.IsVisible = false;
            // Subscribers are optional; with none attached, a click only hides the popup.
            Skip?.Invoke(this, new EventArgs());
        }

        private void Confirm_Clicked(object sender, EventArgs e)
        {
            this.IsVisible = false;
            Confirm?.Invoke(this, new EventArgs());
        }
    }
}
