using System;

namespace Gravity.ShootArrow
{
    // Each enum is sent as an int, so the numbers are pinned; result enums start Success = 0.

    public enum InventoryResult
    {
        Success = 0,
        Failed = 1,
    }

    /// <summary>
    /// One kind per item table: CurrencyItemData, CharacterItemData, FragmentItemData,
    /// PackageItemData and SpecialItemData.
    /// </summary>
    public enum ItemType
    {
        Currency = 0,
        Character = 1,
        Fragment = 2,
        Package = 3,
        Special = 4,
    }

    /// <summary>
    /// Which mission table a KPI counts for.
    /// </summary>
    public enum KPICategory
    {
        Daily = 0,
        Achievement = 1,
        Avatar = 2,
        PlayerLevel = 3,
    }

    /// <summary>
    /// How the current value is compared with the target.
    /// </summary>
    public enum KPICompleteFunction
    {
        GreaterOrEqual = 0,
        Equal = 1,
        LessOrEqual = 2,
    }

    /// <summary>
    /// What a mission counts.
    /// </summary>
    public enum KPIType
    {
        None = 0,
        PlayLevel = 1,
        PassLevel = 2,
        ParkingSuccess = 3,
        CollectGold = 4,
        UnlockCar = 5,
        UnlockSkin = 6,
        OpenGachabox = 7,
        WatchAd = 8,
    }

    /// <summary>
    /// How each reported value builds up the current one.
    /// </summary>
    public enum KPIValueOperation
    {
        Add = 0,
        Max = 1,
        Set = 2,
    }

    public enum LadderTournamentGroup
    {
        Bronze = 0,
        Silver = 1,
        Gold = 2,
    }

    public enum LevelChapter
    {
        Normal = 0,
        Hard = 1,
    }

    public enum LevelGrade
    {
        Easy = 0,
        Normal = 1,
        Hard = 2,
    }

    public enum LevelResult
    {
        Success = 0,
        Failed = 1,
    }

    public enum LevelStarNumber
    {
        Zero = 0,
        One = 1,
        Two = 2,
        Three = 3,
    }

    public enum LevelType
    {
        Normal = 0,
        Parking = 1,
    }

    /// <summary>
    /// Its number is what level item bindings select on.
    /// </summary>
    public enum LevelUnlockState
    {
        Locked = 0,
        Unlocked = 1,
        Passed = 2,
    }

    public enum LoginResult
    {
        Success = 0,
        Failed = 1,
    }

    /// <summary>
    /// A device account needs only the device id; an account login also sends name and password.
    /// </summary>
    public enum LoginType
    {
        Device = 0,
        Account = 1,
    }

    public enum LuckyPlateResult
    {
        Success = 0,
        Failed = 1,
    }

    public enum MailResult
    {
        Success = 0,
        Failed = 1,
    }

    public enum MissionResult
    {
        Success = 0,
        Failed = 1,
    }

    /// <summary>
    /// A mission is done once it is Completed and stays done when Claimed.
    /// </summary>
    public enum MissionState
    {
        NotCompleted = 0,
        Completed = 1,
        Claimed = 2,
    }

    public enum ModifyPlayerResult
    {
        Success = 0,
        Failed = 1,
    }

    public enum ModifyResult
    {
        Success = 0,
        Failed = 1,
    }

    /// <summary>
    /// The packages a player has bought, held together as flags.
    /// </summary>
    [Flags]
    public enum PackageCategoryFlag
    {
        None = 0,
        NoAds = 1,
        Starter = 2,
    }

    public enum QualityLevel
    {
        Normal = 0,
        Rare = 1,
        Epic = 2,
        Legendary = 3,
    }

    public enum ReviveResult
    {
        Success = 0,
        Failed = 1,
    }

    public enum SelectionResult
    {
        Success = 0,
        Failed = 1,
    }

    /// <summary>
    /// Sent with NotifyError; InvalidRequest answers a request the server does not know.
    /// </summary>
    public enum ServerError
    {
        None = 0,
        InvalidRequest = 1,
    }

    public enum ServiceMailResult
    {
        Success = 0,
        Failed = 1,
    }

    public enum SessionType
    {
        Normal = 0,
        Endless = 1,
    }

    public enum ShopType
    {
        Normal = 0,
        Special = 1,
    }

    /// <summary>
    /// A road piece that turns to a side; None is a straight (neutral) piece.
    /// </summary>
    public enum SideRoadType
    {
        None = 0,
        Left = 1,
        Right = 2,
    }

    public enum SystemEventType
    {
        None = 0,
        Maintenance = 1,
    }

    public enum ViewAdResult
    {
        Success = 0,
        Failed = 1,
    }
}
