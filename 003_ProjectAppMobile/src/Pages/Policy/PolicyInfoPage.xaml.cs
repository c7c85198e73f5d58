/*
 * Policy hub page whose back and home buttons pop one level or to the navigation root, and whose
 * two taps open a PolicyPage for terms or privacy.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Project.App.Mobile.Types;

namespace Project.App.Mobile.Pages.Policy
{
    // Learn more about making custom code visible in the Xamarin.Forms previewer
    // by visiting https://aka.ms/xamarinforms-previewer
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PolicyInfoPage : BasePage
    {
        public PolicyInfoPage()
        {
            InitializeComponent();
        }

        void BackButton_Clicked(System.Object sender, System.EventArgs e)
        {
            // The returned task is not awaited, so the handler returns before the page transition
            // finishes.
            Navigation.PopAsync();
        }

        void HomeButton_Clicked(System.Object sender, System.EventArgs e)
        {
            Navigation.PopToRootAsync();
        }

        void Terms_Tapped(System.Object sender, System.EventArgs e)
        {
            // Each tap pushes a new PolicyPage instance onto the stack.
            Navigation.PushAsync(new PolicyPage(PolicyTypes.Terms));
        }

        void Privacy_Tapped(System.Object sender, System.EventArgs e)
        {
            Navigation.PushAsync(new PolicyPage(PolicyTypes.Privacy));
        }
    }
}
