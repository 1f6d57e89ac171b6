/*
 * Rolls 200 values from a 2-to-5 range and from the same range with its bounds swapped.
 */
using Gravity.ShootArrow;
using Xunit;

public class RangeTests
{
    [Fact]
    public void RollsStayInsideTheirBoundsEvenWhenSwapped()
    {
        UnityEngine.Engine.Reset();
        var range = new Range { MinValue = 2, MaxValue = 5 };
        // Min greater than Max still keeps its rolls between 2 and 5.
        var swapped = new Range { MinValue = 5, MaxValue = 2 };
        var seen = new bool[6];

        for (int i = 0; i < 200; i++)
        {
            float f = range.RangeValue();
            Assert.InRange(f, 2f, 5f);
            Assert.InRange(swapped.RangeValue(), 2f, 5f);
            int n = range.RangeValue2Int();
            Assert.InRange(n, 2, 5);
            seen[n] = true;
        }

        // Every integer from 2 to 5 came up, so both ends are reachable. Amount counts them as 5 −
        // 2 + 1 = 4 for either bound order.
        Assert.True(seen[2] && seen[3] && seen[4] && seen[5]);
        Assert.Equal(4, range.Amount());
        Assert.Equal(4, swapped.Amount());
    }
}
