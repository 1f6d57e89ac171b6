/*
 * Checks the client side of the protocol. Every reply or push the game server sends reaches
 * ClientService as the event named after its message type, carrying the same arguments.
 * NetworkMessageHandlers hands a message to the handler registered for its leading number. Record
 * hooks one callback to all ClientService events through compiled expression trees, so a single
 * list catches every event whatever its signature.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Gravity;
using Gravity.ShootArrow;
using Lidgren.Network;
using Newtonsoft.Json;
using Xunit;
using C = Gravity.ShootArrow.ClientServiceMsgType;

public class ClientServiceTests
{
    // Subscribes record to every ClientService event, for the life of the returned handle.
    static IDisposable Record(Action<string, object[]> record)
    {
        // Each event and its handler are kept, so the returned Undo can remove exactly what was
        // added.
        var added = new List<(System.Reflection.EventInfo, Delegate)>();
        foreach (var ev in typeof(ClientService).GetEvents())
        {
            // There is one expression parameter per parameter of the event delegate's Invoke, so
            // the compiled handler matches that delegate type.
            var ps = ev.EventHandlerType.GetMethod("Invoke").GetParameters().Select(p => Expression.Parameter(p.ParameterType)).ToArray();
            // The body boxes every argument into an object array and calls record with the event's
            // name.
            var body = Expression.Invoke(Expression.Constant(record), Expression.Constant(ev.Name),
                Expression.NewArrayInit(typeof(object), ps.Select(p => Expression.Convert(p, typeof(object)))));
            var handler = Expression.Lambda(ev.EventHandlerType, body, ps).Compile();
            ev.AddEventHandler(ClientService.Instance, handler);
            added.Add((ev, handler));
        }
        // Disposing the handle removes each handler from the singleton again, so no later test
        // sees them.
        return new Undo(() => added.ForEach(a => a.Item1.RemoveEventHandler(ClientService.Instance, a.Item2)));
    }

    /// <summary>
    /// Runs the given action on Dispose, which lets Record be used in a using block.
    /// </summary>
    sealed class Undo : IDisposable
    {
        readonly Action undo;
        public Undo(Action undo) { this.undo = undo; }
        public void Dispose() { undo(); }
    }

    // Each reply the server sends raises the event of the same name with the fields read in wire
    // order (enums as their int codes); a push event gets the buffer at its first payload byte.
    [Fact]
    public void EveryReplyRaisesItsEventWithItsFieldsInWireOrder()
    {
        var gachabox = new GachaboxReplyMessage { ItemID = "g", Amount = 3 };
        // Each row holds a message type and the field values the server writes for it, in order.
        var replies = new (C code, object[] fields)[]
        {
            (C.NotifyError, new object[] { 1 }), (C.ReplyCreateAccount, new object[] { 1, "uid" }), (C.ReplyLogin, new object[] { 1, "sid" }),
            (C.ReplyLogout, new object[] { 1 }), (C.ReplySetUsername, new object[] { 1 }), (C.ReplySetUserIcon, new object[] { 1 }),
            (C.PushPlayerData, new object[] { 42 }), (C.PushInventoryData, new object[] { 43 }), (C.PushStateData, new object[] { 44 }),
            (C.ReplyBuyShopItem, new object[] { 1, "id", "error" }), (C.ReplyBuyItem, new object[] { 1, 2, "id" }),
            (C.ReplySelectCharacter, new object[] { 1, 2, "id" }), (C.ReplyStartStoryLevel, new object[] { 1 }),
            (C.ReplyEndStoryLevel, new object[] { 1 }), (C.ReplyStartEndlessLevel, new object[] { 1 }), (C.ReplyEndEndlessLevel, new object[] { 1 }),
            (C.ReplyReviveCharacter, new object[] { 1 }), (C.ReplyGetViewAdCountDown, new object[0]),
            (C.ReplyViewAd, new object[] { 1, new ViewAdReplyMessage { AdItemID = "ad" } }), (C.ReplyOpenGachabox, new object[] { 1, gachabox }),
            (C.ReplyGetFreeGachaboxCountdown, new object[] { 1, new FreeGachaboxCountdownMessage { HasCountdown = true, Countdown = TimeSpan.FromMinutes(5) } }),
            (C.ReplyOpenAdsGachabox, new object[] { 1, 2, gachabox }), (C.ReplyClaimAdsGachaboxReward, new object[] { 1, gachabox }),
            (C.ReplySetTutorialState, new object[] { 1, 2 }), (C.ReplyGetTutorialState, new object[] { 2 }), (C.ReplySetTutorialFlag, new object[] { 1, 2u }),
            (C.ReplyGetTutorialFlag, new object[] { 2u }), (C.ReplyClaimDailyReward, new object[] { 1, new RewardReplyMessage() }),
            (C.ReplyClaimDailyMission, new object[] { 1 }), (C.ReplyClaimPlayerLevelReward, new object[] { 5, 1 }),
            (C.ReplyOpenGachaBox, new object[] { 1, new GachaReplyMessage { rarityGachaBoxID = "Wood", rewards = { "2" } } }),
            (C.ReplyAddPlayerEmpircle, new object[0]), (C.ReplayModifyPlayerEquipment, new object[] { 1, 0 }), (C.ReplyModifyEquipment, new object[] { 1 }),
            (C.ReplyEquipmentUograde, new object[] { 1 }), (C.ReplyModifyMoney, new object[] { 1 }), (C.ReplyFetchFreeGachaBox, new object[] { 1 }),
            (C.ReplyFetchDayBattleGachaBox, new object[] { 1 }), (C.ReplyWinBattle, new object[0]), (C.ReplyRefreshGachaBox, new object[0]),
            (C.ReplyDelBattleGachaBox, new object[] { "id" }), (C.ReplyFetchLuckyPlate, new object[] { new LuckyPlateItem { index = 2 } }),
            (C.ReplyModifyLuckyPlate, new object[] { 1 }), (C.ReplyModifyDayReward, new object[] { 1 }), (C.RelayModifyFreeGold, new object[] { "id", 1 }),
            (C.RelayModifyPlayerIconAndName, new object[] { 1 }), (C.RelayPurchaseEquipment, new object[] { 1 }), (C.RelaySelectedCarSkin, new object[] { 1 }),
        };
        // using var disposes the scene at the end of the test, shutting down the client and
        // server.
        using var net = new NetScene();
        net.Connect();
        var raised = new List<(string, object[])>();
        // A NetBuffer argument is replaced by the int read from it. This checks that a push event
        // got the buffer positioned at its payload: 42, 43 or 44.
        using (Record((name, args) => raised.Add((name, args.Select(a => a is NetBuffer b ? b.ReadInt32() : a).ToArray()))))
        {
            // All replies are pushed first. NetScene.Until then steps frames until that many
            // events have arrived, or gives up after 3 s.
            foreach (var (code, fields) in replies) net.Server.Push(code, fields);
            Assert.True(NetScene.Until(() => raised.Count == replies.Length));
        }
        // Comparing JSON text compares the reply objects by value. Json.NET writes enums as
        // numbers by default, so an enum argument matches its int in the table. code + "Event"
        // gives the expected event name.
        Assert.Equal(replies.Select(r => (r.code + "Event", JsonConvert.SerializeObject(r.fields))),
            raised.Select(r => (r.Item1, JsonConvert.SerializeObject(r.Item2))));
    }

    // Dispatch reads only the leading number before the handler runs; an unregistered number is
    // refused with nothing else read.
    [Fact]
    public void DispatchHandsOnTheMessageAfterItsNumber()
    {
        var handlers = new NetworkMessageHandlers();
        int read = 0;
        handlers.RegisterHandler(7, m => read = m.ReadInt32());
        NetIncomingMessage Message(ushort code) { var m = new NetIncomingMessage(); m.Write(code); m.Write(99); return m; }
        Assert.True(handlers.Dispatch(Message(7)));
        var unknown = Message(8);
        Assert.False(handlers.Dispatch(unknown));
        // The registered handler read the 99 itself, while the refused message was left at
        // position 2.
        Assert.Equal((99, 2), (read, unknown.Position));
    }
}
