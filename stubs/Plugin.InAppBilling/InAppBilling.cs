// Stand-in for Plugin.InAppBilling (not served here): the billing, which no store can answer here.
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

[assembly: InternalsVisibleTo("IPTV_PLAYER.Tests")]

namespace Plugin.InAppBilling
{
    public enum ItemType { InAppPurchase, Subscription }

    public enum PurchaseState { Purchased, Canceled, Pending, Failed }

    public class InAppBillingPurchase
    {
        public string ProductId { get; set; }
        public PurchaseState State { get; set; }
    }

    public interface IInAppBilling
    {
        /// <summary>
        /// The completed purchase, or null when it did not complete.
        /// </summary>
        Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType);
    }

    public static class CrossInAppBilling
    {
        /// <summary>
        /// Only the app's tests may put another billing in place.
        /// </summary>
        public static IInAppBilling Current { get; internal set; } = new StoreBilling();
    }

    /// <summary>
    /// No store is reachable here, so no purchase completes.
    /// </summary>
    class StoreBilling : IInAppBilling
    {
        public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType) => Task.FromResult<InAppBillingPurchase>(null);
    }
}
