/*
 * Registers JoinPage's bindable PageData property so bindings can push a JoinPageData value into
 * the page, one way only.
 */
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Project.App.Mobile.Pages.Join
{
    public partial class JoinPage : BasePage
    {
        /// <summary>
        /// No change callback is passed, so a newly bound value is only stored and triggers no
        /// logic here.
        /// </summary>
        public static BindableProperty PageDataProperty = BindableProperty.Create("PageData", typeof(JoinPageData), typeof(JoinPage), default(JoinPageData), BindingMode.OneWay);
    }
}
