/*
 * Turns incoming server messages into typed C# events for the game client. One instance, built
 * lazily through the nested Instance holder, creates a NetworkMessageHandlers table in its
 * constructor. It then registers one private reader per ClientServiceMsgType, keyed by that type
 * cast to ushort. When the table hands a message to its reader, the reader pulls its fields from
 * the NetIncomingMessage in a fixed order, casts integer codes to result enums and raises the
 * matching public event if it has subscribers. The public Raise methods fire the same events with
 * caller-supplied values and read nothing, so subscribers see both sources alike.
 */
using System;
using Gravity.ShootArrow;
using Gravity.ShootArrow.Logger;
using Lidgren.Network;
using Newtonsoft.Json;

namespace Gravity.ShootArrow
{
    /// <summary>
    /// Each event here is a plain multicast delegate. Subscribers attach with += on Instance.
    /// Because the static readonly instance is never replaced, a subscriber stays attached until it
    /// removes itself.
    /// </summary>
    public class ClientService
    {
        /// <summary>
        /// GetCurrentMethod inside a static field initializer returns the type's static
        /// initializer, so DeclaringType resolves to ClientService and the logger is tagged with
        /// this type without naming it in a string.
        /// </summary>
        private static readonly ILogger logger = new UnityLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Starts null, and no code in this class assigns it; only the ServerService setter changes
        /// it.
        /// </summary>
        private IServerService serverService;
        /// <summary>
        /// Pass-through property with no checks. Assigning null is accepted and simply replaces any
        /// earlier service.
        /// </summary>
        public IServerService ServerService
        {
            get { return serverService; }
            set { this.serverService = value; }
        }

        #region Message Handler
        /// <summary>
        /// Table from ushort message id to reader delegate. It is internal, so other code in the
        /// assembly can reach it; this class fills it only through RegisterHandlers during
        /// construction.
        /// </summary>
        internal NetworkMessageHandlers handlers;
        #endregion

#region Events

        #region Login & Registration
        /// <summary>
        /// Carries the error code, which is the only field NotifyError reads from its message.
        /// </summary>
        public event Action<ServerError> NotifyErrorEvent;
        /// <summary>
        /// The string argument is the uid, read right after the result code.
        /// </summary>
        public event Action<AccountResult, string> ReplyCreateAccountEvent;
        /// <summary>
        /// The string argument is the session id that follows the LoginResult code in the message.
        /// </summary>
        public event Action<LoginResult, string> ReplyLoginEvent;
        /// <summary>
        /// Carries only a code, and reuses the LoginResult enum rather than a logout-specific one.
        /// </summary>
        public event Action<LoginResult> ReplyLogoutEvent;
        #endregion

        #region Account
        /// <summary>
        /// Both account events carry just an AccountResult decoded from a single Int32.
        /// </summary>
        public event Action<AccountResult> ReplySetUsernameEvent;
        public event Action<AccountResult> ReplySetUserIconEvent;
        #endregion

        #region Player

        /// <summary>
        /// The three Push events hand over the incoming message itself, unread, so subscribers must
        /// decode the payload. Since every subscriber gets the same object, they share one read
        /// position: a second subscriber starts where the first stopped reading.
        /// </summary>
        public event Action<NetBuffer> PushPlayerDataEvent;
        public event Action<NetBuffer> PushInventoryDataEvent;
        public event Action<NetBuffer> PushStateDataEvent;



        #endregion

        #region BuyShopItem

        /// <summary>
        /// Arguments arrive as result, then id, then error, matching the read order in
        /// ReplyBuyShopItem.
        /// </summary>
        public event Action<InventoryResult, string, string> ReplyBuyShopItemEvent;

        #endregion

        #region Inventory

        /// <summary>
        /// Both inventory events pass an item type and an item id after a result code. They differ
        /// only in the result enum, InventoryResult versus SelectionResult.
        /// </summary>
        public event Action<InventoryResult, ItemType, string> ReplyBuyItemEvent;
        public event Action<SelectionResult, ItemType, string> ReplySelectCharacterEvent;

        #endregion

        #region Level
        /// <summary>
        /// The four level events each carry one LevelResult. Only the message type they are bound
        /// to tells start from end, and story from endless.
        /// </summary>
        public event Action<LevelResult> ReplyStartStoryLevelEvent;
        public event Action<LevelResult> ReplyEndStoryLevelEvent;

        public event Action<LevelResult> ReplyStartEndlessLevelEvent;
        public event Action<LevelResult> ReplyEndEndlessLevelEvent;

        #endregion

        #region Revive Animal

        /// <summary>
        /// Carries one ReviveResult decoded from an Int32.
        /// </summary>
        public event Action<ReviveResult> ReplyReviveCharacterEvent;

        #endregion

        #region Video Ad
        /// <summary>
        /// Takes no arguments, because its reader reads nothing from the message; subscribers learn
        /// only that the reply arrived.
        /// </summary>
        public event Action ReplyGetViewAdCountDownEvent;
        /// <summary>
        /// The second argument is an object decoded by ReadObject after the result code.
        /// </summary>
        public event Action<ViewAdResult, ViewAdReplyMessage> ReplyViewAdEvent;

        #endregion

        #region Gachabox
        /// <summary>
        /// Both open and countdown replies carry a result code followed by one decoded object. The
        /// object type differs: GachaboxReplyMessage versus FreeGachaboxCountdownMessage.
        /// </summary>
        public event Action<GachaboxResult, GachaboxReplyMessage> ReplyOpenGachaboxEvent;
        public event Action<GachaboxResult, FreeGachaboxCountdownMessage> ReplyGetFreeGachaboxCountdownEvent;

        /// <summary>
        /// The int is an index that sits between the result code and the reply object in the
        /// message.
        /// </summary>
        public event Action<GachaboxResult, int, GachaboxReplyMessage> ReplyOpenAdsGachaboxEvent;
        public event Action<GachaboxResult, GachaboxReplyMessage> ReplyClaimAdsGachaboxRewardEvent;
        #endregion

