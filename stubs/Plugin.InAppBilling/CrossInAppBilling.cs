// Stands in for Plugin.InAppBilling's CrossInAppBilling and its billing service. There is no store:
// a purchase answers unpaid (null) and nothing is owned, unless a test recorded a purchase itself
// (RecordPurchaseForTest).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Plugin.InAppBilling.Abstractions;

namespace Plugin.InAppBilling
{
    public static class CrossInAppBilling
    {
        public static InAppBillingService Current { get; } = new InAppBillingService();

        /// <summary>
        /// Only tests call this: records a purchase of the product as if the store had made it, so
        /// the next PurchaseAsync of that product and GetPurchasesAsync return it until it is consumed.
        /// </summary>
        public static void RecordPurchaseForTest(string productId, string purchaseToken) =>
            Current.Record(new InAppBillingPurchase
            {
                ProductId = productId,
                PurchaseToken = purchaseToken,
                State = PurchaseState.Purchased,
                TransactionDateUtc = DateTime.UtcNow
            });
    }

    public class InAppBillingService
    {
        readonly List<InAppBillingPurchase> owned = new List<InAppBillingPurchase>();

        internal void Record(InAppBillingPurchase purchase)
        {
            lock (owned) owned.Add(purchase);
        }

        public Task<bool> ConnectAsync(ItemType itemType = ItemType.InAppPurchase) => Task.FromResult(true);

        public Task DisconnectAsync() => Task.CompletedTask;

        /// <summary>The recorded, unconsumed purchase of the product; null (unpaid) when there is none.</summary>
        public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string payload, IInAppBillingVerifyPurchase verifyPurchase = null)
        {
            lock (owned) return Task.FromResult(owned.FirstOrDefault(p => p.ProductId == productId));
        }

        public Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType, IInAppBillingVerifyPurchase verifyPurchase = null)
        {
            lock (owned) return Task.FromResult<IEnumerable<InAppBillingPurchase>>(owned.ToArray());
        }

        public Task<bool> ConsumePurchaseAsync(string productId, string purchaseToken)
        {
            lock (owned) return Task.FromResult(owned.RemoveAll(p => p.ProductId == productId && p.PurchaseToken == purchaseToken) > 0);
        }
    }
}
