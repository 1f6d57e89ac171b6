// Stand-in for the game's server, which is not part of this project: a plain server on the
// Lidgren stand-in (stubs/Lidgren), listening on 127.0.0.1. It reads each request the client's
// ServerServiceProxy sends and answers with the reply ClientService registers for it: Success,
// and plain values for the fields the reply carries (the request's own id, level or flag echoed,
// a fresh player, inventory or state message for the Get requests). An opened gacha box draws its
// rewards by weight from the rarity rows of the shipped data (Data/GachaBox in the Resources
// folder). Requests that have no reply of their own (ModifyLevelState, ModifyLevelStateDetail,
// ModifyUnlockLevel, RefreshRank, AddByNewGachaBoxConfig) get none; an unknown or unreadable
// request gets NotifyError(InvalidRequest). It keeps every request's bytes, in arrival order.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Gravity;
using Gravity.ShootArrow;
using Lidgren.Network;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace GameServer
{
    public class Server
    {
        readonly NetServer server;
        readonly List<byte[]> requests = new List<byte[]>();
        readonly Dictionary<ushort, Func<NetBuffer, object[]>> answers;
        readonly Dictionary<string, JObject> rarities;
        readonly System.Random random = new System.Random();
        Thread thread;
        volatile bool running;

        /// <summary>
        /// A server for 127.0.0.1 at port (0: a free port, read back from Port once started; the
        /// client looks at NetworkCore.Port).
        /// </summary>
        public Server(int port)
        {
            server = new NetServer(new NetPeerConfiguration(NetworkCore.AppIdentifier) { Port = port });
            var data = JObject.Parse(Resources.Load<TextAsset>("Data/GachaBox").text);
            rarities = data["RarityItems"].Cast<JObject>().ToDictionary(r => (string)r["ItemID"]);
            answers = new Dictionary<ushort, Func<NetBuffer, object[]>>
            {
                { 3795, r => Reply(ClientServiceMsgType.ReplyCreateAccount, AccountResult.Success, Read(r.ReadString(), r.ReadString())) },
                { 47378, r => Reply(ClientServiceMsgType.ReplyLogin, LoginResult.Success, Read(r.ReadString(), r.ReadString())) },
                { 56275, r => Reply(ClientServiceMsgType.ReplyLogout, LoginResult.Success) },
                { 24157, r => Reply(ClientServiceMsgType.ReplySetUsername, Read(AccountResult.Success, r.ReadString())) },
                { 36278, r => Reply(ClientServiceMsgType.ReplySetUserIcon, Read(AccountResult.Success, r.ReadString())) },
                { 41605, r => Reply(ClientServiceMsgType.PushPlayerData, new PlayerMessage()) },
                { 18886, r => Reply(ClientServiceMsgType.PushInventoryData, new InventoryMessage()) },
                { 24355, r => Reply(ClientServiceMsgType.PushStateData, new StateMessage()) },
                { 20507, r => Reply(ClientServiceMsgType.ReplyBuyShopItem, InventoryResult.Success, r.ReadString(), "") },
                { 20552, r => Reply(ClientServiceMsgType.ReplyBuyItem, InventoryResult.Success, r.ReadInt32(), Read(r.ReadString(), r.ReadBoolean())) },
                { 18888, r => Reply(ClientServiceMsgType.ReplySelectCharacter, SelectionResult.Success, r.ReadInt32(), r.ReadString()) },
                { 3741, r => Reply(ClientServiceMsgType.ReplyStartStoryLevel, Read(LevelResult.Success, r.ReadInt32())) },
                { 35854, r => Reply(ClientServiceMsgType.ReplyEndStoryLevel, Read(LevelResult.Success, r.ReadString())) },
                { 60859, r => Reply(ClientServiceMsgType.ReplyStartEndlessLevel, Read(LevelResult.Success, r.ReadString())) },
                { 31831, r => Reply(ClientServiceMsgType.ReplyEndEndlessLevel, Read(LevelResult.Success, r.ReadString())) },
                { 2376, r => Reply(ClientServiceMsgType.ReplySetTutorialState, MissionResult.Success, r.ReadInt32()) },
                { 1607, r => Reply(ClientServiceMsgType.ReplyGetTutorialState, 0) },
                { 20157, r => Reply(ClientServiceMsgType.ReplySetTutorialFlag, MissionResult.Success, r.ReadUInt32()) },
                { 16809, r => Reply(ClientServiceMsgType.ReplyGetTutorialFlag, 0u) },
                { 20124, r => Reply(ClientServiceMsgType.ReplyClaimDailyReward, DailyRewardResult.Success, new RewardReplyMessage()) },
                { 1954, r => Reply(ClientServiceMsgType.ReplyClaimDailyMission, Read(MissionResult.Success, r.ReadInt32())) },
                { 29029, r => Reply(ClientServiceMsgType.ReplyClaimPlayerLevelReward, r.ReadInt32(), MissionResult.Success) },
                { 34280, r => Read<object[]>(null, r.ReadInt32()) },
                { 59901, r => Read<object[]>(null, r.ReadInt32(), r.ReadBoolean(), r.ReadBoolean(), r.ReadInt32()) },
                { 18503, r => Read<object[]>(null, r.ReadInt32()) },
                { 22151, r => Reply(ClientServiceMsgType.ReplyOpenGachaBox, GachaboxResult.Success, OpenGachaBox(r)) },
                { 5969, r => Read(Reply(ClientServiceMsgType.ReplyAddPlayerEmpircle), r.ReadInt32()) },
                { 24659, r => Reply(ClientServiceMsgType.ReplyFetchFreeGachaBox, ModifyResult.Success) },
                { 33753, r => Reply(ClientServiceMsgType.ReplyFetchLuckyPlate, r.ReadObject(typeof(LuckyPlateItem))) },
                { 41230, r => Reply(ClientServiceMsgType.RelayModifyFreeGold, Read(r.ReadString(), r.ReadDateTime()), ModifyResult.Success) },
                { 17994, r => Reply(ClientServiceMsgType.RelayModifyPlayerIconAndName, Read(ModifyPlayerResult.Success, r.ReadString(), r.ReadString())) },
                { 28015, r => Read<object[]>(null, r.ReadString()) },
                { 47542, r => Reply(ClientServiceMsgType.ReplyModifyMoney, Read(ModifyResult.Success, r.ReadInt32(), r.ReadInt32())) },
                { 44533, r => Read<object[]>(null, r.ReadString()) },
                { 62673, r => Reply(ClientServiceMsgType.RelayPurchaseEquipment, Read(ModifyResult.Success, r.ReadString(), r.ReadBoolean())) },
                { 11809, r => Reply(ClientServiceMsgType.ReplyModifyEquipment, Read(ModifyResult.Success, r.ReadString(), r.ReadInt32())) },
                { 4293, r => Reply(ClientServiceMsgType.RelaySelectedCarSkin, Read(ModifyResult.Success, r.ReadString(), r.ReadInt32())) },
            };
        }

        public int Port => server.Port;

        /// <summary>Every request received so far (code and fields as sent), oldest first.</summary>
        public List<byte[]> Requests
        {
            get { lock (requests) return new List<byte[]>(requests); }
        }

        public void Start()
        {
            server.Start();
            running = true;
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        /// <summary>Stops listening and drops every client.</summary>
        public void Stop()
        {
            running = false;
            thread?.Join();
            server.Shutdown("Server stopped");
        }

        /// <summary>Sends a message the server starts (a push) to every connected client.</summary>
        public void Push(ClientServiceMsgType code, params object[] fields)
        {
            foreach (var connection in server.Connections)
                Send(connection, Reply(code, fields));
        }

        void Serve()
        {
            while (running)
            {
                var msg = server.ReadMessage();
                if (msg == null)
                    Thread.Sleep(1);
                else if (msg.MessageType == NetIncomingMessageType.Data)
                    Answer(msg);
            }
        }

        void Answer(NetIncomingMessage msg)
        {
            lock (requests)
                requests.Add(msg.Data.AsSpan(0, msg.LengthBytes).ToArray());
            object[] reply;
            try
            {
                reply = answers.TryGetValue(msg.ReadUInt16(), out var answer)
                    ? answer(msg) : Reply(ClientServiceMsgType.NotifyError, ServerError.InvalidRequest);
            }
            catch (Exception e) when (e is InvalidOperationException || e is Newtonsoft.Json.JsonException)
            {
                reply = Reply(ClientServiceMsgType.NotifyError, ServerError.InvalidRequest);
            }
            if (reply != null)
                Send(msg.SenderConnection, reply);
        }

        /// <summary>The rarity named by the request (the first one when it names none) and its draws.</summary>
        GachaReplyMessage OpenGachaBox(NetBuffer request)
        {
            request.ReadObject(typeof(ShopItemData));
            var id = request.ReadString();
            var rarity = rarities.TryGetValue(id, out var row) ? row : rarities.Values.First();
            var message = new GachaReplyMessage { rarityGachaBoxID = (string)rarity["ItemID"] };
            var pool = rarity["rewardItems"].ToList();
            for (int i = 0; i < (int)rarity["rewardNum"]; i++)
            {
                int roll = random.Next(pool.Sum(p => (int)p["Weight"]));
                var item = pool.First(p => (roll -= (int)p["Weight"]) < 0);
                message.rewards.Add((string)item["gachaBoxId"]);
            }
            return message;
        }

        void Send(NetConnection connection, object[] reply)
        {
            var msg = server.CreateMessage();
            msg.Write((ushort)(ClientServiceMsgType)reply[0]);
            foreach (var field in reply.Skip(1))
            {
                switch (field)
                {
                    case Enum e: msg.Write(Convert.ToInt32(e)); break;
                    case int i: msg.Write(i); break;
                    case uint u: msg.Write(u); break;
                    case string s: msg.Write(s); break;
                    case IMessage m: m.Serialize(msg); break;
                    default: msg.WriteObject(field); break;
                }
            }
            server.SendMessage(msg, connection, NetDeliveryMethod.ReliableOrdered);
        }

        static object[] Reply(ClientServiceMsgType code, params object[] fields) => fields.Prepend(code).ToArray();

        /// <summary>Answers value once the request's other fields, read only to check them, are read.</summary>
        static T Read<T>(T value, params object[] read) => value;
    }
}
