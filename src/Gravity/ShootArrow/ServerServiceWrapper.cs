using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Gravity.ShootArrow
{
    public class ServerServiceWrapper : IServerService
    {
        private static readonly ILogger logger = new UnityLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private IServerService serverService;

        private Queue<Action> readQueue;
        private Queue<Action> writeQueue;

        public void CreateAccount(string username, string password)
        {
            var username_1 = username;
            var password_1 = password;
            this.SendMessage(() => serverService.CreateAccount(username_1, password_1));
        }

        public void Login(string username, string password)
        {
            var username_2 = username;
            var password_2 = password;
            this.SendMessage(() => serverService.Login(username_2, password_2));
        }

        public void Logout()
        {
            this.SendMessage(() => serverService.Logout());
        }

        public void SetUsername(string username)
        {
            var username_3 = username;
            this.SendMessage(() => serverService.SetUsername(username_3));
        }

        public void SetUserIcon(string icon)
        {
            var icon_1 = icon;
            this.SendMessage(() => serverService.SetUserIcon(icon_1));
        }

        public void GetPlayerData()
        {
            this.SendMessage(() => serverService.GetPlayerData());
        }

        public void GetInventoryData()
        {
            this.SendMessage(() => serverService.GetInventoryData());
        }

        public void GetStateData()
        {
            this.SendMessage(() => serverService.GetStateData());
        }

        public void BuyShopItem(string id)
        {
            var id_1 = id;
            this.SendMessage(() => serverService.BuyShopItem(id_1));
        }

        public void BuyItem(ItemType itemType, string itemID, bool isViewAds)
        {
            var itemType_1 = itemType;
            var itemID_1 = itemID;
            var isViewAds_1 = isViewAds;
            this.SendMessage(() => serverService.BuyItem(itemType_1, itemID_1, isViewAds_1));
        }

        public void SelectCharacter(ItemType itemType, string itemID)
        {
            var itemType_2 = itemType;
            var itemID_2 = itemID;
            SendMessage(() => serverService.SelectCharacter(itemType_2, itemID_2));
        }

        public void StartStoryLevel(int levelID)
        {
            var levelID_1 = levelID;
            SendMessage(() => serverService.StartStoryLevel(levelID_1));
        }

        public void EndStoryLevel(LevelEndMessage message)
        {
            var message_3 = message;
            SendMessage(() => serverService.EndStoryLevel(message_3));
        }

        public void StartEndlessLevel(string levelID)
        {
            var levelID_3 = levelID;
            SendMessage(() => serverService.StartEndlessLevel(levelID_3));
        }

        public void EndEndlessLevel(LevelEndMessage message)
        {
            var message_4 = message;
            SendMessage(() => serverService.EndEndlessLevel(message_4));
        }

        public void SetTutorialState(int stateCount)
        {
            var stateCount_1 = stateCount;
            SendMessage(() => serverService.SetTutorialState(stateCount_1));
        }

        public void GetTutorialState()
        {
            SendMessage(() => serverService.GetTutorialState());
        }

        public void SetTutorialFlag(uint flag)
        {
            var flag_1 = flag;
            SendMessage(() => serverService.SetTutorialFlag(flag_1));
        }

        public void GetTutorialFlag()
        {
            SendMessage(() => serverService.GetTutorialFlag());
        }

        public void ClaimDailyReward()
        {
            SendMessage(() => serverService.ClaimDailyReward());
        }

        public void ClaimDailyMission(int missionID)
        {
            var missionID_1 = missionID;
            SendMessage(() => serverService.ClaimDailyMission(missionID_1));
        }

        public void ClaimPlayerLevelReward(int newPlayerLevel)
        {
            var newPlayerLevel_1 = newPlayerLevel;
            SendMessage(() => serverService.ClaimPlayerLevelReward(newPlayerLevel_1));
        }

        public void ModifyLevelState(int id)
        {
            var id_2 = id;
            SendMessage(() => serverService.ModifyLevelState(id_2));
        }

        public void ModifyLevelStateDetail(int id, bool isNew, bool isUnlock, int starNum)
        {
            var id_3 = id;
            var isNew_1 = isNew;
            var isUnlock_2 = isUnlock;
            var starNum_1 = starNum;
            this.SendMessage(() => serverService.ModifyLevelStateDetail(id_3, isNew_1, isUnlock_2, starNum_1));
        }
        public void ModifyUnlockLevel(int levelIndex)
        {
            var levelIndex_1 = levelIndex;
            SendMessage(() => serverService.ModifyUnlockLevel(levelIndex_1));
        }

        public void OpenGachaBox(ShopItemData shopItem, string id)
        {
            var shopItem_2 = shopItem;
            var id_4 = id;
            SendMessage(() => serverService.OpenGachaBox(shopItem_2, id_4));
        }

        public void AddPlayerEmpircle(int empircle)
        {
            var empircle_1 = empircle;
            SendMessage(() => serverService.AddPlayerEmpircle(empircle_1));
        }

        public void FetchFreeGachaBox()
        {
            SendMessage(() => serverService.FetchFreeGachaBox());
        }

        public void FetchLuckyPlateReward(LuckyPlateItem item)
        {
            LuckyPlateItem item_1 = item;
            SendMessage(() => serverService.FetchLuckyPlateReward(item_1));
        }

        public void ModifyFreeGold(string id, DateTime date)
        {
            var id_5 = id;
            var date_1 = date;
            SendMessage(() => serverService.ModifyFreeGold(id_5, date_1));
        }

        public void ModifyPlayerIconAndName(string icon, string name)
        {
            var icon_1 = icon;
            var name_1 = name;
            SendMessage(() => serverService.ModifyPlayerIconAndName(icon_1, name_1));
        }



        public void RefreshRank(RankDataMessage datas)
        {
            var datas_1 = datas;
            SendMessage(() => serverService.RefreshRank(datas_1));
        }



        public void ModifyMoney(CurrencyType currency, int amount)
        {
            var currency_1 = currency;
            var amount_1 = amount;
            SendMessage(() => serverService.ModifyMoney(currency_1, amount_1));
        }

        public void AddByNewGachaBoxConfig(NewGachaBoxConfig config)
        {
            var config_1 = config;
            SendMessage(() => serverService.AddByNewGachaBoxConfig(config_1));
        }

        public void UnlockCarModel(string id, bool isFreeUnlock)
        {
            var id_6 = id;
            var isFreeUnlock_1 = isFreeUnlock;
            SendMessage(() => serverService.UnlockCarModel(id_6, isFreeUnlock_1));
        }

        public void UnlockCarSkin(string id, int skinIndex)
        {
            var id_7 = id;
            var skinIndex_1 = skinIndex;
            SendMessage(() => serverService.UnlockCarSkin(id_7, skinIndex_1));
        }

        public void SelectedCarSkin(string id, int skinIndex)
        {
            var id_8 = id;
            var skinIndex_2 = skinIndex;
            SendMessage(() => serverService.SelectedCarSkin(id_8, skinIndex_2));
        }

        public ServerServiceWrapper(IServerService serverService)
        {
            this.serverService = serverService;
            this.writeQueue = new Queue<Action>();
            this.readQueue = new Queue<Action>();
        }

        public void SendMessage(Action action)
        {
            this.writeQueue.Enqueue(action);
        }

        public Queue<Action> GetQueue()
        {
            // Swap
            Utility.Swap(ref this.writeQueue, ref this.readQueue);
            return this.readQueue;
        }


    }


}
