/*
 * Result types for trade detail requests, each extending DefaultResult and adding the fetched
 * trade or new comment, while the alert result adds nothing beyond the base.
 */
using Xamarin.Forms;
using Project.Share;
using Project.App.Mobile.Models;
using Project.App.Mobile.Types;
using Xamarin.Essentials;

namespace Project.App.Mobile.Pages.TradeDetail
{
    #region ResultGetTrade
    public class ResultGetTrade : DefaultResult
    {
        public Trade Trade { get; set; }
    }
    #endregion

    #region ResultCreateTradeComment
    public class ResultCreateTradeComment : DefaultResult
    {
        public TradeComment TradeComment { get; set; }
    }
    #endregion

    #region ResultCreateTradeAlert
    public class ResultCreateTradeAlert : DefaultResult
    {
    }
    #endregion
}
