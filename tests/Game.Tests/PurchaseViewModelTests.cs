/*
 * Opens the purchase panel through the UI scene twice, once to commit and once to go back. Each
 * outcome reaches the callback given to Open, and the panel closes.
 */
using UnityEngine;
using System.Collections.Generic;
using Xunit;
using static PurchaseViewModel;

public class PurchaseViewModelTests
{
    [Fact]
    public void ReportsCommitOrBackToTheCallerAndCloses()
    {
        Engine.Reset();
        var boxes = UiScene.Boxes("PurchaseViewModelPanel");
        var purchase = UiScene.Add<PurchaseViewModel>();
        var results = new List<PurchaseResult>();
        // One step after the view model is added, before Open is called.
        Engine.Step(0.02f);

        purchase.Open(PurchaseType.Model, 5, results.Add);
        Assert.True(boxes.IsOpen("PurchaseViewModelPanel"));
        // The number passed to Open appears as Gold.
        Assert.Equal(5, purchase.Gold);
        // A second press before the panel is gone reports nothing more.
        purchase.commitCommand.Execute();
        purchase.commitCommand.Execute();
        Assert.False(boxes.IsOpen("PurchaseViewModelPanel"));

        purchase.Open(PurchaseType.Skin, 0, results.Add);
        Assert.Equal(PurchaseType.Skin, purchase.CurPurchaseType);
        purchase.backCommand.Execute();
        // The second back press also reports nothing more.
        purchase.backCommand.Execute();
        Assert.False(boxes.IsOpen("PurchaseViewModelPanel"));
        // One result per Open, in order, despite the double presses.
        Assert.Equal(new[] { PurchaseResult.Commit, PurchaseResult.Back }, results);
    }
}