        #region Mission & Level Reward
        /// <summary>
        /// The int echoes the state value read after the MissionResult code.
        /// </summary>
        public event Action<MissionResult, int> ReplySetTutorialStateEvent;
        /// <summary>
        /// Carries only the state int; no result code is read for this reply.
        /// </summary>
        public event Action<int> ReplyGetTutorialStateEvent;
        /// <summary>
        /// The flag is an unsigned 32-bit value, read after the MissionResult code.
        /// </summary>
        public event Action<MissionResult, uint> ReplySetTutorialFlagEvent;
        public event Action<uint> ReplyGetTutorialFlagEvent;
        public event Action<DailyRewardResult, RewardReplyMessage> ReplyClaimDailyRewardEvent;
        public event Action<MissionResult> ReplyClaimDailyMissionEvent;
        /// <summary>
        /// Argument order is level first, then result, because the reader decodes the level before
        /// the result code, unlike most readers here.
        /// </summary>
        public event Action<int, MissionResult> ReplyClaimPlayerLevelRewardEvent;
        /// <summary>
        /// Separate from ReplyOpenGachaboxEvent, which differs only in a lowercase b. This event
        /// carries a GachaReplyMessage and is bound to the ReplyOpenGachaBox message type.
        /// </summary>
        public event Action<GachaboxResult, GachaReplyMessage> ReplyOpenGachaBoxEvent;

        #endregion

        #region C_ModifyPlayerEmpircle

        /// <summary>
        /// No arguments; its reader reads nothing from the message.
        /// </summary>
        public event Action ReplyAddPlayerEmpircleEvent;

        #endregion

        #region C_ModifyPlayerEquipment

        /// <summary>
        /// Named Replay, as its message type is. Carries the result, then the equipment type read
        /// after it.
        /// </summary>
        public event Action<ModifyResult, Enum_EquipType> ReplayModifyPlayerEquipmentEvent;

        #endregion

        #region C_ModifyEquipment

        /// <summary>
        /// The ModifyResult events below each carry one code decoded from a single Int32. Only the
        /// message type they are bound to tells them apart.
        /// </summary>
        public event Action<ModifyResult> ReplyModifyEquipmentEvent;

        #endregion

        #region C_EquipmentUograde

        public event Action<ModifyResult> ReplyEquipmentUogradeEvent;

        #endregion

        #region C_ModifyMoney

        public event Action<ModifyResult> ReplyModifyMoneyEvent;

        #endregion

        #region C_FetchFreeGachaBox

        public event Action<ModifyResult> ReplyFetchFreeGachaBoxEvent;

        #endregion

        #region C_FetchDayBattleGachaBox

        public event Action<ModifyResult> ReplyFetchDayBattleGachaBoxEvent;

        #endregion

        #region C_WinBattle

        /// <summary>
        /// No arguments; the reply is a bare notification.
        /// </summary>
        public event Action ReplyWinBattleEvent;

        #endregion

        #region C_RefreshGachaBox

        /// <summary>
        /// No arguments; the reply is a bare notification.
        /// </summary>
        public event Action ReplyRefreshGachaBoxEvent;

        #endregion

        #region C_DelBattleGachaBox
        /// <summary>
        /// Carries only the id string; no result code is read for this reply.
        /// </summary>
        public event Action<string> ReplyDelBattleGachaBoxEvent;

        #endregion

        #region C_FetchLuckyPlate

        /// <summary>
        /// Carries a LuckyPlateItem decoded by ReadObject, with no leading result code.
        /// </summary>
        public event Action<LuckyPlateItem> ReplyFetchLuckyPlateEvent;

        #endregion

        #region C_ModifyLuckyPlate

        public event Action<LuckyPlateResult> ReplyModifyLuckyPlateEvent;

        #endregion

        #region C_ModifyDayReward

        public event Action<DayRewardResult> ReplyModifyDayRewardEvent;

        #endregion

        #region S_ModifyFreeGold

        /// <summary>
        /// Passes the id first, then the result, in the same order the reader decodes them.
        /// </summary>
        public event Action<string, ModifyResult> RelayModifyFreeGoldEvent;

        #endregion

        #region S_ModifyPlayerIconAndName

        /// <summary>
        /// Uses ModifyPlayerResult rather than the ModifyResult used by the other relay events.
        /// </summary>
        public event Action<ModifyPlayerResult> RelayModifyPlayerIconAndNameEvent;

        #endregion

        #region S_PurchaseEquipment

        public event Action<ModifyResult> RelayPurchaseEquipmentEvent;

        #endregion

        #region S_SelectedCarSkin

        public event Action<ModifyResult> RelaySelectedCarSkinEvent;

        #endregion

#endregion

        /// <summary>
        /// Private, so Instance is the only way to obtain the object. The table must exist before
        /// RegisterHandlers runs, because every RegisterHandler call dereferences handlers;
        /// reversing these two lines would throw NullReferenceException on the first registration.
        /// </summary>
        private ClientService()
        {
            handlers = new NetworkMessageHandlers();
            RegisterHandlers();
        }

