/*
 * DefaultResult extended with one API key string alongside its shared fields.
 */
using System.Runtime.CompilerServices;
using Project.Share;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Project.App.Mobile.Pages.Intro
{
    public class ResultGetApiKeyFromOAuthId : DefaultResult
    {
        public string ApiKey { get; set; }
    }
}
