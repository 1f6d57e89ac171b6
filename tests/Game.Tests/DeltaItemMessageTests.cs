/*
 * Round-trips each listed message type through a Lidgren NetBuffer, from a server instance to a
 * client instance. A first full send copies every public property. A send with nothing changed is
 * one byte, and setting a property to its current value does not count as a change. Changing only
 * the last property sends more than one byte and leaves the others as they were.
 */
using System;
using System.Reflection;
using Gravity;
using Gravity.ShootArrow;
using Lidgren.Network;
using Xunit;

/// <summary>
/// The byte-mask messages kept in StateMessage, PlayerMessage and the inventory.
/// </summary>
public class DeltaItemMessageTests
{
    public static TheoryData<Type> Messages = new TheoryData<Type>
    {
        typeof(AdvertisementItemState), typeof(BattleGachaBoxItem), typeof(CarShopUnlockItem),
        typeof(CharacterItem), typeof(Equipment), typeof(FragmentItem), typeof(FreeGlodRewardItem),
        typeof(GachaWeightItem), typeof(LevelChapterState), typeof(LevelMissionMessage),
        typeof(LevelState), typeof(LocalPlayerShooteItem), typeof(MissionMessage),
        typeof(PaymentStateMessage), typeof(PlayerEquipment), typeof(RankItemData),
        typeof(TargetRewardItem),
    };

    /// <summary>
    /// Gives each supported property type a value that depends on the seed. For example, seed 3
    /// gives int 10, "s3", false and enum value 2. Any other type fails the test with its name.
    /// </summary>
    static object Sample(Type type, int seed)
    {
        if (type == typeof(int)) return 7 + seed;
        if (type == typeof(string)) return "s" + seed;
        if (type == typeof(bool)) return seed % 2 == 0;
        if (type == typeof(DateTime)) return new DateTime(2020, 1, 1).AddHours(seed);
        if (type.IsEnum) return Enum.ToObject(type, 1 + seed % 2);
        throw new NotSupportedException(type.Name);
    }

    /// <summary>
    /// Returns the message size in bytes, after asserting that the reader used exactly the bytes
    /// that were written.
    /// </summary>
    static int Send(IMessage from, IMessage to)
    {
        var buffer = new NetBuffer();
        from.Serialize(buffer);
        to.Deserialize(buffer);
        Assert.Equal(buffer.LengthBytes, buffer.Position);
        return buffer.LengthBytes;
    }

    [Theory]
    [MemberData(nameof(Messages))]
    public void SendsOnlyWhatChangedAndAppliesIt(Type type)
    {
        var server = (IMessage)Activator.CreateInstance(type);
        var client = (IMessage)Activator.CreateInstance(type);
        var properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
        int seed = 0;
        foreach (var p in properties)
            p.SetValue(server, Sample(p.PropertyType, seed++));

        Send(server, client);
        foreach (var p in properties)
            Assert.Equal(p.GetValue(server), p.GetValue(client));

        // Nothing has changed since the last send, so only the one-byte mask goes out.
        Assert.Equal(1, Send(server, client));
        var first = properties[0];
        first.SetValue(server, first.GetValue(server));
        Assert.Equal(1, Send(server, client));

        var last = properties[properties.Length - 1];
        var before = first.GetValue(client);
        // Seed properties.Length is one more than the seed this property last held, so the int,
        // string, bool and enum values all differ from before.
        last.SetValue(server, Sample(last.PropertyType, properties.Length));
        Assert.True(Send(server, client) > 1);
        Assert.Equal(Sample(last.PropertyType, properties.Length), last.GetValue(client));
        if (first != last)
            Assert.Equal(before, first.GetValue(client));
    }
}