        /// <summary>
        /// Binds each message type to the reader method of the same name. Each reader fits
        /// NetworkMessageDelegate by taking one NetIncomingMessage. A message type with no line
        /// here gets no entry in the table. Adding a message therefore takes an event, a reader, a
        /// line here and, if wanted, a Raise method.
        /// </summary>
        private void RegisterHandlers()
        {
        #region Login & Registration
        
            RegisterHandler(ClientServiceMsgType.NotifyError, NotifyError);
            RegisterHandler(ClientServiceMsgType.ReplyCreateAccount, ReplyCreateAccount);
            RegisterHandler(ClientServiceMsgType.ReplyLogin, ReplyLogin);
            RegisterHandler(ClientServiceMsgType.ReplyLogout, ReplyLogout);

        #endregion

        #region Account
            RegisterHandler(ClientServiceMsgType.ReplySetUsername, ReplySetUsername);
            RegisterHandler(ClientServiceMsgType.ReplySetUserIcon, ReplySetUserIcon);
        #endregion

        #region Player
            RegisterHandler(ClientServiceMsgType.PushPlayerData, PushPlayerData);
        #endregion

            RegisterHandler(ClientServiceMsgType.PushInventoryData, PushInventoryData);

            RegisterHandler(ClientServiceMsgType.PushStateData, PushStateData);

        #region BuyShopItem

            RegisterHandler(ClientServiceMsgType.ReplyBuyShopItem, ReplyBuyShopItem);

        #endregion

        #region Inventory

            RegisterHandler(ClientServiceMsgType.ReplyBuyItem, ReplyBuyItem);

            RegisterHandler(ClientServiceMsgType.ReplySelectCharacter, ReplySelectCharacter);

        #endregion

        #region Level
            RegisterHandler(ClientServiceMsgType.ReplyStartStoryLevel, ReplyStartStoryLevel);
            RegisterHandler(ClientServiceMsgType.ReplyEndStoryLevel, ReplyEndStoryLevel);

            RegisterHandler(ClientServiceMsgType.ReplyStartEndlessLevel, ReplyStartEndlessLevel);
            RegisterHandler(ClientServiceMsgType.ReplyEndEndlessLevel, ReplyEndEndlessLevel);
        #endregion

        #region Revive Animal

            RegisterHandler(ClientServiceMsgType.ReplyReviveCharacter, ReplyReviveCharacter);

        #endregion

        #region Ad
            RegisterHandler(ClientServiceMsgType.ReplyGetViewAdCountDown, ReplyGetViewAdCountDown);
            RegisterHandler(ClientServiceMsgType.ReplyViewAd, ReplyViewAd);
        #endregion

        #region Gachabox
            RegisterHandler(ClientServiceMsgType.ReplyOpenGachabox, ReplyOpenGachabox);
            RegisterHandler(ClientServiceMsgType.ReplyGetFreeGachaboxCountdown, ReplyGetFreeGachaboxCountdown);
            
            RegisterHandler(ClientServiceMsgType.ReplyOpenAdsGachabox, ReplyOpenAdsGachabox);
            RegisterHandler(ClientServiceMsgType.ReplyClaimAdsGachaboxReward, ReplyClaimAdsGachaboxReward);
            #endregion

        #region Mission & Level Reward
            RegisterHandler(ClientServiceMsgType.ReplySetTutorialState, ReplySetTutorialState);
            RegisterHandler(ClientServiceMsgType.ReplyGetTutorialState, ReplyGetTutorialState);
            RegisterHandler(ClientServiceMsgType.ReplySetTutorialFlag, ReplySetTutorialFlag);
            RegisterHandler(ClientServiceMsgType.ReplyGetTutorialFlag, ReplyGetTutorialFlag);
            RegisterHandler(ClientServiceMsgType.ReplyClaimDailyReward, ReplyClaimDailyReward);
            RegisterHandler(ClientServiceMsgType.ReplyClaimDailyMission, ReplyClaimDailyMission);
            RegisterHandler(ClientServiceMsgType.ReplyClaimPlayerLevelReward, ReplyClaimPlayerLevelReward);
            // ReplyOpenGachaBox and ReplyOpenGachabox (registered above) differ only in the case
            // of one letter. They are separate message types with separate readers and events.
            RegisterHandler(ClientServiceMsgType.ReplyOpenGachaBox, ReplyOpenGachaBox);

        #endregion

        #region C_ModifyPlayerEmpircle

            RegisterHandler(ClientServiceMsgType.ReplyAddPlayerEmpircle, ReplyAddPlayerEmpircle);

        #endregion

        #region C_ModifyPlayerEquipment

            // Uses the Replay spelling for both the message type and the reader, matching the
            // event name.
            RegisterHandler(ClientServiceMsgType.ReplayModifyPlayerEquipment, ReplayModifyPlayerEquipment);

        #endregion

        #region C_ModifyEquipment

            RegisterHandler(ClientServiceMsgType.ReplyModifyEquipment, ReplyModifyEquipment);

        #endregion

        #region C_EquipmentUograde

            RegisterHandler(ClientServiceMsgType.ReplyEquipmentUograde, ReplyEquipmentUograde);

        #endregion

        #region C_ModifyMoney

            RegisterHandler(ClientServiceMsgType.ReplyModifyMoney, ReplyModifyMoney);

        #endregion

        #region C_FetchFreeGachaBox

            RegisterHandler(ClientServiceMsgType.ReplyFetchFreeGachaBox, ReplyFetchFreeGachaBox);

        #endregion

        #region C_FetchDayBattleGachaBox

            RegisterHandler(ClientServiceMsgType.ReplyFetchDayBattleGachaBox, ReplyFetchDayBattleGachaBox);

        #endregion

        #region C_WinBattle

            RegisterHandler(ClientServiceMsgType.ReplyWinBattle, ReplyWinBattle);

        #endregion

        #region C_RefreshGachaBox

            RegisterHandler(ClientServiceMsgType.ReplyRefreshGachaBox, ReplyRefreshGachaBox);

        #endregion

        #region C_DelBattleGachaBox

            RegisterHandler(ClientServiceMsgType.ReplyDelBattleGachaBox, ReplyDelBattleGachaBox);

        #endregion

        #region C_FetchLuckyPlate

            RegisterHandler(ClientServiceMsgType.ReplyFetchLuckyPlate, ReplyFetchLuckyPlate);

        #endregion

        #region C_ModifyLuckyPlate

            RegisterHandler(ClientServiceMsgType.ReplyModifyLuckyPlate, ReplyModifyLuckyPlate);

        #endregion

        #region C_ModifyDayReward

            RegisterHandler(ClientServiceMsgType.ReplyModifyDayReward, ReplyModifyDayReward);

        #endregion

        #region S_ModifyFreeGold

            // The relay registrations bind message types whose readers follow the same
            // read-then-raise pattern as the replies.
            RegisterHandler(ClientServiceMsgType.RelayModifyFreeGold, RelayModifyFreeGold);

        #endregion

        #region S_ModifyPlayerIconAndName

            RegisterHandler(ClientServiceMsgType.RelayModifyPlayerIconAndName, RelayModifyPlayerIconAndName);

        #endregion

        #region S_PurchaseEquipment

            RegisterHandler(ClientServiceMsgType.RelayPurchaseEquipment, RelayPurchaseEquipment);

        #endregion

        #region S_SelectedCarSkin

            RegisterHandler(ClientServiceMsgType.RelaySelectedCarSkin, RelaySelectedCarSkin);

        #endregion
        }

        #region messages
        
