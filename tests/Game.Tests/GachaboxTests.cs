/*
 * Checks weighted drawing in Gachabox and AdsGachabox. TotalWeight is the sum of the weights, and
 * a roll picks the first entry whose running total is greater than it. A roll at or past the
 * total, or any roll on an empty box, gives null.
 */
using System.Collections.Generic;
using Gravity.ShootArrow;
using Xunit;

public class GachaboxTests
{
    [Fact]
    public void DrawPicksEntryWhoseRunningWeightPassesTheRoll()
    {
        var entries = new List<GachaboxEntry>
        {
            new GachaboxEntry { Weight = 3, ItemID = "a" },
            new GachaboxEntry { Weight = 0, ItemID = "never" },
            new GachaboxEntry { Weight = 5, ItemID = "b" },
            new GachaboxEntry { Weight = 2, ItemID = "c" },
        };
        var box = new Gachabox(entries, new GachaboxConfig());

        Assert.Equal(10, box.TotalWeight);
        // Weights 3, 0, 5, 2 give running totals 3, 3, 8, 10. So rolls 0–2 give a, 3–7 give b, 8–9
        // give c, and the zero-weight entry is never picked.
        Assert.Equal("a", box.DrawNormalItem(0).ItemID);
        Assert.Equal("a", box.DrawNormalItem(2).ItemID);
        Assert.Equal("b", box.DrawNormalItem(3).ItemID);
        Assert.Equal("c", box.DrawNormalItem(9).ItemID);
        Assert.Null(box.DrawNormalItem(10));
        Assert.Null(new Gachabox(new List<GachaboxEntry>(), null).DrawNormalItem(0));
    }

    [Fact]
    public void AdsDrawWorksTheSameWay()
    {
        var box = new AdsGachabox(new List<AdGachaboxEntry>
        {
            new AdGachaboxEntry { Weight = 3, GachaboxItemIndex = 0 },
            new AdGachaboxEntry { Weight = 5, GachaboxItemIndex = 1, IsNeedShowAd = true },
        });

        Assert.Equal(8, box.TotalWeight);
        Assert.Equal(0, box.DrawNormalItem(2).GachaboxItemIndex);
        Assert.True(box.DrawNormalItem(3).IsNeedShowAd);
        Assert.Null(box.DrawNormalItem(8));
    }
}
