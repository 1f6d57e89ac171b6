/*
 * Round-trips a DateTime, three message objects and a null through one NetBuffer using the Write
 * and WriteObject extensions. They are read back in the same order with ReadDateTime and
 * ReadObject, given the expected type. The final check shows the reads consumed exactly what was
 * written.
 */
using System;
using System.Collections.Generic;
using Gravity;
using Gravity.ShootArrow;
using Lidgren.Network;
using Xunit;

public class NetBufferExtensionTests
{
    [Fact]
    public void DateTimeAndObjectsReadBackWhatWasWritten()
    {
        // The extra 1234 ticks make the equality check cover sub-second precision, not just whole
        // seconds.
        var date = new DateTime(2022, 12, 31, 23, 59, 58).AddTicks(1234);
        var plate = new LuckyPlateItem { index = 2, weight = 0.5f, count = 3, ItemRef = new ItemReferenceData(ItemType.Currency, "gold") };
        var countdown = new FreeGachaboxCountdownMessage { FreeType = GachaboxType.Advance, HasCountdown = true, Countdown = TimeSpan.FromMinutes(90) };
        var rank = new RankDataMessage();
        // A dictionary entry inside the rank message, so the nested collection round-trip is
        // covered.
        rank.rankDic.Add(3, new RankItemData("i", "cat", 3, 70, true));
        var buffer = new NetBuffer();
        buffer.Write(date);
        buffer.WriteObject(plate);
        buffer.WriteObject(countdown);
        buffer.WriteObject(rank);
        // A null object is written, and later read with a type unrelated to any object written.
        buffer.WriteObject(null);

        Assert.Equal(date, buffer.ReadDateTime());
        var readPlate = (LuckyPlateItem)buffer.ReadObject(typeof(LuckyPlateItem));
        Assert.Equal(plate.ItemRef, readPlate.ItemRef);
        Assert.Equal(3, readPlate.count);
        Assert.Equal(0.5f, readPlate.weight);
        var readCountdown = (FreeGachaboxCountdownMessage)buffer.ReadObject(typeof(FreeGachaboxCountdownMessage));
        Assert.Equal(TimeSpan.FromMinutes(90), readCountdown.Countdown);
        Assert.Equal(GachaboxType.Advance, readCountdown.FreeType);
        var readRank = (RankDataMessage)buffer.ReadObject(typeof(RankDataMessage));
        Assert.Equal("cat", readRank.rankDic[3].Name);
        Assert.True(readRank.rankDic[3].IsLocalPlayer);
        Assert.Null(buffer.ReadObject(typeof(GachaReplyMessage)));
        // Read position equal to written length means no field was over- or under-read.
        Assert.Equal(buffer.LengthBytes, buffer.Position);
    }
}
