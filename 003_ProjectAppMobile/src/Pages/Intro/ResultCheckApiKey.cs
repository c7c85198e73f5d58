/*
 * DefaultResult extended with a flag reporting whether an API key is present.
 */
using System.Runtime.CompilerServices;
using Project.Share;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Project.App.Mobile.Pages.Intro
{
    public class ResultCheckApiKey : DefaultResult
    {
        public bool HasApikey { get; set; }
    }
}
