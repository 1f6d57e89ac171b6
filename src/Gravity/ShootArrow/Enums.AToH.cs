/*
 * Defines the game's shared enums and constants. These include result codes for account, cloud,
 * gacha, gift and other requests, message-type codes for two client services, category enums for
 * ads, items, roads and modes, and a static Config of fixed amounts. Every result enum here starts
 * at Success = 0, so a default-initialized result reads as Success. Members with explicit values
 * keep their numbers if the list is reordered. Members without explicit values take 0, 1, 2 and so
 * on in declaration order.
 */
using System;

namespace Gravity.ShootArrow
{
    /// <summary>
    /// Outcome codes for account requests, passed to IClientNetworkService replies such as
    /// ReplyCreateAccount, ReplySetUsername and ReplySetPlatformInfo.
    /// </summary>
    public enum AccountResult
    {
        Success = 0,
        InvalidArgument = 1,
        InvalidAccountID = 2,
        InvalidAccountPassword = 3,
        AccountAlreadyExists = 4,
        InvalidUsername = 5,
        InvalidIcon = 6,
        InvalidDeviceToken = 7,
        InvalidPlatform = 8,
        InvalidChannelID = 9,
        InvalidPlatformInfo = 10,
        NeedOnline = 11,
    }

    /// <summary>
    /// None = 0 is the default value, and the other members carry explicit codes 1 to 8.
    /// </summary>
    public enum AdCategory
    {
        None = 0,
        Banner = 1,
        SplashInter = 2,
        GameoverInter = 3,
        ResurgenceRV = 4,
        CountDownRV = 5,
        SuccessDoubleRV = 6,
        SuccessHalfRV = 7,
        UnlockSkinRV = 8
    }

    /// <summary>
    /// Explicit values 0 to 2 follow declaration order, so numeric comparison puts CountDown before
    /// CountDownComplete before Finish.
    /// </summary>
    public enum AdsItemSate
    {
        CountDown = 0,
        CountDownComplete = 1,
        Finish = 2,
    }

    public enum AnalyticsType
    {
        Luckyplate_Count_Rolled = 0,
        Freegold_Count_Rolled = 1,
        Dailysign_Count_Rolled = 2,
        Gamebox_Count_Rolled = 3,
        Freebox_Count_Rolled = 4,
    }

    /// <summary>
    /// The values are distinct powers of two, so several pop items combine with bitwise OR. For
    /// example, VIPPopItem | SignInPopItem gives 5, and None = 0 means no item. Test membership
    /// with a bitwise AND or HasFlag.
    /// </summary>
    [Flags]
    public enum BeginGamePopItem
    {
        None = 0,
        VIPPopItem = 1,
        NoticePopItem = 2,
        SignInPopItem = 4,
    }

    /// <summary>
    /// There are no explicit values, so Power is 0 and ResistWind is 3, and inserting a member
    /// shifts every later number.
    /// </summary>
    public enum BuffType
    {
        Power,
        Focal,
        IncentiveBonus,
        ResistWind
    }

    public enum BuyStaminaType
    {
        None = 0,
        Stamina = 1,
        StaminaLimit = 2,
    }

    public enum CarType
    {
        Taxi,
    }

    /// <summary>
    /// Implicit values give A = 0, B = 1, C = 2 and S = 3, so numeric ordering ranks S above A.
    /// </summary>
    public enum CharacterGrade
    {
        A,
        B,
        C,
        S
    }

    public enum CharacterUnlockType
    {
        Payment = 0,
        Collection = 1,
    }

    /// <summary>
    /// Message-type codes for the client network service; each member name matches one
    /// IClientNetworkService method. The codes are non-sequential, and casting any int to this enum
    /// succeeds, so use Enum.IsDefined to tell whether a number is one of the listed codes.
    /// </summary>
    public enum ClientNetworkServiceMsgType
    {
        ReplyCreateAccount = 39017,
        ReplyLogin = 60295,
        ReplyLogout = 46145,
        ReplyReconnect = 55608,
        ReplyGetServerVersion = 23190,
        ReplySetUsername = 38905,
        ReplySetUserIcon = 17426,
        ReplySetPlayerLevel = 55331,
        ReplySetDeviceToken = 49423,
        ReplySetPlatformInfo = 6290,
        PushAccountData = 47000,
        PushGameStateData = 29861,
        PushMailboxData = 18766,
        PushSocialData = 18156,
        PushSystemEvent = 58754,
        ReplyReadMail = 55693,
        ReplySendServiceMail = 8785,
        ReplyDownloadCloudDocument = 1391,
        ReplyUploadCloudDocument = 50946,
        ReplySyncCloudDocument = 15988
    }

