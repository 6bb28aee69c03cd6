namespace Cultivate
{
    /// <summary>
    /// The store's word on the subscription offer. The store is not here, so it stays false
    /// (unpaid); only a test sets it.
    /// </summary>
    public class CheckSubscription
    {
        public static bool isSubscriptionActive;
    }
}
