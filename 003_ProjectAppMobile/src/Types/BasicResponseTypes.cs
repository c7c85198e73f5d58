/*
 * Enumerations shared across the app for account origin, ticket category, trade direction, policy
 * document, alert reason and gender. None sets explicit values, so each one is numbered from zero
 * in declaration order.
 */
namespace Project.App.Mobile.Types
{
    public enum AccountTypes
    {
        TicketWings,
        Obnenix,
        Facebook
    }

    public enum TicketTypes
    {
        Movie,
        Drama,
        Exhibit,
        Ext
    }

    public enum TradeTypes
    {
        Sell,
        Buy
    }

    public enum PolicyTypes
    {
        Terms,
        Privacy
    }

    public enum AlertTypes
    {
        None,
        Fraud,
        Wrong,
        Etc
    }

    public enum GenderTypes
    {
        Male,
        Female
    }
}