    /// <summary>
    /// Message-type codes for the client service. ReplyCreateAccount, ReplyLogin, ReplyLogout,
    /// ReplySetUsername and ReplySetUserIcon carry the same numbers as in
    /// ClientNetworkServiceMsgType. A number repeated within this enum would make two names equal,
    /// and ToString on that value could then return either name.
    /// </summary>
    public enum ClientServiceMsgType
    {
        NotifyError = 12565,
        ReplyCreateAccount = 39017,
        ReplyLogin = 60295,
        ReplyLogout = 46145,
        ReplySetUsername = 38905,
        ReplySetUserIcon = 17426,

        PushPlayerData = 10033,
        PushInventoryData = 65508,
        PushStateData = 27345,

        ReplyBuyShopItem = 39359,
        ReplyBuyItem = 64934,
        ReplySelectCharacter = 18235,
        ReplyStartStoryLevel = 110,
        ReplyEndStoryLevel = 6836,
        ReplyStartEndlessLevel = 55678,
        ReplyEndEndlessLevel = 29348,
        ReplyReviveCharacter = 37337,

        ReplyGetViewAdCountDown = 25252,
        ReplyViewAd = 15709,
        ReplyOpenGachabox = 10062,
        ReplyGetFreeGachaboxCountdown = 15089,
        ReplyOpenAdsGachabox = 42693,
        ReplyClaimAdsGachaboxReward = 54199,
        ReplySetTutorialState = 19462,
        ReplyGetTutorialState = 17161,
        ReplySetTutorialFlag = 16462,
        ReplyGetTutorialFlag = 20314,
        ReplyClaimDailyReward = 3026,
        ReplyClaimDailyMission = 13159,
        ReplyClaimPlayerLevelReward = 20647,

        /// <summary>
        /// Differs from ReplyOpenGachabox only by letter case; the two are separate members with
        /// different codes.
        /// </summary>
        ReplyOpenGachaBox = 60751,
        ReplyAddPlayerEmpircle = 9108,
        ReplayModifyPlayerEquipment = 31913,
        ReplyModifyEquipment = 56244, 
        ReplyEquipmentUograde = 2057,
        ReplyModifyMoney = 28690,
        ReplyFetchFreeGachaBox = 21654,
        ReplyFetchDayBattleGachaBox = 19926,
        ReplyWinBattle = 33051,
        ReplyRefreshGachaBox = 54121,
        ReplyDelBattleGachaBox = 63076,
        ReplyFetchLuckyPlate = 35541,
        ReplyModifyLuckyPlate = 38405,
        ReplyModifyDayReward = 55858,
        RelayModifyFreeGold = 16661,
        RelayModifyPlayerIconAndName = 65274,
        RelayPurchaseEquipment = 7587,
        RelaySelectedCarSkin = 7013,
    }

    public enum CloudStorageResult
    {
        Success = 0,
        InvalidArgument = 1,
        InvalidHash = 2,
        InvalidVersion = 3,
        InvalidPatch = 4,
    }

    /// <summary>
    /// These are compile-time constants. C# copies const values into each assembly that uses them,
    /// so changing one means rebuilding those assemblies.
    /// </summary>
    public static class Config
    {
        public const int UnitLevelAmount = 10;

        public const int DailyAdsGacahboxPayment = 15;

        public const int MaxDailyRewardDays = 7;

        public const int PlayerHPAmount = 3;

        public const int MaxPlayerLevel = 3;

        public const int gachaBoxPrice = 10;
    }

    public enum CurrencyType
    {
        Gold = 0,
        Diamond = 1,
        CNY = 2,
    }

    public enum DailyMissionType
    {
        Game = 0,
        Level = 1,
        Collect = 2
    }

    public enum DailyRewardResult
    {
        Success = 0,
        AlreadyClaimed = 1,
        SignBroken = 2,
        TypeBSuccess = 3,
        NeedOnline = 4,
    }

    public enum DayRewardResult
    {
        Success = 0,
        Fail = 1,
        Reset = 2
    }