        /// <summary>
        /// Every reader follows the same pattern: read fields in the exact order the sender wrote
        /// them, then raise the event only if it has subscribers, since invoking a null delegate
        /// throws. With no subscribers, the fields are still read and the values are dropped.
        /// Casting an Int32 to an enum never fails; an unknown code such as 99 arrives as an enum
        /// value with no named member.
        /// </summary>
        private void NotifyError(NetIncomingMessage im) {
            ServerError error = (ServerError)im.ReadInt32();
            if(NotifyErrorEvent != null)
                NotifyErrorEvent(error);
        }
        /// <summary>
        /// Reads the result before the uid. Swapping the two reads would decode the wrong bytes for
        /// both fields.
        /// </summary>
        private void ReplyCreateAccount(NetIncomingMessage im) {
            AccountResult result = (AccountResult)im.ReadInt32();
            string uid = im.ReadString();
            if(ReplyCreateAccountEvent != null)
                ReplyCreateAccountEvent(result, uid);
        }
        /// <summary>
        /// Layout: Int32 result, then the session id string.
        /// </summary>
        private void ReplyLogin(NetIncomingMessage im) {
            LoginResult result = (LoginResult)im.ReadInt32();
            string sessionId = im.ReadString();
            if(ReplyLoginEvent != null)
                ReplyLoginEvent(result, sessionId);
        }
        /// <summary>
        /// One Int32 field, cast to LoginResult.
        /// </summary>
        private void ReplyLogout(NetIncomingMessage im) {
            LoginResult result = (LoginResult)im.ReadInt32();
            if(ReplyLogoutEvent != null)
                ReplyLogoutEvent(result);
        }
        private void ReplySetUsername(NetIncomingMessage im) {
            AccountResult result = (AccountResult)im.ReadInt32();
            if(ReplySetUsernameEvent != null)
                ReplySetUsernameEvent(result);
        }
        private void ReplySetUserIcon(NetIncomingMessage im) {
            AccountResult result = (AccountResult)im.ReadInt32();
            if(ReplySetUserIconEvent != null)
                ReplySetUserIconEvent(result);
        }
        /// <summary>
        /// Upcasts the message to NetBuffer without reading or copying anything. The event receives
        /// the same object at its current read position.
        /// </summary>
        private void PushPlayerData(NetIncomingMessage im) {
            NetBuffer buffer = im;
            if(PushPlayerDataEvent != null)
                PushPlayerDataEvent(buffer);
        }
        /// <summary>
        /// Same pass-through as PushPlayerData; the inventory payload is left for subscribers to
        /// decode.
        /// </summary>
        private void PushInventoryData(NetIncomingMessage im) {
            NetBuffer buffer = im;
            if(PushInventoryDataEvent != null)
                PushInventoryDataEvent(buffer);
        }
        /// <summary>
        /// Same pass-through again; only the event raised differs.
        /// </summary>
        private void PushStateData(NetIncomingMessage im) {
            NetBuffer buffer = im;
            if(PushStateDataEvent != null)
                PushStateDataEvent(buffer);
        }
        /// <summary>
        /// Layout: Int32 result, string id, string error, read strictly in that order.
        /// </summary>
        private void ReplyBuyShopItem(NetIncomingMessage im) {
            InventoryResult result = (InventoryResult)im.ReadInt32();
            string id = im.ReadString();
            string error = im.ReadString();
            if(ReplyBuyShopItemEvent != null)
                ReplyBuyShopItemEvent(result, id, error);
        }
        /// <summary>
        /// Layout: Int32 result, Int32 item type, string item id.
        /// </summary>
        private void ReplyBuyItem(NetIncomingMessage im) {
            InventoryResult result = (InventoryResult)im.ReadInt32();
            ItemType itemType = (ItemType)im.ReadInt32();
            string itemID = im.ReadString();
            if(ReplyBuyItemEvent != null)
                ReplyBuyItemEvent(result, itemType, itemID);
        }
        /// <summary>
        /// Same layout as ReplyBuyItem, but the first Int32 is cast to SelectionResult.
        /// </summary>
        private void ReplySelectCharacter(NetIncomingMessage im) {
            SelectionResult result = (SelectionResult)im.ReadInt32();
            ItemType itemType = (ItemType)im.ReadInt32();
            string itemID = im.ReadString();
            if(ReplySelectCharacterEvent != null)
                ReplySelectCharacterEvent(result, itemType, itemID);
        }
        /// <summary>
        /// All four level readers share a one-Int32 layout. They differ only in which event they
        /// raise.
        /// </summary>
        private void ReplyStartStoryLevel(NetIncomingMessage im) {
            LevelResult result = (LevelResult)im.ReadInt32();
            if(ReplyStartStoryLevelEvent != null)
                ReplyStartStoryLevelEvent(result);
        }
        private void ReplyEndStoryLevel(NetIncomingMessage im) {
            LevelResult result = (LevelResult)im.ReadInt32();
            if(ReplyEndStoryLevelEvent != null)
                ReplyEndStoryLevelEvent(result);
        }
        private void ReplyStartEndlessLevel(NetIncomingMessage im) {
            LevelResult result = (LevelResult)im.ReadInt32();
            if(ReplyStartEndlessLevelEvent != null)
                ReplyStartEndlessLevelEvent(result);
        }
        private void ReplyEndEndlessLevel(NetIncomingMessage im) {
            LevelResult result = (LevelResult)im.ReadInt32();
            if(ReplyEndEndlessLevelEvent != null)
                ReplyEndEndlessLevelEvent(result);
        }
        /// <summary>
        /// One Int32 field, cast to ReviveResult.
        /// </summary>
        private void ReplyReviveCharacter(NetIncomingMessage im) {
            ReviveResult result = (ReviveResult)im.ReadInt32();
            if(ReplyReviveCharacterEvent != null)
                ReplyReviveCharacterEvent(result);
        }
        /// <summary>
        /// Reads nothing, so any bytes in the message are left unread before the event fires.
        /// </summary>
        private void ReplyGetViewAdCountDown(NetIncomingMessage im) {
            if(ReplyGetViewAdCountDownEvent != null)
                ReplyGetViewAdCountDownEvent();
        }
        /// <summary>
        /// ReadObject receives the target type, and its result is cast. If the returned object were
        /// not a ViewAdReplyMessage, the cast would throw InvalidCastException and the event would
        /// not fire.
        /// </summary>
        private void ReplyViewAd(NetIncomingMessage im) {
            ViewAdResult result = (ViewAdResult)im.ReadInt32();
            ViewAdReplyMessage replyMsg = (ViewAdReplyMessage)im.ReadObject(typeof(ViewAdReplyMessage));
            if(ReplyViewAdEvent != null)
                ReplyViewAdEvent(result, replyMsg);
        }
        /// <summary>
        /// Layout: Int32 result, then one GachaboxReplyMessage object.
        /// </summary>
        private void ReplyOpenGachabox(NetIncomingMessage im) {
            GachaboxResult result = (GachaboxResult)im.ReadInt32();
            GachaboxReplyMessage reply = (GachaboxReplyMessage)im.ReadObject(typeof(GachaboxReplyMessage));
            if(ReplyOpenGachaboxEvent != null)
                ReplyOpenGachaboxEvent(result, reply);
        }
        /// <summary>
        /// Same shape as ReplyOpenGachabox, but the object is read as FreeGachaboxCountdownMessage.
        /// </summary>
        private void ReplyGetFreeGachaboxCountdown(NetIncomingMessage im) {
            GachaboxResult result = (GachaboxResult)im.ReadInt32();
            FreeGachaboxCountdownMessage reply = (FreeGachaboxCountdownMessage)im.ReadObject(typeof(FreeGachaboxCountdownMessage));
            if(ReplyGetFreeGachaboxCountdownEvent != null)
                ReplyGetFreeGachaboxCountdownEvent(result, reply);
        }
        /// <summary>
        /// Layout: Int32 result, Int32 index, then the reply object. The index must be read second,
        /// or the object would be decoded from the index bytes.
        /// </summary>
        private void ReplyOpenAdsGachabox(NetIncomingMessage im) {
            GachaboxResult result = (GachaboxResult)im.ReadInt32();
            int index = im.ReadInt32();
            GachaboxReplyMessage reply = (GachaboxReplyMessage)im.ReadObject(typeof(GachaboxReplyMessage));
            if(ReplyOpenAdsGachaboxEvent != null)
                ReplyOpenAdsGachaboxEvent(result, index, reply);
        }
        /// <summary>
        /// Layout: Int32 result, then a GachaboxReplyMessage, as in ReplyOpenGachabox.
        /// </summary>
        private void ReplyClaimAdsGachaboxReward(NetIncomingMessage im) {
            GachaboxResult result = (GachaboxResult)im.ReadInt32();
            GachaboxReplyMessage reply = (GachaboxReplyMessage)im.ReadObject(typeof(GachaboxReplyMessage));
            if(ReplyClaimAdsGachaboxRewardEvent != null)
                ReplyClaimAdsGachaboxRewardEvent(result, reply);
        }
        /// <summary>
        /// Layout: Int32 result, Int32 state. The state is passed on unchanged.
        /// </summary>
        private void ReplySetTutorialState(NetIncomingMessage im) {
            MissionResult result = (MissionResult)im.ReadInt32();
            int state = im.ReadInt32();
            if(ReplySetTutorialStateEvent != null)
                ReplySetTutorialStateEvent(result, state);
        }
        /// <summary>
        /// A single Int32 state with no result code in front of it.
        /// </summary>
        private void ReplyGetTutorialState(NetIncomingMessage im) {
            int state = im.ReadInt32();
            if(ReplyGetTutorialStateEvent != null)
                ReplyGetTutorialStateEvent(state);
        }
        /// <summary>
        /// Read as unsigned, so a subscriber sees 0 to 4294967295. Reading the same four bytes with
        /// ReadInt32 would turn 2147483648 into -2147483648.
        /// </summary>
        private void ReplySetTutorialFlag(NetIncomingMessage im) {
            MissionResult result = (MissionResult)im.ReadInt32();
            uint flag = im.ReadUInt32();
            if(ReplySetTutorialFlagEvent != null)
                ReplySetTutorialFlagEvent(result, flag);
        }
        /// <summary>
        /// A single unsigned 32-bit flag, with no result code in front of it.
        /// </summary>
        private void ReplyGetTutorialFlag(NetIncomingMessage im) {
            uint flag = im.ReadUInt32();
            if(ReplyGetTutorialFlagEvent != null)
                ReplyGetTutorialFlagEvent(flag);
        }
        /// <summary>
        /// Layout: Int32 result cast to DailyRewardResult, then one RewardReplyMessage object.
        /// </summary>
        private void ReplyClaimDailyReward(NetIncomingMessage im) {
            DailyRewardResult result = (DailyRewardResult)im.ReadInt32();
            RewardReplyMessage reply = (RewardReplyMessage)im.ReadObject(typeof(RewardReplyMessage));
            if(ReplyClaimDailyRewardEvent != null)
                ReplyClaimDailyRewardEvent(result, reply);
        }
        /// <summary>
        /// One Int32 field, cast to MissionResult.
        /// </summary>
        private void ReplyClaimDailyMission(NetIncomingMessage im) {
            MissionResult result = (MissionResult)im.ReadInt32();
            if(ReplyClaimDailyMissionEvent != null)
                ReplyClaimDailyMissionEvent(result);
        }
        /// <summary>
        /// Reads the new level before the result, the reverse of most readers here. For example, a
        /// message holding 5 and then a result code raises the event with (5, result).
        /// </summary>
        private void ReplyClaimPlayerLevelReward(NetIncomingMessage im) {
            int newPlayerLevel = im.ReadInt32();
            MissionResult result = (MissionResult)im.ReadInt32();
            if(ReplyClaimPlayerLevelRewardEvent != null)
                ReplyClaimPlayerLevelRewardEvent(newPlayerLevel, result);
        }
        /// <summary>
        /// Layout: Int32 result, then a GachaReplyMessage rather than a GachaboxReplyMessage.
        /// </summary>
        private void ReplyOpenGachaBox(NetIncomingMessage im) {
            GachaboxResult result = (GachaboxResult)im.ReadInt32();
            GachaReplyMessage rewards = (GachaReplyMessage)im.ReadObject(typeof(GachaReplyMessage));
            if(ReplyOpenGachaBoxEvent != null)
                ReplyOpenGachaBoxEvent(result, rewards);
        }
        /// <summary>
        /// Reads nothing; the message acts only as a signal.
        /// </summary>
        private void ReplyAddPlayerEmpircle(NetIncomingMessage im) {
            if(ReplyAddPlayerEmpircleEvent != null)
                ReplyAddPlayerEmpircleEvent();
        }
        /// <summary>
        /// Layout: Int32 result, then Int32 equipment type cast to Enum_EquipType.
        /// </summary>
        private void ReplayModifyPlayerEquipment(NetIncomingMessage im) {
            ModifyResult result = (ModifyResult)im.ReadInt32();
            Enum_EquipType type = (Enum_EquipType)im.ReadInt32();
            if(ReplayModifyPlayerEquipmentEvent != null)
                ReplayModifyPlayerEquipmentEvent(result, type);
        }
        /// <summary>
        /// The ModifyResult readers that follow read one Int32 each; only the event they raise
        /// differs.
        /// </summary>
        private void ReplyModifyEquipment(NetIncomingMessage im) {
            ModifyResult result = (ModifyResult)im.ReadInt32();
            if(ReplyModifyEquipmentEvent != null)
                ReplyModifyEquipmentEvent(result);
        }
        private void ReplyEquipmentUograde(NetIncomingMessage im) {
            ModifyResult result = (ModifyResult)im.ReadInt32();
            if(ReplyEquipmentUogradeEvent != null)
                ReplyEquipmentUogradeEvent(result);
        }
        private void ReplyModifyMoney(NetIncomingMessage im) {
            ModifyResult result = (ModifyResult)im.ReadInt32();
            if(ReplyModifyMoneyEvent != null)
                ReplyModifyMoneyEvent(result);
        }
        private void ReplyFetchFreeGachaBox(NetIncomingMessage im) {
            ModifyResult result = (ModifyResult)im.ReadInt32();
            if(ReplyFetchFreeGachaBoxEvent != null)
                ReplyFetchFreeGachaBoxEvent(result);
        }
        private void ReplyFetchDayBattleGachaBox(NetIncomingMessage im) {
            ModifyResult result = (ModifyResult)im.ReadInt32();
            if(ReplyFetchDayBattleGachaBoxEvent != null)
                ReplyFetchDayBattleGachaBoxEvent(result);
        }
        /// <summary>
        /// Reads nothing; the message acts only as a signal.
        /// </summary>
        private void ReplyWinBattle(NetIncomingMessage im) {
            if(ReplyWinBattleEvent != null)
                ReplyWinBattleEvent();
        }
        /// <summary>
        /// Reads nothing; the message acts only as a signal.
        /// </summary>
        private void ReplyRefreshGachaBox(NetIncomingMessage im) {
            if(ReplyRefreshGachaBoxEvent != null)
                ReplyRefreshGachaBoxEvent();
        }
        /// <summary>
        /// Reads only the string id.
        /// </summary>
        private void ReplyDelBattleGachaBox(NetIncomingMessage im) {
            string id = im.ReadString();
            if(ReplyDelBattleGachaBoxEvent != null)
                ReplyDelBattleGachaBoxEvent(id);
        }
        /// <summary>
        /// The object is the whole payload; no result code precedes it.
        /// </summary>
        private void ReplyFetchLuckyPlate(NetIncomingMessage im) {
            LuckyPlateItem item = (LuckyPlateItem)im.ReadObject(typeof(LuckyPlateItem));
            if(ReplyFetchLuckyPlateEvent != null)
                ReplyFetchLuckyPlateEvent(item);
        }
        /// <summary>
        /// One Int32 field, cast to LuckyPlateResult.
        /// </summary>
        private void ReplyModifyLuckyPlate(NetIncomingMessage im) {
            LuckyPlateResult result = (LuckyPlateResult)im.ReadInt32();
            if(ReplyModifyLuckyPlateEvent != null)
                ReplyModifyLuckyPlateEvent(result);
        }
        /// <summary>
        /// One Int32 field, cast to DayRewardResult.
        /// </summary>
        private void ReplyModifyDayReward(NetIncomingMessage im) {
            DayRewardResult result = (DayRewardResult)im.ReadInt32();
            if(ReplyModifyDayRewardEvent != null)
                ReplyModifyDayRewardEvent(result);
        }
        /// <summary>
        /// Layout: string id, then Int32 result. The id comes first here, so the read order differs
        /// from most readers.
        /// </summary>
        private void RelayModifyFreeGold(NetIncomingMessage im) {
            string id = im.ReadString();
            ModifyResult result = (ModifyResult)im.ReadInt32();
            if(RelayModifyFreeGoldEvent != null)
                RelayModifyFreeGoldEvent(id, result);
        }
        /// <summary>
        /// The Int32 is cast to ModifyPlayerResult, not to the ModifyResult the other relay readers
        /// use.
        /// </summary>
        private void RelayModifyPlayerIconAndName(NetIncomingMessage im) {
            ModifyPlayerResult result = (ModifyPlayerResult)im.ReadInt32();
            if(RelayModifyPlayerIconAndNameEvent != null)
                RelayModifyPlayerIconAndNameEvent(result);
        }
        /// <summary>
        /// One Int32 field, cast to ModifyResult.
        /// </summary>
        private void RelayPurchaseEquipment(NetIncomingMessage im) {
            ModifyResult result = (ModifyResult)im.ReadInt32();
            if(RelayPurchaseEquipmentEvent != null)
                RelayPurchaseEquipmentEvent(result);
        }
        /// <summary>
        /// One Int32 field, cast to ModifyResult.
        /// </summary>
        private void RelaySelectedCarSkin(NetIncomingMessage im) {
            ModifyResult result = (ModifyResult)im.ReadInt32();
            if(RelaySelectedCarSkinEvent != null)
                RelaySelectedCarSkinEvent(result);
        }
        #endregion

