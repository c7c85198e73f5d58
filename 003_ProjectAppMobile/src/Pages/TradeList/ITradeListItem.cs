/*
 * Marks each trade list entry as content or as an advertisement, so one list can hold both kinds.
 */
namespace Project.App.Mobile.Pages.TradeList
{
    public enum TradeListItemType
    {
        Content,
        Advertisement
    }

    public interface ITradeListItem
    {
        TradeListItemType TradeListItemType { get; set; }
    }
}