    public enum DecorateType
    {
        Tree,
        Stone,
    }

    public enum DevicePlatform
    {
        Android = 0,
        iOS = 1
    }

    /// <summary>
    /// The only member is none = 0, which is also the default value.
    /// </summary>
    public enum Enum_EquipType
    {
        none = 0
    }

    /// <summary>
    /// Implicit values run from White = 0 up to Yellow = 4 in declaration order.
    /// </summary>
    public enum EquipmentQuality
    {
        White,
        Blue,
        Green,
        Purple,
        Yellow
    }

    /// <summary>
    /// None is 0, so a default-initialized state is None.
    /// </summary>
    public enum FriendNotificationState
    {
        None,
        Received,
        Accepted,
        Rejected,
        Deleted
    }

    public enum FriendResult
    {
        Success = 0,
        Failed = 1,
        InvalidFriendID = 2,
        InvalidNotificationID = 3,
        InvalidNotificationState = 4,
        AlreadyBeenFriends = 5,
    }

    /// <summary>
    /// Distinct from GachaboxType below, whose name differs only by letter case. This enum has
    /// explicit codes 0 to 4, while GachaboxType uses implicit values.
    /// </summary>
    public enum GachaBoxType
    {
        Purchase = 0,
        DayBattleMission = 1,
        Free = 2,
        Battle = 3,
        Shop = 4
    }

    public enum GachaboxResult
    {
        Success = 0,
        InvalidGachaboxType = 1,
        InvalidItemType = 2,
        InvalidItemID = 3,
        InvalidAmount = 4,
        NotEnoughGold = 5,
        NotEnoughRuble = 6,
        NeedOnline = 7,
        AlreadyCountdown = 8,
        OtherItemCountdown = 9,
        AlreadyCountdownComplete = 10,
        AdsFailed = 11,
        NeedViewAdClaim = 12,
        NotEnoughSoul = 13,
        NotEnoughMoney = 14
    }

    /// <summary>
    /// None is 0, so the default is None, and Normal through Advance are 1 to 3.
    /// </summary>
    public enum GachaboxType
    {
        None,
        Normal,
        Middle,
        Advance
    }

    /// <summary>
    /// None is declared last and so equals 3, while StoryMode is 0, so a default-initialized value
    /// is StoryMode rather than None.
    /// </summary>
    public enum GameLevelModeType
    {
        StoryMode,
        EndlessMode,
        TutorialModel,
        None,
    }

    public enum GameStateResult
    {
        Success = 0,
        Failed = 1,
        InvalidPlayerLevel = 2,
    }

    public enum GiftResult
    {
        Success = 0,
        InvalidCode = 1,
        ExpiredCode = 2,
        AlreadyRedeemed = 3,
        NeedOnline = 4,
    }

    /// <summary>
    /// Eighteen members with implicit values 0 to 17. VerticalRoad is the default, and inserting a
    /// member renumbers every later one.
    /// </summary>
    public enum GroundRoadType
    {
        VerticalRoad,
        HorizontalRoad,
        V2HRightArcRoad,
        V2HLeftArcRoad,
        H2VLeftArcRoad,
        H2VRightArcRoad,
        VertivalLeftSRoad,
        VertivalRightSRoad,
        HorizontalLeftSRoad,
        HorizontalRightSRoad,
        Goal,
        VerticalStartRoad,
        SlopeUpRoad,
        SlopeDownRoad,
        RiverRoad,
        CarRoad,
        TrainRoad,
        ParkingRoad
    }

    public enum GrowthItemType
    {
        None = 0,
        Role = 1,
        Weapon = 2,
        Equipment = 3,
        Pet = 4,
    }

    /// <summary>
    /// HeartResult is the only enum in this file marked with ExcelSerializer.IgnoreEnumValidation.
    /// </summary>
    [ExcelSerializer.IgnoreEnumValidation]
    public enum HeartResult
    {
        Success = 0,
        InvalidShopItem = 1,
        InvalidItemID = 2,
        InvalidAmount = 3,
        NotEnoughGold = 4,
        NotEnoughRuble = 5,
        NotEnoughHeart = 6,
        ReachMaxContainerCapacity = 7,
        ReachHeartDailyBuyMaxNumber = 8,
        ReachContainerDailyBuyMaxNumber = 9
    }
}