        #region RaiseEvents

		/// <summary>
		/// Each Raise method fires its event with caller-supplied values instead of values read
		/// from a message, using the same null check. Subscribers run synchronously on the caller's
		/// thread and cannot tell the call from a network reply.
		/// </summary>
		public void RaiseNotifyErrorEvent(ServerError error)
		{
			if(NotifyErrorEvent != null)
				NotifyErrorEvent(error);
		}

		/// <summary>
		/// The uid is passed through as given; a null string reaches subscribers as null.
		/// </summary>
		public void RaiseReplyCreateAccountEvent(AccountResult result, string uid)
		{
			if(ReplyCreateAccountEvent != null)
				ReplyCreateAccountEvent(result, uid);
		}

		public void RaiseReplyLoginEvent(LoginResult result, string sessionId)
		{
			if(ReplyLoginEvent != null)
				ReplyLoginEvent(result, sessionId);
		}

		public void RaiseReplyLogoutEvent(LoginResult result)
		{
			if(ReplyLogoutEvent != null)
				ReplyLogoutEvent(result);
		}

		public void RaiseReplySetUsernameEvent(AccountResult result)
		{
			if(ReplySetUsernameEvent != null)
				ReplySetUsernameEvent(result);
		}

		public void RaiseReplySetUserIconEvent(AccountResult result)
		{
			if(ReplySetUserIconEvent != null)
				ReplySetUserIconEvent(result);
		}

