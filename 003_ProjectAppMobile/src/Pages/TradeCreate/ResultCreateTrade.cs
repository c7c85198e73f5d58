/*
 * Declares the trade-creation result type, which adds no members to DefaultResult.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Essentials;

using Project.Share;

namespace Project.App.Mobile.Pages.TradeCreate
{
    public class ResultCreateTrade : DefaultResult
    {
    }
}
