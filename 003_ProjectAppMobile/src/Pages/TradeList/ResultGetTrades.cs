/*
 * A result type that adds a trades array to the shared default result.
 */
using Project.App.Mobile.Models;
using Project.Share;

namespace Project.App.Mobile.Pages.TradeList
{
    public class ResultGetTrades : DefaultResult
    {
        public Trade[] Trades { get; set; }
    }
}
