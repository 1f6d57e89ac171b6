using Gravity.ShootArrow;

/// <summary>
/// Plain singleton holding the player's profile message. A new player is at level 0 with the
/// first car of the car table selected on skin 0.
/// </summary>
public class PlayerCharacter
{
    private PlayerMessage playerMsg;

    public PlayerMessage PlayerMsg
    {
        get { return playerMsg; }
    }

    public int GameLevel
    {
        get { return playerMsg.GameLevel; }
    }

    public string CarModelID
    {
        get { return playerMsg.CarModelID; }
    }

    public int CarModelSkinIndex
    {
        get { return playerMsg.CarModelSkinIndex; }
    }

    public long Gold
    {
        get { return playerMsg.Gold; }
    }

    static class Nested
    {
        internal static readonly PlayerCharacter instance = new PlayerCharacter();
    }

    public static PlayerCharacter Instance
    {
        get { return Nested.instance; }
    }

    private PlayerCharacter()
    {
        playerMsg = new PlayerMessage();
        playerMsg.GameLevel = 0;
        playerMsg.CarModelID = GameDataSet.Instance.carShopItems[0].id;
        playerMsg.CarModelSkinIndex = 0;
    }

    /// <summary>
    /// The icon of the currency's row in the currency table, whose item IDs are the currency
    /// names; null for a currency with no row (CNY is priced by the store instead).
    /// </summary>
    public static string ConvertCurrenyTypeToIconName(CurrencyType type)
    {
        var currencyItem = GameDataSet.Instance.GetCurrencyItemData(type.ToString());
        return currencyItem == null ? null : currencyItem.IconName;
    }
}
