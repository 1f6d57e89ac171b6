/*
 * Declares every game request as a void method, so the proxy and the next-frame wrapper can stand
 * in for each other, and a caller waits for the ClientService event to learn how a request went.
 */
using System;

namespace Gravity.ShootArrow
{
    /// <summary>
    /// The game requests: ServerServiceProxy sends each one on the wire, ServerServiceWrapper
    /// queues them for the next frame; replies come back as ClientService events.
    /// </summary>
    public interface IServerService
    {
        void CreateAccount(string username, string password);

        void Login(string username, string password);

        void Logout();

        void SetUsername(string username);

        void SetUserIcon(string icon);

        void GetPlayerData();

        void GetInventoryData();

        void GetStateData();

        void BuyShopItem(string id);

        void BuyItem(ItemType itemType, string itemID, bool isViewAds);

        void SelectCharacter(ItemType itemType, string itemID);

        /// <summary>
        /// Story levels start by an int id while StartEndlessLevel takes a string id; both kinds
        /// end with a LevelEndMessage.
        /// </summary>
        void StartStoryLevel(int levelID);

        void EndStoryLevel(LevelEndMessage message);

        void StartEndlessLevel(string levelID);

        void EndEndlessLevel(LevelEndMessage message);

        void SetTutorialState(int stateCount);

        void GetTutorialState();

        /// <summary>
        /// The flag is a uint, set and read apart from the int tutorial state count.
        /// </summary>
        void SetTutorialFlag(uint flag);

        void GetTutorialFlag();

        void ClaimDailyReward();

        void ClaimDailyMission(int missionID);

        void ClaimPlayerLevelReward(int newPlayerLevel);

        void ModifyLevelState(int id);

        void ModifyLevelStateDetail(int id, bool isNew, bool isUnlock, int starNum);

        void ModifyUnlockLevel(int levelIndex);

        void OpenGachaBox(ShopItemData shopItem, string id);

        void AddPlayerEmpircle(int empircle);

        void FetchFreeGachaBox();

        void FetchLuckyPlateReward(LuckyPlateItem item);

        void ModifyFreeGold(string id, DateTime date);

        void ModifyPlayerIconAndName(string icon, string name);

        void RefreshRank(RankDataMessage datas);

        /// <summary>
        /// currency picks which balance changes; amount is a signed int.
        /// </summary>
        void ModifyMoney(CurrencyType currency, int amount);

        void AddByNewGachaBoxConfig(NewGachaBoxConfig config);

        /// <summary>
        /// LocalServerService.UnlockCarModel has this signature offline, where isFreeUnlock true
        /// leaves the car's price in the gold.
        /// </summary>
        void UnlockCarModel(string id, bool isFreeUnlock);

        void UnlockCarSkin(string id, int skinIndex);

        void SelectedCarSkin(string id, int skinIndex);
    }
}