		/// <summary>
		/// The caller supplies the buffer. Subscribers read from its current read position, just as
		/// they would with an incoming message.
		/// </summary>
		public void RaisePushPlayerDataEvent(NetBuffer buffer)
		{
			if(PushPlayerDataEvent != null)
				PushPlayerDataEvent(buffer);
		}

		public void RaisePushInventoryDataEvent(NetBuffer buffer)
		{
			if(PushInventoryDataEvent != null)
				PushInventoryDataEvent(buffer);
		}

		public void RaisePushStateDataEvent(NetBuffer buffer)
		{
			if(PushStateDataEvent != null)
				PushStateDataEvent(buffer);
		}

		/// <summary>
		/// Argument order matches the reader: result, id, error.
		/// </summary>
		public void RaiseReplyBuyShopItemEvent(InventoryResult result, string id, string error)
		{
			if(ReplyBuyShopItemEvent != null)
				ReplyBuyShopItemEvent(result, id, error);
		}

		public void RaiseReplyBuyItemEvent(InventoryResult result, ItemType itemType, string itemID)
		{
			if(ReplyBuyItemEvent != null)
				ReplyBuyItemEvent(result, itemType, itemID);
		}

		public void RaiseReplySelectCharacterEvent(SelectionResult result, ItemType itemType, string itemID)
		{
			if(ReplySelectCharacterEvent != null)
				ReplySelectCharacterEvent(result, itemType, itemID);
		}

