using System.Collections.Generic;
using Gravity.Platform;
using Gravity.ShootArrow;
using UnityEngine;
using Xunit;

public class ServiceProviderManagerTests
{
    /// <summary>
    /// Resets the engine first so that no store or provider from an earlier test is still in the
    /// scene.
    /// </summary>
    static ServiceProviderManager Store()
    {
        Engine.Reset();
        return UiScene.Add<ServiceProviderManager>();
    }

    [Fact]
    public void InitSetsTheProviderUpAndTheStoreReportsItIsReady()
    {
        var store = Store();
        int inits = 0;
        store.StoreInitCompleted += () => inits++;
        Assert.False(store.CurrentSP.IsReady);

        store.Init();
        Assert.Equal(1, inits);
        Assert.True(store.CurrentSP.IsReady);
    }

    [Fact]
    public void APurchaseFailsWithStoreNotReadyBeforeTheStoreIsReadyAndUnpaidAfter()
    {
        var store = Store();
        var failures = new List<string>();
        int bought = 0;
        store.PurchaseFailed += (args, error) => failures.Add(args.productID + ": " + error);
        store.PurchaseSucceeded += args => bought++;
        var car = new PurchaseArgs { productID = "car2" };

        // Before Init the store itself refuses with the localized not-ready text. After Init the
        // request reaches the provider, which fails it as unpaid. Neither attempt counts as
        // bought.
        store.Purchase(car);
        store.Init();
        store.Purchase(car);
        Assert.Equal(new[] { "car2: " + Localization.Instance.Get(TranslationID.Store_NotReady), "car2: unpaid" }, failures);
        Assert.Equal(0, bought);
    }

    [Fact]
    public void RestoreRateAndPricesPassThroughToTheProvider()
    {
        var store = Store();
        int restored = 0;
        store.RestoreProductItem += args => restored++;
        store.Products.AddProductData(new ProductData { productID = "car2", defaultPrice = 6m });
        store.Init();

        // Restore and rate can only be seen through the log. With no purchases there is nothing to
        // restore, so no restore event fires.
        var log = TestScene.Logged(() => { store.RestorePurchases(); store.RateGame(); });
        Assert.Contains("nothing to restore", log);
        Assert.Contains("rate game", log);
        Assert.Equal(0, restored);
        // The price comes from the registered default price. An unknown product ID gives an empty
        // string instead.
        Assert.Equal("¥6.00", store.GetLocalizedPriceString("car2"));
        Assert.Equal("", store.GetLocalizedPriceString("none"));
    }
}
