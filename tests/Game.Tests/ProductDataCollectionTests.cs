/*
 * Adds two products, then looks them up by product ID and by Apple ID, getting the same instances
 * back. An unknown ID returns null and logs a warning naming that ID.
 */
using Gravity.Platform;
using Gravity.ShootArrow;
using Xunit;

public class ProductDataCollectionTests
{
    [Fact]
    public void FindsByIdAndAppleIdAndWarnsOnUnknown()
    {
        var products = new ProductDataCollection();
        var coins = new ProductData { productID = "coins", appleAppStoreID = "ios.coins" };
        var noAds = new ProductData { productID = "noads", appleAppStoreID = "ios.noads" };
        products.AddProductData(coins);
        products.AddProductData(noAds);

        Assert.Same(noAds, products.GetProductDataByProductID("noads"));
        Assert.Same(coins, products.GetProductDataByIOSProductID("ios.coins"));

        // Seeded with a real product, so the null checks prove the lookups themselves returned
        // null.
        ProductData missing = coins;
        string log = TestScene.Logged(() => missing = products.GetProductDataByProductID("gems"));
        Assert.Null(missing);
        Assert.Contains("Warning: Invalid product ID gems", log);
        // "coins" is a product ID, not an Apple ID, so the iOS lookup misses it. The warning still
        // says product ID.
        log = TestScene.Logged(() => missing = products.GetProductDataByIOSProductID("coins"));
        Assert.Null(missing);
        Assert.Contains("Warning: Invalid product ID coins", log);
    }
}
