/*
 * Send serializes one PlayerMessage into a fresh NetBuffer and deserializes it into another. It
 * reports the byte count and checks that every written byte was read. The test shows the first
 * send carrying every set field, including the nested rank and payment messages. Later sends carry
 * only what changed on the sender, and fields not sent keep the receiver's local values.
 */
using System;
using Gravity.ShootArrow;
using Lidgren.Network;
using Xunit;

public class PlayerMessageTests
{
    static PlayerMessage Send(PlayerMessage from, PlayerMessage to, out int length)
    {
        var buffer = new NetBuffer();
        from.Serialize(buffer);
        length = buffer.LengthBytes;
        to.Deserialize(buffer);
        // Equal position and length means Deserialize read exactly what Serialize wrote.
        Assert.Equal(length, buffer.Position);
        return to;
    }

    [Fact]
    public void SendsOnlyWhatChangedSinceLastSerializeWithNestedMessages()
    {
        var server = new PlayerMessage
        {
            UserID = "u1",
            Username = "ann",
            Gold = 1500,
            CarModelID = "car_02",
            CarModelSkinIndex = 1,
            RegistDate = new DateTime(2021, 3, 4, 5, 6, 7),
            FreeReviveFlag = true,
        };
        server.LocalPlayerRank.Rank = 4;
        server.PaymentState.PackageFlag = PackageCategoryFlag.NoAds;
        var client = new PlayerMessage();
        int length;

        Send(server, client, out length);
        Assert.Equal("ann", client.Username);
        Assert.Equal(1500, client.Gold);
        Assert.Equal("car_02", client.CarModelID);
        Assert.Equal(1, client.CarModelSkinIndex);
        Assert.Equal(new DateTime(2021, 3, 4, 5, 6, 7), client.RegistDate);
        Assert.True(client.FreeReviveFlag);
        Assert.Equal(4, client.LocalPlayerRank.Rank);
        Assert.Equal(PackageCategoryFlag.NoAds, client.PaymentState.PackageFlag);

        client.Username = "kept locally";
        server.Gold = 900;
        // Diamond is assigned 0, yet the byte count below leaves room for the gold value only, so
        // this assignment puts nothing on the wire.
        server.Diamond = 0;
        Send(server, client, out length);
        // int mask, the gold long, and the two nested messages' empty masks
        Assert.Equal(4 + 8 + 1 + 1, length);
        Assert.Equal(900, client.Gold);
        // The client's own username survives, as the server's username did not change.
        Assert.Equal("kept locally", client.Username);

        Send(server, client, out length);
        // With nothing changed, only the int mask and the two one-byte nested masks are sent, six
        // bytes.
        Assert.Equal(4 + 1 + 1, length);
    }
}
