// Stands in for Rg.Plugins.Popup's PopupPage: a page shown over the current page through the popup
// stack (PopupNavigation); the device prints it and sends it background taps and the back button.
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public bool CloseWhenBackgroundIsClicked { get; set; } = true;

        /// <summary>False: the back button closes the popup (the one who sends it pops the top popup).</summary>
        protected override bool OnBackButtonPressed() => false;

        /// <summary>True closes the popup.</summary>
        protected virtual bool OnBackgroundClicked() => CloseWhenBackgroundIsClicked;

        /// <summary>Device side: a tap outside the popup's content. Removes this popup when OnBackgroundClicked says so.</summary>
        public void SendBackgroundClick()
        {
            if (OnBackgroundClicked()) PopupNavigation.Instance.RemovePageAsync(this);
        }
    }
}
