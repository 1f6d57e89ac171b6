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
        /// <summary>
        /// Receives every queued call once its action is run. Any IServerService fits, including
        /// ServerServiceProxy.
        /// </summary>
        private IServerService serverService;

        /// <summary>
        /// The batch most recently handed out by GetQueue.
        /// </summary>
        private Queue<Action> readQueue;
        /// <summary>
        /// Collects new calls until the next GetQueue.
        /// </summary>
        private Queue<Action> writeQueue;

        /// <summary>
        /// The username and password are held in the closure until the action runs.
        /// </summary>
        public void CreateAccount(string username, string password)
        {
            this.SendMessage(() => serverService.CreateAccount(username, password));
        }

        /// <summary>
        /// Returns at once, so the caller learns nothing of the login's outcome from this call.
        /// </summary>
        public void Login(string username, string password)
        {
            this.SendMessage(() => serverService.Login(username, password));
        }

        public void Logout()
        {
            this.SendMessage(() => serverService.Logout());
        }

        public void SetUsername(string username)
        {
            this.SendMessage(() => serverService.SetUsername(username));
        }

        public void SetUserIcon(string icon)
        {
            this.SendMessage(() => serverService.SetUserIcon(icon));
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
            this.SendMessage(() => serverService.BuyShopItem(id));
        }

        public void BuyItem(ItemType itemType, string itemID, bool isViewAds)
        {
            this.SendMessage(() => serverService.BuyItem(itemType, itemID, isViewAds));
        }

        public void SelectCharacter(ItemType itemType, string itemID)
        {
            SendMessage(() => serverService.SelectCharacter(itemType, itemID));
        }

        public void StartStoryLevel(int levelID)
        {
            SendMessage(() => serverService.StartStoryLevel(levelID));
        }

        /// <summary>
        /// The lambda captures the reference, not a copy. Changes made to the message after this
        /// call but before the action runs are what the inner service receives.
        /// </summary>
        public void EndStoryLevel(LevelEndMessage message)
        {
            SendMessage(() => serverService.EndStoryLevel(message));
        }

        public void StartEndlessLevel(string levelID)
        {
            SendMessage(() => serverService.StartEndlessLevel(levelID));
        }

        public void EndEndlessLevel(LevelEndMessage message)
        {
            SendMessage(() => serverService.EndEndlessLevel(message));
        }

        public void SetTutorialState(int stateCount)
        {
            SendMessage(() => serverService.SetTutorialState(stateCount));
        }

        public void GetTutorialState()
        {
            SendMessage(() => serverService.GetTutorialState());
        }

        public void SetTutorialFlag(uint flag)
        {
            SendMessage(() => serverService.SetTutorialFlag(flag));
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
            SendMessage(() => serverService.ClaimDailyMission(missionID));
        }

        public void ClaimPlayerLevelReward(int newPlayerLevel)
        {
            SendMessage(() => serverService.ClaimPlayerLevelReward(newPlayerLevel));
        }

        public void ModifyLevelState(int id)
        {
            SendMessage(() => serverService.ModifyLevelState(id));
        }

        public void ModifyLevelStateDetail(int id, bool isNew, bool isUnlock, int starNum)
        {
            this.SendMessage(() => serverService.ModifyLevelStateDetail(id, isNew, isUnlock, starNum));
        }
        public void ModifyUnlockLevel(int levelIndex)
        {
            SendMessage(() => serverService.ModifyUnlockLevel(levelIndex));
        }

        /// <summary>
        /// shopItem is captured by reference, like message in EndStoryLevel.
        /// </summary>
        public void OpenGachaBox(ShopItemData shopItem, string id)
        {
            SendMessage(() => serverService.OpenGachaBox(shopItem, id));
        }

        public void AddPlayerEmpircle(int empircle)
        {
            SendMessage(() => serverService.AddPlayerEmpircle(empircle));
        }

        public void FetchFreeGachaBox()
        {
            SendMessage(() => serverService.FetchFreeGachaBox());
        }

        public void FetchLuckyPlateReward(LuckyPlateItem item)
        {
            SendMessage(() => serverService.FetchLuckyPlateReward(item));
        }

        /// <summary>
        /// DateTime is a struct, so its value is fixed when this method is called. A later change
        /// to the caller's variable does not reach the queued call.
        /// </summary>
        public void ModifyFreeGold(string id, DateTime date)
        {
            SendMessage(() => serverService.ModifyFreeGold(id, date));
        }

        public void ModifyPlayerIconAndName(string icon, string name)
        {
            SendMessage(() => serverService.ModifyPlayerIconAndName(icon, name));
        }



        public void RefreshRank(RankDataMessage datas)
        {
            SendMessage(() => serverService.RefreshRank(datas));
        }



        /// <summary>
        /// Both arguments are value types captured at call time.
        /// </summary>
        public void ModifyMoney(CurrencyType currency, int amount)
        {
            SendMessage(() => serverService.ModifyMoney(currency, amount));
        }

        public void AddByNewGachaBoxConfig(NewGachaBoxConfig config)
        {
            SendMessage(() => serverService.AddByNewGachaBoxConfig(config));
        }

        public void UnlockCarModel(string id, bool isFreeUnlock)
        {
            SendMessage(() => serverService.UnlockCarModel(id, isFreeUnlock));
        }

        public void UnlockCarSkin(string id, int skinIndex)
        {
            SendMessage(() => serverService.UnlockCarSkin(id, skinIndex));
        }

        public void SelectedCarSkin(string id, int skinIndex)
        {
            SendMessage(() => serverService.SelectedCarSkin(id, skinIndex));
        }

        /// <summary>
        /// Both queues start empty. serverService is not checked here; a null service fails only
        /// when a queued action runs.
        /// </summary>
        public ServerServiceWrapper(IServerService serverService)
        {
            this.serverService = serverService;
            this.writeQueue = new Queue<Action>();
            this.readQueue = new Queue<Action>();
        }

        /// <summary>
        /// Only stores the action; it does not run it. Because the method is public, any action can
        /// be queued, not only calls on the inner service.
        /// </summary>
        public void SendMessage(Action action)
        {
            this.writeQueue.Enqueue(action);
        }

        /// <summary>
        /// Trace with queues A (write) and B (read). After a call queues action 1, A holds [1].
        /// GetQueue then makes B the write queue and returns A holding [1]. If A is not emptied and
        /// action 2 is queued into B, the next GetQueue returns [2] and makes A the write queue
        /// again, still holding 1. A later call 3 then yields [1, 3].
        /// </summary>
        public Queue<Action> GetQueue()
        {
            // Swap
            Utility.Swap(ref this.writeQueue, ref this.readQueue);
            return this.readQueue;
        }


    }


}
