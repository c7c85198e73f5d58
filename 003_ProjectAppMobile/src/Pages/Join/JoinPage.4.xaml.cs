using Project.App.Mobile.Apis;
using Project.App.Mobile.Extensions;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Project.App.Mobile.Pages.Join
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class JoinPage : BasePage
    {

    }
}
