/*
 * Declares callbacks for service provider outcomes: initialization, purchase success or failure
 * with an error string, restored items, record start and stop results, and game exit events.
 */
namespace Gravity.Platform
{
    public interface IServiceProviderListener
    {
        void OnInitialized();

        void OnPurchaseFailed(PurchaseArgs args, string error);

        void OnPurchaseSucceeded(PurchaseArgs args);

        void OnRestoreProductItem(PurchaseArgs args);

        void OnStartRecord(bool success);

        void OnStopRecord(bool success);

        void OnGameExit(bool isExit);

        void OnShowGameExit();
    }
}
