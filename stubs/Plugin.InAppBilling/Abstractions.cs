// Stands in for Plugin.InAppBilling's abstractions: the item type, a purchase and its state, the
// purchase exception and the verification hook the app passes nothing for.
using System;

namespace Plugin.InAppBilling.Abstractions
{
    public enum ItemType
    {
        InAppPurchase
    }

    public enum PurchaseState
    {
        Purchased
    }

    public class InAppBillingPurchase
    {
        public PurchaseState State { get; set; }
        public string ProductId { get; set; }
        public string PurchaseToken { get; set; }
        public DateTime TransactionDateUtc { get; set; }
    }

    public class InAppBillingPurchaseException : Exception
    {
    }

    public interface IInAppBillingVerifyPurchase
    {
    }
}