		public void RaiseReplyStartStoryLevelEvent(LevelResult result)
		{
			if(ReplyStartStoryLevelEvent != null)
				ReplyStartStoryLevelEvent(result);
		}

		public void RaiseReplyEndStoryLevelEvent(LevelResult result)
		{
			if(ReplyEndStoryLevelEvent != null)
				ReplyEndStoryLevelEvent(result);
		}

		public void RaiseReplyStartEndlessLevelEvent(LevelResult result)
		{
			if(ReplyStartEndlessLevelEvent != null)
				ReplyStartEndlessLevelEvent(result);
		}

		public void RaiseReplyEndEndlessLevelEvent(LevelResult result)
		{
			if(ReplyEndEndlessLevelEvent != null)
				ReplyEndEndlessLevelEvent(result);
		}

		public void RaiseReplyReviveCharacterEvent(ReviveResult result)
		{
			if(ReplyReviveCharacterEvent != null)
				ReplyReviveCharacterEvent(result);
		}

		/// <summary>
		/// No arguments, like the reader it mirrors.
		/// </summary>
		public void RaiseReplyGetViewAdCountDownEvent()
		{
			if(ReplyGetViewAdCountDownEvent != null)
				ReplyGetViewAdCountDownEvent();
		}

		public void RaiseReplyViewAdEvent(ViewAdResult result, ViewAdReplyMessage replyMsg)
		{
			if(ReplyViewAdEvent != null)
				ReplyViewAdEvent(result, replyMsg);
		}

		public void RaiseReplyOpenGachaboxEvent(GachaboxResult result, GachaboxReplyMessage reply)
		{
			if(ReplyOpenGachaboxEvent != null)
				ReplyOpenGachaboxEvent(result, reply);
		}

		public void RaiseReplyGetFreeGachaboxCountdownEvent(GachaboxResult result, FreeGachaboxCountdownMessage reply)
		{
			if(ReplyGetFreeGachaboxCountdownEvent != null)
				ReplyGetFreeGachaboxCountdownEvent(result, reply);
		}

		/// <summary>
		/// The index argument sits between result and reply, as in the incoming message.
		/// </summary>
		public void RaiseReplyOpenAdsGachaboxEvent(GachaboxResult result, int index, GachaboxReplyMessage reply)
		{
			if(ReplyOpenAdsGachaboxEvent != null)
				ReplyOpenAdsGachaboxEvent(result, index, reply);
		}

		public void RaiseReplyClaimAdsGachaboxRewardEvent(GachaboxResult result, GachaboxReplyMessage reply)
		{
			if(ReplyClaimAdsGachaboxRewardEvent != null)
				ReplyClaimAdsGachaboxRewardEvent(result, reply);
		}

		public void RaiseReplySetTutorialStateEvent(MissionResult result, int state)
		{
			if(ReplySetTutorialStateEvent != null)
				ReplySetTutorialStateEvent(result, state);
		}

		public void RaiseReplyGetTutorialStateEvent(int state)
		{
			if(ReplyGetTutorialStateEvent != null)
				ReplyGetTutorialStateEvent(state);
		}

		public void RaiseReplySetTutorialFlagEvent(MissionResult result, uint flag)
		{
			if(ReplySetTutorialFlagEvent != null)
				ReplySetTutorialFlagEvent(result, flag);
		}

		/// <summary>
		/// Takes the flag as uint, so callers cannot pass a negative value.
		/// </summary>
		public void RaiseReplyGetTutorialFlagEvent(uint flag)
		{
			if(ReplyGetTutorialFlagEvent != null)
				ReplyGetTutorialFlagEvent(flag);
		}

