/*
 * Client-side IServerService that turns each call into a single Lidgren message and sends it
 * immediately. Every request follows the same path. CreateMessage takes a new NetOutgoingMessage
 * from the shared NetClient. The method writes a ushort code that differs from method to method,
 * then its arguments in a fixed order. SendMessage runs the finished message through the
 * MessageCodec and hands it to the client. All requests use ReliableOrdered delivery, so lost
 * packets are retransmitted and messages arrive in the order sent. The NetSendResult returned by
 * SendMessage is dropped by every request method, so callers get no send status back.
 */
using Lidgren.Network;
using System;
using System.Reflection;
using UnityEngine;

namespace Gravity.ShootArrow
{
    public class ServerServiceProxy : IServerService
    {
        private static readonly ILogger logger = new UnityLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The single client used to create and send every message. The codec built in the
        /// constructor is bound to it as well.
        /// </summary>
        private NetClient client;
        /// <summary>
        /// Created once per proxy around the same client. It is applied to each message right
        /// before sending, after all fields are written.
        /// </summary>
        private MessageCodec messageEncoder;

        /// <summary>
        /// After the code come the username and then the password, each as a Lidgren string. The
        /// receiver must read them in this order.
        /// </summary>
        public void CreateAccount(string username, string password)
        {
            var msg = CreateMessage();
            msg.Write((ushort)3795);
            msg.Write(username);
            msg.Write(password);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// Same payload layout as CreateAccount. Only the leading code tells the two requests
        /// apart.
        /// </summary>
        public void Login(string username, string password)
        {
            var msg = CreateMessage();
            msg.Write((ushort)47378);
            msg.Write(username);
            msg.Write(password);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// The code alone, with no payload.
        /// </summary>
        public void Logout()
        {
            var msg = CreateMessage();
            msg.Write((ushort)56275);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// The code followed by one string. An empty username is sent as an empty string.
        /// </summary>
        public void SetUsername(string username)
        {
            var msg = CreateMessage();
            msg.Write((ushort)24157);
            msg.Write(username);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// One string after the code.
        /// </summary>
        public void SetUserIcon(string icon)
        {
            var msg = CreateMessage();
            msg.Write((ushort)36278);
            msg.Write(icon);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// This method, GetInventoryData and GetStateData all send only their code, and nothing
        /// else separates them.
        /// </summary>
        public void GetPlayerData()
        {
            var msg = CreateMessage();
            msg.Write((ushort)41605);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        public void GetInventoryData()
        {
            var msg = CreateMessage();
            msg.Write((ushort)18886);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        public void GetStateData()
        {
            var msg = CreateMessage();
            msg.Write((ushort)24355);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        public void BuyShopItem(string id)
        {
            var msg = CreateMessage();
            msg.Write((ushort)20507);
            msg.Write(id);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// The enum is cast to int and goes on the wire as its numeric value, so renumbering
        /// ItemType members changes what is sent. For example, a member with value 2 is written as
        /// the int 2, then the itemID string, then the bool.
        /// </summary>
        public void BuyItem(ItemType itemType, string itemID, bool isViewAds)
        {
            var msg = CreateMessage();
            msg.Write((ushort)20552);
            msg.Write((int)itemType);
            msg.Write(itemID);
            msg.Write(isViewAds);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// Same type-then-ID layout as BuyItem but without the trailing bool.
        /// </summary>
        public void SelectCharacter(ItemType itemType, string itemID)
        {
            var msg = CreateMessage();
            msg.Write((ushort)18888);
            msg.Write((int)itemType);
            msg.Write(itemID);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// The level ID is written as an int here, while StartEndlessLevel writes a string ID.
        /// </summary>
        public void StartStoryLevel(int levelID)
        {
            var msg = CreateMessage();
            msg.Write((ushort)3741);
            msg.Write(levelID);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// The whole message object goes through WriteObject, so its byte layout is set by that
        /// writer and by the LevelEndMessage type, not by this method.
        /// </summary>
        public void EndStoryLevel(LevelEndMessage message)
        {
            var msg = CreateMessage();
            msg.Write((ushort)35854);
            msg.WriteObject(message);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// A string level ID, unlike the int used for story levels.
        /// </summary>
        public void StartEndlessLevel(string levelID)
        {
            var msg = CreateMessage();
            msg.Write((ushort)60859);
            msg.Write(levelID);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// Same shape as EndStoryLevel, a LevelEndMessage through WriteObject, with only the code
        /// changed.
        /// </summary>
        public void EndEndlessLevel(LevelEndMessage message)
        {
            var msg = CreateMessage();
            msg.Write((ushort)31831);
            msg.WriteObject(message);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// stateCount is written as a plain int.
        /// </summary>
        public void SetTutorialState(int stateCount)
        {
            var msg = CreateMessage();
            msg.Write((ushort)2376);
            msg.Write(stateCount);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        public void GetTutorialState()
        {
            var msg = CreateMessage();
            msg.Write((ushort)1607);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// The flag is written as an unsigned 32-bit value. The reader must read it as unsigned to
        /// get values above int.MaxValue back unchanged.
        /// </summary>
        public void SetTutorialFlag(uint flag)
        {
            var msg = CreateMessage();
            msg.Write((ushort)20157);
            msg.Write(flag);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        public void GetTutorialFlag()
        {
            var msg = CreateMessage();
            msg.Write((ushort)16809);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// Only the code is sent, with no day or reward ID.
        /// </summary>
        public void ClaimDailyReward()
        {
            var msg = CreateMessage();
            msg.Write((ushort)20124);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// The mission ID goes out as a single int after the code.
        /// </summary>
        public void ClaimDailyMission(int missionID)
        {
            var msg = CreateMessage();
            msg.Write((ushort)1954);
            msg.Write(missionID);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// Sends the new level number as an int. Which rewards that level earns is not part of this
        /// message.
        /// </summary>
        public void ClaimPlayerLevelReward(int newPlayerLevel)
        {
            var msg = CreateMessage();
            msg.Write((ushort)29029);
            msg.Write(newPlayerLevel);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        public void ModifyLevelState(int id)
        {
            var msg = CreateMessage();
            msg.Write((ushort)34280);
            msg.Write(id);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// Four fields in order: int id, bool isNew, bool isUnlock, int starNum. The bools sit
        /// between the two ints, so the reader must follow exactly this order and these types.
        /// </summary>
        public void ModifyLevelStateDetail(int id, bool isNew, bool isUnlock, int starNum)
        {
            var msg = CreateMessage();
            msg.Write((ushort)59901);
            msg.Write(id);
            msg.Write(isNew);
            msg.Write(isUnlock);
            msg.Write(starNum);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// One int index after the code.
        /// </summary>
        public void ModifyUnlockLevel(int levelIndex)
        {
            var msg = CreateMessage();
            msg.Write((ushort)18503);
            msg.Write(levelIndex);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// The full ShopItemData goes through WriteObject first, then the id string. The reader has
        /// to finish decoding the object before it can read the id.
        /// </summary>
        public void OpenGachaBox(ShopItemData shopItem, string id)
        {
            var msg = CreateMessage();
            msg.Write((ushort)22151);
            msg.WriteObject(shopItem);
            msg.Write(id);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// The int is sent as given, so a negative value goes out unchanged.
        /// </summary>
        public void AddPlayerEmpircle(int empircle)
        {
            var msg = CreateMessage();
            msg.Write((ushort)5969);
            msg.Write(empircle);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// The code alone, with no payload.
        /// </summary>
        public void FetchFreeGachaBox()
        {
            var msg = CreateMessage();
            msg.Write((ushort)24659);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// The chosen plate item is sent whole through WriteObject.
        /// </summary>
        public void FetchLuckyPlateReward(LuckyPlateItem item)
        {
            var msg = CreateMessage();
            msg.Write((ushort)33753);
            msg.WriteObject(item);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// The id string first, then the DateTime, encoded by whichever Write overload accepts a
        /// DateTime.
        /// </summary>
        public void ModifyFreeGold(string id, DateTime date)
        {
            var msg = CreateMessage();
            msg.Write((ushort)41230);
            msg.Write(id);
            msg.Write(date);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// Icon first, then name. Both are strings, so swapped arguments at a call site would
        /// compile and be sent as they are.
        /// </summary>
        public void ModifyPlayerIconAndName(string icon, string name)
        {
            var msg = CreateMessage();
            msg.Write((ushort)17994);
            msg.Write(icon);
            msg.Write(name);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// The rank data is sent whole through WriteObject.
        /// </summary>
        public void RefreshRank(RankDataMessage datas)
        {
            var msg = CreateMessage();
            msg.Write((ushort)28015);
            msg.WriteObject(datas);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// The currency enum is written as an int, then the amount as given. A negative amount goes
        /// out as a negative int.
        /// </summary>
        public void ModifyMoney(CurrencyType currency, int amount)
        {
            var msg = CreateMessage();
            msg.Write((ushort)47542);
            msg.Write((int)currency);
            msg.Write(amount);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// The config object is sent whole through WriteObject.
        /// </summary>
        public void AddByNewGachaBoxConfig(NewGachaBoxConfig config)
        {
            var msg = CreateMessage();
            msg.Write((ushort)44533);
            msg.WriteObject(config);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// The id string, then the bool.
        /// </summary>
        public void UnlockCarModel(string id, bool isFreeUnlock)
        {
            var msg = CreateMessage();
            msg.Write((ushort)62673);
            msg.Write(id);
            msg.Write(isFreeUnlock);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// The id string, then the int skin index.
        /// </summary>
        public void UnlockCarSkin(string id, int skinIndex)
        {
            var msg = CreateMessage();
            msg.Write((ushort)11809);
            msg.Write(id);
            msg.Write(skinIndex);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// Same layout as UnlockCarSkin, id then skin index. Only the code differs.
        /// </summary>
        public void SelectedCarSkin(string id, int skinIndex)
        {
            var msg = CreateMessage();
            msg.Write((ushort)4293);
            msg.Write(id);
            msg.Write(skinIndex);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }


        /// <summary>
        /// client is stored without a check. If it is null, the first request fails with a
        /// NullReferenceException in CreateMessage.
        /// </summary>
        public ServerServiceProxy(NetClient client)
        {
            this.client = client;
            this.messageEncoder = new MessageCodec(this.client);
        }

        /// <summary>
        /// Each request takes a new message from the client rather than reusing one.
        /// </summary>
        public NetOutgoingMessage CreateMessage()
        {
            return client.CreateMessage();
        }

        /// <summary>
        /// The codec sees the message only after the calling method has written every field and
        /// just before client.SendMessage. The client's NetSendResult is returned unchanged.
        /// </summary>
        public NetSendResult SendMessage(NetOutgoingMessage msg, NetDeliveryMethod method)
        {
            messageEncoder.EncodeMessage(msg);
            return client.SendMessage(msg, method);
        }
    }
}
