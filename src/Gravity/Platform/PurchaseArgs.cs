namespace Gravity.Platform
{
    /// <summary>
    /// The product a purchase is for; it comes back unchanged in the purchase callbacks.
    /// </summary>
    public class PurchaseArgs
    {
        public string productID;
    }
}
