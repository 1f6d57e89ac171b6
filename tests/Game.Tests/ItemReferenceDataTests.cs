/*
 * Checks ItemReferenceData equality. Two references with the same ItemType and id are equal under
 * ==, Equals and GetHashCode, so either one finds the other's dictionary entry. A different type
 * or id is unequal, and null or a string never equals a reference.
 */
using System.Collections.Generic;
using Gravity.ShootArrow;
using Xunit;

public class ItemReferenceDataTests
{
    [Fact]
    public void EqualByTypeAndIdUsableAsKeyAndNeverEqualToNullOrAnotherType()
    {
        var a = new ItemReferenceData(ItemType.Currency, "gold");
        var same = new Reward(ItemType.Currency, "gold", 5).GetItemRef();

        Assert.True(a == same);
        Assert.True(a.Equals((object)same));
        Assert.Equal(a.GetHashCode(), same.GetHashCode());
        Assert.True(a != new ItemReferenceData(ItemType.Character, "gold"));
        Assert.False(a.Equals(new ItemReferenceData(ItemType.Currency, "gem")));

        var counts = new Dictionary<ItemReferenceData, int> { { a, 1 } };
        // same finds the entry added under a and raises it from 1 to 2.
        counts[same] += 1;
        Assert.Equal(2, counts[a]);

        ItemReferenceData none = null;
        Assert.True(none == null);
        Assert.False(a == null);
        Assert.False(a.Equals((ItemReferenceData)null));
        Assert.False(a.Equals("gold"));
    }
}
