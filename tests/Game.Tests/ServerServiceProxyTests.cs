using System;
using System.Linq;
using Gravity;
using Gravity.ShootArrow;
using Lidgren.Network;
using Newtonsoft.Json;
using Xunit;

public class ServerServiceProxyTests
{
    /// <summary>
    /// One call's expected fields: the request code first, then the arguments in order.
    /// </summary>
    static object[] F(params object[] fields) => fields;

    // Each request of both proxies reaches the server, in call order, as its code and then its
    // fields in order, and nothing more.
    [Fact]
    public void EveryRequestReachesTheServerWithItsCodeAndFieldsInOrder()
    {
        using var net = new NetScene();
        net.Connect();
        // Both proxies share one client, so all requests travel one connection in call order.
        var p = new ServerServiceProxy(NetworkCore.Instance.Client);
        var n = new ServerNetworkServiceProxy(NetworkCore.Instance.Client);
        // Message objects are compared through their JSON, so they need only serialize the same
        // way.
        var (end, shop, plate, rank, gacha) = (new LevelEndMessage { LevelID = 3 }, new ShopItemData(), new LuckyPlateItem { index = 2 }, new RankDataMessage(), new NewGachaBoxConfig { ItemID = "2" });
        var (account, again, info, mail, doc, patch) = (new AccountArgs { accountID = "a" }, new ReconnectArgs { loginToken = "t" }, new PlatformInfo { channelID = "c" }, new ServiceMailMessage { content = "m" }, new CloudDocumentPackage(), new CloudPatchPackage());
        var date = new DateTime(2020, 1, 2);
        // Calls with the same name in both proxies, such as CreateAccount, carry the same code.
        // Enum arguments are expected as their int value.
        var calls = new (Action call, object[] fields)[]
        {
            (() => p.CreateAccount("u", "pw"), F(3795, "u", "pw")), (() => p.Login("u", "pw"), F(47378, "u", "pw")),
            (() => p.Logout(), F(56275)), (() => p.SetUsername("n"), F(24157, "n")), (() => p.SetUserIcon("i"), F(36278, "i")),
            (() => p.GetPlayerData(), F(41605)), (() => p.GetInventoryData(), F(18886)), (() => p.GetStateData(), F(24355)),
            (() => p.BuyShopItem("s"), F(20507, "s")), (() => p.BuyItem(ItemType.Character, "c", true), F(20552, (int)ItemType.Character, "c", true)),
            (() => p.SelectCharacter(ItemType.Character, "d"), F(18888, (int)ItemType.Character, "d")),
            (() => p.StartStoryLevel(3), F(3741, 3)), (() => p.EndStoryLevel(end), F(35854, end)),
            (() => p.StartEndlessLevel("e"), F(60859, "e")), (() => p.EndEndlessLevel(end), F(31831, end)),
            (() => p.SetTutorialState(4), F(2376, 4)), (() => p.GetTutorialState(), F(1607)),
            (() => p.SetTutorialFlag(5u), F(20157, 5u)), (() => p.GetTutorialFlag(), F(16809)), (() => p.ClaimDailyReward(), F(20124)),
            (() => p.ClaimDailyMission(6), F(1954, 6)), (() => p.ClaimPlayerLevelReward(7), F(29029, 7)),
            (() => p.ModifyLevelState(8), F(34280, 8)), (() => p.ModifyLevelStateDetail(9, true, false, 2), F(59901, 9, true, false, 2)),
            (() => p.ModifyUnlockLevel(10), F(18503, 10)), (() => p.OpenGachaBox(shop, "Wood"), F(22151, shop, "Wood")),
            (() => p.AddPlayerEmpircle(11), F(5969, 11)), (() => p.FetchFreeGachaBox(), F(24659)),
            (() => p.FetchLuckyPlateReward(plate), F(33753, plate)), (() => p.ModifyFreeGold("g", date), F(41230, "g", date)),
            (() => p.ModifyPlayerIconAndName("i", "n"), F(17994, "i", "n")), (() => p.RefreshRank(rank), F(28015, rank)),
            (() => p.ModifyMoney(CurrencyType.Diamond, 12), F(47542, (int)CurrencyType.Diamond, 12)),
            (() => p.AddByNewGachaBoxConfig(gacha), F(44533, gacha)), (() => p.UnlockCarModel("car", true), F(62673, "car", true)),
            (() => p.UnlockCarSkin("car", 1), F(11809, "car", 1)), (() => p.SelectedCarSkin("car", 2), F(4293, "car", 2)),
            (() => n.CreateAccount(account), F(3795, account)), (() => n.Login(account), F(47378, account)), (() => n.Logout(), F(56275)),
            (() => n.Reconnect(again), F(50356, again)), (() => n.GetServerVersion(), F(8152)), (() => n.SetUsername("n"), F(24157, "n")),
            (() => n.SetUserIcon("i"), F(36278, "i")), (() => n.SetPlayerLevel(3), F(27444, 3)), (() => n.SetDeviceToken("t"), F(29208, "t")),
            (() => n.SetPlatformInfo(info), F(5729, info)), (() => n.GetAccountData(), F(49181)), (() => n.GetGameStateData(), F(49799)),
            (() => n.GetMailboxData(), F(16075)), (() => n.GetSocialData(), F(50008)), (() => n.ReadMail(4), F(38304, 4)),
            (() => n.ClaimMailReward(5), F(11975, 5)), (() => n.StartLadderTournament(), F(13395)), (() => n.GetLadderRank(), F(35230)),
            (() => n.GetLadderLeaderboard(LadderTournamentGroup.Silver, 6L, 7L), F(16623, (int)LadderTournamentGroup.Silver, 6L, 7L)), (() => n.GetNoticeboard(), F(3955)),
            (() => n.RedeemGift("r"), F(5964, "r")), (() => n.SendServiceMail(mail), F(11426, mail)), (() => n.GetPopup(), F(54145)),
            (() => n.DownloadCloudDocument(), F(1810)), (() => n.UploadCloudDocument(doc), F(16464, doc)), (() => n.SyncCloudDocument(patch), F(2737, patch)),
        };
        // Every call goes out before the wait, so ordering is checked across the whole batch.
        foreach (var (call, _) in calls) call();
        Assert.True(NetScene.Until(() => net.Server.Requests.Count == calls.Length));
        // Zip pairs request i with call i, so a request that arrives out of order shows up as a
        // wrong code.
        foreach (var (bytes, (_, fields)) in net.Server.Requests.Zip(calls))
        {
            var b = new NetBuffer();
            b.Write(bytes);
            // A boxed int cannot be unboxed straight to ushort, so the cast goes through int
            // first.
            Assert.Equal((ushort)(int)fields[0], b.ReadUInt16());
            // Primitives, strings and DateTime are compared as read. Any other field is read as a
            // string and compared with its JSON.
            foreach (var f in fields.Skip(1))
                Assert.Equal(f switch { int or uint or long or bool or string or DateTime => f, _ => JsonConvert.SerializeObject(f) }, f switch
                {
                    int => b.ReadInt32(), uint => b.ReadUInt32(), long => b.ReadInt64(), bool => b.ReadBoolean(),
                    DateTime => b.ReadDateTime(), _ => (object)b.ReadString(),
                });
            Assert.Equal(b.LengthBytes, b.Position);
        }
    }
}
