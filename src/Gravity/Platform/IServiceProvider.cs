/*
 * Declares platform services. Setup receives an IServiceProviderListener and a product collection,
 * IsReady reports readiness, and the remaining calls cover purchases, restores, rating, the forum,
 * recording, localized prices looked up by product ID, and exiting the game.
 */
namespace Gravity.Platform
{
    public interface IServiceProvider
    {
        bool IsReady { get; }

        void Setup(IServiceProviderListener listener, ProductDataCollection products);

        void Purchase(PurchaseArgs args);

        void RestorePurchases();

        void RateGame();

        void ShowForum();

        void StartRecord();

        void StopRecording();

        string GetLocalizedPriceString(string productID);

        string GetLocalizedCurrencyCode(string productID);

        decimal GetLocalizedPrice(string productID);

        void ExitGame();
    }
}