		public void RaiseReplyClaimDailyRewardEvent(DailyRewardResult result, RewardReplyMessage reply)
		{
			if(ReplyClaimDailyRewardEvent != null)
				ReplyClaimDailyRewardEvent(result, reply);
		}

		public void RaiseReplyClaimDailyMissionEvent(MissionResult result)
		{
			if(ReplyClaimDailyMissionEvent != null)
				ReplyClaimDailyMissionEvent(result);
		}

		/// <summary>
		/// Argument order mirrors the event: level first, then result.
		/// </summary>
		public void RaiseReplyClaimPlayerLevelRewardEvent(int newPlayerLevel, MissionResult result)
		{
			if(ReplyClaimPlayerLevelRewardEvent != null)
				ReplyClaimPlayerLevelRewardEvent(newPlayerLevel, result);
		}

		public void RaiseReplyOpenGachaBoxEvent(GachaboxResult result, GachaReplyMessage rewards)
		{
			if(ReplyOpenGachaBoxEvent != null)
				ReplyOpenGachaBoxEvent(result, rewards);
		}

		/// <summary>
		/// No arguments; fires the bare notification.
		/// </summary>
		public void RaiseReplyAddPlayerEmpircleEvent()
		{
			if(ReplyAddPlayerEmpircleEvent != null)
				ReplyAddPlayerEmpircleEvent();
		}

		public void RaiseReplayModifyPlayerEquipmentEvent(ModifyResult result, Enum_EquipType type)
		{
			if(ReplayModifyPlayerEquipmentEvent != null)
				ReplayModifyPlayerEquipmentEvent(result, type);
		}

		public void RaiseReplyModifyEquipmentEvent(ModifyResult result)
		{
			if(ReplyModifyEquipmentEvent != null)
				ReplyModifyEquipmentEvent(result);
		}

		public void RaiseReplyEquipmentUogradeEvent(ModifyResult result)
		{
			if(ReplyEquipmentUogradeEvent != null)
				ReplyEquipmentUogradeEvent(result);
		}

		public void RaiseReplyModifyMoneyEvent(ModifyResult result)
		{
			if(ReplyModifyMoneyEvent != null)
				ReplyModifyMoneyEvent(result);
		}

		public void RaiseReplyFetchFreeGachaBoxEvent(ModifyResult result)
		{
			if(ReplyFetchFreeGachaBoxEvent != null)
				ReplyFetchFreeGachaBoxEvent(result);
		}

		public void RaiseReplyFetchDayBattleGachaBoxEvent(ModifyResult result)
		{
			if(ReplyFetchDayBattleGachaBoxEvent != null)
				ReplyFetchDayBattleGachaBoxEvent(result);
		}

		/// <summary>
		/// No arguments; fires the bare notification.
		/// </summary>
		public void RaiseReplyWinBattleEvent()
		{
			if(ReplyWinBattleEvent != null)
				ReplyWinBattleEvent();
		}

		public void RaiseReplyRefreshGachaBoxEvent()
		{
			if(ReplyRefreshGachaBoxEvent != null)
				ReplyRefreshGachaBoxEvent();
		}

		public void RaiseReplyDelBattleGachaBoxEvent(string id)
		{
			if(ReplyDelBattleGachaBoxEvent != null)
				ReplyDelBattleGachaBoxEvent(id);
		}

		public void RaiseReplyFetchLuckyPlateEvent(LuckyPlateItem item)
		{
			if(ReplyFetchLuckyPlateEvent != null)
				ReplyFetchLuckyPlateEvent(item);
		}

		public void RaiseReplyModifyLuckyPlateEvent(LuckyPlateResult result)
		{
			if(ReplyModifyLuckyPlateEvent != null)
				ReplyModifyLuckyPlateEvent(result);
		}

		public void RaiseReplyModifyDayRewardEvent(DayRewardResult result)
		{
			if(ReplyModifyDayRewardEvent != null)
				ReplyModifyDayRewardEvent(result);
		}

		/// <summary>
		/// Id first, then result, mirroring RelayModifyFreeGold.
		/// </summary>
		public void RaiseRelayModifyFreeGoldEvent(string id, ModifyResult result)
		{
			if(RelayModifyFreeGoldEvent != null)
				RelayModifyFreeGoldEvent(id, result);
		}

		/// <summary>
		/// Takes ModifyPlayerResult, unlike the other relay Raise methods.
		/// </summary>
		public void RaiseRelayModifyPlayerIconAndNameEvent(ModifyPlayerResult result)
		{
			if(RelayModifyPlayerIconAndNameEvent != null)
				RelayModifyPlayerIconAndNameEvent(result);
		}

		public void RaiseRelayPurchaseEquipmentEvent(ModifyResult result)
		{
			if(RelayPurchaseEquipmentEvent != null)
				RelayPurchaseEquipmentEvent(result);
		}

		public void RaiseRelaySelectedCarSkinEvent(ModifyResult result)
		{
			if(RelaySelectedCarSkinEvent != null)
				RelaySelectedCarSkinEvent(result);
		}
        #endregion

        #region INSTANCE

        /// <summary>
        /// Reading Instance first touches Nested, whose type initializer builds the object. The
        /// runtime runs that initializer once, so every caller gets the same ClientService with its
        /// handlers already registered.
        /// </summary>
        public static ClientService Instance { get { return Nested.instance; } }
        /// <summary>
        /// Holding the instance in a nested class keeps its construction out of ClientService's own
        /// type initialization. Using other static members, such as the logger, does not build it.
        /// </summary>
        private class Nested {
            internal static readonly ClientService instance = new ClientService();
            /// <summary>
            /// An explicit static constructor keeps the runtime from marking Nested
            /// beforefieldinit. The instance is therefore created no earlier than the first access
            /// to Instance.
            /// </summary>
            static Nested() { }
        }
        #endregion

        /// <summary>
        /// Casts the message type to ushort, the key the table uses. In the default unchecked
        /// context, a ClientServiceMsgType value above 65535 would wrap; for example, 65537 would
        /// become 1 and share that key.
        /// </summary>
        private void RegisterHandler(ClientServiceMsgType msgType, NetworkMessageDelegate handler)
        {
            handlers.RegisterHandler((ushort)msgType, handler);
        }

        
    }
}
